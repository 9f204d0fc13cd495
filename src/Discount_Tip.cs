/*
 * On enable, runs two coroutines at once. One rains 15 gold sprites from above the panel; the
 * other stretches s_Sprite open and then spins light forever.
 */
using UnityEngine;
using System.Collections;

public class Discount_Tip : MonoBehaviour {

	public Transform s_Sprite;
	public Transform light;
	
	void OnEnable()
	{
		StartCoroutine("GoldDrop");
		StartCoroutine("Display");
	}
	
	IEnumerator GoldDrop()
	{
		// Each coin is loaded from Resources at a random local x in [-4, 4] and y 9, with a random
		// 0–0.15 s gap before the next.
		for(int i=0;i<15;i++)
		{
			float locationX=Random.Range(-4f,4f);
			GameObject goldDrop=Instantiate(Resources.Load("UI/S_Gold",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
			goldDrop.transform.parent=transform;
			goldDrop.transform.localPosition=new Vector3(locationX,9,-0.5f);
			
			float rate=Random.Range(0f,0.15f);
			yield return new WaitForSeconds(rate);
		}
	}
	
	IEnumerator Display()
	{
		for(int i=0;i<6;i++)
		{
			// Vertical scale grows 0, 0.2 … 1.0 in 0.05 s steps.
			s_Sprite.localScale=new Vector3(1,i*0.2f,1);
			yield return new WaitForSeconds(0.05f);
		}
		
		while(true)
		{
			light.Rotate(0,0,-2f);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Polls every frame until canClick is set. It then holds canClick false for 0.1 s while the
	/// click sound plays, so no other button reacts, and hides the panel.
	/// </summary>
	IEnumerator Close()
	{
		while(true)
		{
			if(MainUI.Instance.canClick)
			{
				MainUI.Instance.canClick=false;
				SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal,1);
				yield return new WaitForSeconds(0.1f);
				MainUI.Instance.canClick=true;
				gameObject.SetActive(false);
				break;
			}
			yield return 0;
		}
	}
}
