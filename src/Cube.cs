using UnityEngine;

public class Cube : MonoBehaviour {
	public Texture texture ;
	Vector2 pos = new Vector2(0.5f,0.5f);
	Vector3 dir = new Vector3(0, 6, 0);

	public float mSpeed;
	Vector3 initPos;
	Vector3 move;

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update(){
			// The step scales with frame time, so mSpeed is in units per second and a negative
			// value moves the object down.
			move = new Vector3(0,mSpeed*Time.deltaTime,0);
			transform.position += move;
		// Below y -3 the object jumps up 6, looping it through a 6-unit band instead of moving off
		// screen.
		if(transform.position.y < -3){
			transform.position += dir;
		}
	}
}
