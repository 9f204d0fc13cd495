/*
 * Loops an endless weapon showcase for the character picked in UIPlayerSelect. On enable, it picks
 * one of five coroutines by index. Each coroutine first hides the fire weapon and crazy effects,
 * waits 0.2 seconds, then shows the fire weapon. After that it cycles three emitter tiers, level_1
 * then level_2 then level_3, switching the animator into and out of its crazy state between tiers.
 */
using UnityEngine;
using System.Collections;

public class PlayerShow : MonoBehaviour {
	//Insert core object which is UIPlayerSelect.cs
	public UIPlayerSelect uiPlayerSelect;
	
	/// <summary>
	/// Static handle set in Awake, so it points to whichever instance woke last.
	/// </summary>
	public static PlayerShow Singleton ;
	public CartShowEmitter[] level_1;
	public CartShowEmitter[] level_2;
	public CartShowEmitter[] level_3;
	
	public GameObject weaponNormal;
	public GameObject weaponFire;
	public GameObject weaponCrazy;
	
	public GameObject crazyEffect;
	public GameObject crazyEffect_P;
	
	
	public Animator weaponAni;
	
	void Awake()
	{
		Singleton = this;
	}
	
	void OnEnable()
	{
		// Index 0 runs ZF, 1 runs ZY, 2 runs MC and 3 runs GY; any other index falls to HZ. Each
		// enable starts a fresh coroutine from its opening reset.
		switch(uiPlayerSelect.curPlayerIndex)
		{
			case 0:
				StartCoroutine("ZFAttackShow");
				break;
			case 2:
				StartCoroutine("MCAttackShow");
				break;
			case 1:
				StartCoroutine("ZYAttackShow");
				break;
			case 3:
				StartCoroutine("GYAttackShow");
				break;
			default:
				StartCoroutine("HZAttackShow");
				break;
		}
	}
	
	
	/// <summary>
	/// One loop lasts 4 + 2 + 2.5 + 4 + 0.5 = 13 seconds. This is the only variant that swaps the
	/// normal and crazy weapon objects and drives the CrazyOver parameter instead of Crazy.
	/// </summary>
	IEnumerator ZFAttackShow()
	{
		weaponFire.SetActive(false);
		crazyEffect.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		weaponCrazy.SetActive(false);
		weaponNormal.SetActive(true);
		weaponFire.SetActive(true);
		while(true)
		{
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StartEmit(2);
			}
			
			yield return new WaitForSeconds(4);
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(2);
			weaponCrazy.SetActive(true);
			weaponNormal.SetActive(false);
			// CrazyOver is cleared before the crazy phase, so the animator does not leave it
			// immediately if the bool is still true from the last loop.
			weaponAni.SetBool("CrazyOver",false);
			crazyEffect.SetActive(true);
			// The animator is slowed to 0.3 speed for the 2.5 second build-up, then restored to 1.
			weaponAni.speed = 0.3f;
			yield return new WaitForSeconds(2.5f);
			weaponAni.speed = 1f;
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(4);
			// Setting CrazyOver gives the animator 0.5 seconds to play its exit before the weapon
			// objects switch back.
			weaponAni.SetBool("CrazyOver",true);
			yield return new WaitForSeconds(0.5f);
			weaponCrazy.SetActive(false);
			weaponNormal.SetActive(true);
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StopEmit();
			}
		}
	}
	
	
	/// <summary>
	/// One loop lasts 4 + 2 + 1 + 1 + 4 = 12 seconds. Crazy is set true, and crazyEffect_P joins
	/// the crazy effect one second later.
	/// </summary>
	IEnumerator MCAttackShow(){
		weaponFire.SetActive(false);
		crazyEffect.SetActive(false);
		crazyEffect_P.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		weaponFire.SetActive(true);
		while(true)
		{
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StartEmit(2);
			}
			
			yield return new WaitForSeconds(4);
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(2);
			weaponAni.SetBool("Crazy",true);
			crazyEffect.SetActive(true);
			
			yield return new WaitForSeconds(1);
			crazyEffect_P.SetActive(true);
			yield return new WaitForSeconds(1);
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(4);
			weaponAni.SetBool("Crazy",false);
			crazyEffect.SetActive(false);
			crazyEffect_P.SetActive(false);
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StopEmit();
			}
		}
	}
	
	
	/// <summary>
	/// Same steps and 12 second timing as MCAttackShow.
	/// </summary>
	IEnumerator ZYAttackShow()
	{
		weaponFire.SetActive(false);
		crazyEffect.SetActive(false);
		crazyEffect_P.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		weaponFire.SetActive(true);
		while(true)
		{
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StartEmit(2);
			}
			
			yield return new WaitForSeconds(4);
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(2);
			weaponAni.SetBool("Crazy",true);
			crazyEffect.SetActive(true);
			yield return new WaitForSeconds(1);
			crazyEffect_P.SetActive(true);
			yield return new WaitForSeconds(1);
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(4);
			weaponAni.SetBool("Crazy",false);
			crazyEffect.SetActive(false);
			crazyEffect_P.SetActive(false);
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StopEmit();
			}
		}
	}
	
	/// <summary>
	/// Same 12 second cycle as MCAttackShow; only the order of the closing resets differs.
	/// </summary>
	IEnumerator HZAttackShow()
	{
		weaponFire.SetActive(false);
		crazyEffect.SetActive(false);
		crazyEffect_P.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		weaponFire.SetActive(true);
		while(true)
		{
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StartEmit(2);
			}
			
			yield return new WaitForSeconds(4);
			foreach(CartShowEmitter cart in level_1)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(2);
			weaponAni.SetBool("Crazy",true);
			crazyEffect.SetActive(true);
			yield return new WaitForSeconds(1);
			crazyEffect_P.SetActive(true);
			yield return new WaitForSeconds(1);
			foreach(CartShowEmitter cart in level_2)
			{
				cart.StopEmit();
			}
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StartEmit(2);
			}
			yield return new WaitForSeconds(4);
			crazyEffect.SetActive(false);
			crazyEffect_P.SetActive(false);
			weaponAni.SetBool("Crazy",false);
			foreach(CartShowEmitter cart in level_3)
			{
				cart.StopEmit();
			}
		}
	}
	
	/// <summary>
	/// Turns each tier on and off by activating its cart GameObjects rather than calling StartEmit
	/// and StopEmit. All tiers are switched off before the first wait, so none shows during the 0.2
	/// second lead-in.
	/// </summary>
	IEnumerator GYAttackShow()
	{
		weaponFire.SetActive(false);
		crazyEffect.SetActive(false);
		crazyEffect_P.SetActive(false);
		foreach(CartShowEmitter cart in level_1)
		{
			cart.gameObject.SetActive(false);
		}
		foreach(CartShowEmitter cart in level_2)
		{
			cart.gameObject.SetActive(false);
		}
		foreach(CartShowEmitter cart in level_3)
		{
			cart.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(0.2f);
		weaponFire.SetActive(true);
		while(true)
		{
			foreach(CartShowEmitter cart in level_1)
			{
				cart.gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(4);
			foreach(CartShowEmitter cart in level_1)
			{
				cart.gameObject.SetActive(false);
			}
			foreach(CartShowEmitter cart in level_2)
			{
				cart.gameObject.SetActive(true);
			}
			// level_2 runs 4 seconds here rather than 2, so one loop lasts 4 + 4 + 1 + 0.5 + 4 +
			// 1.5 = 15 seconds.
			yield return new WaitForSeconds(4);
			foreach(CartShowEmitter cart in level_2)
			{
				cart.gameObject.SetActive(false);
			}
			weaponAni.SetBool("Crazy",true);
			crazyEffect.SetActive(true);
			yield return new WaitForSeconds(1);
			crazyEffect_P.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			foreach(CartShowEmitter cart in level_3)
			{
				cart.gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(4);
			crazyEffect.SetActive(false);
			crazyEffect_P.SetActive(false);
			weaponAni.SetBool("Crazy",false);
			foreach(CartShowEmitter cart in level_3)
			{
				cart.gameObject.SetActive(false);
			}
			// Leaves a 1.5 second gap with nothing active before level_1 turns on again.
			yield return new WaitForSeconds(1.5f);
		}
	}
}
