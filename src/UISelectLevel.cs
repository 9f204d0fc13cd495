using UnityEngine;
using System.Collections;

/// <summary>
/// Level-select panel where chapters are numbered globally, five per difficulty row and six levels
/// per chapter, so curChapter/5 gives the difficulty and curChapter%5 the column within that row.
/// Changing chapter slides a row sideways and changing difficulty slides the whole stack
/// vertically. DisplayLevels then reveals the chapter's level items one by one, while isMoving and
/// MainUI's canClick hold back input during these coroutines.
/// </summary>
public class UISelectLevel : MonoBehaviour
{
	public GameObject ui_PlayerSelect;
	public GameObject[] itemLevels;
	public tk2dUIScrollableArea scrollArea;
	public GameObject effect_Choose;
	public GameObject level_Main;
	public GameObject guideFrame;
	public GameObject b_Guide;
	public GuideHand guideHand;

	/// <summary>
	/// Star counts for the shown chapter, fetched from MainUI and indexed the same way as the
	/// chapter's items.
	/// </summary>
	private int[]	levelStars;
	/// <summary>
	/// True while a slide or the item reveal is running; the chapter arrows do nothing and the
	/// guide coroutines wait while it is set. ItemMove clears it when item 0, the last one
	/// revealed, settles.
	/// </summary>
	private bool 	isMoving;

	/// <summary>
	/// Level number from MainUI, used 1-based: the frontier is chapter (curLevel-1)/6, item
	/// (curLevel-1)%6.
	/// </summary>
	private int 	curLevel = 0;
	public DegreeChapters[] chapters;
	/// <summary>
	/// Index of the last item shown in the current chapter, 0 to 5.
	/// </summary>
	public int		maxItem;
	private Transform[] itemTransforms;

	/// <summary>
	/// Scroll content length before the per-item extra is added; see DisplayLevels.
	/// </summary>
	private float 	baseLength = 2f;
	private Vector3 posCenter = Vector3.zero;
	private Vector3 posRight = new Vector3(10f,0,0);
	private Vector3 posFarLeft = new Vector3(-30f,0,0);
	private Vector3 posLeft = new Vector3(-10f,0,0);

	/// <summary>
	/// Global chapter index across all difficulties, e.g. 7 is Normal (7/5 = 1), third column (7%5
	/// = 2).
	/// </summary>
	public int curChapter;
	/// <summary>
	/// Highest chapter the player can enter, derived from curLevel in OnEnable; moving right stops
	/// here.
	/// </summary>
	private int maxChapter;
	public GameObject tips;
	public tk2dTextMesh starCount;
	/// <summary>
	/// Stars still required to open the current chapter; zero means it is open.
	/// </summary>
	private int needStars;
	public GameObject tips_False;
	public bool canTouch = true;
	private DegreeType curDegree;
	public Transform degreesTrans;
	public Transform[] degreeses;
	public GameObject[] buttons;
	public GameObject buttonLeft;
	public GameObject buttonRight;
	/// <summary>
	/// Unlock flag per difficulty, indexed by the DegreeType value.
	/// </summary>
	private bool[] degreeStatus;

	/// <summary>
	/// Steps one column left within the current difficulty. The %5&gt;0 guard stops it at a
	/// difficulty's first chapter, so crossing into an earlier difficulty is left to the degree
	/// buttons. The new chapter is saved before the slide starts.
	/// </summary>
	IEnumerator GetLeftChapter(){
		if(!isMoving&&curChapter%5>0){
			isMoving = true;
			curChapter--;
			MainUI.Instance.SaveLastChapter(curChapter);

			Vector3 pos1 = degreeses[(int)curDegree].localPosition;
			// Row x offset puts column c at -5-10c, e.g. column 2 gives -25; the 10-frame lerp
			// below reaches it on its last frame.
			Vector3 pos2 = new Vector3(-5-curChapter%5*10,degreeses[(int)curDegree].localPosition.y,degreeses[(int)curDegree].localPosition.z);
			for(int i =1;i<=10;i++){
				degreeses[(int)curDegree].localPosition = Vector3.Lerp(pos1,pos2,i/10f);
				yield return 0;
			}
			// After moving left, the chapter just left sits at column +1; its items are hidden so
			// they replay their entry when it is shown again.
			GameObject[] _lvItems = chapters[(int)curDegree].chapters[curChapter%5+1].items;
			foreach(GameObject item in _lvItems){
				item.SetActive(false);
			}
			// DisplayLevels clears isMoving again once its reveal finishes.
			StartCoroutine("DisplayLevels");
		}
	}

