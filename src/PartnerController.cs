/*
 * Sets up a partner from its Partner type and then keeps it beside the Controller while it attacks
 * and takes hits. InitPartner fills partnerProperty from a ConstManager multiplier, a player stat
 * and one GOODS ratio set, then starts BeginShow. BeginShow glides the partner in and hands off to
 * MoveControl, which follows the Controller for as long as the coroutine runs, and then calls
 * AttackNormal. Trigger hits go through the BeAttacked overloads, which shrink the blood bar and
 * report a death to the Controller. InitPartner has to run before any attack or damage call so
 * that MaxLife, tDamage and tLife are filled in.
 */
using UnityEngine;
using System.Collections;

public class PartnerController : MonoBehaviour {
	
	/// <summary>
	/// Picks the GOODS index and the weapon path, and is what PartnerDead receives.
	/// </summary>
	public Partner partnerType;
	
	//当前生命
	int tLife;
	//炸弹爆炸力
	public int tDamage;
	
	private int tLongRangeAttack;
	
	private GameObject tHitEffect;
	
	public bool isSectorEffectShow = false;
	
	public bool isFireController = false;
	
	public Transform bloodBar;
	
	/// <summary>
	/// Share of MaxLife left, from 0 to 1, used to size the blood bar.
	/// </summary>
	float lifeFraction = 0f;
	
	/// <summary>
	/// Used by Two, Three and every other type except One, so it must be assigned for them; the Two
	/// case in InitPartner calls it without a null check.
	/// </summary>
	[SerializeField]private CartEmitterManager tCartEmitters;
	
	/// <summary>
	/// Used only when the type is Partner.One.
	/// </summary>
	[SerializeField]private FireWeapon tNormalWeapon;
	
	public GameObject effectBlood;
	
	/// <summary>
	/// Offset from the Controller's position that the partner follows, copied from the chosen
	/// pOffset.
	/// </summary>
	public  Vector3 constPos;

	private Vector3 vPosition = new Vector3();
	
	/// <summary>
	/// Lerp fraction applied each frame in MoveControl, copied from ratioTime; with the FormatRatio
	/// default of 0 the partner never closes the gap.
	/// </summary>
	public  float tPercent;
	
	/// <summary>
	/// 每次攻击的时候粒子特效
	/// </summary>
	public GameObject emitEffect;
	
	public bool isEmitting = false;
	
	public PartnerProperty partnerProperty = new PartnerProperty();
	
	/// <summary>
	/// Starts at 1 and only grows, by PartnerAttackUp on each ChangeRatio call.
	/// </summary>
	public float ratio = 1f;
	
	PlayerResources tPlayerResourcesManager = new PlayerResources();
	
	Vector3 tDestination = new Vector3();
	
