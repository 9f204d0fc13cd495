/*
 * Shows the endless-mode panel with the current score, target score and up to four rewards.
 * EnterBattle gates on MainUI.canClick, then either enters directly or shows the unlock tips
 * frame. Entering charges 10000 gold to load the battle. Close uses the same click lock to hide
 * the panel.
 */
using UnityEngine;
using System.Collections;

public class EndlessBattle : MonoBehaviour {

	public tk2dTextMesh t_curScore;
	public tk2dTextMesh t_tarScore;
	public RewardItem[] rewards;
	public UIPlayerSelect uiPlayerSelect;

	void OnEnable()
	{
		Init();
	}
	
	/// <summary>
	/// Refreshes the panel from MainUI.GetEndLessInfo each time it is enabled.
	/// </summary>
	void Init()
	{
		EndlessInfo info=MainUI.Instance.GetEndLessInfo();
		t_curScore.text=info.curScore.ToString();
		t_tarScore.text=info.tarScore.ToString();
		
		int rewardsCount=info.rewards.Count;
		// Reward slots map one-to-one onto info.rewards, so the rewards array needs at least four
		// entries. info.rewards may not hold more than the array.
		for(int i=0;i<rewardsCount;i++)
		{
			rewards[i].gameObject.SetActive(true);
			switch(info.rewards[i].rewardType)
			{
			case RewardType.Drumstick:
				rewards[i].s_Reward.SetSprite("Drumstick");
				break;
			case RewardType.Shield:
				rewards[i].s_Reward.SetSprite("Shield");
				break;
			case RewardType.SpeSkill:
				rewards[i].s_Reward.SetSprite("SpeAttack");
				break;
			case RewardType.Gold:
				rewards[i].s_Reward.SetSprite("Gold2");
				break;
			// An unlisted reward type leaves the slot's previous sprite in place, but its count is
			// still written.
			default:break;
			}
			rewards[i].count_Reward.text="x"+info.rewards[i].rewardNum.ToString();
		}
		// Slots past the reward count are hidden. For example, with two rewards, slots 2 and 3 are
		// turned off.
		for(int i=rewardsCount;i<4;i++)
		{
			rewards[i].gameObject.SetActive(false);
		}
	}
	
	IEnumerator EnterBattle()
	{
		while(true)
		{
			if(MainUI.Instance.canClick)
			{
				MainUI.Instance.canClick=false;
				SoundManager._SoundManager.PlaySound(SoundType.BattleBegin,1);
				yield return new WaitForSeconds(0.1f);
				MainUI.Instance.canClick=true;
				// ChangeSelect runs before the player-status check, so the selection is updated on
				// both branches.
				uiPlayerSelect.ChangeSelect();
				if(MainUI.Instance.GetPlayerStatus())
				{
					Entering();
				}else
				{
					UIMainManager.Instance.tips_Unlock.SetActive(true);
					UITipsFrame tipsFrame= UIMainManager.Instance.tips_Unlock.GetComponent<UITipsFrame>();
					// The tips frame is given this panel and the Endless battle type as context.
					tipsFrame.parentObj=this;
					tipsFrame.battleType=BattleType.EndLess;
					tipsFrame.InitPlayerTips();
				}
				break;
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Closes the unlock tips if it is showing, then tries to spend 10000 gold. On success it sets
	/// the battle type and loads the battle; otherwise it shows t_False. The panel is hidden in
	/// both cases.
	/// </summary>
	public void Entering()
	{
		if(UIMainManager.Instance.tips_Unlock.activeSelf)
		{
			UIMainManager.Instance.tips_Unlock.SetActive(false);
		}
		if(MainUI.Instance.UseGold(10000))
		{
			MainUI.Instance.battleType=BattleType.EndLess;
			MainUI.Instance.LoadBattle();
			gameObject.SetActive(false);
		}else
		{
			UIMainManager.Instance.t_False.SetActive(true);
			gameObject.SetActive(false);
		}
	}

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
