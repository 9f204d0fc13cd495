/*
 * Deactivates its object one second after each time it is enabled.
 */
using UnityEngine;
using System.Collections;

public class TouchProp : MonoBehaviour {

	void OnEnable(){
		StartCoroutine("Disappear");
	}
	IEnumerator Disappear(){
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
	}
}
