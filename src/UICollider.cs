/*
 * Pulses this object's sprite green by fading alpha from 0 to 1 and back, one 0.02 step per frame,
 * restarting whenever it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICollider : MonoBehaviour
{

	private tk2dSprite tSprite;

	void OnEnable ()
	{
		tSprite = GetComponent<tk2dSprite> ();
		StartCoroutine ("Display");
	}
	
	IEnumerator Display ()
	{
		while (true) {
			for (int i = 0; i < 51; i++) {
				tSprite.color = new Color (0, 1, 0, i * 0.02f);
				yield return 0;
			}
			for (int i = 50; i >= 0; i--) {

				tSprite.color = new Color (0, 1, 0, i * 0.02f);
				yield return 0;
			}
		}
	}
}
