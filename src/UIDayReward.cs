/*
 * Runs the seven-day login panel. DayRewards marks earlier days as received, highlights today and
 * hands that day's rewards to MainUI. GetDayRewards then marks today as received, plays the reward
 * tip and waits on its isFinish flag. After that it may show a first-game tip, then closes the
 * panel. DayRewards must run first, because it sets todayIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Seven-day login bonus panel; todayIndex holds the zero-based index of today's item.
/// </summary>
public class UIDayReward : MonoBehaviour
{
	public DayRewardItem[] items;
	public GameObject effect;
	int todayIndex;
	public UIDayRewardTip uiDayRewardTip;
	public GameObject boxTip;
	
	/// <summary>
	/// day runs from 1 to 7. For example, day 3 marks items 0 and 1 as received and leaves items 2
	/// to 6 glowing.
	/// </summary>
	public void DayRewards (int day)
	{
		todayIndex = day - 1;

		for (int i = 0; i < todayIndex;i++) {
			items [i].effect.SetActive (false);
			items [i].s_IsReceived.SetActive (true);
		}

		for (int i = todayIndex; i < 7; i++) {
			items [i].effect.SetActive (true);
			items [i].s_IsReceived.SetActive (false);
		}
		effect.transform.position = new Vector3 (items [todayIndex].transform.position.x, items [todayIndex].transform.position.y, effect.transform.position.z);

		// Only day 7 gets the larger 1.2 highlight scale.
		if (day < 7) {
			effect.transform.localScale = Vector3.one;
		} else {
			effect.transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
		}


		// Rewards are granted here, before GetDayRewards runs.
		DayReward tempDayReward = new DayReward (day);
		//更新货币、体力、武器之类的
		MainUI.Instance.UpdateGoods (tempDayReward.rewards);
	}

	IEnumerator DisplayBox ()
	{
		boxTip.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		boxTip.SetActive (false);
	}

	IEnumerator GetDayRewards ()
	{


		items [todayIndex].effect.SetActive (false);
		items [todayIndex].s_IsReceived.SetActive (true);

		uiDayRewardTip.gameObject.SetActive (true);
		uiDayRewardTip.tipNumber = todayIndex;
		uiDayRewardTip.isFinish = false;
		// Polls once per frame until the tip's Display coroutine sets isFinish.
		while (!uiDayRewardTip.isFinish) {
			yield return 0;
		}
		if (MainUI.Instance.GetGamestatus ()) {

			GameObject tips = Instantiate (Resources.Load ("UI/Tips_FirstGame", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			tips.transform.parent = UIMainManager.Instance.transform;
			tips.transform.localPosition = new Vector3 (0f, 0f, -63f);
			tips.transform.localScale = Vector3.one;
		}

		uiDayRewardTip.gameObject.SetActive (false);
		this.gameObject.SetActive (false);
	}
}
