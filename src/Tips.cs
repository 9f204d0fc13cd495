/*
 * Hides its object one second after every activation.
 */
using UnityEngine;
using System.Collections;

public class Tips : MonoBehaviour
{
	void OnEnable()
	{
		StartCoroutine ("DisableObject");
	}

	IEnumerator DisableObject()
	{
		yield return new WaitForSeconds (1f);
		gameObject.SetActive (false);
	}
}