	public void InitPartner()
	{
		partnerProperty.tPlayerType = partnerType;
		// Resets the bar to full width and centred, undoing any shrink left by BeAttacked.
		bloodBar.localScale = Vector3.one;
		bloodBar.localPosition = new Vector3(0,0,-0.01f);
		//根据不同的类型来获得ui中保存的不同的ratiotable
		switch(partnerType)
		{
			// Each value is a ConstManager base times a player stat times a GOODS ratio, and the
			// int fields are rounded; for example 100 life, 1.5 BadGrilLife and 1.2 ratioLife give
			// MaxLife 180.
			case Partner.One:
				partnerProperty.NormalLongAttack = ConstManager.AssistantLongMulti*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[0].ratioStrong;//近远程的几种攻击力比例
				partnerProperty.CrazeLongAttack = ConstManager.AssistantLongMultiSec*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[0].ratioStrong;
				partnerProperty.MaxLife = Mathf.RoundToInt(ConstManager.AssistantLife*SceneManager.instance.tPlayerInfo.BadGrilLife*SceneManager.instance.tFormatEffect.GOODS[0].ratioLife);
				partnerProperty.NormalLongDamage = Mathf.RoundToInt(ConstManager.AssistantLongDamageBase*SceneManager.instance.tPlayerInfo.BadGrilForce*SceneManager.instance.tFormatEffect.GOODS[0].ratioForce);
				constPos = SceneManager.instance.tFormatEffect.GOODS[0].pOffset;
				tPercent = SceneManager.instance.tFormatEffect.GOODS[0].ratioTime;
				break;
			case Partner.Two:
				partnerProperty.NormalLongAttack = ConstManager.AssistantTwoLongMulti*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[1].ratioStrong;//近远程的几种攻击力比例
				partnerProperty.CrazeLongAttack = ConstManager.AssistantTwoLongMultiSec*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[1].ratioStrong;
				partnerProperty.MaxLife = Mathf.RoundToInt(ConstManager.AssistantTwoLife*SceneManager.instance.tPlayerInfo.BadGrilLife*SceneManager.instance.tFormatEffect.GOODS[1].ratioLife);
				partnerProperty.NormalLongDamage = Mathf.RoundToInt(ConstManager.AssistantTwoLongDamageBase*SceneManager.instance.tPlayerInfo.BadGrilForce*SceneManager.instance.tFormatEffect.GOODS[1].ratioForce);
				constPos = SceneManager.instance.tFormatEffect.GOODS[1].pOffset;
				tPercent = SceneManager.instance.tFormatEffect.GOODS[1].ratioTime;
				//关闭炸弹
				tCartEmitters.HidePartnerLasThin();
				break;
			case Partner.Three:
				partnerProperty.NormalLongAttack = ConstManager.AssistantThreeLongMulti*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[2].ratioStrong;//近远程的几种攻击力比例
				partnerProperty.CrazeLongAttack = ConstManager.AssistantThreeLongMultiSec*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[2].ratioStrong;
				partnerProperty.MaxLife = Mathf.RoundToInt(ConstManager.AssistantThreeLife*SceneManager.instance.tPlayerInfo.BadGrilLife*SceneManager.instance.tFormatEffect.GOODS[2].ratioLife);
				partnerProperty.NormalLongDamage = Mathf.RoundToInt(ConstManager.AssistantThreeLongDamageBase*SceneManager.instance.tPlayerInfo.BadGrilForce*SceneManager.instance.tFormatEffect.GOODS[2].ratioForce);
				constPos = SceneManager.instance.tFormatEffect.GOODS[2].pOffset;
				tPercent = SceneManager.instance.tFormatEffect.GOODS[2].ratioTime;
				break;
			// Covers Partner.Four and any other value, reading GOODS[3].
			default:
				partnerProperty.NormalLongAttack = ConstManager.AssistantFourLongMulti*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[3].ratioStrong;//近远程的几种攻击力比例
				partnerProperty.CrazeLongAttack = ConstManager.AssistantFourLongMultiSec*SceneManager.instance.tPlayerInfo.BadGrilAttackStrengthen*SceneManager.instance.tFormatEffect.GOODS[3].ratioStrong;
				partnerProperty.MaxLife = Mathf.RoundToInt(ConstManager.AssistantFourLife*SceneManager.instance.tPlayerInfo.BadGrilLife*SceneManager.instance.tFormatEffect.GOODS[3].ratioLife);
				partnerProperty.NormalLongDamage = Mathf.RoundToInt(ConstManager.AssistantFourLongDamageBase*SceneManager.instance.tPlayerInfo.BadGrilForce*SceneManager.instance.tFormatEffect.GOODS[3].ratioForce);
				constPos = SceneManager.instance.tFormatEffect.GOODS[3].pOffset;
				tPercent = SceneManager.instance.tFormatEffect.GOODS[3].ratioTime;
				break;
		}
		// The partner starts at full life, and its collision damage is the unboosted base.
		tDamage = partnerProperty.NormalLongDamage;
		tLife = partnerProperty.MaxLife;
		transform.position = new Vector3(0f,-1.2f,-4.5f);
		StartCoroutine("BeginShow");
	}
	
