/*
 * Achievement popup. InitItem fills the text and sprites from achievementPro. Each enable runs
 * DisableItself, which keeps the item invisible briefly, pops it in at double scale, shrinks it
 * into place and then deactivates it.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class TipsAchieveItem : MonoBehaviour
{
	public AchievementPro achievementPro;
	public tk2dTextMesh desc;
	public tk2dTextMesh rewardDesc;
	public tk2dSprite s_RewardIcon;
	public tk2dSprite t_Title1;
	public tk2dSprite t_Title3;
	public tk2dSprite s_ItemIcon;

	void OnEnable()
	{
		StartCoroutine ("DisableItself");
	}

	public void InitItem()
	{
		desc.text = achievementPro.content;
		// Sprite names are built from the achievement type and level, so a matching sprite must
		// exist for every type and level used.
		t_Title1.SetSprite("T_Achieve_" + achievementPro.type);
		t_Title3.SetSprite("Num"+achievementPro.level);
		s_ItemIcon.SetSprite("Icon" + achievementPro.type);
		rewardDesc.text = "奖励      x" + achievementPro.rewardNum.ToString ();
		switch (achievementPro.rewardType) 
		{
		case RewardType.Gold:
			s_RewardIcon.SetSprite("Gold2");
			break;
		case RewardType.SpeSkill:
			s_RewardIcon.SetSprite("SpeAttack");
			break;
		case RewardType.Drumstick:
			s_RewardIcon.SetSprite("Drumstick");
			break;
		// Any reward type other than Gold, SpeSkill and Drumstick shows the Shield icon.
		default:
			s_RewardIcon.SetSprite("Shield");
			break;
		}
	}

	IEnumerator DisableItself()
	{
		// A zero scale keeps the item invisible for the first 0.5 seconds.
		transform.localScale = Vector3.zero;
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (2, 2, 1);
		transform.localPosition = new Vector3(0,-2,-40);
		Vector3 subScale = new Vector3 (-0.1f, -0.1f, 0);
		Vector3 addPos = new Vector3 (0f, -0.2f, 0f);
		// The scale drops by 0.1 each frame from 2 and y rises by 0.2 each frame from -2. It takes
		// roughly ten frames to reach scale 1 at y near 0.
		while(transform.localScale.x>1f)
		{
			transform.localScale += subScale;
			transform.localPosition -= addPos;
			yield return 0;
		}
		yield return new WaitForSeconds (1.5f);
		gameObject.SetActive (false);
	}
}
