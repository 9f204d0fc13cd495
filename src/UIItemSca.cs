/*
 * Stretches the object vertically when the screen's height-to-width ratio strays more than 0.05
 * from 1.78.
 */
using UnityEngine;

public class UIItemSca : MonoBehaviour
{
    void Awake()
    {
		if (Mathf.Abs(((float)Screen.height/(float)Screen.width) - 1.78f ) > 0.05f)
		{
			transform.localScale = new Vector3(1,1.78f/((float)Screen.height/(float)Screen.width),1);
		}
    }
}