	IEnumerator BeginShow()
	{
		// The target is recomputed every frame so the partner chases a moving Controller; with a
		// still target each 0.2 step leaves 80% of the gap, so a gap of 1 falls under 0.01 after
		// 21 frames.
		vPosition = Controller.Instance.transform.position+constPos;
		if(Vector3.Distance(transform.position,vPosition)>0.01f)
		{
			bool isMoving = true;
			while(isMoving)
			{
				vPosition = Controller.Instance.transform.position+constPos;
				transform.position = Vector3.Lerp(transform.position,vPosition,0.2f);
				if(Vector3.Distance(transform.position,vPosition)<0.01f)
				{			
					isMoving = false;
				}	
				yield return 0;
			}
		}
		// Following switches to MoveControl's tPercent only after the entry glide ends.
		StartCoroutine("MoveControl");
		// Emitters are stopped before AttackNormal, which only calls StartAttack when isAttack is
		// false.
		if(tCartEmitters!=null)
			tCartEmitters.StopAttack();
		AttackNormal();
	}
	
	//跟随主角移动
	IEnumerator MoveControl()
	{
		// Never exits; each frame it checks the gap and, when it is over 0.01, lerps until it is
		// under 0.01 again.
		while(true)
		{
			vPosition = Controller.Instance.transform.position+constPos;
			if(Vector3.Distance(transform.position,vPosition)>0.01f)
			{
				bool isMoving = true;
				while(isMoving)
				{
					vPosition = Controller.Instance.transform.position+constPos;
					transform.position = Vector3.Lerp(transform.position,vPosition,tPercent);
					if(Vector3.Distance(transform.position,vPosition)<0.01f)
					{			
						isMoving = false;
					}	
					yield return 0;
				}
			}
			yield return 0;
		}
	}
	
	public void AttackNormal()
	{
		// Two, Three and Four set the level every call but start only when not already attacking,
		// so repeated calls don't restart them; any other type does nothing here.
		switch(partnerProperty.tPlayerType)
		{
			case Partner.One:
				tNormalWeapon.StartAttack();
			break;
			case Partner.Two:
				tCartEmitters.ChangeLevel(partnerProperty.NormalLongAttack);
				//如果没有攻击才能再次启动攻击
				if(!tCartEmitters.isAttack)
					tCartEmitters.StartAttack(partnerProperty.NormalLongAttack);
			break;
			case Partner.Three:
				tCartEmitters.ChangeLevel(partnerProperty.NormalLongAttack);
				//如果没有攻击才能再次启动攻击
				if(!tCartEmitters.isAttack)
					tCartEmitters.StartAttack(partnerProperty.NormalLongAttack);
			break;
			case Partner.Four://鼓烟
				tCartEmitters.ChangeLevel(partnerProperty.NormalLongAttack);
				//如果没有攻击才能再次启动攻击
				if(!tCartEmitters.isAttack)
					tCartEmitters.StartAttack(partnerProperty.NormalLongAttack);
			break;
		}
	}
	
	//增加狂暴状态下的射击
	public void AttackCraze()
	{
		// Only sets the level to CrazeLongAttack and never calls StartAttack; types other than One
		// fall to the default branch.
		switch(partnerProperty.tPlayerType)
		{
			case Partner.One:
				tNormalWeapon.StartAttack();
			break;
			case Partner.Two:
				tCartEmitters.ChangeLevel(partnerProperty.CrazeLongAttack);
			break;
			case Partner.Three:
				tCartEmitters.ChangeLevel(partnerProperty.CrazeLongAttack);
			break;
			default :
				tCartEmitters.ChangeLevel(partnerProperty.CrazeLongAttack);
			break;
		}
	}
	
	public void ChangeCartEmitter(bool isDoubleWeapon)
	{
		
	}
	
