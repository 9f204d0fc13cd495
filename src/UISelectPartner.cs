/*
 * Turns the partners object in quarter turns around Z when the player drags sideways. Drag
 * distance adds up in dragX until it passes a threshold, which starts the DragOff cooldown and
 * calls RotateNext. RotateNext starts AutoRotate, and shooting blocks further turns until
 * AutoRotate ends.
 */
using UnityEngine;
using System.Collections;

public class UISelectPartner : MonoBehaviour
{
	private Vector3 mousePosition;
	private bool autoRotating = false;
	public Camera viewCamera;
	public GameObject partners;
	public bool shooting = false;
	private float movingNeedle = 0;
	private bool dragReady = true;
	private float dragX = 0;

	IEnumerator AutoRotate(float autoAngle)
	{
		MainUI.Instance.canClick = false;
	
    	float rotateTimer = 0;
		Vector3 start = partners.transform.localRotation.eulerAngles;
		
		UIPanelPartner.ins.DisableActivate();
		
		while(shooting == true)
		{
			// Adding 0.05 per frame reaches 1 after 20 frames, so a turn always lasts 20 frames
			// whatever the frame rate.
			rotateTimer += 0.05f;
			partners.transform.localRotation = Quaternion.Euler(Vector3.Lerp(start, new Vector3(0, 0, autoAngle), rotateTimer));
		
		if (rotateTimer >= 1)
		{
			shooting = false;
		}
			yield return 0;
		}
		
		UIPanelPartner.ins.GetCurPartner();
		MainUI.Instance.canClick = true;
		
	}

	public void RotateNext(int nextRotate)
	{
		if(!shooting)
		{
			shooting = true;
			// The angle is snapped to the nearest quarter turn: a z of 270 gives index 3, and
			// nextRotate 1 then targets 360.
			float ang = partners.transform.localRotation.eulerAngles.z % 360;
			int index = Mathf.RoundToInt(ang / 90);
			index += nextRotate;

			StartCoroutine(AutoRotate((index) * 90));
		}
	}

	void OnMouseDown()
	{
		dragX = 0;
	}

	void OnMouseDrag()
	{
		// Drags right after a turn's start are dropped until DragOff ends its cooldown.
		if(!dragReady)
		{
			return;
		}
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			dragX += Input.GetTouch(0).deltaPosition.x;
			if(dragX > 20)
			{
				// DragOff runs up to its first yield at once and zeroes dragX, so the opposite
				// check below cannot also fire in this call.
				StartCoroutine("DragOff");
				RotateNext(1);
			}
			if(dragX < -20)
			{
				StartCoroutine("DragOff");
				RotateNext(-1);
			}		
		}
		else
		{
			dragX += Input.GetAxis("Mouse X");
			if(dragX > 3)
			{
				StartCoroutine("DragOff");
				RotateNext(1);
			}
			if(dragX < -3)
			{
				StartCoroutine("DragOff");
				RotateNext(-1);
			}		
		}
	}

	IEnumerator DragOff()
	{
		dragReady = false;
		dragX = 0;
		yield return new WaitForSeconds(0.5f);
		dragReady = true;
	}
}
