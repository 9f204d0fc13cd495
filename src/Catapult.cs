/*
 * Fires a single Stone cart when StoneAttack is called, after starting the handle's sprite
 * animation. The cart takes its damage from the MonsterController's attack and its speed from
 * mStoneSpeed.
 */
using UnityEngine;

public class Catapult : MonoBehaviour {
	public Uni2DSprite handle;
	public MonsterController mMonsterController;
	public float mStoneSpeed;
	public void StoneAttack() {
		handle.spriteAnimation.Play();

		GameObject monsterCart = CartsManager.Instance.GetCart(CartType.Stone);
		// The stone starts 0.181 above the catapult and 0.1 toward negative z, at full scale, and
		// points at 180 degrees like the Bullista's centre arrow.
		monsterCart.transform.localPosition = transform.position + new Vector3(0,0.181f,-0.1f);
		monsterCart.transform.localScale = Vector3.one;
		monsterCart.SetActive(true);
		MonsterCartSimple monsterCartTmp = monsterCart.GetComponent<MonsterCartSimple>();
		monsterCartTmp.damage = mMonsterController.attackProperty.attack;
		monsterCartTmp.speed = mStoneSpeed;
		monsterCartTmp.cartType = CartType.Stone;
		monsterCartTmp.isScaleChange = false;
		monsterCartTmp.isRunning = true;
		monsterCart.transform.localRotation = Quaternion.Euler(0,0,180);
		monsterCartTmp.moveType = MonsCartMoveType.Line;
		monsterCartTmp.Moving();
	}
}
