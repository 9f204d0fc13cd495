/*
 * On enable, hides all seven reward graphics, grows the backing to height scales 0, 0.5 and 1,
 * then shows the graphic at tipNumber and sets isFinish 0.8 s later. tipNumber is read only after
 * the waits, so it can be set just after enabling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDayRewardTip : MonoBehaviour
{
	public Transform bottom;
	public GameObject[] t_Rewards;

	public int tipNumber;

	public bool isFinish;

	void OnEnable ()
	{
		StartCoroutine ("Display");
	}

	IEnumerator Display ()
	{
		for (int i = 0; i < 7; i++) {
			t_Rewards [i].SetActive (false);
		}
		for (int i = 0; i < 3; i++) {
			bottom.localScale = new Vector3 (1, i * 0.5f, 1);
			yield return new WaitForSeconds (0.05f);
		}
		t_Rewards [tipNumber].SetActive (true);
		yield return new WaitForSeconds (0.8f);
		isFinish = true;
	}
}
