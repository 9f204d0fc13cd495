/*
 * Turns cartSprite about z by ten degrees per unit of a, so 3 gives 30°.
 */
using UnityEngine;

public class CartRotChange : MonoBehaviour {

    public Transform cartSprite;
    public void SetRot(int a)
    {
        cartSprite.localRotation = Quaternion.Euler(0, 0, a*10);
    }
}
