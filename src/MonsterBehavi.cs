/*
 * Sets isAttack in BeginAttack and clears it in EndAttack.
 */
using UnityEngine;

public class MonsterBehavi : MonoBehaviour {
	public bool isAttack = false;
	
	void BeginAttack(){
		isAttack = true;
	}
	void EndAttack(){
		isAttack = false;
	}
}
