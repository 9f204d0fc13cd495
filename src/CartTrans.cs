/*
 * Plain data bundle for a cart: position, rotation, scale and offset vectors, a speed, scaling
 * phases and cartParam.
 */
using UnityEngine;

public class CartTrans
{
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
    public Vector3 offset;
    public float speed;
    public CartScalePro[] scaleProps;
    public float cartParam;
}
