/*
 * Turns a horizontal drag across this object into one left or right step on uiPlayerSelect. Drag
 * distance adds up from touch deltas on Android and iPhone, or from the mouse axis elsewhere.
 * Crossing a threshold calls ButtonLeft or ButtonRight and starts DragOff, which blocks further
 * steps for half a second.
 */
using UnityEngine;
using System.Collections;

public class PlayersModel : MonoBehaviour {
	public UIPlayerSelect uiPlayerSelect;
	private float dragSpeed;
	private bool dragReady=true;

	void OnMouseDown(){
		dragSpeed=0f;
	}

	void OnMouseDrag(){
		if(dragReady){
			// Touch deltas are in pixels, so the threshold here is 20, against 3 for the mouse
			// axis.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				dragSpeed+=Input.GetTouch(0).deltaPosition.x;
				if(dragSpeed > 20f){
					StartCoroutine("DragOff");
					uiPlayerSelect.ButtonLeft();
				}
				// StartCoroutine runs DragOff up to its yield at once, which zeroes dragSpeed, so
				// this check cannot fire in the same call as the one above.
				if(dragSpeed < -20f){
					StartCoroutine("DragOff");
					uiPlayerSelect.ButtonRight();
				}
			}else{
				dragSpeed+=Input.GetAxis("Mouse X");
				if(dragSpeed > 3f){
					StartCoroutine("DragOff");
					uiPlayerSelect.ButtonLeft();
				}
				if(dragSpeed < -3f){
					StartCoroutine("DragOff");
					uiPlayerSelect.ButtonRight();
				}
			}
		}
	}
	IEnumerator DragOff(){
		dragReady=false;
		dragSpeed=0f;
		yield return new WaitForSeconds(0.5f);
		dragReady=true;
	}
}
