/*
 * Whenever enabled, resets its local rotation, waits a frame, then turns rotate degrees about z
 * roughly every 0.02 seconds.
 */
using UnityEngine;
using System.Collections;

public class CartRotate : MonoBehaviour {
    public float rotate;
	void OnEnable () {
		StartCoroutine("Rotating");
	}

	IEnumerator Rotating()
	{
		transform.localRotation = Quaternion.identity;
		yield return 0;
		while (true)
		{
			transform.Rotate(0,0,rotate); 
			yield return new WaitForSeconds(0.02f);
		}
	}
}
