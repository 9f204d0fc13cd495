/*
 * A Unity panel with two tabs, partners and formations, each driven by data read from
 * MainUI.Instance. OnEnable always opens the partner tab through SelectPartner and InitPanel,
 * which either refreshes the partner card or rebuilds the three-slot formation ring and its
 * descriptions. MainUI.Instance.canClick serves as a shared input lock: each handler clears it
 * before acting and sets it again when finished. Tutorial steps are chained by pointing the
 * b_Guide button's messageName at the next handler: GuidePartnerActive, PartnerActive,
 * GuideFormatActive, ChooseFormat, GuideFormatProperty, GuideReturn, and finally ReturnBack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPanelPartner : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static UIPanelPartner ins;

	public UIUpper uiUpper;

	public GameObject ui_PlayerSelect;

	public GameObject buttonFormation;
	public GameObject buttonPartner;

	public GameObject buttonChange;
	public GameObject buttonUnlock;
	public GameObject buttonActive;
	public GameObject buttonIsActived;

	public GameObject selectPartner;
	public GameObject selectFormation;

	private PartnerPanelType showType = PartnerPanelType.Partner;

	public GameObject[] partners;

	public Transform partnersTran;

	public GameObject[] formations;
	public tk2dTextMesh[] formationDescs;
	public int curFormat = 0;

	public Transform formatContas;

	public tk2dSprite fMoneyType;
	public tk2dTextMesh goldFormat;

	public tk2dTextMesh partnerName;

	public tk2dTextMesh partnerDesc1;
	public tk2dTextMesh partnerDesc2;
	public tk2dTextMesh partnerDesc3;

	public tk2dSprite pMoneyType;
	public tk2dTextMesh goldCount;

	public tk2dTextMesh t_Hp;
	public tk2dTextMesh t_Attack;
	public tk2dTextMesh t_Speed;

	public GameObject infoFrame;

	public int curPartner = 1;

	public Vector3 pOriPos;
	public Vector3 pFinPos;

	public Vector3 fOriPos;
	public Vector3 fFinPos;

	public Transform[] formatsTran;
	private Transform[] shownFormats;

	private Vector3 beginPos = new Vector3(-9f, 0f, 0f);
	private Vector3 middlePos = new Vector3(0f, 0f, 0f);
	private Vector3 endPos = new Vector3(9f, 0f, 0f);
	private Vector3 zeroPos = new Vector3(-30f, 0f, 0f);

	public GameObject formatDescs;

	public GameObject l_Frame;
	public GameObject r_Frame;

	public GameObject guideFrame;
	public GameObject b_Guide;
	public GuideHand guideHand;
	public Transform b_Change;
	public Transform partnerOne;
	public Transform partnerTwo;
	private string guideStr;

	void Awake(){
		ins = this;
	}

	/// <summary>
	/// Does nothing when canClick is already false. Otherwise it switches back to ui_PlayerSelect
	/// after a 0.1 s pause between the button sound and the UI change sound. It registers that
	/// panel as both curPanel and panelForBack and restores canClick before this object is
	/// deactivated.
	/// </summary>
	IEnumerator ReturnBack(){
		if(MainUI.Instance.canClick){
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
			MainUI.Instance.canClick = false;
			yield return new WaitForSeconds(0.1f);
			SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1f);
			ui_PlayerSelect.SetActive(true);
			MainUI.Instance.curPanel = ui_PlayerSelect;
			MainUI.Instance.panelForBack = ui_PlayerSelect;
			MainUI.Instance.canClick = true;
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Always opens on the partner tab, then resumes whichever tutorial step MainUI.Instance.curState
	/// records.
	/// </summary>
	void OnEnable(){
		UIMainManager.Instance.showType = ShowType.Partner;
		SelectPartner();
		switch(MainUI.Instance.curState){
			case FuncState.GuideTap:
				StartCoroutine("GuidePartnerActive");
				break;
			case FuncState.GuideSex:
				StartCoroutine("GuideFormatActive");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The active tab's button is disabled and shown with its _2 sprite, and the other tab's button
	/// is enabled with its _1 sprite. pOriPos/pFinPos and fOriPos/fFinPos swap so the active button
	/// sits at its Ori position.
	/// </summary>
	private void InitPanel(){
		if(showType == PartnerPanelType.Partner){
			buttonPartner.GetComponent<tk2dButton>().enabled = false;
			buttonPartner.GetComponent<tk2dSprite>().SetSprite("B_Partner_2");
			buttonPartner.transform.localPosition = pOriPos;
			buttonFormation.transform.localPosition = fFinPos;
			buttonFormation.GetComponent<tk2dButton>().enabled = true;
			buttonFormation.GetComponent<tk2dSprite>().SetSprite("B_Format_1");
			selectPartner.SetActive(true);
			selectFormation.SetActive(false);
			UpdatePartnerInfo();
		}else{
			// InitFormat overwrites this with the saved formation. InitFormat must run before
			// UpdateFormatDesc, which indexes every array by curFormat.
			curFormat = 0;
			buttonPartner.GetComponent<tk2dButton>().enabled = true;
			buttonPartner.GetComponent<tk2dSprite>().SetSprite("B_Partner_1");
			buttonPartner.transform.localPosition = pFinPos;
			buttonFormation.transform.localPosition = fOriPos;
			buttonFormation.GetComponent<tk2dButton>().enabled = false;
			buttonFormation.GetComponent<tk2dSprite>().SetSprite("B_Format_2");
			selectFormation.SetActive(true);
			selectPartner.SetActive(false);
			InitFormat();
			UpdateFormatDesc();
		}
	}

	/// <summary>
	/// Expects at least five entries in formations and in the GetFormationDescs result, and six in
	/// formationDescs.
	/// </summary>
	public void UpdateFormatDesc(){
		// 更新五个阵型的描述
		l_Frame.SetActive(true);
		r_Frame.SetActive(true);
		FormationDesc[] fds = MainUI.Instance.GetFormationDescs();
		bool[] states = MainUI.Instance.GetAllPartnerStatus();
		Formation formation;
		for(int i = 0; i < 5; ++i){
			formation = formations[i].GetComponent<Formation>();
			formation.tFormation = fds[i].Content;
			formation.tStatuses = states;
			formation.isActive = !fds[i].isLock;
			formation.InitFormation();
		}
		// 更新当前阵型描述
		formation = formations[curFormat].GetComponent<Formation>();
		formationDescs[0].text = fds[curFormat].Name;
		formationDescs[1].text = fds[curFormat].toughness;
		if(fds[curFormat].isLock){
			formationDescs[1].color = Color.gray;
		}else{
			formationDescs[1].color = new Color(0.576f, 1f, 0.976f);
		}
		formationDescs[2].text = fds[curFormat].attack;
		if(!fds[curFormat].isLock && formation.seats[0].GetComponentInChildren<DragPartner>().isUseableCheck){
			formationDescs[2].color = new Color(0.576f, 1f, 0.976f);
		}else{
			formationDescs[2].color = Color.gray;
		}
		formationDescs[3].text = fds[curFormat].damage;
		if(!fds[curFormat].isLock && formation.seats[1].GetComponentInChildren<DragPartner>().isUseableCheck){
			formationDescs[3].color = new Color(0.576f, 1f, 0.976f);
		}else{
			formationDescs[3].color = Color.gray;
		}
		formationDescs[4].text = fds[curFormat].hp;
		if(!fds[curFormat].isLock && formation.seats[2].GetComponentInChildren<DragPartner>().isUseableCheck){
			formationDescs[4].color = new Color(0.576f, 1f, 0.976f);
		}else{
			formationDescs[4].color = Color.gray;
		}
		formationDescs[5].text = fds[curFormat].speed;
		if(!fds[curFormat].isLock && formation.seats[3].GetComponentInChildren<DragPartner>().isUseableCheck){
			formationDescs[5].color = new Color(0.576f, 1f, 0.976f);
		}else{
			formationDescs[5].color = Color.gray;
		}
		formatDescs.SetActive(true);

		// Exactly one of the three buttons ends up visible. A locked formation shows Unlock with
		// its price and currency sprite; an unlocked one shows Active or IsActived according to
		// fds[curFormat].isActive.
		if(fds[curFormat].isLock){
			buttonUnlock.SetActive(true);
			buttonActive.SetActive(false);
			buttonIsActived.SetActive(false);
			if(fds[curFormat].tMoneyType == MoneyType.Gold){
				fMoneyType.SetSprite("Gold");
			}else{
				fMoneyType.SetSprite("Rmb");
			}
			goldFormat.text = fds[curFormat].Price;
		}else{
			buttonUnlock.SetActive(false);
			if(!fds[curFormat].isActive){
				buttonActive.SetActive(true);
				buttonIsActived.SetActive(false);
			}else{
				buttonActive.SetActive(false);
				buttonIsActived.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides the change button and info frame, then sends StopAttack to the current partner. It is
	/// the counterpart of the StartAttack sent at the end of UpdatePartnerInfo. DontRequireReceiver
	/// keeps SendMessage from logging an error when no component handles it.
	/// </summary>
	public void DisableActivate(){
		if(buttonChange.activeSelf){
			buttonChange.SetActive(false);
		}
		infoFrame.SetActive(false);
		partners[curPartner].SendMessage("StopAttack", SendMessageOptions.DontRequireReceiver);
	}

	private void SelectPartner(){
		showType = PartnerPanelType.Partner;
		InitPanel();
	}

	private void SelectFormation(){
		showType = PartnerPanelType.Formation;
		InitPanel();
	}

	private void UpdatePartnerDesc(){
		string[] strs;
	}

	private void UpdatePartnerInfo () {
		// buttonChange is shown only while this partner is not unlocked. talkContext must hold at
		// least three lines.
		PartnerInfor partnerInfo = MainUI.Instance.GetPartnerStatus(curPartner);
		if(partnerInfo.isUnlock){
			buttonChange.SetActive(false);
		}else{
			buttonChange.SetActive(true);
		}
		partnerName.text = partnerInfo.partnerName;
		partnerDesc1.text = partnerInfo.talkContext[0];
		partnerDesc2.text = partnerInfo.talkContext[1];
		partnerDesc3.text = partnerInfo.talkContext[2];
		if(partnerInfo.buyType == MoneyType.Gold){
			pMoneyType.SetSprite("Gold");
		}else{
			pMoneyType.SetSprite("Rmb");
		}
		goldCount.text = partnerInfo.partnerCost.ToString();
		t_Hp.text = partnerInfo.hp;
		t_Attack.text = partnerInfo.attack;
		t_Speed.text = partnerInfo.speed;
		infoFrame.SetActive(true);
		bool[] actives = MainUI.Instance.GetAllPartnerStatus();
		// Assumes four partners; partners and the array from GetAllPartnerStatus must both hold at
		// least four entries. The lock shows on the partners not yet activated.
		for(int i = 0; i < 4; i++){
			partners[i].GetComponent<PartnerSprite>().s_Lock.SetActive(!actives[i]);
		}
		partners[curPartner].SendMessage("StartAttack", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// canClick is restored only in ActivatePartnerFinish or ActivateFormationFinish, so the
	/// MainUI.Instance.Activate* calls are expected to send back their finish message.
	/// </summary>
	IEnumerator BeActivate(){
		if(MainUI.Instance.canClick){
			SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);
			MainUI.Instance.canClick = false;
			yield return new WaitForSeconds(0.1f);
			Activating();
		}
	}

	/// <summary>
	/// Results come back by SendMessage to this gameObject, using the method name passed in, so
	/// these strings must match the private finish handlers below. PartnerActive also calls this
	/// directly, outside BeActivate's canClick guard.
	/// </summary>
	private void Activating(){
		switch(showType){
			case PartnerPanelType.Partner:
				MainUI.Instance.ActivatePartner(curPartner, gameObject, "ActivatePartnerFinish");
				break;
			case PartnerPanelType.Formation:
				MainUI.Instance.ActivateFormation(curFormat, gameObject, "ActivateFormationFinish");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// canClick is restored whether or not the activation succeeded. Only on success does MainUI
	/// record the change and the partner card get redrawn, which also clears that partner's lock
	/// icon.
	/// </summary>
	private void ActivatePartnerFinish(bool success){
		MainUI.Instance.canClick = true;
		if(success){
			MainUI.Instance.ActivatePartnerChange(curPartner);
			UpdatePartnerInfo();
		}
	}

	/// <summary>
	/// Same pattern for formations. UpdateFormatDesc re-reads the descriptions so the Unlock,
	/// Active and IsActived buttons reflect the new state.
	/// </summary>
	private void ActivateFormationFinish(bool success){
		MainUI.Instance.canClick = true;
		if(success){
			MainUI.Instance.ActivateFormationChange(curFormat);
			UpdateFormatDesc();
		}
	}

	/// <summary>
	/// Makes curFormat the selected formation and switches the buttons to IsActived directly,
	/// without re-reading the formation descriptions.
	/// </summary>
	IEnumerator ChooseFormation(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.SelectFormation(curFormat);
			buttonActive.SetActive(false);
			buttonIsActived.SetActive(true);
			MainUI.Instance.canClick = true;
		}
	}

	public void GetCurPartner(){
		// 滚动结束后得到中间位置
		// 此接口是选择某位偏将后调用
		float maxScale = 0f;
		// Picks the largest x scale among the first four partners. Because the test is strict,
		// ties keep the lower index: scales 0.8, 1.2, 1.2, 0.9 give curPartner 1. If no scale
		// exceeds 0, curPartner keeps its previous value.
		for(int i = 0; i < 4; i++){
			if(maxScale < partners[i].transform.localScale.x){
				maxScale = partners[i].transform.localScale.x;
				curPartner = i;
			}
		}
		UpdatePartnerInfo();
	}

	public void ButtonLeft(){
		// 点击左侧滑块回调滚动列表
		if(MainUI.Instance.canClick){
			// For the formation tab, the coroutine started below sets canClick back. For the
			// partner tab it stays cleared here.
			MainUI.Instance.canClick = false;
			if(showType == PartnerPanelType.Partner){
				selectPartner.GetComponent<UISelectPartner>().RotateNext(1);
			}else{
				StartCoroutine("GetLeftFormat");
			}
		}
	}
	
	public void ButtonRight(){
		// 点击右侧滑块回调滚动列表
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			if(showType == PartnerPanelType.Partner){
				selectPartner.GetComponent<UISelectPartner>().RotateNext(-1);
			}else{
				StartCoroutine("GetRightFormat");
			}
		}
	}

	/// <summary>
	/// Stops a second rotation from overlapping a running one. Both rotation coroutines set it on
	/// entry and clear it on exit.
	/// </summary>
	public bool isRotating = false;

	/// <summary>
	/// Guarded by MainUI.Instance.canClick, which ButtonLeft clears before starting this; canClick is
	/// restored at the end whether or not the rotation ran.
	/// </summary>
	private IEnumerator GetLeftFormat(){
		if(isRotating){
		}else{
			isRotating = true;
			// Ten frames: i/10 runs 0.1..1.0, so the left neighbour (shownFormats[0]) ends exactly at
			// middlePos and the centre (shownFormats[1]) exactly at endPos.
			for(int i = 1; i < 11; i++){
				shownFormats[0].localPosition = Vector3.Lerp(beginPos, middlePos, i/10.0f);
				shownFormats[1].localPosition = Vector3.Lerp(middlePos, endPos, i/10.0f);
				yield return 0;
			}
			// Wraps backwards over five formations: 0 becomes 4, and otherwise the index drops by
			// one.
			if(curFormat != 0){
				curFormat--;
			}else{
				curFormat = curFormat + 4;
			}
			// The old right slot leaves the ring and is parked off-screen; shownFormats stays ordered [left,
			// centre, right] after the shift.
			shownFormats[2].localPosition = zeroPos;
			shownFormats[2].gameObject.SetActive(false);
			shownFormats[2] = shownFormats[1];
			shownFormats[1] = shownFormats[0];
			int leftIndex;
			// Picks the new left neighbour: curFormat 2 gives leftIndex 1, and curFormat 0 gives
			// leftIndex 4. The new neighbour is placed at beginPos and shown.
			if(curFormat != 0){
				leftIndex = curFormat - 1;
			}else{
				leftIndex = 4;
			}
			shownFormats[0] = formatsTran[leftIndex];
			shownFormats[0].localPosition = beginPos;
			shownFormats[0].gameObject.SetActive(true);
			UpdateFormatDesc();
			isRotating = false;
		}
		MainUI.Instance.canClick = true;
		yield break;
	}
	
	/// <summary>
	/// Mirror of GetLeftFormat. The centre slides to beginPos and the right slot to middlePos over
	/// ten frames, and the old left slot is parked at zeroPos and hidden.
	/// </summary>
	private IEnumerator GetRightFormat(){
		if(isRotating){
		}else{
			isRotating = true;
			for(int i = 1; i < 11; i++){
				shownFormats[1].localPosition = Vector3.Lerp(middlePos, beginPos, i/10.0f);
				shownFormats[2].localPosition = Vector3.Lerp(endPos, middlePos, i/10.0f);
				yield return 0;
			}
			// Wraps forward: 4 becomes 0. Then rightIndex follows, so curFormat 3 advances to 4
			// with rightIndex 0, and curFormat 4 advances to 0 with rightIndex 1.
			if(curFormat != 4){
				curFormat++;
			}else{
				curFormat = curFormat - 4;
			}
			shownFormats[0].localPosition = zeroPos;
			shownFormats[0].gameObject.SetActive(false);
			shownFormats[0] = shownFormats[1];
			shownFormats[1] = shownFormats[2];
			int rightIndex;
			if(curFormat != 4){
				rightIndex = curFormat + 1;
			}else{
				rightIndex = 0;
			}
			shownFormats[2] = formatsTran[rightIndex];
			shownFormats[2].localPosition = endPos;
			shownFormats[2].gameObject.SetActive(true);
			UpdateFormatDesc();
			isRotating = false;
		}
		MainUI.Instance.canClick = true;
		yield break;
	}

	/// <summary>
	/// Builds the three-slot ring around the saved formation, shownFormats = [left, centre, right]; the
	/// rotation coroutines rely on shownFormats being filled here.
	/// </summary>
	private void InitFormat(){
		// 阵型界面开始时调用
		curFormat = MainUI.Instance.GetCurFormat();
		// A fresh array is allocated on every tab switch, discarding any previous ring.
		shownFormats = new Transform[3];
		// 重置数组
		formatsTran[curFormat].localPosition = middlePos;
		formatsTran[curFormat].gameObject.SetActive(true);
		shownFormats[1] = formatsTran[curFormat];

		// Adding 1 and 4 modulo 5 gives the right and left neighbours without negative remainders.
		// For curFormat 0, slot 1 goes right, slot 4 goes left, and slots 2 and 3 are hidden at
		// zeroPos. This assumes GetCurFormat returns 0 to 4 and formatsTran holds five entries.
		formatsTran[(curFormat + 1) % 5].localPosition = endPos;
		formatsTran[(curFormat + 1) % 5].gameObject.SetActive(true);
		shownFormats[2] = formatsTran[(curFormat + 1) % 5];

		formatsTran[(curFormat + 4) % 5].localPosition = beginPos;
		formatsTran[(curFormat + 4) % 5].gameObject.SetActive(true);
		shownFormats[0] = formatsTran[(curFormat + 4) % 5];

		formatsTran[(curFormat + 2) % 5].localPosition = zeroPos;
		formatsTran[(curFormat + 2) % 5].gameObject.SetActive(false);

		formatsTran[(curFormat + 3) % 5].localPosition = zeroPos;
		formatsTran[(curFormat + 3) % 5].gameObject.SetActive(false);
	}

	/// <summary>
	/// Highlights the change button with b_Guide and points the hand at it, 20 units left of its
	/// world position, written into localPosition. The guide button is enabled only after a
	/// one-frame yield and then sends PartnerActive to this object.
	/// </summary>
	IEnumerator GuidePartnerActive(){
		// 偏将系指引激活
		guideFrame.SetActive(true);

		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(b_Change.position.x - 20f, b_Change.position.y, 0f);
		b_Guide.transform.localScale = new Vector3(3.5f, 1.5f, 1f);
		b_Guide.GetComponent<tk2dButton>().enabled = false;
		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.identity;
		Vector3 tPos = new Vector3(b_Change.position.x - 20f, b_Change.position.y, guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = tPos;
		guideHand.Guide();
		yield return 0;
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "PartnerActive";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	/// <summary>
	/// Invoked by the guide button. It closes the hand and frame, starts the partner activation
	/// directly, and marks the tutorial step finished. It then chains into the formation-tab
	/// prompt.
	/// </summary>
	private void PartnerActive(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		SoundManager._SoundManager.PlaySound(SoundType.UpgradeSuccess, 1f);
		Activating();
		MainUI.Instance.FinishUIGuideStep();

		StartCoroutine("GuideFormatActive");
	}

	/// <summary>
	/// Same setup as GuidePartnerActive, but aimed at the formation tab button with the hand
	/// rotated 180 degrees. A tap sends ChooseFormat.
	/// </summary>
	IEnumerator GuideFormatActive(){
		// 阵型系指引激活
		guideFrame.SetActive(true);
		
		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(buttonFormation.transform.position.x - 20f, buttonFormation.transform.position.y, 0f);
		b_Guide.transform.localScale = new Vector3(3.5f, 1.5f, 1f);
		b_Guide.GetComponent<tk2dButton>().enabled = false;
		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180));
		Vector3 tPos = new Vector3(buttonFormation.transform.position.x - 20f, buttonFormation.transform.position.y, guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = tPos;
		guideHand.Guide();
		yield return 0;
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "ChooseFormat";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}
	
	/// <summary>
	/// Switches to the formation tab, which builds the ring through InitPanel, before the property
	/// walkthrough starts.
	/// </summary>
	private void ChooseFormat(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
		SelectFormation();
	
		StartCoroutine("GuideFormatProperty");
	}
	
	/// <summary>
	/// Each dialogue step waits until guideLili reports isFinish before moving on. The highlight
	/// areas alternate with fixed waits of 3 s and 2 s.
	/// </summary>
	IEnumerator GuideFormatProperty(){
		// 阵型系指引设置属性
		guideFrame.SetActive(true);
		
		b_Guide.SetActive(false);
		UIMainManager.Instance.guideLili.gameObject.SetActive(true);
		guideStr = "将军，阵型全系训练场已向您开放。柔柔好想看将军您练兵呢~~好威武~~";
		UIMainManager.Instance.guideLili.BeginGuide(guideStr);

		while(!UIMainManager.Instance.guideLili.isFinish)yield return 0;

		b_Guide.SetActive(true);

		Vector3 curPos = new Vector3(0f, -4.2f, 0f);
		// Positions are tuned for a height/width ratio of 1.78. A 1920x1080 portrait screen gives
		// about 1.778, within 0.05, so it is unchanged. A ratio of 2.0 scales y from -4.2 to about
		// -4.72.
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f) > 0.05f){
			curPos = curPos * ((float)Screen.height/(float)Screen.width / 1.78f);
		}
		b_Guide.transform.localPosition = new Vector3(curPos.x, curPos.y, 0f);
		b_Guide.transform.localScale = new Vector3(7.5f, 4f, 1f);
		b_Guide.GetComponent<tk2dButton>().enabled = false;

		yield return new WaitForSeconds(3f);

		b_Guide.SetActive(false);
		UIMainManager.Instance.guideLili.gameObject.SetActive(true);
		guideStr = "偏将放在不同的位置，会有不同的属性加成。不过柔柔在将军身边的位置，可不能让他们占了哦~~";
		UIMainManager.Instance.guideLili.BeginGuide(guideStr);

		while(!UIMainManager.Instance.guideLili.isFinish)yield return 0;

		b_Guide.SetActive(true);
		curPos = new Vector3(0f, 1.6f, 0f);
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f) > 0.05f){
			curPos = curPos * ((float)Screen.height/(float)Screen.width / 1.78f);
		}
		b_Guide.transform.localPosition = new Vector3(curPos.x, curPos.y, 0f);
		b_Guide.transform.localScale = new Vector3(7.5f, 6f, 1f);

		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180));
		Vector3 tPos = new Vector3(partnerTwo.position.x - 20f, partnerTwo.position.y, guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = tPos;
		Vector3 handFrom = tPos;
		tPos = new Vector3(partnerOne.position.x - 20f, partnerOne.position.y, guideHand.transform.localPosition.z);
		Vector3 posOne = partnerOne.position;
		Vector3 posTwo = partnerTwo.position;
		// Runs 51 frames with k*0.02 going from 0 to exactly 1.0. This slides partnerTwo onto
		// partnerOne's world position while the hand travels the same way, and then partnerOne
		// re-checks its seat.
		for(int k = 0; k < 51; k++){
			guideHand.transform.localPosition = Vector3.Lerp(handFrom, tPos, k * 0.02f);
			partnerTwo.position = Vector3.Lerp(posTwo, posOne, k * 0.02f);
			yield return 0;
		}
		partnerOne.GetComponent<DragPartner>().CheckSeat();
		yield return new WaitForSeconds(2f);

		curPos = new Vector3(0f, -4.2f, 0f);
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f) > 0.05f){
			curPos = curPos * ((float)Screen.height/(float)Screen.width / 1.78f);
		}
		b_Guide.transform.localPosition = new Vector3(curPos.x, curPos.y, 0f);
		b_Guide.transform.localScale = new Vector3(7.5f, 4f, 1f);
		b_Guide.GetComponent<tk2dButton>().enabled = false;
		guideHand.gameObject.SetActive(false);

		yield return new WaitForSeconds(3f);

		// Last step: the highlight and hand move to UIMainManager's return button, and a tap sends
		// GuideReturn.
		b_Guide.transform.localPosition = new Vector3(UIMainManager.Instance.b_Return.position.x - 20f, UIMainManager.Instance.b_Return.position.y, 0f);
		b_Guide.transform.localScale = new Vector3(2.5f, 1f, 1f);
		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180));
		tPos = new Vector3(UIMainManager.Instance.b_Return.position.x - 20f, UIMainManager.Instance.b_Return.position.y, guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = tPos;
		guideHand.Guide();
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "GuideReturn";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	/// <summary>
	/// Finishes the tutorial step and leaves the panel through ReturnBack, which acts only if
	/// canClick is true at that moment.
	/// </summary>
	private void GuideReturn(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		MainUI.Instance.FinishUIGuideStep();
		StartCoroutine("ReturnBack");
	}
}
