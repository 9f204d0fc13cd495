/*
 * First-game panel. Awake publishes the instance statically, each enable unfolds the panel
 * vertically, and ButtonReceive calls MainUI.SetGamestatus before destroying the panel.
 */
using UnityEngine;
using System.Collections;

public class Tips_FirstGame : MonoBehaviour
{
	public static Tips_FirstGame _Instance;
	void Awake()
	{
		_Instance = this;
	}

	void OnEnable()
	{
		StartCoroutine ("Display");	
	}

	IEnumerator ButtonReceive()
	{
		SoundManager._SoundManager.PlaySound (SoundType.ButtonNormal, 1);
		MainUI.Instance.SetGamestatus ();
		yield return new WaitForSeconds (0.5f);
		Destroy (gameObject);
	}

	IEnumerator Display()
	{
		// The y scale steps through 0, 0.5 and 1 at 0.05-second intervals.
		for(int i=0;i<3;i++)
		{
			transform.localScale= new Vector3(1,0.5f*i,1);
			yield return new WaitForSeconds(0.05f);
		}
	}
}
