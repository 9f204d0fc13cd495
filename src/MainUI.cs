using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The game's hub. It lives in the first scene and survives every later scene load: it keeps the
/// save (PlayerInfo.xml, Skills.xml, Formations.xml and Props.xml under persistentDataPath, written
/// from the defaults in Resources/Xml/Default on the first run), the purse, the input lock shared by
/// every panel, the current and back panel, the tutorial step and guide flags, and it hands over
/// between the menu scene and the battle scene.
/// </summary>
public class MainUI : MonoBehaviour {

	public static MainUI Instance;

	//场景与资源
	public string menuScene = "UIMain";
	public string battleScene = "Battle";
	public string quitPromptPath = "UI/QuiteGame";
	public string defaultXmlPath = "Xml/Default/";
	public string chartsXmlPath = "Xml/Charts";

	public GameObject uiCamera;
	public GameObject loadingBattle;

	public string configFilePath;

	//渠道
	public ChannelType tChannelType = ChannelType.Public;

	//音乐与音效
	public bool isMusicOn = true;
	public bool _IsOpenSound = true;

	//输入锁与界面记录
	public bool canClick = true;
	public bool isReturnable = true;
	public GameObject curPanel;
	public GameObject panelForBack;

	//战斗类型与关卡
	public BattleType battleType = BattleType.Normal;
	public int StageId = 1;

	//新手引导
	public int uiGuideFinish;
	public bool isColliderGuide;
	public bool isMoveGuide;
	public bool isPropGuide;
	public bool isWeaponLevelGuide;
	public bool isHealGuide;
	public bool isBombGuide;
	public bool isMonsterOneGuide;
	public bool isSpeAttackGuide;
	public bool FristWinGuide;
	public bool isWinGuide;
	public bool isSecondWinGuide;
	public bool isChaTwoGuide;
	public bool isDegreeNormalGuide;

	XmlDocument playerDoc;
	XmlDocument skillsDoc;
	XmlDocument formationsDoc;
	XmlDocument propsDoc;

	GameObject quitPrompt;

	public const int LevelCount = 90;
	public const int ChapterStars = 10;
	public const int DrawFreePerDay = 1;

	static readonly string[] playerNames = { "张飞", "赵云", "马超", "关羽", "黄忠" };
	static readonly string[] playerDescs = {
		"燕人张翼德，近身冲撞威力惊人",
		"常山赵子龙，枪出如龙，攻守兼备",
		"西凉锦马超，火力迅猛",
		"武圣关云长，刀锋所至无人可挡",
		"老将黄汉升，百步穿杨"
	};

	static readonly string[] partnerNames = { "陷阵营", "虎贲骑", "白马义从", "无当飞军" };
	static readonly string[][] partnerDescs = {
		new string[] { "先登陷阵，所向披靡", "随主将出征", "阵型中提供伤害加成" },
		new string[] { "如虎添翼，当千一骑", "冲锋陷阵，勇不可当", "阵型中提供射速加成" },
		new string[] { "白马长枪，直取敌将", "来去如风", "阵型中提供移速加成" },
		new string[] { "飞军过境，势如长虹", "远程压制", "阵型中提供全面加成" }
	};
	static readonly MoneyType[] partnerMoney = { MoneyType.Gold, MoneyType.Gold, MoneyType.Gold, MoneyType.Rmb };
	static readonly int[] partnerGold = { 0, 20000, 50000, 0 };
	static readonly ToolType[] partnerTools = { ToolType.TOOL15, ToolType.TOOL15, ToolType.TOOL15, ToolType.TOOL15 };
	static readonly string[] partnerHp = { "800", "1000", "900", "1200" };
	static readonly string[] partnerAttack = { "100", "130", "120", "160" };
	static readonly string[] partnerSpeed = { "1.0", "1.2", "1.5", "1.3" };

	static readonly string[] formationNames = { "长蛇阵", "鹤翼阵", "锋矢阵", "八卦阵", "鱼鳞阵" };
	static readonly MoneyType[] formationMoney = { MoneyType.Gold, MoneyType.Gold, MoneyType.Gold, MoneyType.Rmb, MoneyType.Rmb };
	static readonly int[] formationGold = { 0, 30000, 60000, 0, 0 };
	static readonly ToolType[] formationTools = { ToolType.TOOL16, ToolType.TOOL16, ToolType.TOOL16, ToolType.TOOL16, ToolType.TOOL17 };

	static readonly string[] skillTitles = { "铁甲", "必杀", "护盾", "破敌", "聚财", "雷霆", "定身", "复活", "暴击", "重击" };
	static readonly string[] skillTexts = {
		"生命上限提升{0}%",
		"必杀技伤害提升{0}%",
		"护盾持续时间提升{0}%",
		"对敌伤害提升{0}%",
		"金币吸取范围提升{0}%",
		"攻击时有{0}%几率引发雷击",
		"定身效果提升{0}%",
		"每场战斗可复活{0}次",
		"暴击几率{0}%",
		"暴击伤害提升{0}%"
	};
	static readonly float[] skillSteps = { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.02f, 0.1f, 1f, 0.05f, 0.2f };
	static readonly int[] skillPriceBase = { 1000, 1000, 1000, 1000, 2000, 2000, 2000, 5000, 2000, 2000 };

	// Achievements: id (type), level (tier shown), record counted, goal, reward.
	static readonly string[] achieveTitles = { "勤学苦练", "初露锋芒", "过关斩将", "摘星揽月", "小有积蓄", "无尽勇士",
		"技艺精湛", "千人斩", "百战百胜", "群星闪耀", "富甲一方", "无尽霸主" };
	static readonly string[] achieveContents = { "升级技能1次", "累计击杀100个敌人", "通过3个关卡", "累计获得10颗星", "累计获得50000金币", "无尽模式得分达到10000",
		"升级技能10次", "累计击杀1000个敌人", "通过30个关卡", "累计获得60颗星", "累计获得300000金币", "无尽模式得分达到50000" };
	static readonly string[] achieveRecords = { "Upgrades", "Kills", "Levels", "Stars", "Gold", "Endless",
		"Upgrades", "Kills", "Levels", "Stars", "Gold", "Endless" };
	static readonly int[] achieveLevels = { 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2 };
	static readonly int[] achieveGoals = { 1, 100, 3, 10, 50000, 10000, 10, 1000, 30, 60, 300000, 50000 };
	static readonly RewardType[] achieveRewardTypes = { RewardType.Gold, RewardType.Drumstick, RewardType.Shield, RewardType.SpeSkill, RewardType.Gold, RewardType.Gold,
		RewardType.Gold, RewardType.Drumstick, RewardType.Shield, RewardType.SpeSkill, RewardType.Gold, RewardType.Gold };
	static readonly int[] achieveRewardNums = { 2000, 2, 2, 2, 5000, 5000, 10000, 5, 5, 5, 20000, 20000 };

