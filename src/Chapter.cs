/*
 * Turns a horizontal drag on a chapter into a chapter change. The drag amount collects from the
 * press, and once it passes the threshold the code sends GetLeftChapter (rightward drag) or
 * GetRightChapter (leftward) to uiSelectLevel and resets.
 */
using UnityEngine;

public class Chapter : MonoBehaviour {
	
	public GameObject[] items;
	public UISelectLevel uiSelectLevel;
	
	
	private float axisNum;
	
	void OnMouseDown(){
		axisNum = 0;
	}
	
	void OnMouseDrag(){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			// On Android and iPhone, touch deltas in pixels are summed with a threshold of 40. For
			// example, deltas of 15, 15 and 12 reach 42 and send GetLeftChapter; the sum then
			// restarts at 0.
			axisNum += Input.GetTouch(0).deltaPosition.x;
			if(axisNum > 40){
				DragOff();
				uiSelectLevel.SendMessage("GetLeftChapter",SendMessageOptions.DontRequireReceiver);
			}
			if(axisNum < -40){
				DragOff();
				uiSelectLevel.SendMessage("GetRightChapter",SendMessageOptions.DontRequireReceiver);
			}
		}else{
			// On other platforms the Mouse X axis is summed against a smaller threshold of 6.
			axisNum += Input.GetAxis("Mouse X");
			
			if(axisNum > 6){
				DragOff();
				uiSelectLevel.SendMessage("GetLeftChapter",SendMessageOptions.DontRequireReceiver);
			}
			if(axisNum < -6){
				DragOff();
				uiSelectLevel.SendMessage("GetRightChapter",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void DragOff(){
		axisNum = 0;
	}
}
