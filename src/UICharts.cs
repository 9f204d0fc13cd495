/*
 * Fills the ranking panel from MainUI each time the panel is enabled, and handles its two
 * navigation buttons. Init first sets the rank indicator from the rank status. It then copies the
 * first 13 ranking rows into items, choosing a row background by whether the row's type is Other.
 * Rows after the first three also show their time as digit sprites and are blanked when their
 * score is negative. The two coroutines swap this panel for another one, guarded by MainUI's
 * canClick flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICharts : MonoBehaviour
{
	private Vector3 pos = new Vector3 (0, -0.09f, 0);
	private Vector3 posTop = new Vector3 (0, 6.3f, 0);
	int count = 1;
	public ChartsItem[] items;
	public GameObject rankPoint;

	void OnEnable ()
	{
		Init ();
	}

	void Init ()
	{
		bool isOpen = MainUI.Instance.GetRankStatus ();

		rankPoint.SetActive (isOpen);

		ChartsInfo[] tempInfo = MainUI.Instance.GetChartsInfo ();

		// The top three rows always show their name and score, with no empty check and no time
		// digits.
		for (int i = 0; i < 3; i++) {
			items [i].tName.text = tempInfo [i].tName;
			items [i].score.text = tempInfo [i].score;
			if (tempInfo [i].chartsType == ChartsType.Other) {
				items [i].bottom.SetSprite ("Charts_Item_Bottom_1");
			} else {
				items [i].bottom.SetSprite ("Charts_Item_Bottom");
			}
		}

		for (int i = 3; i < 13; i++) {


			// A negative score marks an empty slot. int.Parse throws if score is not an integer.
			if (int.Parse (tempInfo [i].score) >= 0) {
				items [i].tName.text = tempInfo [i].tName;
				items [i].score.text = tempInfo [i].score;
				if (tempInfo [i].chartsType == ChartsType.Other) {
					items [i].bottom.SetSprite ("Charts_Item_Bottom_1");
				} else {
					items [i].bottom.SetSprite ("Charts_Item_Bottom");
				}
				int temp = tempInfo [i].time;
				List<int> numbers = new List<int> ();
				// Splits time into digits, lowest first. For example, 305 gives 5, 0, 3, so
				// numbers[0] shows the ones digit. A time of 0 yields no digits, so all five
				// sprites are hidden.
				while (temp > 0) {
					numbers.Add (temp % 10);

					temp /= 10;
				}
				int numCount = numbers.Count;
				for (int j = 0; j < numCount; j++) {
					items [i].numbers [j].gameObject.SetActive (true);
					items [i].numbers [j].SetSprite ("Charts_Num_" + numbers [j]);
				}
				for (int j = numCount; j < 5; j++) {
					items [i].numbers [j].gameObject.SetActive (false);
				}
			} else {
				items [i].tName.text = string.Empty;
				items [i].score.text = string.Empty;
				for (int j = 0; j < 5; j++) {
					items [i].numbers [j].gameObject.SetActive (false);
				}
			}
		
		}
	}

	/// <summary>
	/// The canClick flag blocks repeat presses during the 0.1 s sound delay and is released
	/// before this panel hides itself.
	/// </summary>
	IEnumerator TrunToScoreShop ()
	{
		if (MainUI.Instance.canClick) {
			MainUI.Instance.canClick = false;

			SoundManager._SoundManager.PlaySound (SoundType.ButtonNormal, 1);

			yield return new WaitForSeconds (0.1f);

			UIMainManager.Instance.panel_ScoreShop.SetActive (true);

			MainUI.Instance.curPanel = UIMainManager.Instance.panel_ScoreShop;
			MainUI.Instance.panelForBack = UIMainManager.Instance.panel_ScoreShop;
			MainUI.Instance.canClick = true;
			this.gameObject.SetActive (false);
		}
	}

	IEnumerator ReturnBack ()
	{
		if (MainUI.Instance.canClick) {
			MainUI.Instance.canClick = false;

			SoundManager._SoundManager.PlaySound (SoundType.ButtonReturn, 1);

			yield return new WaitForSeconds (0.1f);

			UIMainManager.Instance.playerSelect.gameObject.SetActive (true);

			MainUI.Instance.curPanel = UIMainManager.Instance.playerSelect.gameObject;
			MainUI.Instance.panelForBack = UIMainManager.Instance.playerSelect.gameObject;
			MainUI.Instance.canClick = true;
			this.gameObject.SetActive (false);
		}
	}
}
