/*
 * Turns a horizontal swipe on this collider into one step of the partner panel. Drag distance
 * accumulates from mouse down. Past 40 touch pixels or 6 mouse-axis units, a rightward drag calls
 * ButtonLeft and a leftward drag calls ButtonRight. DragOff then blocks further steps for 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFormats : MonoBehaviour
{

	public UIPanelPartner uiPanelPartner;


	float dragX = 0;
	bool isCanDrag = true;

	//按下
	void OnMouseDown ()
	{
		dragX = 0;
	}

	//拖动
	void OnMouseDrag ()
	{
		if (isCanDrag) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				// Only the first touch is read.
				dragX += Input.GetTouch (0).deltaPosition.x;
				if (dragX > 40) {
					StartCoroutine ("DragOff");
					uiPanelPartner.ButtonLeft ();
				}
				if (dragX < -40) {
					StartCoroutine ("DragOff");
					uiPanelPartner.ButtonRight ();
				}
			
			} else {
				//拖动列表
				dragX += Input.GetAxis ("Mouse X");
				if (dragX > 6) {
					StartCoroutine ("DragOff");
					uiPanelPartner.ButtonLeft ();
				}
				if (dragX < -6) {
					StartCoroutine ("DragOff");
					uiPanelPartner.ButtonRight ();
				}
			}
		}
	}

	IEnumerator DragOff ()
	{
		isCanDrag = false;
		dragX = 0;
		yield return new WaitForSeconds (0.5f);
		isCanDrag = true;
	}
}
