/*
 * Slows the attached Animator to 0.15 of normal speed each time the object is enabled.
 */
using UnityEngine;

public class Zfweapon : MonoBehaviour
{
	private void OnEnable()
	{
		base.GetComponent<Animator>().speed = 0.15f;
	}
}