	IEnumerator GetRightChapter(){
		// Moving right needs the next chapter to be within maxChapter and to stay in the same
		// difficulty row (column below 4).
		if(!isMoving&&curChapter<maxChapter&&curChapter%5<4){
			isMoving = true;
			curChapter++;
			MainUI.Instance.SaveLastChapter(curChapter);

			Vector3 pos1 = degreeses[(int)curDegree].localPosition;
			Vector3 pos2 = new Vector3(-5-curChapter%5*10,degreeses[(int)curDegree].localPosition.y,degreeses[(int)curDegree].localPosition.z);
			for(int i =1;i<=10;i++){
				degreeses[(int)curDegree].localPosition = Vector3.Lerp(pos1,pos2,i/10f);
				yield return 0;
			}
			// Here the chapter just left sits one column to the left.
			GameObject[] _lvItems = chapters[(int)curDegree].chapters[curChapter%5-1].items;
			foreach(GameObject item in _lvItems){
				item.SetActive(false);
			}
			StartCoroutine("DisplayLevels");
		}
	}

	/// <summary>
	/// Marks the Easy button as current (sprite suffix 2, disabled), then restores the button of
	/// the difficulty being left to its selectable state before sliding. Easy has no unlock check.
	/// </summary>
	public void GotoEasyDegree(){
		buttons[0].GetComponent<tk2dSprite>().SetSprite("B_Simple_2");
		buttons[0].GetComponent<tk2dButton>().enabled = false;
		switch(curDegree){
		case DegreeType.Easy:
			buttons[0].GetComponent<tk2dSprite>().SetSprite("B_Simple_1");
			buttons[0].GetComponent<tk2dButton>().enabled = true;
			break;
		case DegreeType.Normal:
			buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_1");
			buttons[1].GetComponent<tk2dButton>().enabled = true;
			break;
		case DegreeType.Hard:
			buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_1");
			buttons[2].GetComponent<tk2dButton>().enabled = true;
			break;
		default:break;
		}
		StartCoroutine("ChangeDegree",DegreeType.Easy);
	}

