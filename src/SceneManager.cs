/*
 * Builds a battle scene from XML: level data comes from Resources, and the player's saved state
 * comes from files under the persistent data path. Start picks a path by battle type. Normal
 * battles run InitScene synchronously; any other type runs the InitEndLess and ReadyBattle
 * coroutines at level 1. Both paths fill PlayerInfo and FormatEffect and hand monster attack
 * properties to MonsterManager. They then wait until the obstacle, cart, effect and prop managers
 * report loaded, and start the monster waves. The parsed nodes monsterList, monsterGroups,
 * obstacleList and sceneInitList stay on the instance, so the public lookup methods only work
 * after the matching Init method has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public class SceneManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their Start or later; with several
	/// SceneManagers in a scene, the last one to wake wins.
	/// </summary>
	public static SceneManager instance;
	public Transform monstersParent;
	
	public XmlDocument sceneInitLists = new XmlDocument(); 
	/// <summary>
	/// monsterList is the current level's node from MonsterList_N, and monsterGroups is its
	/// MonsterGroup child. obstacleList stays null for levels without obstacles, and StartBattle
	/// and StartEndLessBattle check for that.
	/// </summary>
	public XmlNode monsterGroups,monsterList,obstacleList;
	public XmlDocument monsterLists = new XmlDocument();
	public XmlNode sceneInitList;
	
	public GameObject uiMain;
	public GameObject uiBattle;
	public PlayerInfo tPlayerInfo;
	public FormatEffect tFormatEffect;
	/// <summary>
	/// One flag per partner slot, filled from the saved Partners list by InitActivePartner.
	/// </summary>
	public bool[] activePartners;
	
	public Transform mapTran;
	private MapType mapType;
	public bool cameraShock=true,isShocking=true;
	
	public int iLevel,iKillCount,iUseReborn,iGoldCount;
	public int iGameScore;
	public int lostGold,tCanTimes=1,deadMonsterNum;
	public bool isBossLevel=true,isHitBoss=true,bossFoul=true;
	public GameObject tCamera;
	private Vector3 vCameraOldPos = new Vector3(0,0,-10); //震动时镜头的原始坐标
	private float fShockRange = 0.02f;  //震动范围值
	private float fShockTime = 1f;  //震动时间
	public bool isSetXMLCue=true;
	private bool bIsGuide=false;
	private RoleDialogue[] rdGDialogue;
	public RoleDialogue[] m_dialogues;
	public bool b_mPlot=false;
	public RoleDialogue[] e_dialogues;
	public bool b_ePlot=false;
	public Plot plot;
	/// <summary>
	/// Separator for the "x,y,z" vector strings in every XML file this class reads.
	/// </summary>
	private char cDelim=',';
	public AudioClip[] tMusic;
	private bool bAudioPlay=true;
	
	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void  Start () {
		// Normal battles load the chosen stage at once. Every other battle type starts at level 1
		// and gets a random map.
		switch (MainUI.Instance.battleType) {
			case  BattleType.Normal : 
				iLevel = MainUI.Instance.StageId;
				InitScene(iLevel);
				break;
			default : 
				iLevel = 1;
				StartCoroutine("InitEndLess");
				break;
		}
	}
	
	public void ShakingCamera(float fTime){
		StartCoroutine("BeShakingCamera", fTime);
	}
	
	/// <summary>
	/// Moves the camera to a random point within fShockRange (0.02) of vCameraOldPos each frame.
	/// fTime falls by deltaTime times fShockTime (1), so ShakingCamera(0.5f) shakes for about half
	/// a second and then restores the local position.
	/// </summary>
	IEnumerator BeShakingCamera(float fTime) {
		while(fTime>0) {
			tCamera.transform.localPosition = vCameraOldPos + UnityEngine.Random.insideUnitSphere * fShockRange;
			fTime = fTime - Time.deltaTime * fShockTime;
			yield return 0;
		}
		tCamera.transform.localPosition = vCameraOldPos;
	}
	
	//震动跳跃式移动
	IEnumerator ShakeCamera(int num) {
		float shakeDistance = 0.01f;
		int i;
		for(i=0;i<2;i++) {
			tCamera.transform.position+=new Vector3(shakeDistance,0f,0f);
			yield return 0;    
		}
		
		for(int j=0;j<num;j++){
			for(i=0;i<4;i++) {
				tCamera.transform.position-=new Vector3(shakeDistance,0f,0f);
				yield return 0;    
			}
		
			for(i=0;i<4;i++) {
				tCamera.transform.position+=new Vector3(shakeDistance,0f,0f);
				yield return 0;    
			}
		}
		
		for(;i<2;i++) {
			tCamera.transform.position-=new Vector3(shakeDistance,0f,0f);
			yield return 0;    
		}
		tCamera.transform.position = new Vector3(0,0,-10);
	}
	
	/// <summary>
	/// Normal-mode entry, started by InitSceneItems once the attack properties are set.
	/// </summary>
	IEnumerator EnterBattle(){
		yield return new WaitForSeconds(0.2f);
		
		// DontRequireReceiver means a manager without the named method gets no call and raises no
		// error. The polling loop below still waits on that manager's ready flag.
		ObstaclesManager.instance.SendMessage("InitObstaclesInst",SendMessageOptions.DontRequireReceiver);
		CartsManager.Instance.SendMessage("InitLoad",SendMessageOptions.DontRequireReceiver);
		EffectsManager.tThis.SendMessage("InitEffectInst",SendMessageOptions.DontRequireReceiver);
		PropManager.Instance.SendMessage("InitPropInst",SendMessageOptions.DontRequireReceiver);
		plot.gameObject.SetActive(true);
		plot.SendMessage("GetProp",SendMessageOptions.DontRequireReceiver);
		// Polls once per frame until all four managers report loaded. Only then does the loading
		// screen close and music start, if the player has music on.
		while(true){
			if(ObstaclesManager.instance.Init&&CartsManager.Instance.isLoaded&&EffectsManager.tThis.isCompleted&&PropManager.Instance.IsInited){
				if (MainUI.Instance.isMusicOn) {
					audio.Play();
				}
				MainUI.Instance.loadingBattle.SetActive(false);
				MainUI.Instance.uiCamera.SetActive(false);
				break;
			}
			else{
				yield return 0;
			}
		}
		
		// bIsGuide is set by InitPlot when the level has a Section 1 dialogue. The guide is shown
		// and must end before StartBattle begins.
		if (bIsGuide) {
			yield return new WaitForSeconds(1f);
			plot.gameObject.SetActive(true);
		    plot.DisplayDialogues(rdGDialogue);
			while (true) {
				if (plot.isEnd){
					this.StartCoroutine("StartBattle");
					yield return new WaitForSeconds(1f);
					break;
				}else{
					yield return 0;
				}
			}
		}else{
			// StartBattle still polls plot.isEnd before creating the player, so the plot object
			// has to report its end even when no guide runs.
			this.StartCoroutine("StartBattle");
		}
	}
	
	/// <summary>
	/// Endless-mode entry, used only for its first level. Later endless levels go straight to
	/// StartEndLessBattle from InitSceneItems.
	/// </summary>
	IEnumerator EnterEndLessBattle(){
		System.GC.Collect();
		yield return new WaitForSeconds(0.2f);
		ObstaclesManager.instance.SendMessage("InitObstaclesInst",SendMessageOptions.DontRequireReceiver);
		CartsManager.Instance.SendMessage("InitLoad",SendMessageOptions.DontRequireReceiver);
		EffectsManager.tThis.SendMessage("InitEffectInst",SendMessageOptions.DontRequireReceiver);
		PropManager.Instance.SendMessage("InitPropInst",SendMessageOptions.DontRequireReceiver);
		plot.gameObject.SetActive(true);
		plot.SendMessage("GetProp",SendMessageOptions.DontRequireReceiver);
		while(true){
			if(ObstaclesManager.instance.Init&&CartsManager.Instance.isLoaded&&EffectsManager.tThis.isCompleted&&PropManager.Instance.IsInited){
				MainUI.Instance.loadingBattle.SetActive(false);
				MainUI.Instance.uiCamera.SetActive(false);
				if (MainUI.Instance.isMusicOn) {
					audio.Play();
				}
				// Here the player is created as soon as loading ends, with no plot wait. A fixed
				// 2-second pause follows before the waves start.
				Controller.Instance.InitPlayer();
				yield return new WaitForSeconds(2f);
				break;
			}
			else{
				yield return 0;
			}
		}
		StartCoroutine("StartEndLessBattle");
	}
	
	/// <summary>
	/// Resets timeScale to 1 so a paused battle does not leave the game frozen, then asks MainUI to
	/// end the battle.
	/// </summary>
	public void ExitBattle(){
		Time.timeScale = 1;
		MainUI.Instance.SendMessage("EndBattle",SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator InitEndLess(){
		// The int overload of Random.Range excludes its maximum, so mapType is one of the first
		// five values (0 to 4). InitMap uses it at once, and tMusic must have a clip at that
		// index.
		mapType = (MapType)UnityEngine.Random.Range(0,5);
		InitMap();
		// Only map type 0 gets obstacles. Level 1 falls in the 1 to 6 range that InitObstacleList
		// maps to the Id 1 obstacle list.
		if ((int)mapType==0) {
			InitObstacleList(1);
		}
		InitPlayerInfo();
		InitActivePartner();
		InitPropsCount();
		InitFormatEffect();
		// One frame passes before unused assets are unloaded and memory is collected, and only
		// then is level 1 prepared.
		yield return 0;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		ReadyEndLBattle(iLevel);
	}
	
	/// <summary>
	/// Public entry that prepares an endless level. InitSceneItems decides between a full entry and
	/// starting waves from iLevel, not from this argument.
	/// </summary>
	public void ReadyEndLBattle(int level){
		StartCoroutine("ReadyBattle",level);
	}
	
	/// <summary>
	/// Each load gets its own frame. InitMonsterList overwrites mapType here, but in endless mode
	/// the map was already built from the random value.
	/// </summary>
	IEnumerator ReadyBattle(int level){
		InitSceneItemsList(level);
		yield return 0;
		InitMonsterList(level);
		yield return 0;
		StartCoroutine("InitSceneItems");
	}
	
	/// <summary>
	/// Reads iLevel, which Start set to the same stage id. InitPlayerInfo must come before
	/// InitPropsCount, because GetPlayProp replaces tPlayerInfo and InitPropsCount writes prop
	/// counts into the new object.
	/// </summary>
	void InitScene(int level){
		InitPlot();
		InitPlayerInfo();
		InitActivePartner();
		InitPropsCount();
		InitFormatEffect();
		InitSceneItemsList(iLevel);
		InitMonsterList(iLevel);
		InitObstacleList(iLevel);
		// InitMap must follow InitMonsterList, which derives mapType from the level; the map
		// prefab and music depend on it.
		InitMap();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		StartCoroutine("InitSceneItems");
	}
	
	void InitMap(){
		// Loads the prefab named after the map type under Resources/Maps, places it at the origin
		// and parents it under mapTran with unit scale.
		GameObject objMap = Instantiate(Resources.Load("Maps/"+mapType.ToString(),typeof(GameObject)) as GameObject,Vector3.zero, Quaternion.identity) as GameObject;
		objMap.transform.parent = mapTran;
		objMap.transform.localPosition = Vector3.zero;
		objMap.transform.localScale = Vector3.one;
		
		audio.clip = tMusic[(int)mapType];
		// The layout is built for a height-to-width ratio of 1.5. Other screens squeeze or stretch
		// mapTran on x. Example: 1920 by 1080 gives a ratio of 1.778 and an x scale of 1.5 / 1.778
		// = 0.844.
		if (Mathf.Abs((float)Screen.height/(float)Screen.width - 1.5f)>0.001f) {
			mapTran.localScale = new Vector3(1.5f/((float)Screen.height/(float)Screen.width),1,1);
		}
	}
	
	public void ReStart(){
	}
	
	/// <summary>
	/// Waits for the plot to end, creates the player, then waits 6 seconds in the tutorial and 2
	/// otherwise. It then passes the wave count to MonsterManager, starts the obstacles with their
	/// TimeSpan when the level has any, and reports the level start to Umeng analytics.
	/// </summary>
	IEnumerator StartBattle(){
		while(true){
			if (plot.isEnd) {
				Controller.Instance.InitPlayer();
				if (MainUI.Instance.isTutorial) {
					yield return new WaitForSeconds(6f);
				}else{
					yield return new WaitForSeconds(2f);
				}
				MonsterManager.instance.totalGroup=int.Parse(monsterList.SelectSingleNode("TotalWaves").InnerText);
				MonsterManager.instance.StartWork();
				if (obstacleList!=null) {
					ObstaclesManager.instance.StartWork(float.Parse(obstacleList.SelectSingleNode("TimeSpan").InnerText));
				}
				Umeng.GA.StartLevel(iLevel.ToString());
				break;
			}else{
				yield return 0;
			}
		}
	}
	
	/// <summary>
	/// Same wave and obstacle start as StartBattle, with no plot wait, player creation or
	/// analytics. The player is created in EnterEndLessBattle.
	/// </summary>
	IEnumerator StartEndLessBattle(){
		yield return 0;
		MonsterManager.instance.totalGroup=int.Parse(monsterList.SelectSingleNode("TotalWaves").InnerText);
		MonsterManager.instance.StartWork();
		if (obstacleList!=null) {
			ObstaclesManager.instance.StartWork(float.Parse(obstacleList.SelectSingleNode("TimeSpan").InnerText));
		}

	}
	
	/// <summary>
	/// Replaces monsterGroups with the root of the separate MonsterGroup_N resource, which
	/// GetMonsterGroup then searches.
	/// </summary>
	void InitMonsterGroups(int level){
		string filePath = "Xml/MonsterGroup_"+level.ToString();
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.LoadXml(Resources.Load(filePath).ToString());
		monsterGroups = xmlDoc.SelectSingleNode("MonsterGroup");
	}
	
	/// <summary>
	/// Builds one group from the Group node whose Id matches groupID. Each team gets its type and
	/// its ITweenType parsed by name, plus a centre vector from OriPosition and a _moveSpeed vector
	/// from OriRotation. Teams also get their monsters' start positions and rotations and their
	/// moving paths.
	/// </summary>
	public MonsterGroup GetMonsterGroup(string groupID){
		MonsterGroup mGroup = new MonsterGroup();
		XmlNode teams = monsterGroups.SelectSingleNode("Group[Id='"+groupID+"']").SelectSingleNode("Teams");
		foreach (XmlNode group in teams.ChildNodes){
			MonsterTeam mT=new MonsterTeam();
			mT._teamType=(TeamType)(int.Parse(group.SelectSingleNode("Type").InnerText));
			mT._iTweenType=(ITweenType)System.Enum.Parse(typeof(ITweenType),group.SelectSingleNode("ITweenType").InnerText);
			string[] strVec = group.SelectSingleNode("OriPosition").InnerText.Split(cDelim);
			mT._centerPosition=new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
			strVec = group.SelectSingleNode("OriRotation").InnerText.Split(cDelim);
			mT._moveSpeed=new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
			foreach (XmlNode monster in group.SelectSingleNode("Monsters").ChildNodes){
				MonsterProperty mP = new MonsterProperty();
				mP._monsterType=(MonsterType)(int.Parse(monster.SelectSingleNode("Type").InnerText));
				strVec = monster.SelectSingleNode("Position").InnerText.Split(cDelim);
				mP._startPosition=new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
				strVec = monster.SelectSingleNode("Rotation").InnerText.Split(cDelim);
				mP._startRotation=new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
				mT._monsterPropertys.Add(mP);
			}
			// Enumerating the MovingPropertys node walks its child nodes, so each child becomes
			// one path segment in document order.
			foreach (XmlNode motions in group.SelectSingleNode("MovingPropertys")){
				MonsterMovingProperty mMP = new MonsterMovingProperty();
				XmlNode positions = motions.SelectSingleNode("Positions");
				mMP._movingPath = new Vector3[positions.ChildNodes.Count];
				for (int i=0;i<positions.ChildNodes.Count;i++) {
					strVec = positions.ChildNodes[i].InnerText.Split(cDelim);
					mMP._movingPath[i] = new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
				}
				mMP.movingSpeed=float.Parse(motions.SelectSingleNode("Speed").InnerText);
				mMP.movingType=motions.SelectSingleNode("LoopType").InnerText;
				mMP.movingPathStopValue=float.Parse(motions.SelectSingleNode("Delay").InnerText);
				XmlNode tmpEvent = motions.SelectSingleNode("Event");
				// An empty Event node adds nothing. A Param of "-1" means the completion method is
				// added without parameters.
				if (tmpEvent.ChildNodes.Count>0) {
					mMP.data.Add("oncomplete",tmpEvent.SelectSingleNode("Method").InnerText);
					if (!tmpEvent.SelectSingleNode("Param").InnerText.Equals("-1")) {
						mMP.data.Add("oncompleteparams",tmpEvent.SelectSingleNode("Param").InnerText);
					}
				}
				mT.teamMovePath.Add(mMP);
			}
			mGroup._monsterTeams.Add(mT);
		}
		return mGroup;
	}
	
	
	void InitMonsterListXml(){
		string filePath = "Xml/MonsterList";
		monsterLists.LoadXml(Resources.Load(filePath).ToString());
	}
	
	/// <summary>
	/// Level files repeat every 30 levels, and a remainder of 0 maps to 30, so level 31 uses
	/// MonsterList_1 and level 60 uses MonsterList_30. Every six levels share a map type:
	/// (level-1)/6 gives levels 1 to 6 map type 0 and level 14 map type 2, up to 4 for levels 25 to
	/// 30.
	/// </summary>
	void InitMonsterList(int level){
		level = level%30;
		if (level==0) {
			level=30;
		}
		string filePath = "Xml/MonsterList_"+level.ToString();
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.LoadXml(Resources.Load(filePath).ToString());
		monsterList = xmlDoc.SelectSingleNode("MonsterList/Level[Id='"+level.ToString()+"']");
		monsterGroups=monsterList.SelectSingleNode("MonsterGroup");
		mapType = (MapType)((level-1)%30/6);
	}
	
	/// <summary>
	/// Returns the Group text of wave n in the current monster list. Throws if that wave is
	/// missing, because the node lookup returns null.
	/// </summary>
	public string GetGroupFormList(int n){
		return monsterList.SelectSingleNode("Waves/Wave[Id='"+n.ToString()+"']").SelectSingleNode("Group").InnerText;
	}
	
	/// <summary>
	/// Every level whose value mod 30 lies in 1 to 6 shares the Id 1 obstacle list. Example: levels
	/// 3 and 33 get obstacles, while levels 7 and 30 (remainder 0) get none.
	/// </summary>
	void InitObstacleList(int level){
		string filePath = "Xml/ObstacleList";
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.LoadXml(Resources.Load(filePath).ToString());
		level=level%30;
		if (level<=6&&level>0) {
			obstacleList = xmlDoc.SelectSingleNode("ObstacleList/Level[Id='1']");
		}else{
			obstacleList = null;
		}
	}
	
	/// <summary>
	/// Reads wave n of the obstacle list: its type name, position, rotation and Delay as the time.
	/// It needs obstacleList to be non-null, so only levels with obstacles may call it.
	/// </summary>
	public ObstaclePosProperty GetObstacleFormList(int n){
		ObstaclePosProperty tmpObsPP = new ObstaclePosProperty();
		XmlNode tmpObs = obstacleList.SelectSingleNode("Waves/Wave[Id='"+n.ToString()+"']");
		tmpObsPP.type=tmpObs.SelectSingleNode("Obstacle").InnerText;
		string[] strVec = tmpObs.SelectSingleNode("Position").InnerText.Split(cDelim);
		tmpObsPP.pos=new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
		strVec = tmpObs.SelectSingleNode("Rotation").InnerText.Split(cDelim);
		tmpObsPP.rotation=new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
		tmpObsPP.time=float.Parse(tmpObs.SelectSingleNode("Delay").InnerText);
		return tmpObsPP;
	}
	
	/// <summary>
	/// Loads the combined SceneItemsProperty resource into sceneInitLists, a document separate from
	/// the per-level sceneInitList.
	/// </summary>
	void InitSceneItemsXml(){
		string filePath = "Xml/SceneItemsProperty";
		sceneInitLists.LoadXml(Resources.Load(filePath).ToString());
	}
	
	/// <summary>
	/// Unlike the monster list, the level number is not wrapped here, so a SceneItemsProperty_N
	/// resource must exist for every level requested.
	/// </summary>
	void InitSceneItemsList(int level){
		string filePath = "Xml/SceneItemsProperty_"+level.ToString();
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.LoadXml(Resources.Load(filePath).ToString());
		sceneInitList = xmlDoc.SelectSingleNode("SceneItemsProperty/Level[Id='"+level.ToString()+"']");
	}
	
	/// <summary>
	/// Builds each monster type's attack property from the level's scene items and hands it to the
	/// monster manager, then enters the battle. Endless mode enters once, at its first level; the
	/// later levels only start their waves.
	/// </summary>
	IEnumerator InitSceneItems(){
		foreach (XmlNode monster in sceneInitList.SelectSingleNode("Monsters").ChildNodes){
			MonsterAttackProperty mAP = new MonsterAttackProperty();
			mAP.monsterType=(MonsterType)(int.Parse(monster.SelectSingleNode("Type").InnerText));
			// Hp is the monster's full health; Attack is the damage of its bullets, RangeDamage of
			// its body or bomb, MeleeDamage of its hammer or blade.
			mAP.attackSpace=int.Parse(monster.SelectSingleNode("Hp").InnerText);
			mAP.attack=int.Parse(monster.SelectSingleNode("Attack").InnerText);
			mAP.RangeDamage=int.Parse(monster.SelectSingleNode("RangeDamage").InnerText);
			mAP.MeleeDamage=int.Parse(monster.SelectSingleNode("MeleeDamage").InnerText);
			foreach (XmlNode prop in monster.SelectSingleNode("Props").ChildNodes){
				PropProperty pP = new PropProperty();
				pP.propType=(PropType)(int.Parse(prop.SelectSingleNode("Type").InnerText));
				pP.count=int.Parse(prop.SelectSingleNode("Count").InnerText);
				mAP.propPropertys.Add(pP);
			}
			// Type indexes the monster cart emitter prefabs. Carts and speed phases are left out,
			// so each emitter fires its prefab's own single cart.
			foreach (XmlNode emitter in monster.SelectSingleNode("Emitters").ChildNodes){
				MonCartEPerproty mCEP = new MonCartEPerproty();
				mCEP.type=int.Parse(emitter.SelectSingleNode("Type").InnerText);
				mCEP.delay=float.Parse(emitter.SelectSingleNode("Delay").InnerText);
				mCEP.speed=float.Parse(emitter.SelectSingleNode("Speed").InnerText);
				mCEP.roundTimeSpan=float.Parse(emitter.SelectSingleNode("RoundTimeSpan").InnerText);
				mCEP.cartCountOfRound=int.Parse(emitter.SelectSingleNode("CartCountOfRound").InnerText);
				mCEP.cartTimeSpan=float.Parse(emitter.SelectSingleNode("CartTimeSpan").InnerText);
				mAP.emitPeropertys.Add(mCEP);
			}
			// Passes one property per monster node. How repeated types are handled is up to
			// MonsterManager.
			MonsterManager.instance.SetAttackProperty(mAP);
		}
		// The attack properties are all set one frame before the battle entry starts.
		yield return 0;
		switch (MainUI.Instance.battleType) {
			case  BattleType.Normal : 
				StartCoroutine("EnterBattle");
				break;
			default : 
				if (iLevel==1) {
					StartCoroutine("EnterEndLessBattle");
				}else{
					StartCoroutine("StartEndLessBattle");
				}
				break;
		}
	}
	
	/// <summary>
	/// GetPlayProp runs first and creates a fresh tPlayerInfo, so the skill values below land on
	/// the new object. Skills.arrSkillOrder supplies the skill Id for each slot.
	/// </summary>
	void InitPlayerInfo(){
		GetPlayProp();
		
		string filePath = Application.persistentDataPath + "/Skills.xml";
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.Load(filePath);

		Skills mSkill = new Skills();
		
		XmlNode skill;
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[0]+"']");
		// Most skill values become multipliers as 1 plus the value, so a Value of 0.2 gives a
		// LifeRate of 1.2. fLight, iRevival and fExtraChance take the raw value instead.
		tPlayerInfo.LifeRate = 1F + float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[1]+"']");
		tPlayerInfo.fSpeAttack = 1F + float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[2]+"']");
		tPlayerInfo.fShield = 1F + float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[3]+"']");
		tPlayerInfo.AttackRate = 1F + float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[4]+"']");
		tPlayerInfo.GoldRate = 1F + float.Parse(skill.SelectSingleNode("Value").InnerText);
		// Still reads the fifth slot's node, so fMoment and GoldRate get the same value.
		tPlayerInfo.fMoment = 1F+ float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[5]+"']");
		tPlayerInfo.fLight = float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[6]+"']");
		tPlayerInfo.AttackTime = 1F + float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[7]+"']");
		tPlayerInfo.iRevival = int.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[8]+"']");
		tPlayerInfo.fExtraChance = float.Parse(skill.SelectSingleNode("Value").InnerText);
		skill = xmlDoc.SelectSingleNode("Skills").SelectSingleNode("Skill[Id='"+mSkill.arrSkillOrder[9]+"']");
		tPlayerInfo.ExtraRate = 1F + float.Parse(skill.SelectSingleNode("Value").InnerText);
	}
	
	/// <summary>
	/// The CurPlayer text serves three purposes: it selects the Player node, it is cast to the
	/// Player enum, and through that enum's name it picks the head sprite.
	/// </summary>
	public void GetPlayProp(){
		string filePath = Application.persistentDataPath + "/PlayerInfo.xml";
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.Load(filePath);
		
		string curPlayer = xmlDoc.SelectSingleNode("PlayerInfo").SelectSingleNode("CurPlayer").InnerText;
		XmlNode curPlayNode = xmlDoc.SelectSingleNode("PlayerInfo").SelectSingleNode("Players").SelectSingleNode("Player[Id='"+curPlayer+"']");
		
		tPlayerInfo = new PlayerInfo();
		tPlayerInfo.player = (Player)(int.Parse(curPlayer));
		tPlayerInfo.Attack = int.Parse(curPlayNode.SelectSingleNode("Attack").InnerText);
		tPlayerInfo.Life = int.Parse(curPlayNode.SelectSingleNode("Hp").InnerText);
		// All four attack speed slots start from the same Speed value.
		tPlayerInfo.AttackSpeed = new float[4];
		tPlayerInfo.AttackSpeed[0] = float.Parse(curPlayNode.SelectSingleNode("Speed").InnerText);
		tPlayerInfo.AttackSpeed[1] = float.Parse(curPlayNode.SelectSingleNode("Speed").InnerText);
		tPlayerInfo.AttackSpeed[2] = float.Parse(curPlayNode.SelectSingleNode("Speed").InnerText);
		tPlayerInfo.AttackSpeed[3] = float.Parse(curPlayNode.SelectSingleNode("Speed").InnerText);
		tPlayerInfo.iColAttack = int.Parse(curPlayNode.SelectSingleNode("ColAttack").InnerText);
		UIBattleManager.instance.headSprite.SetSprite("Head_"+tPlayerInfo.player.ToString());
	}
	
	/// <summary>
	/// Reads the saved formation and its level, and sums their bonuses by Type. Type "1" adds to
	/// speed, "2" to strength, and any other type to force. Example: Type 1 values 0.1 and 0.05 add
	/// 0.15 to speedAugRatio.
	/// </summary>
	void InitFormatEffect(){
		tFormatEffect = new FormatEffect();
		
		string filePath = Application.persistentDataPath + "/Formations.xml";
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.Load(filePath);
		
		string formationId = xmlDoc.SelectSingleNode("FormationXml").SelectSingleNode("FormationId").InnerText;
		string formationLevel = xmlDoc.SelectSingleNode("FormationXml").SelectSingleNode("FormationLevel").InnerText;
		XmlNode formationNode = xmlDoc.SelectSingleNode("FormationXml").SelectSingleNode("Formations").SelectSingleNode("Formation[Id='"+formationId+"']");
		XmlNode levelNode = formationNode.SelectSingleNode("Levels").SelectSingleNode("Level[Id='"+formationLevel+"']"); 
		XmlNode valueNode = levelNode.SelectSingleNode("Values");
		
		FormatRatio formatRatio = new FormatRatio();
		int i;
		XmlNode partnerNode;
		foreach (XmlNode item in valueNode.ChildNodes) {
			switch (item.SelectSingleNode("Type").InnerText)
			{
			    case "1":
			        formatRatio.speedAugRatio = formatRatio.speedAugRatio + float.Parse(item.SelectSingleNode("Value").InnerText);
			        break;
			    case "2":
			        formatRatio.ratioStrong = formatRatio.ratioStrong + float.Parse(item.SelectSingleNode("Value").InnerText);
			        break;

			    default:
			        formatRatio.ratioForce = formatRatio.ratioForce + float.Parse(item.SelectSingleNode("Value").InnerText);
			        break;
			}
		}
		// The formation-level totals go to XiaoXiao. The seats below each get their own ratio.
		tFormatEffect.XiaoXiao = formatRatio;
		i=0;
		// Seats fill AttackIndex in document order, with the i-th seat's partner id at index i.
		// Each seat's ratio is also stored in GOODS under that partner id, so the seat count and
		// partner ids must fit those arrays.
		foreach (XmlNode seatsNode in formationNode.SelectSingleNode("Seats").ChildNodes) {
			
			formatRatio = new FormatRatio();
			partnerNode=seatsNode.SelectSingleNode("Levels").SelectSingleNode("Level[Id='"+formationLevel+"']");
			valueNode = partnerNode.SelectSingleNode("Values");
			string[] strVec = seatsNode.SelectSingleNode("Position").InnerText.Split(cDelim);
			formatRatio.pOffset= new Vector3(float.Parse(strVec[0]),float.Parse(strVec[1]),float.Parse(strVec[2]));
			// Percent becomes the seat's ratioTime, and Position the partner's offset.
			formatRatio.ratioTime=float.Parse(seatsNode.SelectSingleNode("Percent").InnerText);
			foreach (XmlNode item in valueNode.ChildNodes) {
				switch (item.SelectSingleNode("Type").InnerText)
				{
				    case "1":
				        formatRatio.speedAugRatio = formatRatio.speedAugRatio + float.Parse(item.SelectSingleNode("Value").InnerText);
				        break;
				    case "2":
				        formatRatio.ratioStrong = formatRatio.ratioStrong + float.Parse(item.SelectSingleNode("Value").InnerText);
				        break;

				    default:
				        formatRatio.ratioForce = formatRatio.ratioForce + float.Parse(item.SelectSingleNode("Value").InnerText);
				        break;
				}
			}
			int tmpSeatPartner = int.Parse(seatsNode.SelectSingleNode("Partner").InnerText);
			tFormatEffect.AttackIndex[i]=tmpSeatPartner;
			tFormatEffect.GOODS[tmpSeatPartner]=formatRatio;
			i++;
		}
	}
	
	/// <summary>
	/// Status "1" marks a partner inactive, and any other status marks it active. The array holds
	/// four entries, so the save may list at most four partners.
	/// </summary>
	void InitActivePartner(){
		string filePath = Application.persistentDataPath + "/PlayerInfo.xml";
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.Load(filePath);
		XmlNode partnerNode = xmlDoc.SelectSingleNode("PlayerInfo").SelectSingleNode("Partners");
		activePartners = new bool[4];
		int tempCount=0;
		foreach (XmlNode item in partnerNode.ChildNodes) {
			if (item.SelectSingleNode("Status").InnerText=="1") {
				activePartners[tempCount]=false;
			}else{
				activePartners[tempCount]=true;
			}
			tempCount++;
		}
	}
	
	/// <summary>
	/// Prop Ids 2, 3 and 1 hold the drum, shield and special attack counts. They are copied into
	/// tPlayerInfo and shown in the battle UI. The remaining three counts always start each battle
	/// at zero.
	/// </summary>
	void InitPropsCount(){
		string filePath = Application.persistentDataPath + "/Props.xml";
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.Load(filePath);
		XmlNode propNode = xmlDoc.SelectSingleNode("PropsXml").SelectSingleNode("Props").SelectSingleNode("Prop[Id='2']");
		tPlayerInfo.iDrumCount = int.Parse(propNode.SelectSingleNode("Count").InnerText);
		propNode = xmlDoc.SelectSingleNode("PropsXml").SelectSingleNode("Props").SelectSingleNode("Prop[Id='3']");
		tPlayerInfo.iShieldCount = int.Parse(propNode.SelectSingleNode("Count").InnerText);
		propNode = xmlDoc.SelectSingleNode("PropsXml").SelectSingleNode("Props").SelectSingleNode("Prop[Id='1']");
		tPlayerInfo.iSpeAttackCount = int.Parse(propNode.SelectSingleNode("Count").InnerText);
		UIBattleManager.instance.UpdateShieldCount(tPlayerInfo.iShieldCount);
		UIBattleManager.instance.UpdateDrumCount(tPlayerInfo.iDrumCount);
		UIBattleManager.instance.UpdateSpeAttackCount(tPlayerInfo.iSpeAttackCount);
		tPlayerInfo.iAftercolorCount=0;
		tPlayerInfo.iDoubleCoinCount=0;
		tPlayerInfo.iMileDoubleCount=0;
	}
	
	public void AddKillCount(){
		iKillCount++;
	}
	
	public void AddUseReborn(){
		iUseReborn++;
	}
	
	/// <summary>
	/// Builds the dialogue for the current level. Nothing is loaded unless the saved Plot value for
	/// the level is "-1" and the Plot resource has a matching Level node.
	/// </summary>
	void InitPlot(){
		XmlDocument pXmlDoc = new XmlDocument();
		string filePath = MainUI.Instance.configFilePath+"PlayerInfo.xml";
		pXmlDoc.Load(filePath);
		XmlNode pLevel = pXmlDoc.SelectSingleNode("PlayerInfo").SelectSingleNode("Battles").SelectSingleNode("Levels").SelectSingleNode("Level[Id='"+iLevel+"']");
		// Any saved Plot value other than "-1" skips the dialogue, so bIsGuide stays false and
		// EnterBattle starts the battle directly.
		if (pLevel.SelectSingleNode("Plot").InnerText!="-1") {
			return;
		}
		
		XmlDocument xmlDoc = new XmlDocument(); 
		filePath = "Xml/Plot";
		xmlDoc.LoadXml(Resources.Load(filePath).ToString());
		XmlNode plotLevel = xmlDoc.SelectSingleNode("Plot").SelectSingleNode("Level[Id='"+iLevel+"']");
		if (plotLevel==null) {
			return;
		}
		
		// Section 1 is the guide shown before battle and sets bIsGuide. Sections 2 and 3 fill
		// m_dialogues and e_dialogues and set their flags. Missing sections leave their flags
		// unchanged.
		XmlNode guideSection = plotLevel.SelectSingleNode("Sections").SelectSingleNode("Section[Id='1']");
		if (guideSection!=null) {
			bIsGuide=true;
			int iTotal=guideSection.SelectSingleNode("Texts").ChildNodes.Count;
			rdGDialogue = new RoleDialogue[iTotal];
			int temD=0;
			foreach (XmlNode item in guideSection.SelectSingleNode("Texts").ChildNodes) {
				RoleDialogue gDialogue = new RoleDialogue();
				// Enum.Parse throws if the Role text does not name a Role value, so a bad entry
				// stops the plot load.
				gDialogue.role=(Role)System.Enum.Parse(typeof(Role),item.SelectSingleNode("Role").InnerText);
				gDialogue.speaker=item.SelectSingleNode("Name").InnerText;
				gDialogue.content=item.SelectSingleNode("Dialogue").InnerText;
				rdGDialogue[temD]=gDialogue;
				temD++;
			}
		}
		
		XmlNode mPlotLevel = plotLevel.SelectSingleNode("Sections").SelectSingleNode("Section[Id='2']");
		if (mPlotLevel!=null) {
			b_mPlot=true;
			int iTotal=mPlotLevel.SelectSingleNode("Texts").ChildNodes.Count;
			m_dialogues = new RoleDialogue[iTotal];
			int temD=0;
			foreach (XmlNode item in mPlotLevel.SelectSingleNode("Texts").ChildNodes) {
				RoleDialogue gDialogue = new RoleDialogue();
				gDialogue.role=(Role)System.Enum.Parse(typeof(Role),item.SelectSingleNode("Role").InnerText);
				gDialogue.speaker=item.SelectSingleNode("Name").InnerText;
				gDialogue.content=item.SelectSingleNode("Dialogue").InnerText;
				m_dialogues[temD]=gDialogue;
				temD++;
			}
		}
		
		XmlNode ePlotLevel = plotLevel.SelectSingleNode("Sections").SelectSingleNode("Section[Id='3']");
		if (ePlotLevel!=null) {
			b_ePlot=true;
			int iTotal=ePlotLevel.SelectSingleNode("Texts").ChildNodes.Count;
			e_dialogues = new RoleDialogue[iTotal];
			int temD=0;
			foreach (XmlNode item in ePlotLevel.SelectSingleNode("Texts").ChildNodes) {
				RoleDialogue gDialogue = new RoleDialogue();
				gDialogue.role=(Role)System.Enum.Parse(typeof(Role),item.SelectSingleNode("Role").InnerText);
				gDialogue.speaker=item.SelectSingleNode("Name").InnerText;
				gDialogue.content=item.SelectSingleNode("Dialogue").InnerText;
				e_dialogues[temD]=gDialogue;
				temD++;
			}
		}
	}
	
	/// <summary>
	/// Shows the guide dialogue loaded by InitPlot.
	/// </summary>
	void DisplayPlot(RoleDialogue rd){
		plot.DisplayDialogues(rdGDialogue); 
	}
	

}
