/*
 * Shows the startup splash, then loads the main UI scene. EnterGame fades the s_Logo tint from
 * opaque white to transparent and back around each logo in turn. On the public channel an extra
 * logo is shown first. It then switches to the loading view and starts an additive asynchronous
 * load of UIMain. Update reads that operation every frame to drive the progress bar and the
 * percentage text. When loading finishes, the landing screen is activated through
 * UIMainManager.Instance and this object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class UILoadGame : MonoBehaviour {

	public Transform barMash;
	public tk2dTextMesh barPercent;
	public GameObject loading;
	public GameObject logo_SOLTEDEX;
	public GameObject logo_FH;
	public GameObject logo_Egame;
	public tk2dSprite s_Logo;
	/// <summary>
	/// This stays null until the level load begins, so Update leaves the bar alone during the
	/// splash.
	/// </summary>
	AsyncOperation async;
	
	void Start()
	{
		StartCoroutine("EnterGame");
	}


	IEnumerator EnterGame()
	{
		MainUI.Instance.uiCamera.camera.backgroundColor = Color.white;
		Color colorFrom = new Color(1,1,1,1);
		Color colorTo = new Color(1,1,1,0);

		logo_SOLTEDEX.SetActive(false);

		if(MainUI.Instance.tChannelType == ChannelType.Public)
		{
			logo_FH.SetActive(false);
			for(int i = 0; i < 101; i++)
			{
				// i runs from 0 to 100, so the lerp factor moves from 0.00 to 1.00 in steps of
				// 0.01, one step per frame.
				s_Logo.color = Color.Lerp(colorFrom,colorTo,i * 0.01f);
				yield return 0;
			}
			yield return new WaitForSeconds(1.0f);
			for(int i = 0; i < 101; i++)
			{
				s_Logo.color = Color.Lerp(colorTo,colorFrom,i * 0.01f);
				yield return 0;
			}
		}

		logo_Egame.SetActive(false);
		logo_FH.SetActive(true);
		for(int i = 0; i < 101; i++)
		{
			s_Logo.color = Color.Lerp(colorFrom,colorTo,i * 0.01f);
			yield return 0;
		}
		yield return new WaitForSeconds(1.0f);
		for(int i = 0; i < 101; i++)
		{
			s_Logo.color = Color.Lerp(colorTo,colorFrom,i * 0.01f);
			yield return 0;		
		}
		
		logo_FH.SetActive(false);
		logo_SOLTEDEX.SetActive(true);
		for(int i = 0; i < 101; i++)
		{
			s_Logo.color = Color.Lerp(colorFrom,colorTo,i * 0.01f);
			yield return 0;
		}
		yield return new WaitForSeconds(1.0f);
		for(int i = 0; i < 101; i++)
		{
			s_Logo.color = Color.Lerp(colorTo,colorFrom,i * 0.01f);
			yield return 0;		
		}

		yield return new WaitForSeconds(0.2f);

		logo_SOLTEDEX.SetActive(false);
		loading.SetActive(true);
		MainUI.Instance.uiCamera.camera.backgroundColor = Color.black;
		for(int i = 0; i < 101; i++)
		{
			s_Logo.color = Color.Lerp(colorFrom,colorTo,i * 0.01f);
			yield return 0;		
		}

		// UIMainManager.Instance is read after this load, so the UIMain scene must contain that
		// manager.
		async = Application.LoadLevelAdditiveAsync("UIMain");
		yield return async;

		yield return new WaitForSeconds(0.2f);

		UIMainManager.Instance.uiLanding.gameObject.SetActive(true);

		Destroy(this.gameObject);
	}

	void Update () {
		if(async != null)
		{
			//progress bar
			barMash.localScale = new Vector3(1- async.progress,1,1);
			// Progress is shown as a whole percentage, so 0.456 becomes "46%".
			barPercent.text = Mathf.RoundToInt(async.progress * 100f ).ToString() + "%";
		}
	}
}