	public void GotoNormalDegree(){
		// Locked difficulties still receive clicks, because UpdateDegree leaves their buttons
		// enabled; the else branch shows the shared tip panel with a fixed message instead of
		// switching.
		if(degreeStatus[(int)DegreeType.Normal]){
			buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_2");
			buttons[1].GetComponent<tk2dButton>().enabled = false;
			switch(curDegree){
			case DegreeType.Easy:
				buttons[0].GetComponent<tk2dSprite>().SetSprite("B_Simple_1");
				buttons[0].GetComponent<tk2dButton>().enabled = true;
				break;
			case DegreeType.Normal:
				buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_1");
				buttons[1].GetComponent<tk2dButton>().enabled = true;
				break;
			case DegreeType.Hard:
				buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_1");
				buttons[2].GetComponent<tk2dButton>().enabled = true;
				break;
			default:break;
			}
			StartCoroutine("ChangeDegree",DegreeType.Normal);
		}else{
			UIMainManager.Instance.tips_General.gameObject.SetActive(true);
			UIMainManager.Instance.tips_General.t_General.text = "简单难度全通后开放";
		}

	}
	public void GotoHardDegree(){
		if(degreeStatus[(int)DegreeType.Hard]){
			buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_2");
			buttons[2].GetComponent<tk2dButton>().enabled = false;
			switch(curDegree){
			case DegreeType.Easy:
				buttons[0].GetComponent<tk2dSprite>().SetSprite("B_Simple_1");
				buttons[0].GetComponent<tk2dButton>().enabled = true;
				break;
			case DegreeType.Normal:
				buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_1");
				buttons[1].GetComponent<tk2dButton>().enabled = true;
				break;
			case DegreeType.Hard:
				buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_1");
				buttons[2].GetComponent<tk2dButton>().enabled = true;
				break;
			default:break;
			}
			StartCoroutine("ChangeDegree",DegreeType.Hard);
		}else{
			UIMainManager.Instance.tips_General.gameObject.SetActive(true);
			UIMainManager.Instance.tips_General.t_General.text = "普通难度全通后开放";
		}
	}
	/// <summary>
	/// Slides the difficulty stack so row t sits at y = -18t, e.g. Hard (2) gives -36, then tears
	/// down the old row before switching curDegree.
	/// </summary>
	IEnumerator ChangeDegree(DegreeType type){
		Vector3 pos1 = degreesTrans.localPosition;
		Vector3 pos2 = new Vector3(0,-18*(int)type,0);
		for(int i =1;i<=10;i++){
			degreesTrans.localPosition = Vector3.Lerp(pos1,pos2,i/10f);
			yield return 0;
		}
		// Runs before curDegree and curChapter are replaced, so it hides the chapter that was on
		// screen.
		GameObject[] _lvItems = chapters[(int)curDegree].chapters[curChapter%5].items;
		foreach(GameObject item in _lvItems){
			item.SetActive(false);
		}
		// Resets the old row to its first column (x = -5) so it starts there next time it is
		// shown.
		degreeses[(int)curDegree].localPosition = new Vector3(-5,degreeses[(int)curDegree].localPosition.y,degreeses[(int)curDegree].localPosition.z);
		curDegree = type;
		// A difficulty change always lands on that difficulty's first chapter, e.g. Normal gives
		// chapter 5.
		curChapter = 5*(int)curDegree;
		MainUI.Instance.SaveLastChapter(curChapter);
		// Stopping first keeps an unfinished reveal from running alongside the new one.
		StopCoroutine("DisplayLevels");
		StartCoroutine("DisplayLevels");
	}

	public void LoadLevel(){
		SoundManager._SoundManager.PlaySound(SoundType.BattleBegin);
		MainUI.Instance.LoadBattle();
	}

	/// <summary>
	/// canClick blocks other buttons during the 0.1 s delay and is restored before this panel
	/// deactivates itself.
	/// </summary>
	IEnumerator ReturnBack(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal);
			yield return new WaitForSeconds(0.1f);
			SoundManager._SoundManager.PlaySound(SoundType.UIChange);
			ui_PlayerSelect.SetActive(true);
			MainUI.Instance.curPanel = ui_PlayerSelect;
			MainUI.Instance.panelForBack = ui_PlayerSelect;
			MainUI.Instance.canClick = true;
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the view from MainUI each time the panel is shown. Positions are set directly with
	/// no animation, then the reveal starts and a guide coroutine is picked by the tutorial step.
	/// </summary>
	void OnEnable(){
		curLevel = MainUI.Instance.GetCurLevel();
		// e.g. curLevel 14 gives maxChapter 13/6 = 2.
		maxChapter = (curLevel-1)/6;
		curChapter = MainUI.Instance.GetLastChapter();
		// The saved chapter fixes the difficulty, e.g. saved chapter 11 gives the Hard row (2),
		// column 1.
		curDegree = (DegreeType)(curChapter/5);
		UpdateDegree();
		degreesTrans.localPosition = new Vector3(0,-18*(int)curDegree,0);
		degreeses[(int)curDegree].localPosition = new Vector3(-5-curChapter%5*10,degreeses[(int)curDegree].localPosition.y,degreeses[(int)curDegree].localPosition.z);

		// Set before DisplayLevels so any guide started below waits for the reveal.
		isMoving = true;
		StartCoroutine("DisplayLevels");
		// Steps 9 and 10 also need a MainUI flag; other values start no guide.
		switch(MainUI.Instance.uiGuideFinish){
		case 2:
			StartCoroutine("GuideBattleOne");
			break;
		case 3:
			StartCoroutine("GuideUpgradeSkill");
			break;
		case 7:
			StartCoroutine("GuideBattleTwo");
			break;
		case 8:
			StartCoroutine("GuideUpgradeSkill");
			break;
		case 9:
			if(MainUI.Instance.isChaTwoGuide){
				StartCoroutine("GuideChaTwo");
			}
			break;
		case 10:
			if(MainUI.Instance.isDegreeNormalGuide){
				StartCoroutine("GuideDegreeNormal");
			}
			break;
		default:break;
		}
	}

