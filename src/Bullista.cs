/*
 * Fires a three-arrow volley. It plays the body sprite animation, then takes three Arrow carts
 * from the CartsManager pool and sets each one up the same way before calling Moving. Every arrow
 * takes its damage from the linked MonsterController's attack and its speed from mArrowSpeed. The
 * arrows differ only in position, scale and rotation.
 */
using UnityEngine;

public class Bullista : MonoBehaviour {
	public Uni2DSprite body;
	public MonsterController mMonsterController;
	public float mArrowSpeed;

	public void ArrowAttack() {
		body.spriteAnimation.Play();

		// Centre arrow: full scale, placed on the launcher nudged 0.1 toward negative z, and
		// rotated 180 degrees about z.
		GameObject monsterCart = CartsManager.Instance.GetCart(CartType.Arrow);
		monsterCart.transform.localPosition = transform.position + new Vector3(0,0,-0.1f);
		monsterCart.transform.localScale = Vector3.one;
		monsterCart.SetActive(true);
		MonsterCartSimple monsterCartTmp = monsterCart.GetComponent<MonsterCartSimple>();
		monsterCartTmp.damage = mMonsterController.attackProperty.attack;
		monsterCartTmp.speed = mArrowSpeed;
		monsterCartTmp.cartType = CartType.Arrow;
		monsterCartTmp.isScaleChange = false;
		monsterCartTmp.isRunning = true;
		// Moving is called only after damage, speed, type, flags and rotation are all set.
		monsterCart.transform.localRotation = Quaternion.Euler(0,0,180);
		monsterCartTmp.moveType = MonsCartMoveType.Line;
		monsterCartTmp.Moving();
		

		
		//箭1
		monsterCart = CartsManager.Instance.GetCart(CartType.Arrow);
		// Left arrow: scaled to 0.6 and offset by -0.09 x and -0.07 y. Its 163-degree rotation is
		// 180 - 17.
		monsterCart.transform.localPosition = transform.position + new Vector3(-0.09f,-0.07f,-0.02f);
		monsterCart.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
		monsterCart.SetActive(true);
		monsterCartTmp = monsterCart.GetComponent<MonsterCartSimple>();
		monsterCartTmp.damage = mMonsterController.attackProperty.attack;
		monsterCartTmp.speed = mArrowSpeed;
		monsterCartTmp.cartType = CartType.Arrow;
		monsterCartTmp.isScaleChange = false;
		monsterCartTmp.isRunning = true;
		monsterCart.transform.localRotation = Quaternion.Euler(0,0,163);
		monsterCartTmp.moveType = MonsCartMoveType.Line;
		monsterCartTmp.Moving();
		
		//箭2
		monsterCart = CartsManager.Instance.GetCart(CartType.Arrow);
		// Right arrow mirrors the left: offset 0.095 x and rotated 197, which is 180 + 17, so the
		// three arrows fan out around the centre one.
		monsterCart.transform.localPosition = transform.position + new Vector3(0.095f,-0.07f,-0.02f);
		monsterCart.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
		monsterCart.SetActive(true);
		monsterCartTmp = monsterCart.GetComponent<MonsterCartSimple>();
		monsterCartTmp.damage = mMonsterController.attackProperty.attack;
		monsterCartTmp.speed = mArrowSpeed;
		monsterCartTmp.cartType = CartType.Arrow;
		monsterCartTmp.isScaleChange = false;
		monsterCartTmp.isRunning = true;
		monsterCart.transform.localRotation = Quaternion.Euler(0,0,197);
		monsterCartTmp.moveType = MonsCartMoveType.Line;
		monsterCartTmp.Moving();
	}
}
