/*
 * Binds this object's tk2d camera anchor to the main UI camera on Awake.
 */
using UnityEngine;

public class UIAnc : MonoBehaviour
{

	void Awake ()
	{
		GetComponent<tk2dCameraAnchor> ().AnchorCamera = MainUI.Instance.uiCamera.camera;
	}
}