	/// <summary>
	/// Sprite suffixes follow one scheme: 2 for the current difficulty (button disabled), 1 for an
	/// unlocked one and 3 for a locked one. Locked buttons stay enabled so the Goto methods can
	/// show their tip.
	/// </summary>
	private void UpdateDegree(){
		degreeStatus = MainUI.Instance.GetDegreeStatus();
		switch(curDegree){
		case DegreeType.Easy:
			buttons[0].GetComponent<tk2dSprite>().SetSprite("B_Simple_2");
			buttons[0].GetComponent<tk2dButton>().enabled = false;
			if(degreeStatus[(int)DegreeType.Normal]){
				buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_1");
			}else{
				buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_3");
			}
			buttons[1].GetComponent<tk2dButton>().enabled = true;
			if(degreeStatus[(int)DegreeType.Hard]){
				buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_1");
			}else{
				buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_3");
			}
			buttons[2].GetComponent<tk2dButton>().enabled = true;
			break;
		case DegreeType.Normal:
			buttons[0].GetComponent<tk2dSprite>().SetSprite("B_Simple_1");
			buttons[0].GetComponent<tk2dButton>().enabled = true;
			buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_2");
			buttons[1].GetComponent<tk2dButton>().enabled = false;
			if(degreeStatus[(int)DegreeType.Hard]){
				buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_1");
			}else{
				buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_3");
			}
			buttons[2].GetComponent<tk2dButton>().enabled = true;
			break;
		case DegreeType.Hard:
			buttons[0].GetComponent<tk2dSprite>().SetSprite("B_Simple_1");
			buttons[0].GetComponent<tk2dButton>().enabled = true;
			if(degreeStatus[(int)DegreeType.Normal]){
				buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_1");
			}else{
				buttons[1].GetComponent<tk2dSprite>().SetSprite("B_Normal_3");
			}
			buttons[1].GetComponent<tk2dButton>().enabled = true;
			buttons[2].GetComponent<tk2dSprite>().SetSprite("B_Hard_2");
			buttons[2].GetComponent<tk2dButton>().enabled = false;
			break;

		}
	}

