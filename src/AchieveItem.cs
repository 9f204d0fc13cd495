/*
 * Shows one achievement row from its AchievementPro data and lets the player claim its reward.
 * InitItem must run after achievementPro is assigned. It sets the description and the title and
 * icon sprites, then sets the progress, reward and button widgets according to achieveStatus.
 * ReceiveReward locks MainUI's shared canClick flag and disables the button. It then hands a
 * Reward built from the same data to UIPanelAchieve and MainUI, and unlocks again.
 */
using UnityEngine;
using System.Collections;

public class AchieveItem : MonoBehaviour {
	
	public AchievementPro achievementPro;
	
	public tk2dTextMesh desc;
	public tk2dTextMesh progress;
	public tk2dTextMesh rewardDesc;
	public GameObject b_Receive;
	public tk2dSprite s_RewardIcon;
	public tk2dSprite t_Title1;
	public tk2dSprite t_Title3;
	public tk2dSprite s_ItemIcon;
	
	public void InitItem(){
		
		//设置条目头部三个图片
		desc.text = achievementPro.content;
		
		// Sprite names are built by appending a value to a fixed prefix, e.g. level 3 gives
		// "Num3", so every type and level needs a matching sprite.
		t_Title1.SetSprite("T_Achieve_"+ achievementPro.type);
		t_Title3.SetSprite("Num"+achievementPro.level);
		
		s_ItemIcon.SetSprite("Icon"+achievementPro.type);
		
		// Underway and Ready fill the same widgets and differ only in whether the receive button
		// is active; any other status leaves every widget as it was.
		switch(achievementPro.achieveStatus){
			case AchievementStatus.Underway:
				b_Receive.SetActive(false);
				progress.text = "进度 "+achievementPro.progress+"/"+achievementPro.goal;
				rewardDesc.text = "奖励    x"+achievementPro.rewardNum;
				s_RewardIcon.gameObject.SetActive(true);
				// Any reward type other than Gold, SpeSkill or Drumstick shows the "Shield" icon.
				switch(achievementPro.rewardType){
					case RewardType.Gold:
						s_RewardIcon.SetSprite("Gold2");
						break;
					case RewardType.SpeSkill:
						s_RewardIcon.SetSprite("SpeAttack");
						break;
					case RewardType.Drumstick:
						s_RewardIcon.SetSprite("Drumstick");
						break;
					default:
						s_RewardIcon.SetSprite("Shield");
						break;
				}
				// Button_Receive 设置不可用
				break;
			case AchievementStatus.Ready:
				b_Receive.SetActive(true);
				progress.text = "进度 "+achievementPro.progress+"/"+achievementPro.goal;
				rewardDesc.text = "奖励    x"+achievementPro.rewardNum;
				s_RewardIcon.gameObject.SetActive(true);
				switch(achievementPro.rewardType){
					case RewardType.Gold:
						s_RewardIcon.SetSprite("Gold2");
						break;
					case RewardType.SpeSkill:
						s_RewardIcon.SetSprite("SpeAttack");
						break;
					case RewardType.Drumstick:
						s_RewardIcon.SetSprite("Drumstick");
						break;
					default:
						s_RewardIcon.SetSprite("Shield");
						break;
				}
				// Button_Receive 设置可用
				break;
			case AchievementStatus.Received:
				b_Receive.SetActive(false);
				progress.text = "IsReceived";
				rewardDesc.text = string.Empty;
				s_RewardIcon.gameObject.SetActive(false);
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Hands out the reward once per press; canClick on MainUI is shared, so a second press
	/// anywhere is ignored until this one finishes.
	/// </summary>
	IEnumerator ReceiveReward(){
		if(MainUI.Instance.canClick){
			
			MainUI.Instance.canClick = false;
			
			SoundManager._SoundManager.PlaySound(SoundType.UpgradeSuccess);
			
			b_Receive.GetComponent<tk2dSprite>().SetSprite("B_Receive_2");
			b_Receive.collider.enabled = false;
			
			// The pressed sprite stays visible for this 0.1 s while canClick is still false, so no
			// other press can start meanwhile.
			yield return new WaitForSeconds(0.1f);
			
			Reward reward = new Reward();
			reward.rewardType = achievementPro.rewardType;
			reward.rewardNum = achievementPro.rewardNum;
			
			UIPanelAchieve._Instance.RewardDisplay(reward);
			MainUI.Instance.UpdateGoods(reward);
			MainUI.Instance.UpdateAchieve(achievementPro.type);
			b_Receive.GetComponent<tk2dSprite>().SetSprite("B_Receive_1");
			b_Receive.collider.enabled = true;
			// If canClick was already false on entry, the coroutine does nothing: no sound and no
			// sprite change.
			MainUI.Instance.canClick = true;
		}
	}
	
}
