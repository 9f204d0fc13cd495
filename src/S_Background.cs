/*
 * Stretches the object vertically when the screen's height-to-width ratio is more than 0.05 away
 * from 1.78.
 */
using UnityEngine;

public class S_Background : MonoBehaviour
{
	void Awake()
	{
		if(Mathf.Abs((Screen.height/(float)Screen.width)-1.78f)>0.05f)
		{
			// For example, a ratio of 2.0 gives a y scale of 2.0 / 1.78, about 1.12.
			transform.localScale = new Vector3(1f,1.0f*(Screen.height/(float)Screen.width)/1.78f,1f);
		}
	}
}