	/// <summary>
	/// Reveals the current chapter's items from the highest down to item 0, 0.15 s apart, each
	/// sliding in through ItemMove; a locked chapter shows the star-cost tip instead. The arrows
	/// are hidden during the reveal and re-evaluated 0.3 s after it.
	/// </summary>
	IEnumerator DisplayLevels(){

		isMoving = true;
		buttonRight.SetActive(false);
		buttonLeft.SetActive(false);
		// Passes curChapter+1, as UseStars and UnLockChapter do, while GetLevelStars below takes
		// curChapter.
		needStars = MainUI.Instance.GetChapterStatus(curChapter+1);
		if(needStars==0){

			GameObject[] _lvItems = chapters[(int)curDegree].chapters[curChapter%5].items;
			foreach(GameObject item in _lvItems){
				item.SetActive(false);
			}

			chapters[(int)curDegree].chapters[curChapter%5].GetComponent<tk2dUIScrollableArea>().contentLength = baseLength;

			levelStars = MainUI.Instance.GetLevelStars(curChapter);
			if(curChapter==maxChapter){
				// In the frontier chapter only levels up to curLevel are shown. For example,
				// curLevel 14 in chapter 2 gives maxItem 14-12-1 = 1, so items 0 and 1 appear and
				// the selection effect is parented to item 1.
				maxItem = curLevel-curChapter*6-1;
				effect_Choose.SetActive(true);
				effect_Choose.transform.parent = chapters[(int)curDegree].chapters[curChapter%5].items[maxItem].transform;
				effect_Choose.transform.localPosition = new Vector3(0,0,1);
				chapters[(int)curDegree].chapters[curChapter%5].items[maxItem].GetComponent<LevelItem>().effect_choose = effect_Choose.transform;

				// Each item past the fourth adds 2.5 to the scroll length; maxItem 5 gives 2+2*2.5
				// = 7, the same as a full chapter below.
				chapters[(int)curDegree].chapters[curChapter%5].GetComponent<tk2dUIScrollableArea>().contentLength = baseLength+(maxItem-3)*2.5f;
				for(int i = maxItem;i>=0;i--){
					// The highest item is placed at y = 5 and each lower one 2.4 below it, e.g.
					// maxItem 5 puts item 0 at y = -7; x = -9 is the slide's starting point.
					chapters[(int)curDegree].chapters[curChapter%5].items[i].transform.localPosition = new Vector3(-9,5-2.4f*(maxItem-i),0);
					StartCoroutine("ItemMove",i);
					chapters[(int)curDegree].chapters[curChapter%5].items[i].GetComponent<LevelItem>().InitStars(levelStars[i]);
					yield return new WaitForSeconds(0.15f);
				}
			}else{
				effect_Choose.SetActive(false);
				maxItem = 5;
				chapters[(int)curDegree].chapters[curChapter%5].GetComponent<tk2dUIScrollableArea>().contentLength = baseLength+5;
				for(int i = 5;i>=0;i--){
					chapters[(int)curDegree].chapters[curChapter%5].items[i].transform.localPosition = new Vector3(-9,5-2.4f*(5-i),0);
					StartCoroutine("ItemMove",i);
					chapters[(int)curDegree].chapters[curChapter%5].items[i].GetComponent<LevelItem>().InitStars(levelStars[i]);
					yield return new WaitForSeconds(0.15f);
				}
			}
		}else{
			tips.SetActive(true);
			starCount.text = "x"+needStars.ToString();
			// No reveal runs on this branch, so isMoving is cleared here rather than by ItemMove.
			isMoving = false;
		}
		yield return new WaitForSeconds(0.3f);
		if(curChapter%5>0){
			buttonLeft.SetActive(true);
		}else{
			buttonLeft.SetActive(false);
		}
		// Same rule as the guard in GetRightChapter, so the right arrow is shown only when that
		// coroutine would act.
		if((curChapter<maxChapter&&curChapter%5<4)){
			buttonRight.SetActive(true);
		}else{
			buttonRight.SetActive(false);
		}
	}

	/// <summary>
	/// Slides item i from x = -9 to 0 over 10 frames, with t stepping 0 to 0.9. t then runs from
	/// 1.0 back to 0.9, so the item jumps to x = 1 and eases back to settle at x = 0.
	/// </summary>
	IEnumerator ItemMove(int i){
		chapters[(int)curDegree].chapters[curChapter%5].items[i].SetActive(true);
		Vector3 pos1 = new Vector3(-9,chapters[(int)curDegree].chapters[curChapter%5].items[i].transform.localPosition.y,0);
		Vector3 pos2 = new Vector3(1,chapters[(int)curDegree].chapters[curChapter%5].items[i].transform.localPosition.y,0);
		for(int j=0;j<10;j++){
			chapters[(int)curDegree].chapters[curChapter%5].items[i].transform.localPosition = Vector3.Lerp(pos1,pos2,j*0.1f);
			yield return 0;
		}
		for(int j=50;j>=45;j--){
			chapters[(int)curDegree].chapters[curChapter%5].items[i].transform.localPosition = Vector3.Lerp(pos1,pos2,j*0.02f);
			yield return 0;
		}
		// DisplayLevels starts item 0 last, so its finish marks the whole reveal done.
		if(i == 0){
			isMoving = false;
		}
	}

