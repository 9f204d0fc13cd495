/*
 * Each time the object is enabled, restarts the partner's attack preview. The Meichang partner
 * stops and restarts its fire weapon show. Any other partner stops and restarts every cart emitter
 * with argument 5. StopAttack stops whichever of the two was used.
 */
using UnityEngine;

public class PartnerShow : MonoBehaviour {
	public CartShowEmitter[] carts;
	public FireWeapon fireWeapon;
	public Partner tPartner;
	
	void OnEnable()
	{
		StartAttack();
	}
	public void StartAttack(){
		switch(tPartner)
		{
		case Partner.Meichang:
			fireWeapon.StopAttackShow();
			fireWeapon.StartAttackShow();
			break;
		default:
			foreach(CartShowEmitter cart in carts)
			{
				cart.StopEmit();
				cart.StartEmit(5);
			}
			break;
		}
	}
	
	public void StopAttack()
	{
		switch(tPartner)
		{
		case Partner.Meichang:
			fireWeapon.StopAttackShow();
			break;
		default:
			foreach(CartShowEmitter cart in carts)
			{
				cart.StopEmit();
			}
			break;
		}
	}
}
