/*
 * Shows skill levels as frames and point sprites, and lets the player select a skill and spend
 * gold to upgrade it. Each time the panel is enabled it rebuilds every icon from MainUI's skill
 * data, then may start a tutorial chain. In that chain each coroutine moves a guide button and
 * hand, then routes the button's tap message to the next step: GuideSelectSkill, SelectSkillOne,
 * GuideUpgradeSkill, UpgradeSkillOne, GuideAchieve, GuideReturn, ReturnBack. The selected skill id
 * and button are kept across calls. Skill ids map to icons as id-1001, and most actions take
 * MainUI's canClick lock.
 */
using UnityEngine;
using System.Collections;

public class UIPanelSkill : MonoBehaviour {
	
	public static UIPanelSkill MySingleton;
	
	/// <summary>
	/// Stays -1 until a skill is selected. Upgrade code uses currentClickSkillId-1001 as the
	/// skillsIcon index, so skill 1001 is icon 0.
	/// </summary>
	int currentClickSkillId = -1;
	/// <summary>
	/// Holds the last selected button, so the next selection or InitPanel can hide its highlight
	/// and re-enable its collider.
	/// </summary>
	SkillButton currentSkillButton;

	public GameObject ui_PlayerSelect;

	public SkillButton[] skillsIcon;
	public tk2dTextMesh skillTitle;
	public tk2dTextMesh skillDesc;
	public GameObject buttonConfirm;
	public GameObject buttonConfirmOnce;
	public tk2dTextMesh goldCount;

	public GameObject skill_Main;

	public GameObject guideFrame;    //确定引导时需要显示的内容
	public GameObject b_Guide;
	public GuideHand guideHand;
	public SkillButton skillTwo;
	
	public GameObject effect_Upgrade;
	public GameObject[] redPoints;

