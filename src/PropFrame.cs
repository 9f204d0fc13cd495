/*
 * Exposes an inspector-set array of game objects and has no behaviour of its own.
 */
using UnityEngine;

public class PropFrame : MonoBehaviour
{
	public GameObject[] items;
}
