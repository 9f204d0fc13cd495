using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller : MonoBehaviour {
	public float ratio = 1f;
	public static Controller Instance;
	public PlayerProperty playerProperty;
	public int playerIndex;
	public GameObject[] playerModels;
	Vector3 lastTouchPosition = new Vector3();
	public Animator[] playerWeapons;
	//伤害值
	public int tDamage;
	int reservedCount;
	int boostedDamage;
	bool isRatioBoosted;
	int currentHp;
	public bool isInvincible;
	float fireSpeedRatio = 1f;
	bool skipModelInit;
	public bool hasShield;//使用道具使用不会消失的护盾
	bool isCollideProtected;
	
	bool isMaxLevel;
	
	int weaponLevel;
	GameObject cartEmitter;
	public GameObject ButtonReStart;
	Vector3 hiddenPosition = new Vector3(0,-1.2f,-4.5f);
	Vector3 battlePosition = new Vector3(0,-0.6f,-4.5f);
	public GameObject[] partners;
	public bool[] partnerActive;
	public SphereCollider magnet;
	public Collider propMagnet;
	public int totalScore;
	public int totalGold;
	public GameObject effectVertigo;
	public SpeAttackManager speAttackManager;
	public bool isActive = true;
	public bool isAlive = true;
	public GameObject shieldEffect;
	public GameObject touchProp;
	public GameObject touchPropOther;
	float levelTimeLeft;
	float levelBarRatio;
	RoleDialogue[] dialogues;
	public GameObject effectFight;
	PlayerResources playerResources = new PlayerResources();
	Vector3 moveDelta;
	public bool extraFlag;
	public GameObject effectBlood;
	[SerializeField]
	private GameObject modelLeft;
	[SerializeField]
	private GameObject modelFront;
	[SerializeField]
	private GameObject modelRight;
	GameObject currentModel;
	public GameObject lightDeadEffect;
	bool reservedFlag;
	public GameObject[] weaponNormal;
	public GameObject[] weaponCrazy;
	public GameObject crazyEffect;
	public GameObject[] effectCrazys;
	public Animator[] crazyAnis;
	public Animator weaponAni;
	private void Awake(){
		Instance = this;
		currentModel = modelFront;
	}
	private void InitMoidel()
	{
		playerModels[(int)playerProperty.aqw].SetActive(true);
		weaponAni = playerWeapons[(int)playerProperty.aqw];
	}
	//初始化玩家属性
	public void InitPlayer(){
		playerProperty = new PlayerProperty();
		playerProperty.aqw = SceneManager.atr.tPlayerInfo.ࠕ;
        partnerActive = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            partnerActive[i] = SceneManager.atr.activePartners[i];
        }
        isActive = true;
		isAlive = true;
		// Max hp, collide damage and attack are rounded to integers from products of base values,
		// multipliers and formation effects.
		playerProperty.ࣀ = Mathf.RoundToInt (SceneManager.atr.tPlayerInfo.azz*SceneManager.atr.tPlayerInfo.ࡌ*SceneManager.atr.tFormatEffect.ࢰ.ࡶ);
		currentHp = playerProperty.ࣀ;
		playerProperty.aqy = Mathf.RoundToInt (SceneManager.atr.tPlayerInfo.ࡆ);
		playerProperty.aqx = Mathf.RoundToInt (SceneManager.atr.tPlayerInfo.azy*SceneManager.atr.tPlayerInfo.baa*SceneManager.atr.tFormatEffect.ࢰ.arf);
		tDamage = playerProperty.aqx;
		magnet.radius = SceneManager.atr.tPlayerInfo.bab*SceneManager.atr.tPlayerInfo.bac;
		playerProperty.arc = ConstManager.ala*SceneManager.atr.tPlayerInfo.ࡤ;
		for(int i=0;i<4;i++){
			playerProperty.aqz[i] = SceneManager.atr.tPlayerInfo.ࠈ[i]*SceneManager.atr.tPlayerInfo.ࡥ*SceneManager.atr.tFormatEffect.ࢰ.ࢮ;
		}
		weaponLevel = -1;
		fireSpeedRatio = 1f;
		isCollideProtected = false;
		if (!skipModelInit)
		{
			InitMoidel();
		}
		if (weaponAni != null)
		{
			weaponAni.SetBool("Crazy", false);
		}
		
	
		if (effectCrazys[(int)playerProperty.aqw]!=null) {
			effectCrazys [(int)playerProperty.aqw].SetActive (false);
		}
		for (int i = 0; i < partners.Length; i++) {
			partners [i].SetActive (false);
		}

		
		isMaxLevel = false;
		if (weaponCrazy[(int)playerProperty.aqw]) {
			weaponCrazy [(int)playerProperty.aqw].SetActive (false);
			weaponNormal [(int)playerProperty.aqw].SetActive (true);
		}
		// The entry animation starts movement control and the first weapon level only after it
		// arrives, so no input or firing happens during the slide-in.
		StartCoroutine ("BeginShow");

	}
	IEnumerator BeginShow(){
		effectVertigo.SetActive (false);
		effectFight.SetActive (false);
		transform.position = hiddenPosition;
		bool moving = true;
		while (moving) {
			// Each frame the position closes 5×smoothDeltaTime of the remaining gap, so the
			// approach eases in. It stops within 0.1 of the battle position.
			yield return 0;
			transform.position = Vector3.Lerp (transform.position, battlePosition, 5f * Time.smoothDeltaTime);
			if (Vector3.Distance(transform.position,battlePosition)<0.1f) {
				moving=false;
			}
		}
		// The game is paused with timeScale 0 during the guide. The wait loop uses frame yields
		// rather than WaitForSeconds, which would never finish while time is stopped.
		if (MainUI.ࠌ.axv)
		{
			Time.timeScale = 0f;
			dialogues = new RoleDialogue[1];
			RoleDialogue task = new RoleDialogue ();
			task.ࢢ = Role.YuRou;
			task.avi = "雨柔";
			task.ࠚ = "尽量避免敌方子弹击中武将，如果被击中的话，武将将会受到伤害。";
			dialogues [0] = task;
			SceneManager.atr.plot.gameObject.SetActive (true);
			SceneManager.atr.plot.GuideCollider (dialogues);
			while (!SceneManager.atr.plot.bcs) {
				yield return 0;

			}
		
			MainUI.ࠌ.FinishColliderGuide ();

		}
		StartCoroutine ("MoveControl");
		ChangeCartEmitter (1);
		magnet.enabled = true;
		propMagnet.enabled = true;
		effectFight.SetActive (true);
	}
	IEnumerator EndShow(){
		if (SceneManager.atr.ࠇ)
		{
			Time.timeScale = 0f;
			SceneManager.atr.plot.gameObject.SetActive (true);
			SceneManager.atr.plot.DisplayDialogues (SceneManager.atr.e_dialogues);
			yield return new WaitForSeconds (0.2f);
		}
		Vector3 target = new Vector3 (transform.position.x, 1.7f,transform.position.z);
		isActive = false;
		bool moving = true;
		while (moving) {
			yield return new WaitForSeconds(0.02f);
			transform.position = Vector3.Lerp (transform.position, target, 2f * Time.smoothDeltaTime);
			if (Vector3.Distance(transform.position,target)<0.1f) {
				moving=false;
			}
		}
		UIBattleManager.ࢴ.BattleVictory ();
	}
	//运行控制
	IEnumerator MoveControl(){
		if (MainUI.ࠌ.ࡼ) {
			Time.timeScale = 0f;
			dialogues = new RoleDialogue[1];
			RoleDialogue task = new RoleDialogue ();
			task.ࢢ = Role.YuRou;
			task.avi = "雨柔";
			task.ࠚ = "手指轻轻滑动即可控制角色移动";
			dialogues [0] = task;
			SceneManager.atr.plot.gameObject.SetActive (true);
			SceneManager.atr.plot.GuideMove (dialogues);
			while (!SceneManager.atr.plot.bcs) {
				yield return 0;
			}
			MainUI.ࠌ.FinishMoveGuide ();
		}
		if (MainUI.ࠌ.axw) {
			SceneManager.atr.plot.gameObject.SetActive (true);
			SceneManager.atr.plot.GuideProp ();
		}
		int stepCounter = 0;
		while (true) {
			stepCounter = stepCounter + 1;
			// The walk sound plays once every 28 loop iterations, that is once every 28 frames.
			if (stepCounter >= 28)
			{
				stepCounter = 0;
				SoundManager.ࡅ.PlaySound (SoundType.PlayerWalk, 1f);
			}
			
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (isActive&&Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						lastTouchPosition = Input.GetTouch(0).position;
					}
					
					if (Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						
						Vector3 currentPos = Input.GetTouch(0).position;
						moveDelta = currentPos- lastTouchPosition;
						lastTouchPosition = currentPos;
						// Movement is scaled by screen width on both axes so that a swipe covers
						// the same world distance on any resolution. The result is clamped to the
						// play area bounds.
						float x = Mathf.Clamp(transform.position.x + moveDelta.x * 1.12f / Screen.width, ConstManager.ࡢ, ConstManager.akf);
						float y = Mathf.Clamp(transform.position.y + moveDelta.y * 1.13f / Screen.width, ConstManager.ࠎ, ConstManager.akg);
						transform.position = new Vector3(x,y,transform.position.z);
						
					}
					// When the first finger lifts while a second touch is still down, the anchor
					// moves to the second touch. This keeps the following drag from jumping.
					if (Input.touchCount>1)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Ended)
						{
							lastTouchPosition = Input.GetTouch(1).position;
						}
					}
				}
			}
			else
			{
				if (isActive&&Input.GetMouseButton(0))
				{
					// A zero vector marks that no drag is in progress. The first frame of a mouse
					// press only records the start point, which avoids a jump from a stale
					// position. The continue skips the yield, so the loop runs again in the same
					// frame without delay.
					if (lastTouchPosition == new Vector3())
					{
						lastTouchPosition = Input.mousePosition;
						continue;
					}
					
					
					Vector3 currentPos = Input.mousePosition;
					moveDelta= currentPos- lastTouchPosition;
					lastTouchPosition = currentPos;
					float x = Mathf.Clamp(transform.position.x + moveDelta.x * 1.12f / Screen.width, ConstManager.ࡢ, ConstManager.akf);
					float y = Mathf.Clamp(transform.position.y + moveDelta.y * 1.13f / Screen.width, ConstManager.ࠎ, ConstManager.akg);
					transform.position = new Vector3(x,y,transform.position.z);
				}
				else
				{
					
					// Releasing the button resets the anchor, so the next press starts a fresh
					// drag.
					lastTouchPosition = new Vector3();
				}
			}
			
			
			if (Input.GetKeyDown(KeyCode.W))
			{
				ChangeCartEmitter (1);
			}
			if (Input.GetKeyDown(KeyCode.S))
			{
				ChangeCartEmitter (-1);
			}
			if (Input.GetKeyDown(KeyCode.K))
			{
				SceneManager.atr.ShakingCamera (0.5f);
			}
			yield return 0;
		}
	}
	//控制转向
	IEnumerator TurnDirection(){
		if (moveDelta.x < -0.01f && currentModel != modelLeft)
		{
			currentModel.SetActive (false);
			currentModel = modelLeft;
			modelLeft.SetActive (true);
		}
		else if (moveDelta.x > 0.01f && currentModel != modelRight)
		{
			currentModel.SetActive (false);
			currentModel = modelRight;
			modelRight.SetActive (true);
		}
		yield return new WaitForSeconds (0.5f);
		if (currentModel != modelFront)
		{
			currentModel.SetActive (false);
			currentModel = modelFront;
			modelFront.SetActive (true);
		}
	}
	void SelectCartEmitter(int level){
		if (cartEmitter != null) {
			Destroy (cartEmitter);
		}
		cartEmitter = Instantiate (Resources.Load (playerResources.asa [(int)playerProperty.aqw].ࡑ [(int)playerProperty.ࡅ].arz [level], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		cartEmitter.transform.parent = transform;
		cartEmitter.transform.localPosition = Vector3.zero;
		cartEmitter.transform.localScale = Vector3.one;
		// Indexing aqz by weaponLevel needs weaponLevel already set to 0..2. ChangeCartEmitter
		// assigns it before calling this method, and BeMaxLevel calls it with 2 only after level 2
		// is reached.
		cartEmitter.GetComponent<CartEmitterManager> ().StartAttack (playerProperty.aqz[weaponLevel]*fireSpeedRatio);
	}
	//改变武器火力子弹的间隔
	public void ChangeSpeed(){
		float previous = fireSpeedRatio;
		// Each pickup adds 0.2 to the fire-speed multiplier, capped at 1.6, so 1.0 reaches the cap
		// after 3 pickups. Once capped, the emitter is not updated again.
		fireSpeedRatio = Mathf.Clamp (previous+0.2f, 1f, 1.6f);
		// weaponLevel is -1 until BeginShow picks the first emitter, and no cartEmitter exists
		// yet, so the speed can only be stored for later.
		if (fireSpeedRatio!=previous&&weaponLevel>=0) {
			cartEmitter.GetComponent<CartEmitterManager> ().ChangeLevel (playerProperty.aqz[weaponLevel]*fireSpeedRatio);
		}
		if (touchPropOther.activeSelf)
		{
			touchPropOther.SetActive (false);
		}
		touchPropOther.SetActive (true);

		GameObject effect = EffectsManager.ࡃ.GetEffect (EffectType.UpperSpeed);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
	}
	//改变武器火力种类
	void ChangeCartEmitter(int delta){
		// Stopping StopMaxLevel here makes every weapon-level change cancel the running max-power
		// countdown. The branch for level 2 below restarts it, so collecting a level while at max
		// resets the timer.
		if (isMaxLevel) {
			StopCoroutine ("StopMaxLevel");
		}
		// The weapon level stays within 0..2. MaxLevel passes +3 and MinLevel passes -3 so that
		// each lands on an end of the range from any level. The starting value of -1 means the
		// first call with +1 gives level 0.
		int newLevel = Mathf.Clamp(weaponLevel + delta,0,2);
		if (weaponLevel != newLevel) {
			weaponLevel = newLevel;
			// Level 2 does not pick its emitter here. BeMaxLevel selects it after the crazy-weapon
			// animation, so swapping now would skip that transition.
			if (weaponLevel != 2) {
				StopCoroutine ("BeTheLevel");
				StopCoroutine ("StopMaxLevel");
				////火力等级大于基础等级，开始减少火力等级
				if (weaponLevel != 0) {
					StartCoroutine ("BeTheLevel");
				} else {
					UIBattleManager.ࢴ.UpdateWeaponBar (0f);
				}
				SelectCartEmitter (weaponLevel);
			}

		}
		// This runs even when the level did not change, so a repeat call at level 2 restarts
		// BeMaxLevel and StopMaxLevel. BeMaxLevel then returns at once because isMaxLevel is still
		// true.
		if (weaponLevel == 2) {
			SoundManager.ࡅ.PlaySound (SoundType.WeaponCraze, 1f);
			StartCoroutine ("BeMaxLevel");
			StartCoroutine ("StopMaxLevel");

		}
		
		
	}
	//火力等级减少
	IEnumerator BeTheLevel(){
		// The countdown runs in 0.2s steps from the full duration. For example, a duration of 15
		// gives 75 ticks, and the bar ratio falls from 1 toward 0 before the level drops by one.
		levelTimeLeft = playerProperty.arc;
		levelBarRatio = 0f;
		while (levelTimeLeft > 0f) {
			yield return new WaitForSeconds (0.2f);
			levelTimeLeft -= 0.2f;
			levelBarRatio = levelTimeLeft/playerProperty.arc;
			UIBattleManager.ࢴ.UpdateWeaponBar (levelBarRatio);
		}
		LowerLevel ();
	}
	//当玩家提升武器等级的时候
	public void UpperLevel()
	{
		ChangeCartEmitter(1);
		if (touchPropOther.activeSelf)
		{
			touchPropOther.SetActive (false);
		}
		touchPropOther.SetActive (true);
		GameObject effect = EffectsManager.ࡃ.GetEffect (EffectType.UpperLevel);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);

		if (MainUI.ࠌ.ࡇ)
		{
			StartCoroutine ("WeaponLevelBar");

		}
	}
	IEnumerator WeaponLevelBar(){
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 0f;
		dialogues = new RoleDialogue[1];
		RoleDialogue task = new RoleDialogue ();
		task.ࢢ = Role.YuRou;
		task.avi = "雨柔";
		task.ࠚ = "每吸收一个能量锤，武器的火力等级+1，持续15S。";
		dialogues [0] = task;
		SceneManager.atr.plot.gameObject.SetActive (true);
		SceneManager.atr.plot.GuideWeaponLevel (dialogues);
		while (!SceneManager.atr.plot.bcs) {
			yield return 0;
		}
		MainUI.ࠌ.FinishWeaponLevelGuide ();
	}
	public void LowerLevel()
	{
		ChangeCartEmitter(-1);
	}
	public void MaxLevel()
	{
		ChangeCartEmitter(3);
	}
	//火力提升至最大
	IEnumerator BeMaxLevel(){
		if (!isMaxLevel) {
			isMaxLevel = true;
			StopCoroutine ("TransBack");
			if (weaponCrazy [(int)playerProperty.aqw]) {
				weaponCrazy [(int)playerProperty.aqw].SetActive (false);
				weaponNormal[(int)playerProperty.aqw].SetActive(true);
				yield return new WaitForSeconds (0.1f);
				weaponCrazy [(int)playerProperty.aqw].SetActive (true);
				weaponNormal[(int)playerProperty.aqw].SetActive(false);
			}
			if (weaponAni != null) {
				weaponAni.SetBool ("Crazy", true);
			}

			if (effectCrazys [(int)playerProperty.aqw] != null) {
				effectCrazys [(int)playerProperty.aqw].SetActive (true);
				if (crazyAnis [(int)playerProperty.aqw] != null) {
					crazyAnis [(int)playerProperty.aqw].SetBool ("CrazyOff", false);
				}
			}
			crazyEffect.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			SelectCartEmitter (2);
		}
	}
	//火力提升至最大持续一段时间，停止火力提升至最大
	IEnumerator StopMaxLevel(){
		StopCoroutine ("BeTheLevel");
		levelTimeLeft = playerProperty.arc;
		levelBarRatio = 0f;
		while (levelTimeLeft > 0f) {
			yield return new WaitForSeconds (0.2f);
			levelTimeLeft -= 0.2f;
			levelBarRatio = levelTimeLeft/playerProperty.arc;
			UIBattleManager.ࢴ.UpdateWeaponBar (levelBarRatio);
		}
		// LowerLevel runs before isMaxLevel is cleared, so ChangeCartEmitter still sees max mode
		// and stops this coroutine's name, then drops to level 1 and starts BeTheLevel.
		LowerLevel ();
		isMaxLevel = false;
		StartCoroutine ("TransBack");
	}
	//恢复常规状态
	IEnumerator TransBack(){
		if (weaponAni != null) {
			weaponAni.SetBool ("Crazy", false);
		}
		if (crazyAnis [(int)playerProperty.aqw] != null) {
			crazyAnis [(int)playerProperty.aqw].SetBool ("CrazyOff", true);
		}
		yield return new WaitForSeconds (0.5f);
		if (effectCrazys [(int)playerProperty.aqw] != null) {
			effectCrazys [(int)playerProperty.aqw].SetActive (false);
		}
		if (weaponCrazy [(int)playerProperty.aqw]) {
			weaponCrazy [(int)playerProperty.aqw].SetActive (false);
			weaponNormal[(int)playerProperty.aqw].SetActive(true);
		}
	}
	void SetBackCrazyBegin()
	{

		weaponAni.SetBool ("Crazy", true);
	}
	void SetBackCrazyOver()
	{
		weaponAni.SetBool ("Crazy", false);
	}
	public void MinLevel()
	{
		ChangeCartEmitter(-3);
	}
	//被攻击
	public void BeAttacked(int damage){
		// Mathf.Clamp takes (value, min, max), so this call clamps 0 between currentHp-damage and
		// the max hp. It does not bound currentHp-damage the way the float overload below does, so
		// the result follows the argument order exactly as written.
		currentHp = Mathf.Clamp(0,currentHp-damage,playerProperty.ࣀ);
		UIBattleManager.ࢴ.UpdateHpDisplay (currentHp,playerProperty.ࣀ);
		if (MainUI.ࠌ.axy)
		{
			StartCoroutine ("FirstBeAttack");
			
		}
		// The isAlive check keeps BeDead from starting a second time when more hits land during
		// its 0.3s wait. Any hit that does not kill plays vibration and the hurt sound instead.
		if (currentHp==0&&isAlive)
		{
			StartCoroutine ("BeDead");
		}
		else
		{
			Handheld.Vibrate();
			SoundManager.ࡅ.PlaySound (SoundType.PlayerBeAttack, 1f);
		}
		
	}
	public void BeAttacked(float percent)
	{
		// The damage here is a fraction of max hp, truncated to int. For example, percent 0.25
		// with max hp 403 removes 100, and the result is clamped to the range 0..max.
		currentHp = Mathf.Clamp(currentHp - (int)(percent * playerProperty.ࣀ), 0, playerProperty.ࣀ);
		UIBattleManager.ࢴ.UpdateHpDisplay(currentHp, playerProperty.ࣀ);
		if (MainUI.ࠌ.axy)
		{
			StartCoroutine ("FirstBeAttack");
			
		}
		if (currentHp == 0 && isAlive)
		{
			StartCoroutine("BeDead");
		}
		else
		{
			Handheld.Vibrate();
			SoundManager.ࡅ.PlaySound(SoundType.PlayerBeAttack, 1f);
		}
		
	}
	//第一次被攻击引导
	IEnumerator FirstBeAttack(){
		Time.timeScale = 0f;
		dialogues = new RoleDialogue[1];
		RoleDialogue task = new RoleDialogue ();
		task.ࢢ = Role.YuRou;
		task.avi = "雨柔";
		task.ࠚ = "呀！！将军您受伤了，快使用充能池回复血量！";
		dialogues [0] = task;
		SceneManager.atr.plot.gameObject.SetActive (true);
		SceneManager.atr.plot.GuideHeal (dialogues);
		while (!SceneManager.atr.plot.bcs) {
			yield return 0;
		}
		UseDrum ();
		MainUI.ࠌ.FinishHealGuide ();
	}
	//死亡
	IEnumerator BeDead(){
		SoundManager.ࡅ.PlaySound (SoundType.PlayerDead, 1f);
		isActive = false;
		isAlive = false;
		magnet.enabled = false;
		propMagnet.enabled = false;
		// cartEmitter must already exist here, which is the case only after BeginShow has selected
		// an emitter.
		cartEmitter.GetComponent<CartEmitterManager> ().StopAttack ();
		lightDeadEffect.SetActive (true);
		GameObject task = Instantiate (Resources.Load ("Effect/DeadEffect", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		task.transform.parent = transform;
		task.transform.localPosition = Vector3.zero;
		GameObject[] tasks = partners;
		for (int i = 0; i < tasks.Length; i++) {
			GameObject task2 = tasks [i];
			task2.SetActive(false);

		}
		
		yield return new WaitForSeconds (0.3f);
		UIBattleManager.ࢴ.IsDead ();
		lightDeadEffect.SetActive (false);
		task.SetActive (false);
		DropProp ();
		// The player is hidden and deactivated after the drops are spawned at its death position.
		// Those drops read transform.position first.
		transform.position = hiddenPosition;
		gameObject.SetActive (false);
	}

	//角色死亡后掉落道具
	void DropProp(){
		List<PropProperty> tasks = new List<PropProperty> ();
		PropProperty task = new PropProperty ();
		task.ࢄ = PropType.Drumstick;
		tasks.Add(task);
		 task = new PropProperty ();
		task.ࢄ = PropType.Shield;
		tasks.Add(task);
		 task = new PropProperty ();
		task.ࢄ = PropType.UpperLevel;
		tasks.Add(task);
		 task = new PropProperty ();
		task.ࢄ = PropType.UpperSpeed;
		tasks.Add(task);
		 task = new PropProperty ();
		task.ࢄ = PropType.SpeAttack;
		tasks.Add(task);
		PropManager.ati.DropProp (tasks, transform.position, DropPropType.Player);
	}
	//角色重生
	public void ReBorn(){
		// The shield is granted before InitPlayer runs, because the re-initialisation does not
		// reset isInvincible or hasShield.
		BeInvincible ();
		currentHp = playerProperty.ࣀ;
		UIBattleManager.ࢴ.UpdateHpDisplay (currentHp,playerProperty.ࣀ);
		InitPlayer ();
	}
	//碰撞判定并伤害计算
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Monster"||other.gameObject.tag == "MonsterCart"||other.gameObject.tag == "Obstacle"||other.gameObject.tag == "Bomb"||other.gameObject.tag == "Hammer"||other.gameObject.tag == "Cut") {
			//角色无敌
			if (!isInvincible) {
				/////击中对象
				int task;
				switch(other.gameObject.tag)
				{
					case "MonsterCart":
						task = other.gameObject.GetComponent<MonsterCartSimple> ().ain;
						BeAttacked (task);
						break;
					case "Monster":
						if(!isCollideProtected){
							/////计算被击中所受伤害
							task = other.gameObject.GetComponent<MonsterController>().attackProperty.ann;
							BeAttacked (task);
						}
						break;
					case "Bomb":
						task = other.gameObject.GetComponent<MonsterController>().attackProperty.ann;
						BeAttacked (task);
						break;
					case "Obstacle":
						BeAttacked (ConstManager.ࡺ);
						break;
					case "Hammer":
						task = other.gameObject.GetComponent<Hammer> ().monsterController.attackProperty.anm;
						BeAttacked (task);
						// Restarting the stun coroutine makes a new hammer hit extend the 2s stun
						// rather than let an earlier timer end it early.
						StopCoroutine ("Vertigo");
						StartCoroutine ("Vertigo");
						break;
					case "Cut":
						task = other.gameObject.GetComponent<CutAttack> ().monsterController.attackProperty.anm;
						other.gameObject.GetComponent<CutAttack> ().Cut ();
						BeAttacked (task);
						effectBlood.SetActive (true);
						break;
				}
			}
			// A body collision damages the monster only outside the 1s collision window. Other
			// hazards are told they were hit whether or not the player is invincible.
			if (other.gameObject.tag == "Monster") {
				if(!isCollideProtected){
					other.gameObject.GetComponent<MonsterController> ().BeAttacked (playerProperty.aqy);
					StartCoroutine ("CollideProtect");
				}
			} else {
				// DontRequireReceiver lets hazards that have no BeCollided handler be ignored
				// without raising an error.
				other.gameObject.SendMessage ("BeCollided", SendMessageOptions.DontRequireReceiver);
			}

		}
	}
	//眩晕
	IEnumerator Vertigo(){
		effectVertigo.SetActive (true);
		isActive = false;
		yield return new WaitForSeconds (2f);
		isActive = true;
		effectVertigo.SetActive (false);
	}
	//碰撞保护
	IEnumerator CollideProtect(){
		isCollideProtected = true;
		yield return new WaitForSeconds (1f);
		isCollideProtected = false;
	}
	//改变增伤幅度
	public void ChangeRatio(float value){
		// The value parameter is not read. Each call adds the constant step to the damage ratio
		// cumulatively.
		ratio += ConstManager.aky;
		tDamage = Mathf.RoundToInt (playerProperty.aqx*ratio);
	}
	//碰撞道具回复血量
	public void BeHeal(float percent){
		SoundManager.ࡅ.PlaySound (SoundType.Heal, 1f);
		if (touchProp.activeSelf)
		{
			touchProp.SetActive (false);
		}
		touchProp.SetActive (true);

		GameObject effect = EffectsManager.ࡃ.GetEffect (EffectType.Heal);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
		currentHp = Mathf.Clamp(currentHp+(int)(playerProperty.ࣀ*percent),0,playerProperty.ࣀ);
		UIBattleManager.ࢴ.UpdateHpDisplay (currentHp,playerProperty.ࣀ);
	}
	IEnumerator UpperRatio(){
		isRatioBoosted = true;
		boostedDamage = Mathf.RoundToInt (playerProperty.aqx * ConstManager.aky);
		tDamage = boostedDamage;
		for (int seconds = ConstManager.akz; seconds>0; seconds--){
			yield return new WaitForSeconds (1f);
		}
		tDamage = playerProperty.aqx;
	}	//碰撞道具开启无敌护盾
	public void BeInvincible(){
		SoundManager.ࡅ.PlaySound (SoundType.Shield, 1f);
			isInvincible = true;
			hasShield = true;
		if (shieldEffect.activeSelf)
		{
			shieldEffect.SetActive (false);
		}
		shieldEffect.SetActive (true);

		GameObject effect = EffectsManager.ࡃ.GetEffect (EffectType.Shield);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
	}

	//碰撞到金币奖励
	public void GetGold(int gold){
		totalGold += gold;
		UIBattleManager.ࢴ.UpdateGoldCount (totalGold);
	}
	//碰撞到的分数奖励
	public void GetScore(int score){
		totalScore += score;
		UIBattleManager.ࢴ.UpdateGoldCount (totalScore);
	}
	//碰撞到伙伴
	public void GetPartner(){
		if (touchPropOther.activeSelf)
		{
			touchPropOther.SetActive (false);
		}
		touchPropOther.SetActive (true);
		for (int i = 0; i < 4; i++) {
			// Partners are tried in the formation's order, and only the first inactive one is
			// revived on each pickup.
			if (!partnerActive [SceneManager.atr.tFormatEffect.are [i]]) {
				partners [SceneManager.atr.tFormatEffect.are [i]].SetActive (true);
				partners [SceneManager.atr.tFormatEffect.are [i]].GetComponent<PartnerController> ().InitPartner ();
				partnerActive [SceneManager.atr.tFormatEffect.are [i]] = true;
				return;
			}
		}
	}
	//伙伴阵亡
	public void PartnerDead(Partner partner){
		int index = (int)partner;
		partners [index].SetActive (false);
		partnerActive [index] = false;
	}
	//使用保护道具
	public void UseShield(){
		if (SceneManager.atr.tPlayerInfo.ࢲ + SceneManager.atr.tPlayerInfo.bag>0) {
			if (!hasShield) {
				// The non-shop stock is spent first. Only when it is empty does the shop count
				// drop, and that use is reported to MainUI.
				if (SceneManager.atr.tPlayerInfo.bag >0) {
					UIBattleManager.ࢴ.UpdateShieldCount ((--SceneManager.atr.tPlayerInfo.bag) + SceneManager.atr.tPlayerInfo.ࢲ);
				} else {
					UIBattleManager.ࢴ.UpdateShieldCount ((--SceneManager.atr.tPlayerInfo.ࢲ) + SceneManager.atr.tPlayerInfo.bag);
					MainUI.ࠌ.UseProp (ShopItemType.Shield);
				}
				BeInvincible ();
			}
		} else {
			UIBattleManager.ࢴ.BuyProp(ShopItemType.Shield);
		}
	}
	//使用回复道具
	public void UseDrum(){
		if (SceneManager.atr.tPlayerInfo.baf + SceneManager.atr.tPlayerInfo.ࡑ>0) {
			// No healing item is used while hp is already full.
			if (playerProperty.ࣀ > currentHp) {
				if (SceneManager.atr.tPlayerInfo.ࡑ >0) {
					UIBattleManager.ࢴ.UpdateDrumCount ((--SceneManager.atr.tPlayerInfo.ࡑ) + SceneManager.atr.tPlayerInfo.baf);
				} else {
					UIBattleManager.ࢴ.UpdateDrumCount ((--SceneManager.atr.tPlayerInfo.baf) + SceneManager.atr.tPlayerInfo.ࡑ);
					MainUI.ࠌ.UseProp (ShopItemType.Drumstick);
				}
				BeHeal (ConstManager.ࡒ);
			}
		} else {
			UIBattleManager.ࢴ.BuyProp(ShopItemType.Drumstick);
		}
	}
	//使用必杀技道具
	public void GetSpeAttack()
	{
		SpeAttack ();
		if (touchPropOther.activeSelf)
		{
			touchPropOther.SetActive (false);
		}
		touchPropOther.SetActive (true);
		GameObject effect = EffectsManager.ࡃ.GetEffect (EffectType.AddSpeAttack);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
	}
	//技能2
	public void SpeAttack(){
		speAttackManager.SpeAttack ();
	}
	//使用技能
	public void UseSpeAttack(){
		if (SceneManager.atr.tPlayerInfo.ࡾ + SceneManager.atr.tPlayerInfo.bah>0) {
			if (SceneManager.atr.tPlayerInfo.bah >0) {
				UIBattleManager.ࢴ.UpdateSpeAttackCount ((--SceneManager.atr.tPlayerInfo.bah) + SceneManager.atr.tPlayerInfo.ࡾ);
			} else {
				UIBattleManager.ࢴ.UpdateSpeAttackCount ((--SceneManager.atr.tPlayerInfo.ࡾ) + SceneManager.atr.tPlayerInfo.bah);
				MainUI.ࠌ.UseProp (ShopItemType.SpeAttack);
			}
			SpeAttack ();
		} else {
			UIBattleManager.ࢴ.BuyProp(ShopItemType.SpeAttack);
		}

	}
}
