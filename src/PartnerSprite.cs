/*
 * Same attack start and stop switch as the partner preview, on a sprite whose scale is driven each
 * frame by its distance from a fixed point. Its rotation is pinned to zero every frame.
 */
using UnityEngine;

public class PartnerSprite : MonoBehaviour {
	public CartShowEmitter[] carts;
	public FireWeapon fireWeapon;
	public Partner tPartner;
	public GameObject s_Lock;
	private Vector3 _uiPos = new Vector3(20f,0.62f,-5f);
	private float _distance = 0;
	private float _max = 5;
	void Update () {
		_distance = Vector3.Distance(transform.position ,_uiPos);
		// Both axes scale as 2 minus distance over 5. Distance 0 gives scale 2, distance 5 gives
		// 1, and distance 10 gives 0; z keeps its current value.
		transform.localScale = new Vector3(2 - _distance/_max,2 - _distance/_max,transform.localScale.z);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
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
