/*
 * Unity component whose only state is a public, serialized MonsterController reference.
 */
using UnityEngine;

public class Hammer : MonoBehaviour {

	public MonsterController monsterController;
}
