using UnityEngine;

public class FireEffect : MonoBehaviour {
	
	/// <summary>
	/// Hides itself 0.3 seconds after each activation, so pooled effects can be turned on again and
	/// replay the flash.
	/// </summary>
	void OnEnable () {
		Invoke("SetDisable",0.3f);
	}
	
	/// <summary>
	/// Sets the disable.
	/// </summary>
	void SetDisable()
	{
		gameObject.SetActive(false);
	}
}