	// Endless targets and the rewards for reaching each.
	static readonly int[] endlessTargets = { 10000, 30000, 60000, 100000, 200000 };

	static readonly string[] nameFirst = { "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "刘", "曹", "孙", "诸葛", "司马", "夏侯", "公孙" };
	static readonly string[] nameLast = { "子龙", "云长", "翼德", "孟起", "汉升", "奉先", "文远", "伯约", "仲达", "公瑾", "子敬", "元直", "士元", "孔明", "无敌" };

	void Awake(){
		// A reload of the first scene brings a new hub; the newest one takes over.
		if (Instance != null && Instance != this) {
			Destroy(Instance.gameObject);
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		LoadSave();
	}

	#region 存档
	/// <summary>
	/// Reads the four save files, writing them from the defaults first when they are missing.
	/// </summary>
	public void LoadSave(){
		configFilePath = Application.persistentDataPath + "/";
		if (!Directory.Exists(Application.persistentDataPath)) {
			Directory.CreateDirectory(Application.persistentDataPath);
		}
		playerDoc = LoadXml("PlayerInfo");
		skillsDoc = LoadXml("Skills");
		formationsDoc = LoadXml("Formations");
		propsDoc = LoadXml("Props");

		isMusicOn = ReadInt("Settings/Music", 1) == 1;
		_IsOpenSound = ReadInt("Settings/Sound", 1) == 1;
		uiGuideFinish = ReadInt("Guide/Step", 0);
		isColliderGuide = ReadInt("Guide/Collider", 1) == 1;
		isMoveGuide = ReadInt("Guide/Move", 1) == 1;
		isPropGuide = ReadInt("Guide/Prop", 1) == 1;
		isWeaponLevelGuide = ReadInt("Guide/WeaponLevel", 1) == 1;
		isHealGuide = ReadInt("Guide/Heal", 1) == 1;
		isBombGuide = ReadInt("Guide/Bomb", 1) == 1;
		isMonsterOneGuide = ReadInt("Guide/MonsterOne", 1) == 1;
		isSpeAttackGuide = ReadInt("Guide/SpeAttack", 1) == 1;
		FristWinGuide = ReadInt("Guide/FristWin", 1) == 1;
		isWinGuide = ReadInt("Guide/Win", 1) == 1;
		isSecondWinGuide = ReadInt("Guide/SecondWin", 1) == 1;
		isChaTwoGuide = ReadInt("Guide/ChaTwo", 0) == 1;
		isDegreeNormalGuide = ReadInt("Guide/DegreeNormal", 0) == 1;
	}

	XmlDocument LoadXml(string name){
		string path = configFilePath + name + ".xml";
		if (!File.Exists(path)) {
			File.WriteAllText(path, Resources.Load(defaultXmlPath + name).ToString());
		}
		XmlDocument doc = new XmlDocument();
		doc.Load(path);
		return doc;
	}

	void SavePlayerInfo(){
		playerDoc.Save(configFilePath + "PlayerInfo.xml");
	}

	void SaveSkills(){
		skillsDoc.Save(configFilePath + "Skills.xml");
	}

	void SaveFormations(){
		formationsDoc.Save(configFilePath + "Formations.xml");
	}

	void SaveProps(){
		propsDoc.Save(configFilePath + "Props.xml");
	}

	/// <summary>
	/// The element at path under PlayerInfo (plain element names separated by '/'), created empty
	/// when an older save lacks it.
	/// </summary>
	XmlNode PlayerNode(string path){
		XmlNode node = playerDoc.SelectSingleNode("PlayerInfo");
		foreach (string name in path.Split('/')) {
			node = ChildNode(node, name);
		}
		return node;
	}

	/// <summary>
	/// The child element name of parent, appended empty when missing.
	/// </summary>
	XmlNode ChildNode(XmlNode parent, string name){
		XmlNode child = parent.SelectSingleNode(name);
		if (child == null) {
			child = parent.AppendChild(parent.OwnerDocument.CreateElement(name));
		}
		return child;
	}

	int ReadInt(string path, int defaultValue){
		XmlNode node = PlayerNode(path);
		int value;
		if (int.TryParse(node.InnerText, out value)) {
			return value;
		}
		return defaultValue;
	}

	void WriteValue(string path, object value){
		PlayerNode(path).InnerText = value.ToString();
	}

	void WriteFlag(string path, bool value){
		WriteValue(path, value ? 1 : 0);
		SavePlayerInfo();
	}
	#endregion

	#region 钱包
	public int GetGoldCount(){
		return ReadInt("Gold", 0);
	}

	public int GetPointsCount(){
		return ReadInt("Points", 0);
	}

	public int GetStarsCount(){
		return ReadInt("Stars", 0);
	}

	public bool UseGold(int count){
		return Spend("Gold", count);
	}

	public bool UsePoints(int count){
		return Spend("Points", count);
	}

	bool Spend(string path, int count){
		int have = ReadInt(path, 0);
		if (count < 0 || have < count) {
			return false;
		}
		WriteValue(path, have - count);
		SavePlayerInfo();
		return true;
	}

	public void AddGold(int count){
		WriteValue("Gold", GetGoldCount() + count);
		AddRecord("Records/Gold", count);
		SavePlayerInfo();
	}

	/// <summary>
	/// Chapter n (1-based) is unlocked with the stars it needs; returns false and changes nothing
	/// when short.
	/// </summary>
	public bool UseStars(int chapter){
		int need = GetChapterStatus(chapter);
		if (need == 0) {
			return true;
		}
		if (!Spend("Stars", need)) {
			return false;
		}
		UnLockChapter(chapter);
		return true;
	}

	string PropId(ShopItemType type){
		switch (type) {
		case ShopItemType.SpeAttack:
			return "1";
		case ShopItemType.Drumstick:
			return "2";
		case ShopItemType.Shield:
			return "3";
		default:
			return null;
		}
	}

	XmlNode PropCountNode(string id){
		return propsDoc.SelectSingleNode("PropsXml/Props/Prop[Id='" + id + "']/Count");
	}

	public int GetPropCount(ShopItemType type){
		string id = PropId(type);
		if (id == null) {
			return 0;
		}
		return int.Parse(PropCountNode(id).InnerText);
	}

	/// <summary>
	/// Drumstick, shield and special attack go into Props.xml; gold into the purse.
	/// </summary>
	public void AddProps(ShopItemType type, int count){
		if (type == ShopItemType.Gold) {
			AddGold(count);
			return;
		}
		string id = PropId(type);
		if (id == null) {
			return;
		}
		XmlNode node = PropCountNode(id);
		node.InnerText = (int.Parse(node.InnerText) + count).ToString();
		SaveProps();
	}

	public void UseProp(ShopItemType type){
		string id = PropId(type);
		if (id == null) {
			return;
		}
		XmlNode node = PropCountNode(id);
		node.InnerText = System.Math.Max(0, int.Parse(node.InnerText) - 1).ToString();
		SaveProps();
	}

	public void UpdateGoods(Reward reward){
		if (reward == null) {
			return;
		}
		switch (reward.rewardType) {
		case RewardType.Gold:
			AddGold(reward.rewardNum);
			break;
		case RewardType.Drumstick:
			AddProps(ShopItemType.Drumstick, reward.rewardNum);
			break;
		case RewardType.Shield:
			AddProps(ShopItemType.Shield, reward.rewardNum);
			break;
		case RewardType.SpeSkill:
			AddProps(ShopItemType.SpeAttack, reward.rewardNum);
			break;
		default:
			break;
		}
	}

	public void UpdateGoods(Reward[] rewards){
		if (rewards == null) {
			return;
		}
		foreach (Reward reward in rewards) {
			UpdateGoods(reward);
		}
	}

	/// <summary>
	/// The catalogue entry of type: AllTools keeps TOOLn at index n-1.
	/// </summary>
	ToolInfo GetTool(ToolType type){
		return new AllTools().tools[(int)type];
	}

	int ToolGold(ToolType type){
		return (int)GetTool(type).ayx;
	}

	public string ToolPrice(ToolType type){
		return GetTool(type).ayw.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Gives what a shop item or pack holds. Only called after its payment was answered paid.
	/// </summary>
	public void BuyThings(ShopItemType type){
		switch (type) {
		case ShopItemType.Drumstick:
		case ShopItemType.Shield:
		case ShopItemType.SpeAttack:
			AddProps(type, 5);
			break;
		case ShopItemType.Gold:
			AddGold(ToolGold(ToolType.TOOL7));
			break;
		case ShopItemType.PackageTwo:
			AddGold(ToolGold(ToolType.TOOL8));
			AddAllProps(3);
			break;
		case ShopItemType.PackageFour:
			AddGold(ToolGold(ToolType.TOOL11));
			for (int i = 1; i < 5; i++) {
				SetPlayerLock(i, false);
			}
			WriteValue("SpeDiscount", 1);
			break;
		case ShopItemType.PackageFive:
			AddGold(ToolGold(ToolType.TOOL10));
			break;
		case ShopItemType.PackageKid_1:
			AddGold(ToolGold(ToolType.TOOL12));
			AddAllProps(1);
			WriteValue("KidPackage", 1);
			break;
		case ShopItemType.PackageKid_2:
			AddGold(ToolGold(ToolType.TOOL13));
			AddAllProps(3);
			WriteValue("KidPackage", 2);
			break;
		case ShopItemType.PackageKid_3:
			AddGold(ToolGold(ToolType.TOOL14));
			AddAllProps(5);
			WriteValue("KidPackage", -1);
			break;
		default:
			break;
		}
		SavePlayerInfo();
	}

	void AddAllProps(int count){
		AddProps(ShopItemType.Drumstick, count);
		AddProps(ShopItemType.Shield, count);
		AddProps(ShopItemType.SpeAttack, count);
	}

	/// <summary>
	/// The score shop: every item costs price points; gold comes as 10000.
	/// </summary>
	public bool ScoreBuyThings(ShopItemType type, int price){
		if (!Spend("Points", price)) {
			return false;
		}
		if (type == ShopItemType.Gold) {
			AddGold(10000);
		} else {
			AddProps(type, 1);
		}
		return true;
	}

	/// <summary>
	/// Asks the payment service for the catalogue item and sends callback(bool paid) to target.
	/// </summary>
	public void Pay(ToolType type, GameObject target, string callback){
		ToolInfo tool = GetTool(type);
		string productCode = tool.ayv != null ? tool.ayv : tool.ays;
		PaymentService.Pay(productCode, (float)tool.ayw, delegate(bool paid) {
			if (target != null) {
				target.SendMessage(callback, paid, SendMessageOptions.DontRequireReceiver);
			}
		});
	}

	public int GetKidpackageIndex(){
		return ReadInt("KidPackage", 0);
	}

	/// <summary>
	/// The special discount pack is offered until it has been bought once.
	/// </summary>
	public bool CanShellFrame(){
		return ReadInt("SpeDiscount", 0) == 0;
	}

	void ShowNotEnoughGold(){
		if (UIMainManager.Instance != null && UIMainManager.Instance.t_False != null) {
			UIMainManager.Instance.t_False.SetActive(true);
		}
	}
	#endregion

	#region 场景切换
	/// <summary>
	/// Starts the battle of battleType at level StageId.
	/// </summary>
	public void LoadBattle(){
		RecordKills();
		Time.timeScale = 1;
		canClick = true;
		if (loadingBattle != null) {
			loadingBattle.SetActive(true);
		}
		if (audio != null) {
			audio.Stop();
		}
		Application.LoadLevel(battleScene);
	}

	public GameMode gameMode {
		get { return battleType == BattleType.Normal ? GameMode.Campaign : GameMode.Survival; }
	}

	void EndBattle(){
		RecordKills();
		StartCoroutine(ReturnToMenu(false));
	}

	void BattleToSkill(){
		RecordKills();
		StartCoroutine(ReturnToMenu(true));
	}

	/// <summary>
	/// When a battle is left (for the menu or the next level), the kills it counted
	/// (SceneManager.iKillCount) go into the kills record.
	/// </summary>
	void RecordKills(){
		if (SceneManager.instance != null) {
			AddKills(SceneManager.instance.iKillCount);
			SceneManager.instance.iKillCount = 0;
		}
	}

	/// <summary>
	/// Loads the menu scene, then shows the hub or the skills panel once its manager is awake.
	/// </summary>
	IEnumerator ReturnToMenu(bool toSkill){
		Time.timeScale = 1;
		canClick = true;
		Application.LoadLevel(menuScene);
		yield return 0;
		while (UIMainManager.Instance == null) {
			yield return 0;
		}
		if (uiCamera != null) {
			uiCamera.SetActive(true);
		}
		if (loadingBattle != null) {
			loadingBattle.SetActive(false);
		}
		GameObject panel;
		if (toSkill) {
			panel = UIMainManager.Instance.uiPanelSkill.gameObject;
		} else {
			panel = UIMainManager.Instance.playerSelect.gameObject;
		}
		panel.SetActive(true);
		curPanel = panel;
		panelForBack = panel;
		if (isMusicOn && audio != null) {
			audio.Play();
		}
	}

	/// <summary>
	/// Opens the quit prompt (UIQuiteGame) over the menu.
	/// </summary>
	public void QuitGame(){
		if (quitPrompt != null) {
			return;
		}
		quitPrompt = Instantiate(Resources.Load(quitPromptPath, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		if (UIMainManager.Instance != null) {
			quitPrompt.transform.parent = UIMainManager.Instance.transform;
		} else {
			quitPrompt.transform.parent = transform;
		}
		quitPrompt.transform.localPosition = new Vector3(0f, 0f, -63f);
		quitPrompt.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// The quit prompt's answer: it closes (the prompt removes itself).
	/// </summary>
	public void QuiteConfirm(string result){
		quitPrompt = null;
	}
	#endregion

	#region 设置
	public void SetMusic(bool on){
		isMusicOn = on;
		WriteFlag("Settings/Music", on);
		if (audio != null) {
			if (on) {
				audio.Play();
			} else {
				audio.Stop();
			}
		}
	}

	public void SetSound(bool on){
		_IsOpenSound = on;
		WriteFlag("Settings/Sound", on);
	}
	#endregion

	#region 武将
	XmlNode PlayerInfoNode(int index){
		return playerDoc.SelectSingleNode("PlayerInfo/Players/Player[Id='" + index + "']");
	}

	public int GetCurPlayer(){
		return ReadInt("CurPlayer", 0);
	}

	public void ChangeCurPlayer(int index){
		WriteValue("CurPlayer", index);
		SavePlayerInfo();
	}

	public int GetEffectPlayer(){
		return GetCurPlayer();
	}

	bool IsPlayerUnlocked(int index){
		return IsOpen(PlayerInfoNode(index));
	}

	/// <summary>
	/// A hero or formation entry is open unless its Lock is "1".
	/// </summary>
	bool IsOpen(XmlNode node){
		return node != null && (node.SelectSingleNode("Lock") == null || node.SelectSingleNode("Lock").InnerText != "1");
	}

	void SetPlayerLock(int index, bool locked){
		XmlNode node = PlayerInfoNode(index);
		if (node == null) {
			return;
		}
		ChildNode(node, "Lock").InnerText = locked ? "1" : "0";
		SavePlayerInfo();
	}

	/// <summary>
	/// Whether the saved current hero is unlocked.
	/// </summary>
	public bool GetPlayerStatus(){
		return IsPlayerUnlocked(GetCurPlayer());
	}

	/// <summary>
	/// The price badges of heroes 1..4: true while that hero is locked.
	/// </summary>
	public bool[] GetAllPlayerStatus(){
		bool[] status = new bool[4];
		for (int i = 0; i < 4; i++) {
			status[i] = !IsPlayerUnlocked(i + 1);
		}
		return status;
	}

	public bool IsAllPlayerUnlock(){
		return LockedIndices(5, IsPlayerUnlocked).Count == 0;
	}

	public string UnLockPlayerRandom(){
		int index = RandomLocked(5, IsPlayerUnlocked);
		if (index < 0) {
			return string.Empty;
		}
		SetPlayerLock(index, false);
		return playerNames[index];
	}

	/// <summary>
	/// The indices 0..count-1 that are not unlocked.
	/// </summary>
	List<int> LockedIndices(int count, System.Predicate<int> unlocked){
		List<int> locked = new List<int>();
		for (int i = 0; i < count; i++) {
			if (!unlocked(i)) {
				locked.Add(i);
			}
		}
		return locked;
	}

	/// <summary>
	/// One of the locked indices at random, -1 when none is left.
	/// </summary>
	int RandomLocked(int count, System.Predicate<int> unlocked){
		List<int> locked = LockedIndices(count, unlocked);
		return locked.Count == 0 ? -1 : locked[Random.Range(0, locked.Count)];
	}

	/// <summary>
	/// Name, description and hp/attack/speed of hero index for the LED display.
	/// </summary>
	public LedProperty GetPlayInfoDisp(int index){
		LedProperty prop = new LedProperty();
		XmlNode node = PlayerInfoNode(index);
		prop.id = index.ToString();
		prop.name = playerNames[index];
		prop.desc_Text = playerDescs[index];
		int hp = int.Parse(node.SelectSingleNode("Hp").InnerText);
		int attack = int.Parse(node.SelectSingleNode("Attack").InnerText);
		float speed = float.Parse(node.SelectSingleNode("Speed").InnerText);
		prop.text1 = hp.ToString();
		prop.text2 = attack.ToString();
		prop.text3 = speed.ToString(System.Globalization.CultureInfo.InvariantCulture);
		prop.value1 = Mathf.Clamp01(hp / 1000f);
		prop.value2 = Mathf.Clamp01(attack / 200f);
		prop.value3 = Mathf.Clamp01(speed / 12f);
		return prop;
	}

	public void SavePlayerName(string name){
		WriteValue("Name", name);
		SavePlayerInfo();
	}

	public string GetPlayerName(){
		return PlayerNode("Name").InnerText;
	}

	public string GetRandomName(){
		return nameFirst[Random.Range(0, nameFirst.Length)] + nameLast[Random.Range(0, nameLast.Length)];
	}
	#endregion

	#region 关卡
	XmlNode LevelNode(int level){
		return playerDoc.SelectSingleNode("PlayerInfo/Battles/Levels/Level[Id='" + level + "']");
	}

	int LevelStars(int level){
		XmlNode node = LevelNode(level);
		if (node == null || node.SelectSingleNode("Stars") == null) {
			return 0;
		}
		return int.Parse(node.SelectSingleNode("Stars").InnerText);
	}

	/// <summary>
	/// The furthest open level, 1..90.
	/// </summary>
	public int GetCurLevel(){
		return Mathf.Clamp(ReadInt("OpenLevel", 1), 1, LevelCount);
	}

	public int GetLastChapter(){
		return ReadInt("LastChapter", 0);
	}

	public void SaveLastChapter(int chapter){
		WriteValue("LastChapter", chapter);
		SavePlayerInfo();
	}

	/// <summary>
	/// Stars of the six levels of chapter (0-based).
	/// </summary>
	public int[] GetLevelStars(int chapter){
		int[] stars = new int[6];
		for (int i = 0; i < 6; i++) {
			stars[i] = LevelStars(chapter * 6 + i + 1);
		}
		return stars;
	}

	/// <summary>
	/// Easy is always open; Normal once level 30 is cleared, Hard once level 60 is.
	/// </summary>
	public bool[] GetDegreeStatus(){
		bool[] status = new bool[3];
		status[0] = true;
		status[1] = LevelStars(30) > 0;
		status[2] = LevelStars(60) > 0;
		return status;
	}

	XmlNode ChapterLockNode(int chapter){
		return playerDoc.SelectSingleNode("PlayerInfo/Battles/Chapters/Chapter[Id='" + chapter + "']/Lock");
	}

	/// <summary>
	/// Stars chapter (1-based) still needs, 0 when it is open.
	/// </summary>
	public int GetChapterStatus(int chapter){
		XmlNode node = ChapterLockNode(chapter);
		if (node == null || node.InnerText != "1") {
			return 0;
		}
		return ChapterStars;
	}

	public void UnLockChapter(int chapter){
		XmlNode node = ChapterLockNode(chapter);
		if (node != null) {
			node.InnerText = "0";
			SavePlayerInfo();
		}
	}

	/// <summary>
	/// Saves a won level: its best stars (the difference goes into the star purse), the next level
	/// opened, the gold won, and one point per star.
	/// </summary>
	public void SaveLevelResult(int level, int stars, int gold){
		XmlNode node = LevelNode(level);
		if (node == null) {
			return;
		}
		stars = Mathf.Clamp(stars, 1, 3);
		int old = LevelStars(level);
		if (stars > old) {
			ChildNode(node, "Stars").InnerText = stars.ToString();
			WriteValue("Stars", GetStarsCount() + stars - old);
		}
		if (old == 0) {
			AddRecord("Records/Levels", 1);
		}
		SetRecord("Records/Stars", TotalLevelStars());
		if (level >= GetCurLevel() && level < LevelCount) {
			WriteValue("OpenLevel", level + 1);
		}
		WriteValue("Points", GetPointsCount() + stars);
		AddGold(gold);
	}

	int TotalLevelStars(){
		int total = 0;
		for (int i = 1; i <= LevelCount; i++) {
			total += LevelStars(i);
		}
		return total;
	}

	/// <summary>
	/// The level's story has been seen; it does not play again.
	/// </summary>
	public void FinishLevelDialogue(int level){
		XmlNode node = LevelNode(level);
		if (node != null && node.SelectSingleNode("Plot") != null) {
			node.SelectSingleNode("Plot").InnerText = "1";
			SavePlayerInfo();
		}
	}

	public void AddKills(int count){
		AddRecord("Records/Kills", count);
		SavePlayerInfo();
	}
	#endregion

	#region 技能
	XmlNode SkillNode(int id){
		return skillsDoc.SelectSingleNode("Skills/Skill[Id='" + id + "']");
	}

	DegreeType SkillDegree(){
		bool[] degrees = GetDegreeStatus();
		if (degrees[2]) {
			return DegreeType.Hard;
		}
		if (degrees[1]) {
			return DegreeType.Normal;
		}
		return DegreeType.Easy;
	}

	int SkillLevel(int id){
		return int.Parse(SkillNode(id).SelectSingleNode("Level").InnerText);
	}

	/// <summary>
	/// Skills 1001-1004 have three tiers of five; the third opens with the Normal difficulty.
	/// The others have five levels.
	/// </summary>
	int SkillCap(int id){
		if (id <= 1004) {
			return SkillDegree() > DegreeType.Easy ? 15 : 10;
		}
		return 5;
	}

	int SkillPrice(int id){
		return skillPriceBase[id - 1001] * (SkillLevel(id) + 1);
	}

	public SkillProp GetSkillLevel(int id){
		SkillProp prop = new SkillProp();
		// The one-tier skills (1005-1010) have no tiers: Zero keeps their points plain.
		prop.degree = id <= 1004 ? SkillDegree() : DegreeType.Zero;
		prop.lv = SkillLevel(id);
		return prop;
	}

	public SkillProp[] GetSkillPoints(){
		SkillProp[] props = new SkillProp[10];
		for (int i = 0; i < 10; i++) {
			props[i] = GetSkillLevel(1001 + i);
		}
		return props;
	}

	/// <summary>
	/// {title, description, upgrade price or "-1" when it can't go further, one-shot price or "-1"}.
	/// </summary>
	public string[] GetSkillDesc(int id){
		int index = id - 1001;
		int lv = SkillLevel(id);
		string[] desc = new string[4];
		desc[0] = skillTitles[index] + " Lv" + lv;
		bool canUp = lv < SkillCap(id);
		// The text shows what the next level gives, or the present level when no further one is open.
		int shown = canUp ? lv + 1 : lv;
		if (id == 1008) {
			desc[1] = string.Format(skillTexts[index], shown);
		} else {
			desc[1] = string.Format(skillTexts[index], Mathf.RoundToInt(skillSteps[index] * 100f * shown));
		}
		desc[2] = canUp ? SkillPrice(id).ToString() : "-1";
		desc[3] = canUp ? GetSkillPrice(id) : "-1";
		return desc;
	}

	/// <summary>
	/// The price of the paid one-shot upgrade.
	/// </summary>
	public string GetSkillPrice(int id){
		return ToolPrice(ToolType.TOOL9);
	}

	public bool[] GetAllSkillGold(){
		bool[] status = new bool[10];
		int gold = GetGoldCount();
		for (int i = 0; i < 10; i++) {
			int id = 1001 + i;
			status[i] = SkillLevel(id) < SkillCap(id) && gold >= SkillPrice(id);
		}
		return status;
	}

	public bool GetSkillGoldStatus(){
		foreach (bool b in GetAllSkillGold()) {
			if (b) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// One level up (the gold was spent by the caller).
	/// </summary>
	public void ChangeSkillXml(int id){
		int lv = SkillLevel(id);
		if (lv >= SkillCap(id)) {
			return;
		}
		SetSkillLevel(id, lv + 1);
		AddRecord("Records/Upgrades", 1);
		SavePlayerInfo();
	}

	/// <summary>
	/// The paid one-shot upgrade: straight to the highest level open now.
	/// </summary>
	public void ChangeSkillXmlOnce(int id){
		int lv = SkillLevel(id);
		int cap = SkillCap(id);
		if (lv >= cap) {
			return;
		}
		SetSkillLevel(id, cap);
		AddRecord("Records/Upgrades", cap - lv);
		SavePlayerInfo();
	}

	void SetSkillLevel(int id, int lv){
		XmlNode node = SkillNode(id);
		node.SelectSingleNode("Level").InnerText = lv.ToString();
		float value = skillSteps[id - 1001] * lv;
		if (id == 1008) {
			node.SelectSingleNode("Value").InnerText = lv.ToString();
		} else {
			node.SelectSingleNode("Value").InnerText = value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
		}
		SaveSkills();
	}
	#endregion

	#region 偏将与阵型
	XmlNode PartnerNode(int index){
		XmlNodeList list = playerDoc.SelectSingleNode("PlayerInfo/Partners").ChildNodes;
		return index < list.Count ? list[index] : null;
	}

	bool IsPartnerActive(int index){
		XmlNode node = PartnerNode(index);
		return node != null && node.SelectSingleNode("Status").InnerText != "1";
	}

	/// <summary>
	/// Per partner: true when it is activated and fights.
	/// </summary>
	public bool[] GetAllPartnerStatus(){
		bool[] status = new bool[4];
		for (int i = 0; i < 4; i++) {
			status[i] = IsPartnerActive(i);
		}
		return status;
	}

	public bool IsAllPartnerUnlock(){
		return LockedIndices(4, IsPartnerActive).Count == 0;
	}

	public PartnerInfor GetPartnerStatus(int index){
		PartnerInfor info = new PartnerInfor();
		info.partnerId = index.ToString();
		info.partnerName = partnerNames[index];
		info.partnerDesc = partnerDescs[index][0];
		info.talkContext = partnerDescs[index];
		info.isUnlock = IsPartnerActive(index);
		info.buyType = partnerMoney[index];
		if (partnerMoney[index] == MoneyType.Gold) {
			info.partnerCost = partnerGold[index];
		} else {
			info.partnerCost = Mathf.RoundToInt((float)GetTool(partnerTools[index]).ayw);
		}
		info.buyMode = info.buyType.ToString();
		info.hp = partnerHp[index];
		info.attack = partnerAttack[index];
		info.speed = partnerSpeed[index];
		return info;
	}

	/// <summary>
	/// Pays for partner index (see Buy); the target saves it with ActivatePartnerChange.
	/// </summary>
	public void ActivatePartner(int index, GameObject target, string callback){
		Buy(IsPartnerActive(index), partnerMoney[index], partnerGold[index], partnerTools[index], target, callback);
	}

	/// <summary>
	/// Pays for an item in gold (not enough gold shows t_False) or through the payment service,
	/// then sends callback(bool paid) to target; an item owned already answers false.
	/// </summary>
	void Buy(bool owned, MoneyType money, int gold, ToolType tool, GameObject target, string callback){
		if (owned) {
			target.SendMessage(callback, false, SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (money == MoneyType.Gold) {
			bool paid = UseGold(gold);
			if (!paid) {
				ShowNotEnoughGold();
			}
			target.SendMessage(callback, paid, SendMessageOptions.DontRequireReceiver);
		} else {
			Pay(tool, target, callback);
		}
	}

	public void ActivatePartnerChange(int index){
		XmlNode node = PartnerNode(index);
		if (node != null) {
			node.SelectSingleNode("Status").InnerText = "0";
			SavePlayerInfo();
		}
	}

	public string UnLockPartnerRandom(){
		int index = RandomLocked(4, IsPartnerActive);
		if (index < 0) {
			return string.Empty;
		}
		ActivatePartnerChange(index);
		return partnerNames[index];
	}

	XmlNode FormationNode(int index){
		return formationsDoc.SelectSingleNode("FormationXml/Formations/Formation[Id='" + index + "']");
	}

	bool IsFormationUnlocked(int index){
		return IsOpen(FormationNode(index));
	}

	public int GetCurFormat(){
		return int.Parse(formationsDoc.SelectSingleNode("FormationXml/FormationId").InnerText);
	}

	public void SelectFormation(int index){
		if (!IsFormationUnlocked(index)) {
			return;
		}
		formationsDoc.SelectSingleNode("FormationXml/FormationId").InnerText = index.ToString();
		SaveFormations();
	}

	public bool IsAllFormatUnlock(){
		return LockedIndices(5, IsFormationUnlocked).Count == 0;
	}

	string DescribeValues(XmlNode values){
		string text = string.Empty;
		if (values == null) {
			return text;
		}
		foreach (XmlNode item in values.ChildNodes) {
			float value = float.Parse(item.SelectSingleNode("Value").InnerText);
			if (value == 0f) {
				continue;
			}
			string name;
			switch (item.SelectSingleNode("Type").InnerText) {
			case "1":
				name = "移速";
				break;
			case "2":
				name = "射速";
				break;
			default:
				name = "伤害";
				break;
			}
			text += (text.Length > 0 ? " " : string.Empty) + name + "+" + Mathf.RoundToInt(value * 100f) + "%";
		}
		return text;
	}

	/// <summary>
	/// The five formations: name, the whole-formation bonus and the four seats' bonuses, seat
	/// partners, lock, in use, price.
	/// </summary>
	public FormationDesc[] GetFormationDescs(){
		string level = formationsDoc.SelectSingleNode("FormationXml/FormationLevel").InnerText;
		int cur = GetCurFormat();
		FormationDesc[] descs = new FormationDesc[5];
		for (int i = 0; i < 5; i++) {
			FormationDesc desc = new FormationDesc();
			XmlNode node = FormationNode(i);
			desc.Name = formationNames[i];
			desc.isLock = !IsFormationUnlocked(i);
			desc.isActive = i == cur;
			desc.tMoneyType = formationMoney[i];
			if (formationMoney[i] == MoneyType.Gold) {
				desc.Price = formationGold[i].ToString();
			} else {
				desc.Price = ToolPrice(formationTools[i]);
			}
			desc.toughness = "阵法 " + DescribeValues(node.SelectSingleNode("Levels/Level[Id='" + level + "']/Values"));
			string[] lines = new string[4];
			XmlNodeList seats = node.SelectSingleNode("Seats").ChildNodes;
			for (int s = 0; s < 4; s++) {
				desc.Content[s] = seats[s].SelectSingleNode("Partner").InnerText;
				lines[s] = "位置" + (s + 1) + " " + DescribeValues(seats[s].SelectSingleNode("Levels/Level[Id='" + level + "']/Values"));
			}
			desc.attack = lines[0];
			desc.damage = lines[1];
			desc.hp = lines[2];
			desc.speed = lines[3];
			descs[i] = desc;
		}
		return descs;
	}

	/// <summary>
	/// Pays for formation index (see Buy); the target saves it with
	/// ActivateFormationChange.
	/// </summary>
	public void ActivateFormation(int index, GameObject target, string callback){
		Buy(IsFormationUnlocked(index), formationMoney[index], formationGold[index], formationTools[index], target, callback);
	}

	public void ActivateFormationChange(int index){
		XmlNode node = FormationNode(index);
		if (node == null) {
			return;
		}
		ChildNode(node, "Lock").InnerText = "0";
		SaveFormations();
	}

	public string UnLockFormatRandom(){
		int index = RandomLocked(5, IsFormationUnlocked);
		if (index < 0) {
			return string.Empty;
		}
		ActivateFormationChange(index);
		return formationNames[index];
	}

	/// <summary>
	/// After two partners swapped seats in formation form: each one now sits in its new seat.
	/// </summary>
	public void ChangeFormationSeat(FormationType form, Partner partnerA, Seat seatA, Partner partnerB, Seat seatB){
		XmlNode node = FormationNode((int)form);
		if (node == null) {
			return;
		}
		XmlNodeList seats = node.SelectSingleNode("Seats").ChildNodes;
		seats[(int)seatA].SelectSingleNode("Partner").InnerText = ((int)partnerA).ToString();
		seats[(int)seatB].SelectSingleNode("Partner").InnerText = ((int)partnerB).ToString();
		SaveFormations();
	}
	#endregion

	#region 成就
	int AchieveStatus(int index){
		XmlNode node = playerDoc.SelectSingleNode("PlayerInfo/Achievements/Achievement[Id='" + (index + 1) + "']/Status");
		return node == null ? 0 : int.Parse(node.InnerText);
	}

	void SetAchieveStatus(int index, AchievementStatus status){
		XmlNode list = PlayerNode("Achievements");
		XmlNode node = list.SelectSingleNode("Achievement[Id='" + (index + 1) + "']");
		if (node == null) {
			node = list.AppendChild(playerDoc.CreateElement("Achievement"));
			node.AppendChild(playerDoc.CreateElement("Id")).InnerText = (index + 1).ToString();
			node.AppendChild(playerDoc.CreateElement("Status"));
		}
		node.SelectSingleNode("Status").InnerText = ((int)status).ToString();
	}

	AchievementPro MakeAchievement(int index){
		AchievementPro pro = new AchievementPro();
		pro.type = index + 1;
		pro.level = achieveLevels[index];
		pro.title = achieveTitles[index];
		pro.content = achieveContents[index];
		pro.rewardType = achieveRewardTypes[index];
		pro.rewardNum = achieveRewardNums[index];
		pro.reward = pro.rewardType.ToString() + " x" + pro.rewardNum;
		pro.goal = achieveGoals[index];
		pro.progress = System.Math.Min(ReadInt("Records/" + achieveRecords[index], 0), pro.goal);
		pro.achieveStatus = (AchievementStatus)AchieveStatus(index);
		return pro;
	}

	public List<AchievementPro> GetAchievements(){
		List<AchievementPro> list = new List<AchievementPro>();
		for (int i = 0; i < achieveTitles.Length; i++) {
			list.Add(MakeAchievement(i));
		}
		return list;
	}

	/// <summary>
	/// How many achievements are ready to be received.
	/// </summary>
	public int GetAchieveChange(){
		int count = 0;
		for (int i = 0; i < achieveTitles.Length; i++) {
			if (AchieveStatus(i) == (int)AchievementStatus.Ready) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Achievement type has been received (its reward was paid by the caller).
	/// </summary>
	public void UpdateAchieve(int type){
		int index = type - 1;
		if (index < 0 || index >= achieveTitles.Length || AchieveStatus(index) != (int)AchievementStatus.Ready) {
			return;
		}
		SetAchieveStatus(index, AchievementStatus.Received);
		SavePlayerInfo();
		if (UIPanelAchieve._Instance != null && UIPanelAchieve._Instance.gameObject.activeInHierarchy) {
			UIPanelAchieve._Instance.InitAchievement();
		}
	}

	void AddRecord(string path, int count){
		SetRecord(path, ReadInt(path, 0) + count);
	}

	/// <summary>
	/// Sets a record counted by achievements; those that reach their goal become ready and show
	/// the toast when the menu is up.
	/// </summary>
	void SetRecord(string path, int value){
		WriteValue(path, value);
		for (int i = 0; i < achieveTitles.Length; i++) {
			if ("Records/" + achieveRecords[i] == path && value >= achieveGoals[i] && AchieveStatus(i) == (int)AchievementStatus.Underway) {
				SetAchieveStatus(i, AchievementStatus.Ready);
				ShowAchieveTip(i);
			}
		}
	}

	void ShowAchieveTip(int index){
		if (UIMainManager.Instance == null || UIMainManager.Instance.tips_Achieve == null) {
			return;
		}
		TipsAchieveItem tip = UIMainManager.Instance.tips_Achieve;
		tip.achievementPro = MakeAchievement(index);
		tip.InitItem();
		tip.gameObject.SetActive(false);
		tip.gameObject.SetActive(true);
		UIMainManager.Instance.playerSelect.UpdateAchievement();
	}
	#endregion

	#region 每日奖励、抽卡、排行、无尽
	string Today(){
		return System.DateTime.Now.ToString("yyyy-MM-dd");
	}

	/// <summary>
	/// Today's login day 1..7 (days in a row; after 7 or a gap it starts at 1 again), recorded as
	/// taken; 0 when today's was taken already.
	/// </summary>
	public int GetDay(){
		string last = PlayerNode("DayReward/Date").InnerText;
		if (last == Today()) {
			return 0;
		}
		int day = ReadInt("DayReward/Day", 0);
		if (last == System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") && day > 0 && day < 7) {
			day++;
		} else {
			day = 1;
		}
		WriteValue("DayReward/Date", Today());
		WriteValue("DayReward/Day", day);
		SavePlayerInfo();
		return day;
	}

	/// <summary>
	/// True until the first-game notice has been seen.
	/// </summary>
	public bool GetGamestatus(){
		return ReadInt("FirstGame", 1) == 1;
	}

	public void SetGamestatus(){
		WriteValue("FirstGame", 0);
		SavePlayerInfo();
	}

	int FreeDrawCount(){
		if (PlayerNode("Draw/Date").InnerText != Today()) {
			WriteValue("Draw/Date", Today());
			WriteValue("Draw/Free", DrawFreePerDay);
			SavePlayerInfo();
		}
		return ReadInt("Draw/Free", 0);
	}

	/// <summary>
	/// {free draws, gold, points}.
	/// </summary>
	public string[] GetDrawInfo(){
		string[] info = new string[3];
		info[0] = FreeDrawCount().ToString();
		info[1] = GetGoldCount().ToString();
		info[2] = GetPointsCount().ToString();
		return info;
	}

	public bool GetFreeDraw(){
		return FreeDrawCount() > 0;
	}

	public void UpdateFreeCount(int count){
		WriteValue("Draw/Free", System.Math.Max(0, count));
		SavePlayerInfo();
	}

	/// <summary>
	/// True while the player's endless record changed since the charts were last opened.
	/// </summary>
	public bool GetRankStatus(){
		return ReadInt("RankNew", 0) == 1;
	}

	/// <summary>
	/// Thirteen rows: the other players from Resources/Xml/Charts and the player's own endless
	/// record, best first; time is the rank. A player below the thirteenth takes the last row
	/// with his rank; rows left over have score "-1".
	/// </summary>
	public ChartsInfo[] GetChartsInfo(){
		List<ChartsInfo> rows = new List<ChartsInfo>();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load(chartsXmlPath).ToString());
		foreach (XmlNode node in doc.SelectSingleNode("Charts").ChildNodes) {
			if (node.NodeType != XmlNodeType.Element) {
				continue;
			}
			ChartsInfo other = new ChartsInfo();
			other.tName = node.SelectSingleNode("Name").InnerText;
			other.score = node.SelectSingleNode("Score").InnerText;
			other.chartsType = ChartsType.Other;
			rows.Add(other);
		}
		ChartsInfo self = new ChartsInfo();
		self.tName = GetPlayerName().Length > 0 ? GetPlayerName() : "我";
		self.score = ReadInt("Endless/Best", 0).ToString();
		self.chartsType = ChartsType.Self;
		rows.Add(self);
		// Stable: on equal scores the others stay ahead of the player.
		List<ChartsInfo> sorted = new List<ChartsInfo>();
		foreach (ChartsInfo row in rows) {
			int at = sorted.Count;
			while (at > 0 && int.Parse(sorted[at - 1].score) < int.Parse(row.score)) {
				at--;
			}
			sorted.Insert(at, row);
		}
		for (int i = 0; i < sorted.Count; i++) {
			sorted[i].time = i + 1;
		}
		ChartsInfo[] infos = new ChartsInfo[13];
		for (int i = 0; i < 13; i++) {
			if (i < sorted.Count) {
				infos[i] = sorted[i];
			} else {
				infos[i] = new ChartsInfo();
				infos[i].tName = string.Empty;
				infos[i].score = "-1";
				infos[i].chartsType = ChartsType.Other;
			}
		}
		int selfRank = sorted.IndexOf(self);
		if (selfRank >= 13) {
			infos[12] = self;
		}
		WriteValue("RankNew", 0);
		SavePlayerInfo();
		return infos;
	}

	int EndlessTarget(int best){
		foreach (int target in endlessTargets) {
			if (target > best) {
				return target;
			}
		}
		return endlessTargets[endlessTargets.Length - 1];
	}

	List<Reward> EndlessRewards(int target){
		int tier = System.Array.IndexOf(endlessTargets, target) + 1;
		List<Reward> rewards = new List<Reward>();
		rewards.Add(MakeReward(RewardType.Gold, 5000 * tier));
		rewards.Add(MakeReward(RewardType.Drumstick, tier));
		rewards.Add(MakeReward(RewardType.Shield, tier));
		rewards.Add(MakeReward(RewardType.SpeSkill, tier));
		return rewards;
	}

	Reward MakeReward(RewardType type, int num){
		Reward reward = new Reward();
		reward.rewardType = type;
		reward.rewardNum = num;
		return reward;
	}

	/// <summary>
	/// The endless record: best score, the next target and what reaching it gives.
	/// </summary>
	public EndlessInfo GetEndLessInfo(){
		EndlessInfo info = new EndlessInfo();
		info.curScore = ReadInt("Endless/Best", 0);
		info.tarScore = EndlessTarget(info.curScore);
		if (info.curScore < info.tarScore) {
			info.rewards = EndlessRewards(info.tarScore);
		}
		info.curLevel = ReadInt("Endless/Level", 0);
		info.maxLevel = ReadInt("Endless/MaxLevel", 0);
		return info;
	}

	/// <summary>
	/// Saves an endless run: the record, the score into the score-shop purse, and the rewards of
	/// every target reached for the first time.
	/// </summary>
	public void SaveEndLessResult(int score, int level){
		int best = ReadInt("Endless/Best", 0);
		foreach (int target in endlessTargets) {
			if (best < target && score >= target) {
				UpdateGoods(EndlessRewards(target).ToArray());
			}
		}
		WriteValue("Endless/Last", score);
		WriteValue("Endless/Level", level);
		if (level > ReadInt("Endless/MaxLevel", 0)) {
			WriteValue("Endless/MaxLevel", level);
		}
		if (score > best) {
			WriteValue("Endless/Best", score);
			WriteValue("RankNew", 1);
			SetRecord("Records/Endless", score);
		}
		WriteValue("Points", GetPointsCount() + score);
		SavePlayerInfo();
	}
	#endregion

	#region 新手引导
	public bool isTutorial {
		get { return battleType == BattleType.Normal && FristWinGuide; }
	}

	/// <summary>
	/// The partner panel's guide: step 5 activates a partner, step 6 the formation.
	/// </summary>
	public FuncState curState {
		get {
			switch (uiGuideFinish) {
			case 5:
				return FuncState.GuideTap;
			case 6:
				return FuncState.GuideSex;
			default:
				return FuncState.None;
			}
		}
	}

	public void FinishUIGuideStep(){
		uiGuideFinish++;
		WriteValue("Guide/Step", uiGuideFinish);
		SavePlayerInfo();
	}

	public void FinishColliderGuide(){
		isColliderGuide = false;
		WriteFlag("Guide/Collider", false);
	}

	public void FinishMoveGuide(){
		isMoveGuide = false;
		WriteFlag("Guide/Move", false);
	}

	public void FinishPropGuide(){
		isPropGuide = false;
		WriteFlag("Guide/Prop", false);
	}

	public void FinishWeaponLevelGuide(){
		isWeaponLevelGuide = false;
		WriteFlag("Guide/WeaponLevel", false);
	}

	public void FinishHealGuide(){
		isHealGuide = false;
		WriteFlag("Guide/Heal", false);
	}

	public void FinishBombGuide(){
		isBombGuide = false;
		WriteFlag("Guide/Bomb", false);
	}

	public void FinishMonsterOneGuide(){
		isMonsterOneGuide = false;
		WriteFlag("Guide/MonsterOne", false);
	}

	public void FinishSpeAttackGuide(){
		isSpeAttackGuide = false;
		WriteFlag("Guide/SpeAttack", false);
	}

	public void FinishFristWinGuide(){
		FristWinGuide = false;
		WriteFlag("Guide/FristWin", false);
	}

	public void FinishWinGuide(){
		isWinGuide = false;
		WriteFlag("Guide/Win", false);
	}

	/// <summary>
	/// After the second win Zhao Yun joins: he is unlocked.
	/// </summary>
	public void FinishSecondWinGuide(){
		isSecondWinGuide = false;
		SetPlayerLock((int)Player.Zhaoyun, false);
		WriteFlag("Guide/SecondWin", false);
	}

	public void ActiveChaTwo(){
		isChaTwoGuide = true;
		WriteFlag("Guide/ChaTwo", true);
	}

	public void FinishChaTwo(){
		isChaTwoGuide = false;
		WriteFlag("Guide/ChaTwo", false);
	}

	public void ActiveDegreeNormal(){
		isDegreeNormalGuide = true;
		WriteFlag("Guide/DegreeNormal", true);
	}

	public void FinishDegreeNormal(){
		isDegreeNormalGuide = false;
		WriteFlag("Guide/DegreeNormal", false);
	}
	#endregion
}
