/*
 * Destroys a falling coin once its local y drops below -10, or whenever it is disabled.
 */
using UnityEngine;

public class GoldDrop : MonoBehaviour {
	
	void Update()
	{
		if(transform.localPosition.y<-10)
		{
			Destroy(gameObject);
		}
	}
	
	void OnDisable()
	{
		Destroy(gameObject);
	}
}
