using UnityEngine;

public class S_CB_Water : MonoBehaviour {
	float mSpeed = 0.1f;
	// Update is called once per frame
	void Update () {
		// This moves right 0.1 per second.
		gameObject.transform.Translate(mSpeed*Time.deltaTime, 0, 0);
		if(gameObject.transform.localPosition.x > 5.0f) {
			// Past 5 it shifts back 12, landing near -7, so pieces spaced across 12 units loop
			// seamlessly.
			gameObject.transform.localPosition -= new Vector3(12,0,0);
		}
	}
}
