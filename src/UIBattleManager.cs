using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Battle HUD: hero head, HP and weapon bars, gold and prop counters, boss name and blood bars, and
/// the victory, endless-victory and revive panels. Awake sets the static instance.
/// </summary>
public class UIBattleManager : MonoBehaviour {
	
	public static UIBattleManager instance;
	
	public tk2dSprite headSprite;
	public Transform hpBar;
	public tk2dTextMesh t_Hp;
	public Transform weaponBar;
	public tk2dTextMesh t_Gold;
	public tk2dTextMesh t_Shield;
	public tk2dTextMesh t_Drum;
	public tk2dTextMesh t_SpeAttack;
	
	public tk2dTextMesh bossName;
	public GameObject bossBloodBar;
	public GameObject bossBloodBar_1;
	public GameObject bossBloodBar_2;
	
	public GameObject victory;
	public GameObject endLessVictory;
	public GameObject revive;
	
	//一次购买得到的道具数
	public int buyCount = 5;
	private ShopItemType buyType;
	
	static readonly Dictionary<MonsterType, string> bossNames = new Dictionary<MonsterType, string> {
		{ MonsterType.BossLvBu, "吕布" },
		{ MonsterType.BossZhangjiao, "张角" },
		{ MonsterType.BossDongzhuo, "董卓" },
		{ MonsterType.BossDiaoChan, "貂蝉" },
		{ MonsterType.BossCaiWenji, "蔡文姬" },
		{ MonsterType.BossYuanShao, "袁绍" },
		{ MonsterType.BossSunShangxiang, "孙尚香" }
	};
	
	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// The bar's x scale is the fraction of HP left, e.g. 150 of 600 gives 0.25.
	/// </summary>
	public void UpdateHpDisplay(int cur, int max){
		hpBar.localScale = new Vector3((float)cur/(float)max, 1, 1);
		t_Hp.text = cur.ToString() + "/" + max.ToString();
	}
	
	/// <summary>
	/// ratio runs from 1 down to 0 while a raised weapon level lasts.
	/// </summary>
	public void UpdateWeaponBar(float ratio){
		weaponBar.localScale = new Vector3(ratio, 1, 1);
	}
	
	public void UpdateGoldCount(int count){
		t_Gold.text = count.ToString();
	}
	
	public void UpdateShieldCount(int count){
		t_Shield.text = count.ToString();
	}
	
	public void UpdateDrumCount(int count){
		t_Drum.text = count.ToString();
	}
	
	public void UpdateSpeAttackCount(int count){
		t_SpeAttack.text = count.ToString();
	}
	
	/// <summary>
	/// The boss's name over its blood bar; other monsters show none.
	/// </summary>
	public void BossNameDisplay(MonsterType type){
		string name;
		bossName.text = bossNames.TryGetValue(type, out name) ? name : string.Empty;
	}
	
	/// <summary>
	/// Called from a use button when both counters of the prop are empty. The click flag stays
	/// cleared until BuyPropFinish receives the payment's answer.
	/// </summary>
	public void BuyProp(ShopItemType type){
		if (MainUI.Instance.canClick) {
			MainUI.Instance.canClick = false;
			buyType = type;
			switch (type) {
				case ShopItemType.Drumstick:
					MainUI.Instance.Pay(ToolType.TOOL4, gameObject, "BuyPropFinish");
					break;
				case ShopItemType.Shield:
					MainUI.Instance.Pay(ToolType.TOOL5, gameObject, "BuyPropFinish");
					break;
				case ShopItemType.SpeAttack:
					MainUI.Instance.Pay(ToolType.TOOL6, gameObject, "BuyPropFinish");
					break;
				default:
					MainUI.Instance.canClick = true;
					break;
			}
		}
	}
	
	/// <summary>
	/// Callback named in Pay. A paid answer adds buyCount to the saved stock and to the battle's
	/// shop counter, and shows free plus shop count as the use buttons do.
	/// </summary>
	void BuyPropFinish(bool success){
		if (success) {
			MainUI.Instance.AddProps(buyType, buyCount);
			PlayerInfo info = SceneManager.instance.tPlayerInfo;
			switch (buyType) {
				case ShopItemType.Drumstick:
					info.iDrumCount += buyCount;
					UpdateDrumCount(info.freeDrumstickNum + info.iDrumCount);
					break;
				case ShopItemType.Shield:
					info.iShieldCount += buyCount;
					UpdateShieldCount(info.freeShieldNum + info.iShieldCount);
					break;
				case ShopItemType.SpeAttack:
					info.iSpeAttackCount += buyCount;
					UpdateSpeAttackCount(info.freeSpeAttackNum + info.iSpeAttackCount);
					break;
			}
		}
		MainUI.Instance.canClick = true;
	}
	
	public void BattleVictory(){
		victory.SetActive(true);
	}
	
	/// <summary>
	/// All endless levels are cleared; the player can no longer be hurt.
	/// </summary>
	public void EndLessVictory(){
		Controller.Instance.isInvincible = true;
		endLessVictory.SetActive(true);
		SaveEndLess();
	}
	
	/// <summary>
	/// The hero is dead. While reborns used stay below the revival skill's count the game pauses
	/// and offers the revive panel; otherwise the battle ends.
	/// </summary>
	public void IsDead(){
		if (SceneManager.instance.iUseReborn < SceneManager.instance.tPlayerInfo.iRevival) {
			Time.timeScale = 0;
			revive.SetActive(true);
		} else {
			SaveEndLess();
			SceneManager.instance.ExitBattle();
		}
	}
	
	//复活按钮
	void ReBorn(){
		revive.SetActive(false);
		Time.timeScale = 1;
		SceneManager.instance.AddUseReborn();
		Controller.Instance.gameObject.SetActive(true);
		Controller.Instance.ReBorn();
	}
	
	//放弃复活按钮
	void GiveUp(){
		revive.SetActive(false);
		SaveEndLess();
		SceneManager.instance.ExitBattle();
	}
	
	/// <summary>
	/// An endless run's score and the levels it cleared go into the endless record.
	/// </summary>
	void SaveEndLess(){
		if (MainUI.Instance.battleType == BattleType.EndLess) {
			MainUI.Instance.SaveEndLessResult(Controller.Instance.totalScore, SceneManager.instance.iLevel - 1);
		}
	}
}
