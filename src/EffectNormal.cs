/*
 * Hides its own GameObject waitTime seconds after each enable.
 */
using UnityEngine;

public class EffectNormal : MonoBehaviour {

	public float waitTime;
	void OnEnable()
	{
		Invoke("SetDisable",waitTime);
	}
	
	void SetDisable()
	{
		gameObject.SetActive(false);
	}
}
