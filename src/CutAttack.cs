/*
 * Plays a cut animation and effect, using isAni to keep a second cut from starting while one is
 * running. CheckCollider keeps this object's collider off until the monster enters a small window
 * around the origin.
 */
using UnityEngine;
using System.Collections;

public class CutAttack : MonoBehaviour {
	
	//动画相关
	public Animator mAnimator;
	//是否在播放动画
	public bool isAni;

	public MonsterController monsterController;

	public GameObject effect;
	
	public CutAttack() {}

	IEnumerator CheckCollider ()
	{
		collider.enabled = false;		//主要用于初始化，和攻击由开始改为不开始播放动画时
		yield return 0;
		//挥刀时 -0.6 0.5		不然攻击时没动画或动画结束还在攻击
		while(monsterController.transform.position.y > 1 || 
		      monsterController.transform.position.y < -1 || 
		      monsterController.transform.position.x < -0.6f ||
		      monsterController.transform.position.x > 0.5f)
		{
			yield return 0;
		}
		
		// This is reached once y lies within -1 to 1 and x within -0.6 to 0.5; this coroutine does
		// not switch the collider off again.
		collider.enabled = true;
	}
	
	public void Cut () 
	{
		// isAni stays true for one frame plus 0.5 seconds, so calls made in that span do nothing.
		if (!isAni) 
		{
			StartCoroutine ("Cutting");
		}
	}
	
	IEnumerator Cutting () 
	{
		//حتى لا يسمح القيام سلسلة المثال للدخول
		isAni = true; 
		mAnimator.SetBool ("Cut", true);
		effect.SetActive (true);
		yield return 0;
		mAnimator.SetBool ("Cut", false);
		yield return new WaitForSeconds(0.5f);
		isAni = false;
		effect.SetActive (false);
	}
}
