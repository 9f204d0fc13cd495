/*
 * Fires moon projectiles for a monster. Each method takes a Moon cart from the CartsManager pool
 * and places it 0.2 below and 0.2 to one side of this object. It then sets the cart's damage from
 * the monster's attack and its speed from moonSpeed, points it straight down, and starts it.
 */
using UnityEngine;

public class MoonAttack : MonoBehaviour
{
    public MonsterController mMonsterController;
    public float moonSpeed;

    private void LeftMoon()
    {
        GameObject moon = CartsManager.Instance.GetCart(CartType.Moon);
        // This object's world position is written as the moon's local position.
        moon.transform.localPosition = this.transform.position + new Vector3(-0.2f, -0.2f, -0.1f);
        moon.transform.localScale = Vector3.one;
        moon.SetActive(true);
        MonsterCartSimple cart = moon.GetComponent<MonsterCartSimple>();
        cart.damage = this.mMonsterController.attackProperty.attack;
        cart.speed = this.moonSpeed;
        cart.cartType = CartType.Moon;
        cart.isScaleChange = false;
        // The pool returns carts with isRunning cleared, so it must be set again here before
        // Moving.
        cart.isRunning = true;
        // A z rotation of 180 makes straight-line movement head toward −y.
        moon.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        cart.moveType = MonsCartMoveType.Line;
        cart.Moving();
    }

    /// <summary>
    /// Mirror of LeftMoon, with the moon offset to +x instead.
    /// </summary>
    private void RightMoon()
    {
        GameObject moon = CartsManager.Instance.GetCart(CartType.Moon);
        moon.transform.localPosition = this.transform.position + new Vector3(0.2f, -0.2f, -0.1f);
        moon.transform.localScale = Vector3.one;
        moon.SetActive(true);
        MonsterCartSimple cart = moon.GetComponent<MonsterCartSimple>();
        cart.damage = this.mMonsterController.attackProperty.attack;
        cart.speed = this.moonSpeed;
        cart.cartType = CartType.Moon;
        cart.isScaleChange = false;
        cart.isRunning = true;
        moon.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        cart.moveType = MonsCartMoveType.Line;
        cart.Moving();
    }
}
