/*
 * While the object is enabled, it spins about its z axis by speed degrees every frame.
 */
using UnityEngine;
using System.Collections;

public class UIRotate : MonoBehaviour
{
    public float speed;
    private void OnEnable()
    {
        StartCoroutine("Rotating");
    }

    private IEnumerator Rotating()
    {
        while (true)
        {
            transform.Rotate(0, 0, speed);
            yield return 0;
        }
    }
}