	void Awake(){
		MySingleton = this;
		// Same aspect rule as the shops: at height/width 2.0 the panel goes to y = -0.82 and yBar
		// = 6.59.
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f) > 0.05f){
			skill_Main.transform.localPosition = new Vector3(-5f, 2.64f*((float)Screen.height/(float)Screen.width) - 6.1f, -1f);
			skill_Main.GetComponent<tk2dUIScrollableArea>().yBar = -6.43f*((float)Screen.height/(float)Screen.width) + 19.45f;		
		}
	}
	
	void OnEnable(){
		InitPanel();
		// A step value of 3 starts the tutorial at selecting a skill, and 4 resumes it at the
		// return-button step. Any other value runs no guide.
		switch(MainUI.Instance.uiGuideFinish){
		case 3:
			StartCoroutine("GuideSelectSkill");
			break;
		case 4:
			StartCoroutine("GuideAchieve");
			break;
		default:
			break;
		}
	}
	
	void InitPanel(){
		SkillProp[] skillProps = MainUI.Instance.GetSkillPoints();
		// Icons 0-3 use three tiers checked from the highest down, so a skill that qualifies for
		// Hard never gets the Normal frame. Icons 4-9 only fill points 0..lv-1.
		for(int i=0;i<10;i++){
			if(i<4){
				// In the Hard tier, points at indexes up to lv-11 are filled. For example lv 12
				// fills points 0-1 and clears 2-4, and lv 10 fills none.
				if(skillProps[i].degree > DegreeType.Easy && skillProps[i].lv >= 10){
					skillsIcon[i].GetComponent<tk2dSprite>().SetSprite("S_SkillFrame_Hard");
					for(int m=0;m<5;m++){
						if(m <= skillProps[i].lv - 11){
							skillsIcon[i].points[m].GetComponent<tk2dSprite>().SetSprite("Hard_Point2");
						}
						else{
							skillsIcon[i].points[m].GetComponent<tk2dSprite>().SetSprite("Hard_Point1");
						}
					}
				}
				else if(skillProps[i].degree > DegreeType.Zero && skillProps[i].lv >= 5){
					skillsIcon[i].GetComponent<tk2dSprite>().SetSprite("S_SkillFrame_Normal");
					for(int m=0;m<5;m++){
						if(m <= skillProps[i].lv - 6){
							skillsIcon[i].points[m].GetComponent<tk2dSprite>().SetSprite("Normal_Point2");
						}
						else{
							skillsIcon[i].points[m].GetComponent<tk2dSprite>().SetSprite("Normal_Point1");
						}
					}
				}
				else{
					for(int m=0;m<5;m++){
						if(m <= skillProps[i].lv - 1){
							skillsIcon[i].points[m].GetComponent<tk2dSprite>().SetSprite("Point2");
						}
						else{
							skillsIcon[i].points[m].GetComponent<tk2dSprite>().SetSprite("Point1");
						}
					}
				}
			}
			else{
				for(int k=0;k<skillProps[i].lv;k++){
					skillsIcon[i].points[k].GetComponent<tk2dSprite>().SetSprite("Point2");
				}
			}
		}
		// Text and buttons are cleared because DisPlaySkill only repopulates them once a skill is
		// chosen.
		skillTitle.text = string.Empty;
		skillDesc.text = string.Empty;
		buttonConfirm.SetActive(false);
		buttonConfirmOnce.SetActive(false);
		goldCount.text = string.Empty;
		if(currentSkillButton != null){
			currentSkillButton.s_BeSelect.SetActive(false);
			currentSkillButton.collider.enabled = true;
		}
		RedPointStatus();
	}

	/// <summary>
	/// canUpgrade[i] drives redPoints[i], so redPoints needs at least as many entries as MainUI
	/// returns.
	/// </summary>
	void RedPointStatus(){
		bool[] canUpgrade = MainUI.Instance.GetAllSkillGold();  //获取技能是否能升级
		int len = canUpgrade.Length;
		for(int i=0;i<len;i++){
			redPoints[i].SetActive(canUpgrade[i]);
		}
	}
	
	IEnumerator ReturnBack(){   //返回之前的UI
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1); 
			yield return new WaitForSeconds(0.1f);
			SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1);  
			ui_PlayerSelect.SetActive(true);

			MainUI.Instance.curPanel = ui_PlayerSelect;
			MainUI.Instance.panelForBack = ui_PlayerSelect;

			MainUI.Instance.canClick = true;
			this.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The lock is held only while the previous selection is undone and the new one is shown.
	/// </summary>
	public void SelectSkill(int id, SkillButton sb){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			
			if(currentSkillButton != null){
				currentSkillButton.s_BeSelect.SetActive(false);
				currentSkillButton.collider.enabled = true;
			}
			currentSkillButton = sb;
			SoundManager._SoundManager.PlaySound(SoundType.SelectSkill, 1);
			
			DisPlaySkill(id);
			
			MainUI.Instance.canClick = true;
		}
	}

	void DisPlaySkill(int id){
		currentClickSkillId = id;
		// Index 0 of the returned array is the title and 1 the description. Index 2 is the gold
		// cost, or "-1" for no upgrade. Index 3 is "-1" when the once button must stay hidden.
		string[] skillDescription = MainUI.Instance.GetSkillDesc(id);
		skillTitle.text = skillDescription[0];
		if(skillDescription[2] != "-1"){
			skillDesc.text = skillDescription[1];
			// UpgradeSkill later parses goldCount.text, so the cost string set here is the one
			// that gets spent.
			goldCount.text = skillDescription[2];
			buttonConfirm.SetActive(true);
			if(skillDescription[3] != "-1")
				buttonConfirmOnce.SetActive(true);
			else
				buttonConfirmOnce.SetActive(false);
		}
		else{
			skillDesc.text = skillDescription[1];
			buttonConfirm.SetActive(false);
			buttonConfirmOnce.SetActive(false);
		}
	}

	public void UpgradeSkill(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			// UseGold's result decides the branch: on success the level changes, otherwise only
			// the t_False notice appears.
			bool isOk = MainUI.Instance.UseGold(int.Parse(goldCount.text));
			if(isOk){
				SoundManager._SoundManager.PlaySound(SoundType.UpgradeSuccess, 1);
				// Turning the effect off before turning it on makes SetActive(true) a fresh
				// activation even while the effect is already showing.
				if(effect_Upgrade.activeSelf){
					effect_Upgrade.SetActive(false);
				}
				effect_Upgrade.SetActive(true);
				effect_Upgrade.transform.position = new Vector3(skillsIcon[currentClickSkillId - 1001].transform.position.x, skillsIcon[currentClickSkillId - 1001].transform.position.y, effect_Upgrade.transform.position.z);
				// The level is written first and then read back through GetSkillLevel, so the
				// redraw below uses the new level.
				MainUI.Instance.ChangeSkillXml(currentClickSkillId);

				SkillProp sk = MainUI.Instance.GetSkillLevel(currentClickSkillId);

				// Each upgrade changes one point, so only that point is redrawn. Reaching lv 10
				// (Hard) or lv 5 (Normal) swaps the frame and resets all five points to empty. Lv
				// 11 then fills point 0, lv 6 fills Normal point 0, and a basic lv 3 fills point
				// 2.
				if(sk.degree > DegreeType.Easy && sk.lv >= 10){
					if(sk.lv == 10){
						skillsIcon[currentClickSkillId - 1001].GetComponent<tk2dSprite>().SetSprite("S_SkillFrame_Hard");
						for(int p=0;p<5;p++){
							skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Hard_Point1");
						}
					}
					else{
						skillsIcon[currentClickSkillId - 1001].points[sk.lv - 11].GetComponent<tk2dSprite>().SetSprite("Hard_Point2");
					}
				}
				else if(sk.degree > DegreeType.Zero && sk.lv >= 5){
					if(sk.lv == 5){
						skillsIcon[currentClickSkillId - 1001].GetComponent<tk2dSprite>().SetSprite("S_SkillFrame_Normal");
						for(int p=0;p<5;p++){
							skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Normal_Point1");
						}
					}
					else{
						skillsIcon[currentClickSkillId - 1001].points[sk.lv - 6].GetComponent<tk2dSprite>().SetSprite("Normal_Point2");
					}
				}
				else{
					skillsIcon[currentClickSkillId - 1001].points[sk.lv - 1].GetComponent<tk2dSprite>().SetSprite("Point2");
				}
				// The description is re-read so the cost and button visibility match the new
				// level. Red points are refreshed because gold was spent.
				DisPlaySkill(currentClickSkillId);
				RedPointStatus();
			}
			else{
				UIMainManager.Instance.t_False.SetActive(true);
			}
			MainUI.Instance.canClick = true;
		}
	}

	/// <summary>
	/// Unlike UpgradeSkill, this does not check or set the canClick lock, and it redraws every point
	/// because it may jump more than one level. E.g. Normal level 7 fills points 0-1 and clears
	/// 2-4.
	/// </summary>
	public void UpgradeSkillOnce(){
		SoundManager._SoundManager.PlaySound(SoundType.UpgradeSuccess, 1);
		if(effect_Upgrade.activeSelf){
			effect_Upgrade.SetActive(false);
		}
		effect_Upgrade.SetActive(true);
		effect_Upgrade.transform.position = new Vector3(skillsIcon[currentClickSkillId - 1001].transform.position.x, skillsIcon[currentClickSkillId - 1001].transform.position.y, effect_Upgrade.transform.position.z);
		MainUI.Instance.ChangeSkillXmlOnce(currentClickSkillId);
		SkillProp sk = MainUI.Instance.GetSkillLevel(currentClickSkillId);
		if(sk.degree > DegreeType.Easy && sk.lv >= 10){
			skillsIcon[currentClickSkillId - 1001].GetComponent<tk2dSprite>().SetSprite("S_SkillFrame_Hard");
			// Loop bounds p<lv-10 match InitPanel's m<=lv-11. For example Hard lv 13 fills points
			// 0-2 and clears 3-4.
			for(int p=0;p<(sk.lv - 10);p++){
				skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Hard_Point2");
			}
			for(int p=(sk.lv - 10);p<5;p++){
				skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Hard_Point1");
			}
		}
		else if(sk.degree > DegreeType.Zero && sk.lv >= 5){
			skillsIcon[currentClickSkillId - 1001].GetComponent<tk2dSprite>().SetSprite("S_SkillFrame_Normal");
			for(int p=0;p<(sk.lv - 5);p++){
				skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Normal_Point2");
			}
			for(int p=(sk.lv - 5);p<5;p++){
				skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Normal_Point1");
			}
		}
		else{
			for(int p=0;p<sk.lv;p++){
				skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Point2");
			}
			for(int p=sk.lv;p<5;p++){
				skillsIcon[currentClickSkillId - 1001].points[p].GetComponent<tk2dSprite>().SetSprite("Point1");
			}
		}
		DisPlaySkill(currentClickSkillId);
		RedPointStatus();
	}

	IEnumerator GuideSelectSkill(){   //选择技能的指引
		guideFrame.SetActive(true);
		// Waits one frame after showing the frame, so the guide button and hand are placed on the
		// following frame.
		yield return 0;
		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(skillTwo.transform.position.x - 20f, skillTwo.transform.position.y, 0f);
		b_Guide.transform.localScale = new Vector3(3.5f, 2.5f, 1f);
		// The button stays disabled while it is moved and retargeted, and is re-enabled only once
		// its tap is routed to SelectSkillOne.
		b_Guide.GetComponent<tk2dButton>().enabled = false;
		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		Vector3 handPos = new Vector3(skillTwo.transform.position.x - 20f, skillTwo.transform.position.y, guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = handPos;
		guideHand.Guide();
		
		b_Guide.GetComponent<tk2dButton>().targetObject = this.gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "SelectSkillOne";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	void SelectSkillOne(){
		// Selects skill 1002, icon index 1, as if skillTwo had been tapped. guideFrame and b_Guide
		// stay active for the next step.
		SelectSkill(1002, skillTwo);
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		StartCoroutine("GuideUpgradeSkill");
	}

	IEnumerator GuideUpgradeSkill(){   //升级技能的指引
		// b_Guide is still active from the previous step, so here it is only moved onto the
		// confirm button that DisPlaySkill has just shown.
		b_Guide.transform.localPosition = new Vector3(buttonConfirm.transform.position.x - 20f, buttonConfirm.transform.position.y, 0f);
		b_Guide.transform.localScale = new Vector3(3.5f, 1.5f, 1f);
		b_Guide.GetComponent<tk2dButton>().enabled = false;
		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.identity;
		Vector3 guidePos = new Vector3(buttonConfirm.transform.position.x - 20f, buttonConfirm.transform.position.y, guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = guidePos;
		guideHand.Guide();
		yield return 0;
		b_Guide.GetComponent<tk2dButton>().targetObject = this.gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "UpgradeSkillOne";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	void UpgradeSkillOne(){
		// UpgradeSkill still checks the lock and gold, but the guide step is finished and the
		// chain continues whether or not the upgrade succeeded.
		UpgradeSkill();
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		MainUI.Instance.FinishUIGuideStep();
		StartCoroutine("GuideAchieve");
	}
	
	IEnumerator GuideAchieve(){  //点击成就的指引
		guideFrame.SetActive(true);
		b_Guide.SetActive(true);
		// Points the guide at UIMainManager's return button. This step is also entered directly
		// from OnEnable when the step value is 4.
		b_Guide.transform.localPosition = new Vector3(UIMainManager.Instance.b_Return.position.x - 20f, UIMainManager.Instance.b_Return.position.y, 0f);
		b_Guide.transform.localScale = new Vector3(2.5f, 1f, 1f);
		b_Guide.GetComponent<tk2dButton>().enabled = false;
		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		Vector3 handPos = new Vector3(UIMainManager.Instance.b_Return.position.x - 20f, UIMainManager.Instance.b_Return.position.y, guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = handPos;
		guideHand.Guide();
		yield return 0;
		
		b_Guide.GetComponent<tk2dButton>().targetObject = this.gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "GuideReturn";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}
	
	void GuideReturn(){
		// The hand and frame are hidden before the return, so they are no longer showing when this
		// panel closes.
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		// ReturnBack only runs if canClick is true at that moment, so if the lock is held this tap does
		// nothing.
		StartCoroutine("ReturnBack");
	}

	void ButtonOnce(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1);
			// The tip is created under this panel, and the lock covers only this synchronous
			// setup.
			GameObject tips = Instantiate(Resources.Load("UI/Tips_Once", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			tips.transform.parent = this.transform;
			tips.transform.localPosition = new Vector3(0f, 0f, -5f);
			// Resources path "UI/Tips_Once" must exist and hold a Tips_Once component, or tips or the
			// component lookup is null.
			tips.GetComponent<Tips_Once>().t_Count.text = MainUI.Instance.GetSkillPrice(currentClickSkillId);
			MainUI.Instance.canClick = true;
		}
	}
}

/// <summary>
/// Holds one skill's tier and level. The default is Easy at lv 0, which the basic tier draws with
/// no points filled.
/// </summary>
public class SkillProp{
	public DegreeType degree;
	public int lv;
	
	public SkillProp(){
		degree = DegreeType.Easy;
		lv = 0;
	}
}
