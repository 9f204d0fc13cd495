/*
 * Drives the player's character in battle: the entry and exit slides, drag-to-move input, a weapon
 * that steps between levels 0 and 2 on timers, health, collisions, partners and consumable props.
 * InitPlayer reads stats from SceneManager and starts BeginShow, which slides the player in, runs
 * any guide dialogue, then starts MoveControl and sets the weapon to level 0. Every weapon-level
 * change goes through ChangeCartEmitter, which swaps the spawned emitter and starts the BeTheLevel
 * or BeMaxLevel and StopMaxLevel countdowns that share levelTimeLeft. Damage enters through the
 * BeAttacked overloads, and when HP drops to zero BeDead runs once; ReBorn then reinitialises
 * through InitPlayer. Coroutines are started and stopped by string name, so those strings must
 * match the method names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller : MonoBehaviour {
	public float ratio = 1f;
	public float moveSpeed = 1f;
	/// <summary>
	/// Set in Awake, so other scripts reach the most recently awakened player through
	/// Controller.Instance.
	/// </summary>
	public static Controller Instance;
	public PlayerProperty playerProperty;
	public int playerIndex;
	public GameObject[] playerModels;
	/// <summary>
	/// Screen point from the previous input frame; each frame's movement is the current point minus
	/// this one.
	/// </summary>
	Vector3 lastTouchPosition = new Vector3();
	public Animator[] playerWeapons;
	//伤害值
	public int tDamage;
	int reservedCount;
	int boostedDamage;
	bool isRatioBoosted;
	/// <summary>
	/// BeAttacked starts BeDead when this reaches exactly 0.
	/// </summary>
	int currentHp;
	public bool isInvincible;
	/// <summary>
	/// Multiplier on the current level's attack speed. ChangeSpeed raises it in steps of 0.2, from
	/// 1 up to 1.6, and InitPlayer resets it to 1.
	/// </summary>
	float fireSpeedRatio = 1f;
	bool skipModelInit;
	public bool hasShield;//使用道具使用不会消失的护盾
	/// <summary>
	/// True for one second after body contact with a Monster. While it is set, further Monster
	/// contacts neither hurt the player nor hurt the monster.
	/// </summary>
	bool isCollideProtected;
	
	/// <summary>
	/// Set when BeMaxLevel starts and cleared when StopMaxLevel's countdown ends or MinLevel runs;
	/// it keeps the max-level transition from replaying.
	/// </summary>
	bool isMaxLevel;
	
	/// <summary>
	/// -1 until the first emitter is chosen, then 0..2, because ChangeCartEmitter clamps every
	/// change into that range.
	/// </summary>
	int weaponLevel;
	/// <summary>
	/// The emitter currently parented to the player; SelectCartEmitter destroys it before spawning
	/// the next one.
	/// </summary>
	GameObject cartEmitter;
	public GameObject ButtonReStart;
	/// <summary>
	/// The player starts at hiddenPosition, below the battle area, and BeginShow eases it up to
	/// battlePosition; BeDead moves it back down.
	/// </summary>
	Vector3 hiddenPosition = new Vector3(0,-1.2f,-4.5f);
	Vector3 battlePosition = new Vector3(0,-0.6f,-4.5f);
	public GameObject[] partners;
	/// <summary>
	/// Indexed like partners. InitPlayer copies it from SceneManager, and it is updated as partners
	/// join or die.
	/// </summary>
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
	/// <summary>
	/// Seconds left on the running weapon-level countdown, shared by BeTheLevel and StopMaxLevel;
	/// the code stops one before starting the other.
	/// </summary>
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
	/// <summary>
	/// The single directional model that is shown; TurnDirection hides it before showing another.
	/// </summary>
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
	private void InitModel()
	{
		// The player type's enum value indexes playerModels and playerWeapons, so both arrays must
		// follow that enum's order.
		playerModels[(int)playerProperty.tPlayerType].SetActive(true);
		weaponAni = playerWeapons[(int)playerProperty.tPlayerType];
	}
	//初始化玩家属性
	public void InitPlayer(){
		playerProperty = new PlayerProperty();
		playerProperty.tPlayerType = SceneManager.instance.tPlayerInfo.player;
        // A new array filled value by value, so partner deaths and pickups during battle leave
        // SceneManager's list unchanged.
        partnerActive = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            partnerActive[i] = SceneManager.instance.activePartners[i];
        }
        isActive = true;
		isAlive = true;
		// Maximum life is base life times its rate times the formation's life ratio, rounded; e.g.
		// 1000 x 1.2 x 1.1 gives 1320, and HP starts full.
		playerProperty.tMaxLife = Mathf.RoundToInt (SceneManager.instance.tPlayerInfo.Life*SceneManager.instance.tPlayerInfo.LifeRate*SceneManager.instance.tFormatEffect.XiaoXiao.ratioLife);
		currentHp = playerProperty.tMaxLife;
		playerProperty.tInitForceNum = Mathf.RoundToInt (SceneManager.instance.tPlayerInfo.iColAttack);
		playerProperty.tInitDamageNum = Mathf.RoundToInt (SceneManager.instance.tPlayerInfo.Attack*SceneManager.instance.tPlayerInfo.AttackRate*SceneManager.instance.tFormatEffect.XiaoXiao.ratioForce);
		tDamage = playerProperty.tInitDamageNum;
		// The gold pickup radius is the product of two player stats.
		magnet.radius = SceneManager.instance.tPlayerInfo.GoldRate*SceneManager.instance.tPlayerInfo.fMoment;
		// Seconds that a raised weapon level lasts before BeTheLevel or StopMaxLevel drops it by
		// one.
		playerProperty.levelDuration = ConstManager.weaponLevelSeconds*SceneManager.instance.tPlayerInfo.AttackTime;
		for(int i=0;i<4;i++){
			// Levels 0..2 read these entries through weaponLevel.
			playerProperty.tAttackSpeeds[i] = SceneManager.instance.tPlayerInfo.AttackSpeed[i]*SceneManager.instance.tPlayerInfo.fSpeAttack*SceneManager.instance.tFormatEffect.XiaoXiao.ratioStrong;
		}
		// With -1, ChangeSpeed skips updating an emitter, and BeginShow's ChangeCartEmitter(1)
		// lands on level 0.
		weaponLevel = -1;
		fireSpeedRatio = 1f;
		isCollideProtected = false;
		if (!skipModelInit)
		{
			InitModel();
		}
		if (weaponAni != null)
		{
			weaponAni.SetBool("Crazy", false);
		}
		
	
		if (effectCrazys[(int)playerProperty.tPlayerType]!=null) {
			effectCrazys [(int)playerProperty.tPlayerType].SetActive (false);
		}
		// Partners stay hidden during the entry slide; BeginShow turns the active ones on
		// afterwards.
		for (int i = 0; i < partners.Length; i++) {
			partners [i].SetActive (false);
		}

		
		isMaxLevel = false;
		// Resets to the normal weapon visuals in case a previous life ended at max level.
		if (weaponCrazy[(int)playerProperty.tPlayerType]) {
			weaponCrazy [(int)playerProperty.tPlayerType].SetActive (false);
			weaponNormal [(int)playerProperty.tPlayerType].SetActive (true);
		}
		// Started by name, so StopCoroutine with the same string can halt it.
		StartCoroutine ("BeginShow");

	}
	IEnumerator BeginShow(){
		effectVertigo.SetActive (false);
		effectFight.SetActive (false);
		transform.position = hiddenPosition;
		bool moving = true;
		while (moving) {
			yield return 0;
			// Each frame covers a fixed share of the remaining distance, so the motion slows near
			// the target; the loop ends within 0.1 units.
			transform.position = Vector3.Lerp (transform.position, battlePosition, 5f * Time.smoothDeltaTime);
			if (Vector3.Distance(transform.position,battlePosition)<0.1f) {
				moving=false;
			}
		}
		if (MainUI.Instance.isColliderGuide)
		{
			// With timeScale at 0, yield return 0 still advances each frame, so the loop below
			// keeps polling plot.isEnd while the game is frozen.
			Time.timeScale = 0f;
			dialogues = new RoleDialogue[1];
			RoleDialogue dialogue = new RoleDialogue ();
			dialogue.role = Role.YuRou;
			dialogue.speaker = "雨柔";
			dialogue.content = "尽量避免敌方子弹击中武将，如果被击中的话，武将将会受到伤害。";
			dialogues [0] = dialogue;
			SceneManager.instance.plot.gameObject.SetActive (true);
			SceneManager.instance.plot.GuideCollider (dialogues);
			while (!SceneManager.instance.plot.isEnd) {
				yield return 0;

			}
		
			MainUI.Instance.FinishColliderGuide ();

		}
		// Movement input and the level-0 weapon start only after the slide and any guide, so the
		// player neither moves nor fires during them.
		StartCoroutine ("MoveControl");
		ChangeCartEmitter (1);
		for (int i = 0; i < partners.Length; i++) {
			if (partnerActive [i]) {
				partners [i].SetActive (true);
				partners [i].GetComponent<PartnerController> ().InitPartner ();
			}
		}
		// BeDead disables both magnets; enabling them here restores pickups after a rebirth.
		magnet.enabled = true;
		propMagnet.enabled = true;
		effectFight.SetActive (true);
	}
	IEnumerator EndShow(){
		if (SceneManager.instance.b_ePlot)
		{
			// WaitForSeconds counts scaled time, so the rise below cannot continue until timeScale
			// is nonzero again.
			Time.timeScale = 0f;
			SceneManager.instance.plot.gameObject.SetActive (true);
			SceneManager.instance.plot.DisplayDialogues (SceneManager.instance.e_dialogues);
			yield return new WaitForSeconds (0.2f);
		}
		Vector3 target = new Vector3 (transform.position.x, 1.7f,transform.position.z);
		// With isActive false, MoveControl ignores input during the exit rise.
		isActive = false;
		bool moving = true;
		while (moving) {
			yield return new WaitForSeconds(0.02f);
			transform.position = Vector3.Lerp (transform.position, target, 2f * Time.smoothDeltaTime);
			if (Vector3.Distance(transform.position,target)<0.1f) {
				moving=false;
			}
		}
		UIBattleManager.instance.BattleVictory ();
	}
	//运行控制
	IEnumerator MoveControl(){
		if (MainUI.Instance.isMoveGuide) {
			Time.timeScale = 0f;
			dialogues = new RoleDialogue[1];
			RoleDialogue dialogue = new RoleDialogue ();
			dialogue.role = Role.YuRou;
			dialogue.speaker = "雨柔";
			dialogue.content = "手指轻轻滑动即可控制角色移动";
			dialogues [0] = dialogue;
			SceneManager.instance.plot.gameObject.SetActive (true);
			SceneManager.instance.plot.GuideMove (dialogues);
			while (!SceneManager.instance.plot.isEnd) {
				yield return 0;
			}
			MainUI.Instance.FinishMoveGuide ();
		}
		if (MainUI.Instance.isPropGuide) {
			SceneManager.instance.plot.gameObject.SetActive (true);
			SceneManager.instance.plot.GuideProp ();
		}
		// Counts loop passes, about one per frame, and plays the walk sound on every 28th pass.
		int stepCounter = 0;
		while (true) {
			stepCounter = stepCounter + 1;
			if (stepCounter >= 28)
			{
				stepCounter = 0;
				SoundManager._SoundManager.PlaySound (SoundType.PlayerWalk, 1f);
			}
			
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (isActive&&Input.touchCount > 0)
				{
					// A touch's Began phase only records the start point, so the first Moved delta
					// is measured from where the finger landed.
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						lastTouchPosition = Input.GetTouch(0).position;
					}
					
					if (Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						
						Vector3 currentPos = Input.GetTouch(0).position;
						moveDelta = currentPos- lastTouchPosition;
						lastTouchPosition = currentPos;
						// Both axes divide by Screen.width, so a drag covers the same world
						// distance horizontally and vertically; e.g. a 540-pixel drag on a
						// 1080-wide screen moves 0.56 units in x, clamped to ConstManager's
						// bounds.
						float x = Mathf.Clamp(transform.position.x + moveDelta.x * 1.12f / Screen.width, ConstManager.minX, ConstManager.maxX);
						float y = Mathf.Clamp(transform.position.y + moveDelta.y * 1.13f / Screen.width, ConstManager.minY, ConstManager.maxY);
						transform.position = new Vector3(x,y,transform.position.z);
						
					}
					if (Input.touchCount>1)
					{
						// When the first finger lifts while a second is down, the second finger
						// becomes the reference, so the next delta does not jump.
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
					// position, and waits for the next frame (a press at the screen's corner
					// pixel records zero again, and the next frame takes it up).
					if (lastTouchPosition == new Vector3())
					{
						lastTouchPosition = Input.mousePosition;
						yield return 0;
						continue;
					}
					
					
					Vector3 currentPos = Input.mousePosition;
					moveDelta= currentPos- lastTouchPosition;
					lastTouchPosition = currentPos;
					float x = Mathf.Clamp(transform.position.x + moveDelta.x * 1.12f / Screen.width, ConstManager.minX, ConstManager.maxX);
					float y = Mathf.Clamp(transform.position.y + moveDelta.y * 1.13f / Screen.width, ConstManager.minY, ConstManager.maxY);
					transform.position = new Vector3(x,y,transform.position.z);
				}
				else
				{
					
					// Releasing the button resets the reference, so the next press starts a fresh
					// drag.
					lastTouchPosition = new Vector3();
				}
			}
			
			
			// W and S step the weapon level up or down and K shakes the camera, all outside the
			// prop pickups.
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
				SceneManager.instance.ShakingCamera (0.5f);
			}
			yield return 0;
		}
	}
	//控制转向
	IEnumerator TurnDirection(){
		// Picks a side model from the sign of the last moveDelta, with a 0.01-pixel dead zone, and
		// returns to the front model 0.5 s later.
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
		// The prefab comes from the player type, tGameDegree and level; e.g. level 2 loads the
		// third weaponPrefab entry for that type and degree.
		cartEmitter = Instantiate (Resources.Load (playerResources.allPlayerPre [(int)playerProperty.tPlayerType].weapons [(int)playerProperty.tGameDegree].weaponPrefab [level], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		cartEmitter.transform.parent = transform;
		cartEmitter.transform.localPosition = Vector3.zero;
		cartEmitter.transform.localScale = Vector3.one;
		// Indexing tAttackSpeeds by weaponLevel needs weaponLevel already set to 0..2. ChangeCartEmitter
		// assigns it before calling this method, and BeMaxLevel calls it with 2 only after level 2
		// is reached.
		cartEmitter.GetComponent<CartEmitterManager> ().StartAttack (playerProperty.tAttackSpeeds[weaponLevel]*fireSpeedRatio);
	}
	//改变武器火力子弹的间隔
	public void ChangeSpeed(){
		float previous = fireSpeedRatio;
		// Each call adds 0.2 within [1, 1.6]: 1 becomes 1.2, then 1.4, then 1.6. A fourth call
		// leaves it at 1.6, so the emitter is not updated.
		fireSpeedRatio = Mathf.Clamp (previous+0.2f, 1f, 1.6f);
		// weaponLevel >= 0 means an emitter exists. Before that only the ratio is stored, and
		// SelectCartEmitter applies it later.
		if (fireSpeedRatio!=previous&&weaponLevel>=0) {
			cartEmitter.GetComponent<CartEmitterManager> ().ChangeLevel (playerProperty.tAttackSpeeds[weaponLevel]*fireSpeedRatio);
		}
		// Turning the effect off first makes the next SetActive(true) a fresh activation even if
		// it is still showing.
		if (touchPropOther.activeSelf)
		{
			touchPropOther.SetActive (false);
		}
		touchPropOther.SetActive (true);

		GameObject effect = EffectsManager.tThis.GetEffect (EffectType.UpperSpeed);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
	}
	//改变武器火力种类
	void ChangeCartEmitter(int delta){
		// At max level, any change first cancels the running max countdown, so a new pickup at
		// level 2 restarts it from full below.
		if (isMaxLevel) {
			StopCoroutine ("StopMaxLevel");
		}
		// From -1, +1 gives 0. From 0, +3 is clamped to 2. From 2, -3 is clamped to 0.
		int newLevel = Mathf.Clamp(weaponLevel + delta,0,2);
		if (weaponLevel != newLevel) {
			weaponLevel = newLevel;
			// Reaching level 2 does not spawn an emitter here; BeMaxLevel does so after its visual
			// transition.
			if (weaponLevel != 2) {
				StopCoroutine ("BeTheLevel");
				StopCoroutine ("StopMaxLevel");
				////火力等级大于基础等级，开始减少火力等级
				if (weaponLevel != 0) {
					StartCoroutine ("BeTheLevel");
				} else {
					UIBattleManager.instance.UpdateWeaponBar (0f);
				}
				SelectCartEmitter (weaponLevel);
			}

		}
		// This runs even when the level was already 2, so each extra pickup restarts StopMaxLevel;
		// BeMaxLevel's isMaxLevel check keeps its transition from replaying.
		if (weaponLevel == 2) {
			SoundManager._SoundManager.PlaySound (SoundType.WeaponCraze, 1f);
			StartCoroutine ("BeMaxLevel");
			StartCoroutine ("StopMaxLevel");

		}
		
		
	}
	//火力等级减少
	IEnumerator BeTheLevel(){
		levelTimeLeft = playerProperty.levelDuration;
		levelBarRatio = 0f;
		// Ticks in 0.2 s steps; e.g. a 15 s duration takes about 75 ticks, with the bar going from
		// 14.8/15 down to 0.
		while (levelTimeLeft > 0f) {
			yield return new WaitForSeconds (0.2f);
			levelTimeLeft -= 0.2f;
			levelBarRatio = levelTimeLeft/playerProperty.levelDuration;
			UIBattleManager.instance.UpdateWeaponBar (levelBarRatio);
		}
		// Dropping from 2 to 1 starts a new countdown. Dropping from 1 to 0 only empties the bar.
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
		GameObject effect = EffectsManager.tThis.GetEffect (EffectType.UpperLevel);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);

		if (MainUI.Instance.isWeaponLevelGuide)
		{
			StartCoroutine ("WeaponLevelBar");

		}
	}
	IEnumerator WeaponLevelBar(){
		// Waits 0.2 s of game time before freezing it, so the level-up effect starts first.
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 0f;
		dialogues = new RoleDialogue[1];
		RoleDialogue dialogue = new RoleDialogue ();
		dialogue.role = Role.YuRou;
		dialogue.speaker = "雨柔";
		dialogue.content = "每吸收一个能量锤，武器的火力等级+1，持续15S。";
		dialogues [0] = dialogue;
		SceneManager.instance.plot.gameObject.SetActive (true);
		SceneManager.instance.plot.GuideWeaponLevel (dialogues);
		while (!SceneManager.instance.plot.isEnd) {
			yield return 0;
		}
		MainUI.Instance.FinishWeaponLevelGuide ();
	}
	public void LowerLevel()
	{
		ChangeCartEmitter(-1);
	}
	public void MaxLevel()
	{
		// 3 is clamped to 2, so from any level this jumps straight to max.
		ChangeCartEmitter(3);
	}
	//火力提升至最大
	IEnumerator BeMaxLevel(){
		if (!isMaxLevel) {
			isMaxLevel = true;
			// Halts a running TransBack so it cannot switch the crazy visuals off mid-transition.
			StopCoroutine ("TransBack");
			if (weaponCrazy [(int)playerProperty.tPlayerType]) {
				weaponCrazy [(int)playerProperty.tPlayerType].SetActive (false);
				weaponNormal[(int)playerProperty.tPlayerType].SetActive(true);
				// The normal weapon shows for 0.1 s before the crazy one replaces it.
				yield return new WaitForSeconds (0.1f);
				weaponCrazy [(int)playerProperty.tPlayerType].SetActive (true);
				weaponNormal[(int)playerProperty.tPlayerType].SetActive(false);
			}
			if (weaponAni != null) {
				weaponAni.SetBool ("Crazy", true);
			}

			if (effectCrazys [(int)playerProperty.tPlayerType] != null) {
				effectCrazys [(int)playerProperty.tPlayerType].SetActive (true);
				if (crazyAnis [(int)playerProperty.tPlayerType] != null) {
					crazyAnis [(int)playerProperty.tPlayerType].SetBool ("CrazyOff", false);
				}
			}
			crazyEffect.SetActive (true);
			// The level-2 emitter spawns only after this wait, plus the 0.1 s above when a crazy
			// weapon exists; until then the previous emitter keeps firing.
			yield return new WaitForSeconds (0.7f);
			SelectCartEmitter (2);
		}
	}
	//火力提升至最大持续一段时间，停止火力提升至最大
	IEnumerator StopMaxLevel(){
		// Stops the lower-level countdown so that only this coroutine drives levelTimeLeft and the
		// bar.
		StopCoroutine ("BeTheLevel");
		levelTimeLeft = playerProperty.levelDuration;
		levelBarRatio = 0f;
		while (levelTimeLeft > 0f) {
			yield return new WaitForSeconds (0.2f);
			levelTimeLeft -= 0.2f;
			levelBarRatio = levelTimeLeft/playerProperty.levelDuration;
			UIBattleManager.instance.UpdateWeaponBar (levelBarRatio);
		}
		// Steps down to level 1, which starts BeTheLevel, and then reverses the max visuals.
		LowerLevel ();
		isMaxLevel = false;
		StartCoroutine ("TransBack");
	}
	//恢复常规状态
	IEnumerator TransBack(){
		if (weaponAni != null) {
			weaponAni.SetBool ("Crazy", false);
		}
		// CrazyOff is set before the 0.5 s wait; the effect is hidden and the normal weapon
		// restored afterwards.
		if (crazyAnis [(int)playerProperty.tPlayerType] != null) {
			crazyAnis [(int)playerProperty.tPlayerType].SetBool ("CrazyOff", true);
		}
		yield return new WaitForSeconds (0.5f);
		if (effectCrazys [(int)playerProperty.tPlayerType] != null) {
			effectCrazys [(int)playerProperty.tPlayerType].SetActive (false);
		}
		if (weaponCrazy [(int)playerProperty.tPlayerType]) {
			weaponCrazy [(int)playerProperty.tPlayerType].SetActive (false);
			weaponNormal[(int)playerProperty.tPlayerType].SetActive(true);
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
		// ChangeCartEmitter only cancels StopMaxLevel and never reverses the visuals, so TransBack
		// is started here.
		if (isMaxLevel) {
			isMaxLevel = false;
			StartCoroutine ("TransBack");
		}
	}
	//被攻击
	public void BeAttacked(int damage){
		// With 50 HP, 20 damage gives 30, and 80 damage gives 0.
		currentHp = Mathf.Clamp(0,currentHp-damage,playerProperty.tMaxLife);
		UIBattleManager.instance.UpdateHpDisplay (currentHp,playerProperty.tMaxLife);
		// Starts the heal guide on each hit for as long as the guide flag stays set.
		if (MainUI.Instance.isHealGuide)
		{
			StartCoroutine ("FirstBeAttack");
			
		}
		// isAlive keeps BeDead from starting twice. Every other hit, including hits after death,
		// only vibrates and plays the hit sound.
		if (currentHp==0&&isAlive)
		{
			StartCoroutine ("BeDead");
		}
		else
		{
			Handheld.Vibrate();
			SoundManager._SoundManager.PlaySound (SoundType.PlayerBeAttack, 1f);
		}
		
	}
	public void BeAttacked(float percent)
	{
		// The damage is a share of maximum life, truncated; e.g. 0.1 of 1320 removes 132.
		currentHp = Mathf.Clamp(currentHp - (int)(percent * playerProperty.tMaxLife), 0, playerProperty.tMaxLife);
		UIBattleManager.instance.UpdateHpDisplay(currentHp, playerProperty.tMaxLife);
		if (MainUI.Instance.isHealGuide)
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
			SoundManager._SoundManager.PlaySound(SoundType.PlayerBeAttack, 1f);
		}
		
	}
	//第一次被攻击引导
	IEnumerator FirstBeAttack(){
		Time.timeScale = 0f;
		dialogues = new RoleDialogue[1];
		RoleDialogue dialogue = new RoleDialogue ();
		dialogue.role = Role.YuRou;
		dialogue.speaker = "雨柔";
		dialogue.content = "呀！！将军您受伤了，快使用充能池回复血量！";
		dialogues [0] = dialogue;
		SceneManager.instance.plot.gameObject.SetActive (true);
		SceneManager.instance.plot.GuideHeal (dialogues);
		while (!SceneManager.instance.plot.isEnd) {
			yield return 0;
		}
		// Once the guide ends, a drumstick is used under UseDrum's normal stock rules.
		UseDrum ();
		MainUI.Instance.FinishHealGuide ();
	}
	//死亡
	IEnumerator BeDead(){
		SoundManager._SoundManager.PlaySound (SoundType.PlayerDead, 1f);
		isActive = false;
		isAlive = false;
		// Disabling both magnets stops pickups while the player is dead.
		magnet.enabled = false;
		propMagnet.enabled = false;
		cartEmitter.GetComponent<CartEmitterManager> ().StopAttack ();
		lightDeadEffect.SetActive (true);
		GameObject deadEffect = Instantiate (Resources.Load ("Effect/DeadEffect", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		deadEffect.transform.parent = transform;
		deadEffect.transform.localPosition = Vector3.zero;
		for (int i = 0; i < partners.Length; i++) {
			partners [i].SetActive(false);

		}
		
		// Deactivating the object at the end also ends its running coroutines, MoveControl
		// included; InitPlayer's BeginShow starts them again.
		yield return new WaitForSeconds (0.3f);
		UIBattleManager.instance.IsDead ();
		lightDeadEffect.SetActive (false);
		deadEffect.SetActive (false);
		DropProp ();
		transform.position = hiddenPosition;
		gameObject.SetActive (false);
	}

	//角色死亡后掉落道具
	void DropProp(){
		// Scatters one prop of each of five kinds at the spot of death.
		List<PropProperty> props = new List<PropProperty> ();
		PropProperty prop = new PropProperty ();
		prop.propType = PropType.Drumstick;
		props.Add(prop);
		 prop = new PropProperty ();
		prop.propType = PropType.Shield;
		props.Add(prop);
		 prop = new PropProperty ();
		prop.propType = PropType.UpperLevel;
		props.Add(prop);
		 prop = new PropProperty ();
		prop.propType = PropType.UpperSpeed;
		props.Add(prop);
		 prop = new PropProperty ();
		prop.propType = PropType.SpeAttack;
		props.Add(prop);
		PropManager.Instance.DropProp (props, transform.position, DropPropType.Player);
	}
	//角色重生
	public void ReBorn(){
		// InitPlayer resets neither isInvincible nor hasShield, so the shield set first lasts and
		// the player reenters shielded.
		BeInvincible ();
		currentHp = playerProperty.tMaxLife;
		UIBattleManager.instance.UpdateHpDisplay (currentHp,playerProperty.tMaxLife);
		InitPlayer ();
	}
	//碰撞判定并伤害计算
	void OnTriggerEnter(Collider other){
		// Only these six tags react; other colliders are ignored.
		if (other.gameObject.tag == "Monster"||other.gameObject.tag == "MonsterCart"||other.gameObject.tag == "Obstacle"||other.gameObject.tag == "Bomb"||other.gameObject.tag == "Hammer"||other.gameObject.tag == "Cut") {
			//角色无敌
			if (!isInvincible) {
				/////击中对象
				int damage;
				switch(other.gameObject.tag)
				{
					case "MonsterCart":
						damage = other.gameObject.GetComponent<MonsterCartSimple> ().damage;
						BeAttacked (damage);
						break;
					case "Monster":
						// Gated by isCollideProtected, so a monster's body contact hurts at most
						// once per second.
						if(!isCollideProtected){
							/////计算被击中所受伤害
							damage = other.gameObject.GetComponent<MonsterController>().attackProperty.RangeDamage;
							BeAttacked (damage);
						}
						break;
					case "Bomb":
						damage = other.gameObject.GetComponent<MonsterController>().attackProperty.RangeDamage;
						BeAttacked (damage);
						break;
					case "Obstacle":
						// ConstManager.obstacleDamageRate's type picks which BeAttacked overload
						// runs.
						BeAttacked (ConstManager.obstacleDamageRate);
						break;
					case "Hammer":
						damage = other.gameObject.GetComponent<Hammer> ().monsterController.attackProperty.MeleeDamage;
						BeAttacked (damage);
						// Restarting Vertigo resets its 2 s stun instead of stacking a second one.
						StopCoroutine ("Vertigo");
						StartCoroutine ("Vertigo");
						break;
					case "Cut":
						damage = other.gameObject.GetComponent<CutAttack> ().monsterController.attackProperty.MeleeDamage;
						other.gameObject.GetComponent<CutAttack> ().Cut ();
						BeAttacked (damage);
						effectBlood.SetActive (true);
						break;
				}
			}
			// A Monster outside protection takes tInitForceNum damage and starts the one-second
			// protection. Other tags are told through BeCollided, with no error if nothing handles
			// it.
			if (other.gameObject.tag == "Monster") {
				if(!isCollideProtected){
					other.gameObject.GetComponent<MonsterController> ().BeAttacked (playerProperty.tInitForceNum);
					StartCoroutine ("CollideProtect");
				}
			} else {
				other.gameObject.SendMessage ("BeCollided", SendMessageOptions.DontRequireReceiver);
			}

		}
	}
	//眩晕
	IEnumerator Vertigo(){
		effectVertigo.SetActive (true);
		// Movement is blocked for 2 s, then firing restarts at the current level and speed ratio.
		isActive = false;
		yield return new WaitForSeconds (2f);
		isActive = true;
		cartEmitter.GetComponent<CartEmitterManager> ().StopAttack ();
		cartEmitter.GetComponent<CartEmitterManager> ().StartAttack (playerProperty.tAttackSpeeds[weaponLevel]*fireSpeedRatio);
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
		// Each call adds PartnerAttackUp to ratio; e.g. an initial damage of 100, ratio 1 and a
		// step of 0.1 give ratio 1.1 and damage 110.
		ratio += ConstManager.PartnerAttackUp;
		tDamage = Mathf.RoundToInt (playerProperty.tInitDamageNum*ratio);
	}
	//碰撞道具回复血量
	public void BeHeal(float percent){
		SoundManager._SoundManager.PlaySound (SoundType.Heal, 1f);
		if (touchProp.activeSelf)
		{
			touchProp.SetActive (false);
		}
		touchProp.SetActive (true);

		GameObject effect = EffectsManager.tThis.GetEffect (EffectType.Heal);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
		// e.g. 0.3 of a 1320 maximum heals 396, capped at maximum life.
		currentHp = Mathf.Clamp(currentHp+(int)(playerProperty.tMaxLife*percent),0,playerProperty.tMaxLife);
		UIBattleManager.instance.UpdateHpDisplay (currentHp,playerProperty.tMaxLife);
	}
	IEnumerator UpperRatio(){
		isRatioBoosted = true;
		// Damage becomes initial damage times PartnerAttackUp for attackUpSeconds, then plain
		// initial damage, which replaces any value ChangeRatio set.
		boostedDamage = Mathf.RoundToInt (playerProperty.tInitDamageNum * ConstManager.PartnerAttackUp);
		tDamage = boostedDamage;
		for (int seconds = ConstManager.attackUpSeconds; seconds>0; seconds--){
			yield return new WaitForSeconds (1f);
		}
		tDamage = playerProperty.tInitDamageNum;
	}	//碰撞道具开启无敌护盾
	public void BeInvincible(){
		SoundManager._SoundManager.PlaySound (SoundType.Shield, 1f);
			// Nothing here clears these flags or gives them a time limit.
			isInvincible = true;
			hasShield = true;
		if (shieldEffect.activeSelf)
		{
			shieldEffect.SetActive (false);
		}
		shieldEffect.SetActive (true);

		GameObject effect = EffectsManager.tThis.GetEffect (EffectType.Shield);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
	}

	//碰撞到金币奖励
	public void GetGold(int gold){
		totalGold += gold;
		UIBattleManager.instance.UpdateGoldCount (totalGold);
	}
	//碰撞到的分数奖励
	public void GetScore(int score){
		totalScore += score;
		UIBattleManager.instance.UpdateGoldCount (totalScore);
	}
	//碰撞到伙伴
	public void GetPartner(){
		if (touchPropOther.activeSelf)
		{
			touchPropOther.SetActive (false);
		}
		touchPropOther.SetActive (true);
		for (int i = 0; i < 4; i++) {
			// Walks the formation's AttackIndex order, activates the first inactive partner and
			// stops; if all are active, nothing changes.
			if (!partnerActive [SceneManager.instance.tFormatEffect.AttackIndex [i]]) {
				partners [SceneManager.instance.tFormatEffect.AttackIndex [i]].SetActive (true);
				partners [SceneManager.instance.tFormatEffect.AttackIndex [i]].GetComponent<PartnerController> ().InitPartner ();
				partnerActive [SceneManager.instance.tFormatEffect.AttackIndex [i]] = true;
				return;
			}
		}
	}
	//伙伴阵亡
	public void PartnerDead(Partner partner){
		// The Partner enum value is the index into both partners and partnerActive.
		int index = (int)partner;
		partners [index].SetActive (false);
		partnerActive [index] = false;
	}
	//使用保护道具
	public void UseShield(){
		// Free shields are spent before bought ones. With no stock, the buy prompt opens; if a
		// shield is already up, nothing is spent.
		if (SceneManager.instance.tPlayerInfo.iShieldCount + SceneManager.instance.tPlayerInfo.freeShieldNum>0) {
			if (!hasShield) {
				if (SceneManager.instance.tPlayerInfo.freeShieldNum >0) {
					// The pre-decrement passes the remaining total; e.g. 1 free and 3 bought leave
					// 0 free, and the display shows 3.
					UIBattleManager.instance.UpdateShieldCount ((--SceneManager.instance.tPlayerInfo.freeShieldNum) + SceneManager.instance.tPlayerInfo.iShieldCount);
				} else {
					UIBattleManager.instance.UpdateShieldCount ((--SceneManager.instance.tPlayerInfo.iShieldCount) + SceneManager.instance.tPlayerInfo.freeShieldNum);
					MainUI.Instance.UseProp (ShopItemType.Shield);
				}
				BeInvincible ();
			}
		} else {
			UIBattleManager.instance.BuyProp(ShopItemType.Shield);
		}
	}
	//使用回复道具
	public void UseDrum(){
		if (SceneManager.instance.tPlayerInfo.iDrumCount + SceneManager.instance.tPlayerInfo.freeDrumstickNum>0) {
			// Nothing is spent at full HP.
			if (playerProperty.tMaxLife > currentHp) {
				if (SceneManager.instance.tPlayerInfo.freeDrumstickNum >0) {
					UIBattleManager.instance.UpdateDrumCount ((--SceneManager.instance.tPlayerInfo.freeDrumstickNum) + SceneManager.instance.tPlayerInfo.iDrumCount);
				} else {
					UIBattleManager.instance.UpdateDrumCount ((--SceneManager.instance.tPlayerInfo.iDrumCount) + SceneManager.instance.tPlayerInfo.freeDrumstickNum);
					MainUI.Instance.UseProp (ShopItemType.Drumstick);
				}
				BeHeal (ConstManager.DrumstickHeal);
			}
		} else {
			UIBattleManager.instance.BuyProp(ShopItemType.Drumstick);
		}
	}
	//使用必杀技道具
	public void GetSpeAttack()
	{
		// Fires the special attack directly, without touching the stock counts that UseSpeAttack
		// spends.
		SpeAttack ();
		if (touchPropOther.activeSelf)
		{
			touchPropOther.SetActive (false);
		}
		touchPropOther.SetActive (true);
		GameObject effect = EffectsManager.tThis.GetEffect (EffectType.AddSpeAttack);
		effect.transform.position = new Vector3(transform.position.x, transform.position.y, -5);
		effect.SetActive (true);
	}
	//技能2
	public void SpeAttack(){
		speAttackManager.SpeAttack ();
	}
	//使用技能
	public void UseSpeAttack(){
		// Same free-first order as UseShield, but with no other condition, so a use always fires
		// when any stock remains.
		if (SceneManager.instance.tPlayerInfo.iSpeAttackCount + SceneManager.instance.tPlayerInfo.freeSpeAttackNum>0) {
			if (SceneManager.instance.tPlayerInfo.freeSpeAttackNum >0) {
				UIBattleManager.instance.UpdateSpeAttackCount ((--SceneManager.instance.tPlayerInfo.freeSpeAttackNum) + SceneManager.instance.tPlayerInfo.iSpeAttackCount);
			} else {
				UIBattleManager.instance.UpdateSpeAttackCount ((--SceneManager.instance.tPlayerInfo.iSpeAttackCount) + SceneManager.instance.tPlayerInfo.freeSpeAttackNum);
				MainUI.Instance.UseProp (ShopItemType.SpeAttack);
			}
			SpeAttack ();
		} else {
			UIBattleManager.instance.BuyProp(ShopItemType.SpeAttack);
		}

	}
}