	public void BeAttacked(int tForce)
	{
		// The clamp keeps life within 0..MaxLife, so a negative force heals only up to full.
		tLife = Mathf.Clamp(tLife-tForce,0,partnerProperty.MaxLife);
		lifeFraction = (float)tLife/partnerProperty.MaxLife;
		bloodBar.localScale = new Vector3(lifeFraction,1f,1f);
		// Shifting left by half the lost width keeps the bar's left edge fixed; for example
		// MaxLife 200, life 200, hit 50 gives 150, a scale of 0.75 and an x of -0.125.
		bloodBar.localPosition = new Vector3(-((1-lifeFraction)/2f),0,bloodBar.localPosition.z);
		// Every hit that leaves life at 0 calls PartnerDead, including hits after it first reached
		// 0.
		if(tLife==0)
		{
			Controller.Instance.PartnerDead(partnerType);
		}
		
		
	}
	
	//放大镜的攻击
	public void BeAttacked(float percent)
	{
		// Takes a share of MaxLife, truncated to int; for example 0.25 of 150 removes 37.
		tLife = Mathf.Clamp(tLife-(int)(percent*partnerProperty.MaxLife),0,partnerProperty.MaxLife);
		lifeFraction = (float)tLife/partnerProperty.MaxLife;
		bloodBar.localScale = new Vector3(lifeFraction,1f,1f);
		bloodBar.localPosition = new Vector3(-((1-lifeFraction)/2f),0,bloodBar.localPosition.z);
		if(tLife==0)
		{
			Controller.Instance.PartnerDead(partnerType);
		}
	}

	

	void OnTriggerEnter(Collider other)
	{
		// Tags pick the damage source: MonsterCart uses the cart's damage, Monster and Bomb use
		// RangeDamage, and Hammer and Cut use the owner's MeleeDamage.
		if(other.gameObject.tag=="MonsterCart")
		{
			other.gameObject.SendMessage("BeCollided",SendMessageOptions.DontRequireReceiver);//接受碰撞，失去炸弹
			int tBeAttacked = other.gameObject.GetComponent<MonsterCartSimple>().damage;
			BeAttacked(tBeAttacked);
		}
		else if(other.gameObject.tag=="Monster")
		{
			// Only a Monster contact is mutual: the monster takes tDamage and the partner takes
			// the monster's RangeDamage.
			other.gameObject.GetComponent<MonsterController>().BeAttacked(tDamage);
			int tBeAttacked = other.gameObject.GetComponent<MonsterController>().attackProperty.RangeDamage;
			BeAttacked(tBeAttacked);
		}
		else if(other.gameObject.tag == "Bomb")
		{
			other.gameObject.SendMessage("BeCollided",SendMessageOptions.DontRequireReceiver);//接受炸弹消失
			// The Bomb-tagged object must carry a MonsterController, since its RangeDamage is read
			// from that.
			int tBeAttacked = other.gameObject.GetComponent<MonsterController>().attackProperty.RangeDamage;
			BeAttacked(tBeAttacked);
		}
		else if(other.gameObject.tag=="Hammer")
		{
			int tBeAttacked = other.gameObject.GetComponent<Hammer>().monsterController.attackProperty.MeleeDamage;
			BeAttacked(tBeAttacked);
		}
		else if(other.gameObject.tag=="Cut")
		{
			int tBeAttacked = other.gameObject.GetComponent<CutAttack>().monsterController.attackProperty.MeleeDamage;
			// The damage is read before Cut() is called, and the blood effect is shown after the
			// hit is applied.
			other.gameObject.GetComponent<CutAttack>().Cut();
			BeAttacked(tBeAttacked);
			effectBlood.SetActive(true);
		}
	}
	
    void BeCollided()
	{
		
	}
	
	public void ChangeRatio()
	{
		ratio +=ConstManager.PartnerAttackUp;
		// The result is always built from the base NormalLongDamage, so boosts add up instead of
		// compounding; NormalLongDamage 40 with PartnerAttackUp 0.1 gives tDamage 48 after two
		// calls.
		tDamage = Mathf.RoundToInt(partnerProperty.NormalLongDamage * ratio);
	}
}
