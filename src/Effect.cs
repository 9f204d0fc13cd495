/*
 * Makes a pooled effect return itself to EffectsManager after a lifetime chosen by its EffectType.
 * The lifetime is 0.5, 1 or 2 seconds, or 3 seconds for any type not listed in the switch.
 */
using UnityEngine;
using System.Collections;
public class Effect : MonoBehaviour {
	public int damage;
	public EffectType tEffectType;
	/// <summary>
	/// OnEnable runs on every reactivation from the pool, so each reuse restarts the countdown.
	/// </summary>
	void OnEnable(){
		StartCoroutine("Disappear");
	}
	
	IEnumerator Disappear(){
		switch (tEffectType)
			{
			case EffectType.Bomb:
			case EffectType.BeSpeAttack:
				case EffectType.BombPartner:
				case EffectType.FireAttack:
				case EffectType.BossStep:
				yield return new WaitForSeconds(0.5f);
				break;
			case EffectType.MonsterDead:
				case EffectType.MCBomb_1:
				case EffectType.MCBomb_2:
				yield return new WaitForSeconds(1f);
				break;
			case EffectType.UpperLevel:
			case EffectType.Heal:
			case EffectType.Shield:
			case EffectType.UpperSpeed:
			case EffectType.AddSpeAttack:
				yield return new WaitForSeconds(2);
				break;
			// Types such as BossDead and Explosion are not listed in the switch, so they fall
			// through to 3 seconds.
			default :
				yield return new WaitForSeconds(3);
				break;
			}
		
		// ReturEffect deactivates the object and requeues it under the same type it was fetched
		// with.
		EffectsManager.tThis.ReturEffect(gameObject,tEffectType);
	}
}
