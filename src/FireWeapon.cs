/*
 * Runs a partner's fire attack. OnTriggerEnter and OnTriggerExit keep a list of Monster- or
 * Obstacle-tagged objects inside this trigger. StartAttack reads damage from the parent and starts
 * a coroutine that swaps the begin visual for the attack visual after 0.3 s, then sends BeAttacked
 * with a pooled hit effect to every tracked object. StartAttackShow and StopAttackShow play the
 * same visuals without dealing damage. OnEnable empties the list and hides the visuals, so each
 * enable starts with no targets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fire weapon.
/// </summary>
public class FireWeapon : MonoBehaviour
{
	public PartnerController partnerController;//controller

	/// <summary>
	/// Objects overlapping this trigger right now. The attack coroutine reads this list once, at
	/// the moment the hit lands.
	/// </summary>
	private List<GameObject> gameObjs;//物体集
	private int damage;
	public GameObject fireBegin;
	public GameObject fireAttack;
	public GameObject effect;

	void OnEnable()
	{
		gameObjs = new List<GameObject>();

		fireBegin.SetActive(false);
		fireAttack.SetActive(false);

		if (effect != null) {
			effect.SetActive (false);
		}
	}

	public void StartAttack()//开始攻击
	{
		// Damage is read from the parent's PartnerController at each attack start, so a change in
		// damage between attacks takes effect on the next one.
		damage = transform.parent.GetComponent<PartnerController>().tDamage;//取得伙伴伤害
		StartCoroutine("AttackInRange");//攻击范围内的怪物
	}

	public void StartAttackShow()//开始攻击
	{
		StartCoroutine ("AttackShow");
	}

	public void StopAttackShow()
	{
		StopCoroutine ("AttackShow");
		
		fireBegin.SetActive (false);
		fireAttack.SetActive (false);
		effect.SetActive (false);
	}

	void OnTriggerEnter(Collider a)
	{
		if(a.gameObject.tag=="Monster"||a.gameObject.tag=="Obstacle")
		{
			// The Contains check keeps each object in the list once, so each object gets one
			// BeAttacked per attack.
			if(!gameObjs.Contains(a.gameObject))
			{
				gameObjs.Add(a.gameObject);//加入集合
			}
		}
	}

	void OnTriggerExit(Collider a)
	{
		if(a.gameObject.tag=="Monster"||a.gameObject.tag=="Obstacle")
		{
			if(gameObjs.Contains(a.gameObject))
			{
				gameObjs.Remove(a.gameObject);//移除集合
			}
		}
	}

	/// <summary>
	/// 攻击范围内的怪物
	/// </summary>
	IEnumerator AttackInRange()
	{
		fireBegin.SetActive (true);
		fireAttack.SetActive (false);
		yield return new WaitForSeconds( 0.3f);
			fireBegin.SetActive (false);
			fireAttack.SetActive (true);
			
		foreach (GameObject a in gameObjs)
		{
			// An object destroyed while inside the trigger can stay in the list as null, so null
			// entries are skipped.
			if(a!=null)
			
			{
				a.SendMessage ("BeAttacked", damage,SendMessageOptions.DontRequireReceiver);//触发怪物受攻击
				GameObject effectObj = EffectsManager.tThis.GetEffect (EffectType.FireAttack);
				// The hit effect sits 0.05 below the target's centre at z -5.
				effectObj.transform.position = new Vector3 (a.transform.position.x, a.transform.position.y - 0.05f, -5);
				effectObj.SetActive (true);
			}
		}
		yield return new WaitForSeconds(0.3f);
	}

	IEnumerator AttackShow()
	{
		yield return new WaitForSeconds( 0.3f);
		effect.SetActive (true);
		fireBegin.SetActive (true);
		fireAttack.SetActive (false);

		yield return new WaitForSeconds( 0.2f);
		fireBegin.SetActive (false);
		fireAttack.SetActive (true);
	}

}
