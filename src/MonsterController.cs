/*
 * MonsterController runs one monster's life in battle. InitMonster sets HP from
 * attackProperty.attackSpace and picks which health-bar transform to scale. Hits arrive through
 * OnTriggerEnter and are applied in BeAttacked, which rescales the bar. At zero HP, a boss still
 * in its first phase goes through BossTransform, which swaps the boss object and refills HP.
 * Otherwise BeCollided plays sound and effects, drops rewards, counts the kill and returns the
 * object to MonsterManager, while type Five explodes through Bombing instead. The attack-pattern
 * methods each start a named endless coroutine, and StopAttack ends them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterController : MonoBehaviour
{
		public MonsterProperty monster;
		public MonsterAttackProperty attackProperty;
		public MonsterType tMonsterType;
		public List<MonsterMovingProperty> monsterMovingPropertys;

		private int currentStep = 0;
		/// <summary>
		/// Set true by InitMonster for every type except Five; BeAttacked only runs the death
		/// branch while it is true, and clears it before BeCollided so a monster dies once.
		/// </summary>
		public bool isActive = false;
		/// <summary>
		/// Kept between 0 and attackProperty.attackSpace by the clamp in BeAttacked; attackSpace
		/// serves as maximum HP everywhere in this class.
		/// </summary>
		public int currentHP = 0;
		/// <summary>
		/// Fraction of HP left, used directly as the bar's x scale.
		/// </summary>
		private float _localScaleLX = 1;
		[SerializeField]
		private Transform _BloodBarTransform;
		[SerializeField]
		private float _monsterSpeed = 0;
		[SerializeField]
		private float _cartIntervalTime = 0;
		public List<MonsterCartEmitter> monsterCartEmitters;
		/// <summary>
		/// Lv Bu's first-phase and second-phase emitter sets; EmitCart copies one of them into
		/// monsterCartEmitters.
		/// </summary>
		public List<MonsterCartEmitter> monsterCartEmitters1;
		public List<MonsterCartEmitter> monsterCartEmitters2;
		public Animator mController;
		public MonsterBehavi monsterBehavi;
		/// <summary>
		/// True only for boss types after InitMonster; it decides whether zero HP transforms the
		/// boss or kills it.
		/// </summary>
		private bool isFirstPhase = false;
		/// <summary>
		/// While true, BeAttacked ignores all damage.
		/// </summary>
		private bool isTransing = false;
		public Vector3 off;
		public GameObject emitEffect;
		public bool isFirePertect = false;
		public Transform planeEmit;
		public PoisonWeapon[] poisonWeapons;
		public CutAttack cutAttack;
		public float transTime;


		#region - 关卡开始 初始化 -

		/// <summary>
		/// Initializes the monster.
		/// </summary>
		public void InitMonster ()
		{
				switch (attackProperty.monsterType) {
				// Type Five leaves currentHP and isActive untouched, so the zero-HP branch in
				// BeAttacked does nothing for it while isActive stays false.
				case MonsterType.Five:
						
						break;

				case MonsterType.BossLvBu:
				case MonsterType.BossZhangjiao:
				case MonsterType.BossDongzhuo:
				case MonsterType.BossDiaoChan:
				case MonsterType.BossCaiWenji:
				case MonsterType.BossYuanShao:
				case MonsterType.BossSunShangxiang:
						// Boss bar 1 is reset to full for the second phase, and bar 2 is the one
						// shrunk during the first phase.
						UIBattleManager.instance.bossBloodBar_1.transform.localScale = Vector3.one;
						_BloodBarTransform = UIBattleManager.instance.bossBloodBar_2.transform;
						UIBattleManager.instance.BossNameDisplay (attackProperty.monsterType);
						isFirstPhase = true;
						currentHP = attackProperty.attackSpace;
						isActive = true;
						break;
				case MonsterType.Twelve:
						// DontRequireReceiver means no error is raised if nothing on cutAttack
						// handles CheckCollider.
						cutAttack.SendMessage ("CheckCollider", SendMessageOptions.DontRequireReceiver);
						currentHP = attackProperty.attackSpace;
						_BloodBarTransform.localScale = Vector3.one;
						// x is reset to 0 because BeAttacked shifts the bar left as it shrinks.
						_BloodBarTransform.localPosition = new Vector3 (0, 0, _BloodBarTransform.localPosition.z);
						isActive = true;
						break;
				default:
						currentHP = attackProperty.attackSpace;
						_BloodBarTransform.localScale = Vector3.one;
						_BloodBarTransform.localPosition = new Vector3 (0, 0, _BloodBarTransform.localPosition.z);
						isActive = true;
						break;
				}
		}

		#endregion - 关卡开始 初始化 -

		#region - 发射炮弹 -

		/// <summary>
		/// Emits the cart.
		/// </summary>
		public void EmitCart ()
		{
				//吕布炮弹发射器
				if (attackProperty.monsterType == MonsterType.BossLvBu) {
						// The set is chosen on every call, so after BossTransform clears
						// isFirstPhase the next EmitCart fires the second set; other types fire
						// whatever monsterCartEmitters already holds.
						if (isFirstPhase) {
								monsterCartEmitters = monsterCartEmitters1;
						} else {
								monsterCartEmitters = monsterCartEmitters2;
						}
				}

				for (int i = 0; i < monsterCartEmitters.Count; i++) {
						monsterCartEmitters [i].BeginEmitCart ();
				}
		}

		#endregion - 发射炮弹 -

		#region - 受攻击测试 -

		/// <summary>
		/// Raises the trigger enter event.
		/// </summary>
		void OnTriggerEnter (Collider other)
		{
				// Only these three tags deal damage; any other collider is ignored.
				if (other.gameObject.tag == "PlayerCart" || other.gameObject.tag == "SpeAttack" || other.gameObject.tag == "MCBomb") {
						// Type Five takes no collision damage at all.
						if (attackProperty.monsterType != MonsterType.Five) {
								int damageTemp = 0;
								if (other.gameObject.tag == "PlayerCart") {
										// The player's cart is told it hit something before its
										// damage is read.
										other.gameObject.SendMessage ("BeCollided");
										damageTemp = other.gameObject.GetComponent<CartNormal> ().damage;
								} else if (other.gameObject.tag == "MCBomb") {
										damageTemp = other.gameObject.GetComponent<Effect> ().damage;
								} else {
										// Special-attack damage comes from tSpeardRange, and only
										// this hit type spawns a hit effect on the monster.
										damageTemp = (other.gameObject.GetComponent<SpeAttackLine> ()).tSpeardRange;
										//打怪物在怪物身上出现碰撞特效
										GameObject obj = EffectsManager.tThis.GetEffect (EffectType.BeSpeAttack);
										obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y - 0.05f, -5);
										obj.SetActive (true);
								}
								BeAttacked (damageTemp);
						}
				}
		}



		/// <summary>
		/// Raises the be attacked event.
		/// </summary>
		/// <param name="damege">Damege.</param>
		public void BeAttacked (int damege)
		{
				if (!isTransing) {
						SoundManager._SoundManager.PlaySound (SoundType.MonsterBeAttack, 0.15f);
						// Example with attackSpace 100: HP 30 and damage 50 gives 0; negative
						// damage heals but stops at 100.
						currentHP = Mathf.Clamp (currentHP - damege, 0, attackProperty.attackSpace);
						_localScaleLX = (float)currentHP / (float)attackProperty.attackSpace;

						_BloodBarTransform.localScale = new Vector3 (_localScaleLX, 1, 1);
            
						if (attackProperty.monsterType != MonsterType.BossLvBu &&
								attackProperty.monsterType != MonsterType.BossDongzhuo &&
								attackProperty.monsterType != MonsterType.BossDiaoChan &&
								attackProperty.monsterType != MonsterType.BossZhangjiao &&
								attackProperty.monsterType != MonsterType.BossCaiWenji &&
								attackProperty.monsterType != MonsterType.BossYuanShao &&
								attackProperty.monsterType != MonsterType.BossSunShangxiang) {
								// Bosses use fixed UI bars, so only ordinary bars move. The centre
								// shifts left by half the lost width, e.g. scale 0.75 gives x
								// -0.125, so the bar shrinks toward its left end.
								_BloodBarTransform.localPosition = new Vector3 (-(1 - _localScaleLX) / 2, 0, _BloodBarTransform.localPosition.z);
						}

						if (currentHP == 0) {
								if (isActive) {
										// isFirstPhase is cleared before the transform starts, so
										// the next time HP reaches zero the boss dies.
										if (isFirstPhase) {
												isFirstPhase = false;
												StartCoroutine ("BossTransform");
										} else {
												isActive = false;
												BeCollided ();
										}
								}
						}

				}

		}


		IEnumerator BossTransform ()
		{
				// Every statement runs synchronously when StartCoroutine is called, before the
				// single yield.
				isTransing = true;
				// 吕布 1 2
				transform.parent.GetComponent<MonsterTeamContr> ().ishaveboss = true;
				BossControl.instance.animatorManager = BossControl.instance.animator_B;
				BossControl.instance.boss1.SetActive (false);
				BossControl.instance.boss2.SetActive (true);
				// From here bar 1, which InitMonster reset to full, is the bar BeAttacked scales.
				_BloodBarTransform = UIBattleManager.instance.bossBloodBar_1.transform;
				currentHP = attackProperty.attackSpace;
				isTransing = false;
				yield return 0;
		}

		/// <summary>
		/// Raises the collided event.
		/// </summary>
		void BeCollided ()
		{
				//监狱深处-怪物是自爆怪物，被打爆后始暴炸 2015-08-31
				if (attackProperty.monsterType == MonsterType.Five) {
						// Type Five explodes rather than going through the sound, drop and
						// kill-count path.
						BombInway ();
				} else {
		
						//轮流播放死怪物的音效
						DeadSound ();
			
						if (attackProperty.monsterType == MonsterType.BossLvBu ||
								attackProperty.monsterType == MonsterType.BossDongzhuo ||
								attackProperty.monsterType == MonsterType.BossDiaoChan ||
								attackProperty.monsterType == MonsterType.BossZhangjiao ||
								attackProperty.monsterType == MonsterType.BossCaiWenji ||
								attackProperty.monsterType == MonsterType.BossYuanShao ||
								attackProperty.monsterType == MonsterType.BossSunShangxiang) {
								// Hides the boss health bar once the boss dies.
								UIBattleManager.instance.bossBloodBar.SetActive (false);
						}
			
						GameObject obj;
						if (attackProperty.monsterType != MonsterType.BossLvBu &&
								attackProperty.monsterType != MonsterType.BossDongzhuo &&
								attackProperty.monsterType != MonsterType.BossDiaoChan &&
								attackProperty.monsterType != MonsterType.BossZhangjiao &&
								attackProperty.monsterType != MonsterType.BossCaiWenji &&
								attackProperty.monsterType != MonsterType.BossYuanShao &&
								attackProperty.monsterType != MonsterType.BossSunShangxiang) {
								obj = EffectsManager.tThis.GetEffect (EffectType.MonsterDead);
								obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -5);
			} else {
				// Bosses shake the camera and place their death effect at z -4.3, while ordinary
				// monsters use z -5.
				SceneManager.instance.ShakingCamera (3); //3
					obj = EffectsManager.tThis.GetEffect (EffectType.BossDead);
					obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -4.3f); //-4.3
			}

				// After the effect, rewards drop, the kill is counted and the object goes back to
				// MonsterManager; that return is keyed by tMonsterType, while every check above
				// uses attackProperty.monsterType.
				obj.SetActive (true);

			//死亡怪物掉落
			DropOut ();
			//计算杀怪数
			SceneManager.instance.AddKillCount ();

			//怪物返回队列
			MonsterManager.instance.ReturMonster (this.gameObject, tMonsterType);
				}
		}

		/// <summary>
		/// Deads the sound.
		/// </summary>
		void DeadSound ()
		{
				// Sounds are grouped by monster size; any type not listed, such as Twelve, dies
				// silently.
				switch (attackProperty.monsterType) {
				case MonsterType.One:
				case MonsterType.Two:
						SoundManager._SoundManager.PlaySound (SoundType.SMonsterDead, 1);
						break;
				case MonsterType.Three:
				case MonsterType.Four:
						SoundManager._SoundManager.PlaySound (SoundType.MMonsterDead, 1);
						break;
				case MonsterType.Six:
				case MonsterType.Seven:
				case MonsterType.Eight:
				case MonsterType.Nine:
				case MonsterType.Ten:
						SoundManager._SoundManager.PlaySound (SoundType.LMonsterDead, 1);
						break;
				case MonsterType.BossLvBu:
				case MonsterType.BossZhangjiao:
				case MonsterType.BossDongzhuo:
				case MonsterType.BossDiaoChan:
				case MonsterType.BossCaiWenji:
				case MonsterType.BossYuanShao:
				case MonsterType.BossSunShangxiang:
						SoundManager._SoundManager.PlaySound (SoundType.LvBuDead, 1);
						break;
				default:
						break;
				}
		}

		/// <summary>
		/// 掉落提醒2015年4月23日
		/// </summary>
		void DropOut ()
		{
				//搜集属性掉落
				if (MainUI.Instance.gameMode == GameMode.Campaign) {
						// In campaign mode the monster's propPropertys drop, with bosses using the
						// Boss drop type.
						if (this.attackProperty.monsterType != MonsterType.BossLvBu &&
							this.attackProperty.monsterType != MonsterType.BossDongzhuo &&
							this.attackProperty.monsterType != MonsterType.BossDiaoChan &&
							this.attackProperty.monsterType != MonsterType.BossZhangjiao &&
							this.attackProperty.monsterType != MonsterType.BossCaiWenji &&
							this.attackProperty.monsterType != MonsterType.BossYuanShao &&
							this.attackProperty.monsterType != MonsterType.BossSunShangxiang) {
								PropManager.Instance.DropProp (this.attackProperty.propPropertys, this.transform.position, DropPropType.Monster);
						} else {
								PropManager.Instance.DropProp (this.attackProperty.propPropertys, this.transform.position, DropPropType.Boss);
						}
				} else { //生存模式掉落 金币
						// In any other mode only score drops, again split into monster and boss
						// kinds.
						if (this.attackProperty.monsterType != MonsterType.BossLvBu &&
							this.attackProperty.monsterType != MonsterType.BossDongzhuo &&
							this.attackProperty.monsterType != MonsterType.BossDiaoChan &&
							this.attackProperty.monsterType != MonsterType.BossZhangjiao &&
							this.attackProperty.monsterType != MonsterType.BossCaiWenji &&
							this.attackProperty.monsterType != MonsterType.BossYuanShao &&
							this.attackProperty.monsterType != MonsterType.BossSunShangxiang) {
								PropManager.Instance.DropScore (DropPropType.Monster, this.transform.position);
						} else {
								PropManager.Instance.DropScore (DropPropType.Boss, this.transform.position);
						}
				}
		}

		void BombInway ()
		{
				// Stops the team's movement path before the explosion starts.
				this.transform.parent.GetComponent<MonsterTeamContr> ().StopMovePath ();
				InitBomb ();
		}

		public void InitBomb ()
		{
				// Started by name, so StopAllCoroutines in StopAttack can also cancel it.
				StartCoroutine ("Bombing");
		}

		IEnumerator Bombing ()
		{
				//爆炸效果以及伤害判断
				this.GetComponent<SphereCollider> ().radius = 0.25f;
				// The collider radius is enlarged to 0.25 for 0.1 s so the blast reaches nearby
				// colliders. Then it goes back to 0.15 and the object is destroyed rather than
				// returned to MonsterManager.
				yield return new WaitForSeconds (0.1f);
				GameObject obj = EffectsManager.tThis.GetEffect (EffectType.Explosion);
				obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -5);
				obj.SetActive (true);
		this.GetComponent<SphereCollider> ().radius = 0.15f;
		Destroy (this.gameObject);
	}
    #endregion - 受攻击测试 -

    #region -锤子敌人动作控制 <>
    public void HammerAttack(float interval)
    {
		StartCoroutine ("Hammering",interval);
    }
	IEnumerator Hammering(float time){
		while(true){
			// The attack flag is held true for exactly one frame.
			mController.SetBool("attack",true);
			yield return 0;
			mController.SetBool("attack",false);
			// Subtracting the frame time keeps the cycle near the interval, e.g. time 2 and
			// deltaTime 0.016 wait 1.984 s; the loop never ends until StopAttack.
			yield return new WaitForSeconds(time - Time.deltaTime);
		}
	}
    #endregion

    #region -穿墙敌人动作控制 <>
    public void ZuanAttack(float speed,float interval)
    {
		// The speed is set on the ZuanContr found on the animator's object; Zuaning toggles the
		// flag like Hammering.
		mController.GetComponent<ZuanContr> ().speed = speed;
		StartCoroutine ("Zuaning",interval);
    }
	IEnumerator Zuaning(float time){
		while(true){
			mController.SetBool("attack",true);
			yield return 0;
			mController.SetBool("attack",false);
			yield return new WaitForSeconds(time - Time.deltaTime);
		}
	}
    #endregion

    #region -月牙敌人动作控制 <>
    public void MoonAttack(float speed,float interval)
    {
		// Same pattern as ZuanAttack, with the speed going to the MoonAttack component.
		mController.GetComponent<MoonAttack> ().moonSpeed = speed;
		StartCoroutine ("Mooning",interval);
    }
	IEnumerator Mooning(float time){
		while(true){
			mController.SetBool("attack",true);

			yield return 0;
			mController.SetBool("attack",false);
			yield return new WaitForSeconds(time - Time.deltaTime);
			
		}
	}
	#endregion

	#region -弓箭兵动作控制 <>
	public void ArrowAttack(float speed,float interval){
		// The speed goes to the first Bullista among the children, which Arrowing fetches again on
		// every cycle and fires at once before waiting.
		GetComponentInChildren<Bullista> ().mArrowSpeed = speed;
		StartCoroutine ("Arrowing",interval);
	}
	IEnumerator Arrowing(float time){
		Bullista b;
		while(true){
			b = GetComponentInChildren<Bullista>();
			b.ArrowAttack();
			yield return new WaitForSeconds(time);
		}
	}
	#endregion

	#region -抛石动作控制 <>
	public void StoneAttack(float speed,float interval){
		GetComponentInChildren<Catapult> ().mStoneSpeed = speed;
		StartCoroutine ("Stoneing", interval);
	}
	IEnumerator Stoneing(float time){
		Catapult c;
		while(true){
			c = GetComponentInChildren<Catapult>();
			c.StoneAttack();
			yield return new WaitForSeconds(time);
		}
	}
	#endregion

	#region -石油毒水动作控制 <>
	public void PoisonAttack(float duration,float interval){
		// Exactly two poison weapons are used by index, and both get the same duration.
		poisonWeapons [0].time = duration;
		poisonWeapons [1].time = duration;
		StartCoroutine ("Poisoning", interval);
	}
	IEnumerator Poisoning(float time){
		while(true){
			// Each cycle re-enables both weapons before starting their attack.
			poisonWeapons[0].gameObject.SetActive(true);
			poisonWeapons[0].StartAttack();
			poisonWeapons[1].gameObject.SetActive(true);
			poisonWeapons[1].StartAttack();
			yield return new WaitForSeconds(time);
		}
	}
	#endregion

	#region - 销毁释放动作动画 -
	public void StopAttack(){
		// Stops every coroutine this component started, including Bombing and BossTransform, not
		// just the attack loops.
		StopAllCoroutines ();
	}
	#endregion

}
