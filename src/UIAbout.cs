/*
 * About panel. On each enable, the title and extra text objects are shown only for MainUI's Eydvs1
 * channel and hidden otherwise. ButtonClose plays a click under the canClick lock and hides the
 * panel after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class UIAbout : MonoBehaviour
{
	public GameObject text_Tilte,text_Egame;
	void OnEnable()
	{
		switch (MainUI.Instance.tChannelType) 
		{
			case ChannelType.Eydvs1:
				text_Egame.SetActive(true);
				text_Tilte.SetActive(true);
				break;

			default:
				text_Egame.SetActive(false);
				text_Tilte.SetActive(false);
				break;
		}
	}
	
	IEnumerator ButtonClose()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal,1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.canClick = true;
			gameObject.SetActive(false);
		}
	}
}
