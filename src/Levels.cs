/*
 * Turns a horizontal drag on this object into a chapter change on uiPanelPartner, positive motion
 * asking for the left chapter and negative for the right, then ignores drags for half a second.
 */
using UnityEngine;
using System.Collections;

public class Levels : MonoBehaviour {
    public UISelectLevel uiPanelPartner;
    private float touchPos = 0;
    private void OnMouseDown() {
        // Each new press starts the accumulated drag distance from zero.
        touchPos = 0;
        Debug.Log( "Down" );
    }
    private void OnMouseDrag() {
        if ( t_Dragable ) {
            if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ) {
                // Touch deltaPosition is measured in pixels while the Mouse X axis is not, so each
                // path has its own threshold: 20 here and 3 below.
                touchPos += Input.GetTouch( 0 ).deltaPosition.x;
                if ( touchPos > 20.0f ) {
                    // DragOff runs up to its first yield at once, zeroing touchPos and clearing
                    // t_Dragable, so the opposite check below cannot also fire in the same frame.
                    StartCoroutine( "DragOff" );
                    uiPanelPartner.SendMessage( "GetLeftChapter", SendMessageOptions.DontRequireReceiver );
                }
                if ( touchPos < -20.0f ) {
                    StartCoroutine( "DragOff" );
                    uiPanelPartner.SendMessage( "GetRightChapter", SendMessageOptions.DontRequireReceiver );
                }
            } else {
                touchPos += Input.GetAxis( "Mouse X" );
                if ( touchPos > 3.0f ) {
                    StartCoroutine( "DragOff" );
                    uiPanelPartner.SendMessage( "GetLeftChapter", SendMessageOptions.DontRequireReceiver );
                }
                if ( touchPos < -3.0f ) {
                    StartCoroutine( "DragOff" );
                    uiPanelPartner.SendMessage( "GetRightChapter", SendMessageOptions.DontRequireReceiver );
                }
            }
        }
    }
    bool t_Dragable = true;
    IEnumerator DragOff() {
        t_Dragable = false;
        touchPos = 0;
        yield return new WaitForSeconds( 0.5f );
        t_Dragable = true;
    }
}
