using UnityEngine;

public class S_CB_Ship : MonoBehaviour {
	float mSpeed = -0.1f;
	// Update is called once per frame
	void Update (){
		// This moves down 0.1 per second in local axes.
		gameObject.transform.Translate(0, mSpeed*Time.deltaTime, 0);
		if(gameObject.transform.localPosition.y < -2.0f) {
			// Below -2 it jumps up 4.8, which keeps it cycling between about -2 and 2.8.
			gameObject.transform.localPosition += new Vector3(0,4.8f,0);
		}
	}
}
