/*
 * When the height/width ratio is more than 0.05 away from 1.78, this scales y by 1.78/ratio and
 * sets y to yPos + (ratio - 1.78) × incPos. For example, ratio 2.0 and incPos 100 give yPos + 22.
 */
using UnityEngine;
public class UIPos : MonoBehaviour {
	
	public float yPos;
	public float incPos;
	
	
	// Use this for initialization
	void Start () {
		Init();

	}
	
	void Init(){
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f)> 0.05f){
			transform.localScale = new Vector3(1,1.78f/((float)Screen.height/(float)Screen.width),1);
			transform.localPosition = new Vector3(
				transform.localPosition.x,
				yPos+((float)Screen.height/(float)Screen.width - 1.78f)*incPos,
				transform.localPosition.z);
		}
	}
}
