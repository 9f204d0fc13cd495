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
	/// Fills the score texts and up to four reward slots; slots past the reward count are hidden.
	/// </summary>
	void Init()
	{
		EndlessInfo info=MainUI.instance.GetEndLessInfo();
		t_curScore.text=info.curScore.ToString();
		t_tarScore.text=info.tarScore.ToString();
		
		int rewardsCount=info.rewards.Count;
		// More than four rewards would index past the slot array.
		for(int i=0;i<rewardsCount;i++)
		{
			rewards[i].gameObject.SetActive(true);
			switch(info.rewards[i].tRewardType)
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
			default:break;
			}
			// Shown as "x" plus the count, for example "x3".
			rewards[i].count_Reward.text="x"+info.rewards[i].rewardCount.ToString();
		}
		for(int i=rewardsCount;i<4;i++)
		{
			rewards[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Waits for a press, plays the start sound, then either enters or asks to unlock the player
	/// first.
	/// </summary>
	IEnumerator EnterBattle()
	{
		while(true)
		{
			if(MainUI.instance.mouseDown)
			{
				// The press flag is cleared for 0.1 s so the same press cannot trigger other
				// buttons.
				MainUI.instance.mouseDown=false;
				SoundManager.instance.PlaySound(SoundType.BattleBegin,1);
				yield return new WaitForSeconds(0.1f);
				MainUI.instance.mouseDown=true;
				uiPlayerSelect.ChangeSelect();
				if(MainUI.instance.GetPlayerStatus())
				{
					Entering();
				}else
				{
					UIMainManager.instance.tips_Unlock.SetActive(true);
					UITipsFrame tipsFrame= UIMainManager.instance.tips_Unlock.GetComponent<UITipsFrame>();
					// The unlock tip calls back into this panel to continue entering endless mode.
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
	/// Starting costs 10000 coins; without enough the panel closes and the failure tip shows
	/// instead.
	/// </summary>
	public void Entering()
	{
		// Hides the unlock tip if entry came through it.
		if(UIMainManager.instance.tips_Unlock.activeSelf)
		{
			UIMainManager.instance.tips_Unlock.SetActive(false);
		}
		if(MainUI.instance.UseGold(10000))
		{
			MainUI.instance.TargetBattle=BattleType.EndLess;
			MainUI.instance.LoadBattle();
			gameObject.SetActive(false);
		}else
		{
			UIMainManager.instance.t_False.SetActive(true);
			gameObject.SetActive(false);
		}
	}

	IEnumerator Close()
	{
		while(true)
		{
			if(MainUI.instance.mouseDown)
			{
				MainUI.instance.mouseDown=false;
				SoundManager.instance.PlaySound(SoundType.ButtonNormal,1);
				yield return new WaitForSeconds(0.1f);
				MainUI.instance.mouseDown=true;
				gameObject.SetActive(false);
				break;
			}
			yield return 0;
		}
	}

}
