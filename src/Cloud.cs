/*
 * Scrolls a cloud along x by mSpeed every 0.1 seconds. When it passes leftPoint it jumps back to
 * rightPoint at height yPoint.
 */
using UnityEngine;
using System.Collections;

public class Cloud : MonoBehaviour {

	public float mSpeed;
	public float leftPoint;
	public float rightPoint;
	public float yPoint;
	
	void OnEnable()
	{
		transform.localPosition=new Vector3(rightPoint,yPoint,transform.localPosition.z);
		StartCoroutine("Moving");
	}
	IEnumerator Moving()
	{
		while(true)
		{
			// Translate uses the object's own space by default. Only a drop below leftPoint
			// triggers the wrap.
			transform.Translate(mSpeed,0,0);
			
			if(transform.localPosition.x<leftPoint)
			{
				transform.localPosition=new Vector3(rightPoint,yPoint,transform.localPosition.z);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
