/*
 * Cancels the parent's x and y scale once at Start. For example, a parent x scale of 2 gives this
 * object an x scale of 0.5.
 */
using UnityEngine;

public class Gears : MonoBehaviour {
	void Start()
	{
		transform.localScale=new Vector3(1f/transform.parent.localScale.x,1f/transform.parent.localScale.y,1f);
	}
}