	/// <summary>
	/// Spends stars through MainUI; canClick is held during the 0.1 s delay.
	/// </summary>
	IEnumerator UnLockChapter(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal);
			yield return new WaitForSeconds(0.1f);
			B_UnLockChapter();
			MainUI.Instance.canClick = true;
		}
	}

	public void B_UnLockChapter(){
		// UseStars reports whether the cost could be paid; on failure the star tip is replaced by
		// tips_False.
		if(MainUI.Instance.UseStars(curChapter+1)){
			tips.SetActive(false);
			StartCoroutine("DisplayLevels");
		}else{
			tips_False.SetActive(true);
			tips.SetActive(false);
		}
	}

	/// <summary>
	/// canClick stays false after this coroutine ends. UnLockChapterFinish, named here as the
	/// payment callback, restores it whether or not the payment succeeded.
	/// </summary>
	IEnumerator MoneyUnLockChapter(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.Pay(ToolType.TOOL20,gameObject,"UnLockChapterFinish");
		}
	}

	public void UnLockChapterFinish(bool success){
		MainUI.Instance.canClick = true;
		if(success){
			MainUI.Instance.UnLockChapter(curChapter+1);
			tips_False.SetActive(false);
			StartCoroutine("DisplayLevels");
		}
	}

	/// <summary>
	/// Dismissing the lock tip moves back to an open chapter. Chapters 5 and 10 are the first
	/// columns of Normal and Hard, where the guard in GetLeftChapter would do nothing, so the
	/// previous difficulty is opened instead.
	/// </summary>
	IEnumerator CloseTips(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal);
			yield return new WaitForSeconds(0.1f);
			tips.SetActive(false);
			switch(curChapter){
			case 5:
				GotoEasyDegree();
				break;
			case 10:
				GotoNormalDegree();
				break;
			default:
				StartCoroutine("GetLeftChapter");
				break;
			}
			MainUI.Instance.canClick = true;
		}
	}

	IEnumerator ChapterReturn(){
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal);
			yield return new WaitForSeconds(0.1f);
			B_ChapterReturn();
			MainUI.Instance.canClick = true;
		}
	}

	public void B_ChapterReturn(){
		tips_False.SetActive(false);
		// Same fallback as CloseTips.
		switch(curChapter){
		case 5:
			GotoEasyDegree();
			break;
		case 10:
			GotoNormalDegree();
			break;
		default:
			StartCoroutine("GetLeftChapter");
			break;
		}
	}

	/// <summary>
	/// Each frame keeps the guide frame up and its button hidden until the reveal clears isMoving.
	/// After a 0.5 s wait it places the guide button and hand over item 0, at world x shifted by
	/// -20, and routes the click to GuideAttack.
	/// </summary>
	IEnumerator GuideBattleOne(){
		while(true){
			guideFrame.SetActive(true);
			b_Guide.SetActive(false);
			if(!isMoving){
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		Transform _item = chapters[(int)curDegree].chapters[curChapter%5].items[0].transform;
		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(_item.position.x-20,_item.position.y,0);
		b_Guide.transform.localScale = new Vector3(7.2f,2,1);
		// Disabled while its target and message are changed, then re-enabled once they point at
		// this object.
		b_Guide.GetComponent<tk2dButton>().enabled = false;

		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
		Vector3 _pos = new Vector3(_item.position.x-20,_item.position.y,guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = _pos;
		guideHand.Guide();
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "GuideAttack";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	IEnumerator GuideBattleTwo(){
		while(true){
			guideFrame.SetActive(true);
			b_Guide.SetActive(false);
			if(!isMoving){
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		Transform _item = chapters[(int)curDegree].chapters[curChapter%5].items[1].transform;
		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(_item.position.x-20,_item.position.y,0);
		b_Guide.transform.localScale = new Vector3(7.2f,2,1);
		b_Guide.GetComponent<tk2dButton>().enabled = false;

		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
		Vector3 _pos = new Vector3(_item.position.x-20,_item.position.y,guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = _pos;
		guideHand.Guide();
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "GuideAttackTwo";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}
	private void GuideAttack(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		// DontRequireReceiver avoids an error if nothing on itemLevels[0] handles LoadLevel.
		itemLevels[0].SendMessage("LoadLevel",SendMessageOptions.DontRequireReceiver);
	}
	private void GuideAttackTwo(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		itemLevels[1].SendMessage("LoadLevel",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Same wait as the other guides, then shows the guide text and points at the right arrow,
	/// whose click goes to TrunChaTwo.
	/// </summary>
	IEnumerator GuideChaTwo(){
		while(true){
			guideFrame.SetActive(true);
			b_Guide.SetActive(false);
			if(!isMoving){
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		UIMainManager.Instance.guideLili.gameObject.SetActive(true);
		string _message = "将军将军！新的一章剧情开放啦！点击左右按钮可以切换章节剧情哦！";
		UIMainManager.Instance.guideLili.BeginGuide(_message);
		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(buttonRight.transform.localPosition.x,buttonRight.transform.localPosition.y,0);
		b_Guide.transform.localScale = new Vector3(1.5f,1.5f,1);
		b_Guide.GetComponent<tk2dButton>().enabled = false;

		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
		Vector3 _pos = new Vector3(buttonRight.transform.localPosition.x,buttonRight.transform.localPosition.y,guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = _pos;
		guideHand.Guide();
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "TrunChaTwo";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	/// <summary>
	/// Records the guide step as finished in MainUI before moving one chapter right.
	/// </summary>
	private void TrunChaTwo(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		MainUI.Instance.FinishUIGuideStep();
		MainUI.Instance.FinishChaTwo();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		StartCoroutine("GetRightChapter");
	}

	/// <summary>
	/// Points at the Normal difficulty button; clicking it runs GuideToNormal.
	/// </summary>
	IEnumerator GuideDegreeNormal(){
		while(true){
			guideFrame.SetActive(true);
			b_Guide.SetActive(false);
			if(!isMoving){
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(buttons[1].transform.position.x-20,buttons[1].transform.position.y,0);
		b_Guide.transform.localScale = new Vector3(2.5f,1,1);
		b_Guide.GetComponent<tk2dButton>().enabled = false;

		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
		Vector3 _pos = new Vector3(buttons[1].transform.position.x-20,buttons[1].transform.position.y,guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = _pos;
		guideHand.Guide();
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "GuideToNormal";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	private void GuideToNormal(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		MainUI.Instance.FinishDegreeNormal();
		MainUI.Instance.FinishUIGuideStep();
		// Goes through the usual unlock check, so a locked Normal shows the tip instead.
		GotoNormalDegree();
	}

	/// <summary>
	/// Points at the return button held by UIMainManager; its click routes to GuideReturn, which
	/// takes the usual ReturnBack path.
	/// </summary>
	IEnumerator GuideUpgradeSkill(){
		while(true){
			guideFrame.SetActive(true);
			b_Guide.SetActive(false);
			if(!isMoving){
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		guideHand.gameObject.SetActive(true);
		b_Guide.SetActive(true);
		b_Guide.transform.localPosition = new Vector3(UIMainManager.Instance.b_Return.position.x-20,UIMainManager.Instance.b_Return.position.y,0);
		b_Guide.transform.localScale = new Vector3(2.5f,1,1);
		b_Guide.GetComponent<tk2dButton>().enabled = false;

		guideHand.gameObject.SetActive(true);
		guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
		Vector3 _pos = new Vector3(UIMainManager.Instance.b_Return.position.x-20,UIMainManager.Instance.b_Return.position.y,guideHand.transform.localPosition.z);
		guideHand.transform.localPosition = _pos;
		guideHand.Guide();
		b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
		b_Guide.GetComponent<tk2dButton>().messageName = "GuideReturn";
		b_Guide.GetComponent<tk2dButton>().enabled = true;
	}

	private void GuideReturn(){
		guideHand.StopGuide();
		guideHand.gameObject.SetActive(false);
		guideFrame.SetActive(false);
		StartCoroutine("ReturnBack");
	}
}
