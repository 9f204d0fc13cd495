/*
 * Runs the shield's timeline on every enable. Both effects are hidden first. After 0.2 s the main
 * effect shows, and 4.8 s later the end effect shows and move speed goes back to the default.
 * After 1 s more, invincibility and the shield clear, a sound plays, and the object disables
 * itself.
 */
using UnityEngine;
using System.Collections;

public class ShieldEffect : MonoBehaviour {

	public GameObject effectEnd;
	public GameObject effectMain;

	// Use this for initialization
	void OnEnable() {
		
		effectEnd.SetActive(false);
		effectMain.SetActive(false);
		
		StartCoroutine("PlayEffect");
		
	}
	
	IEnumerator PlayEffect(){
		
		yield return new WaitForSeconds(0.2f);
		
		effectMain.SetActive(true);
		
		yield return new WaitForSeconds(4.8f);
		
		effectEnd.SetActive(true);
		
		Controller.Instance.moveSpeed = Constant.defaultMoveSpeed;
		
		yield return new WaitForSeconds(1f);
		
		Controller.Instance.isInvincible = false;
		Controller.Instance.hasShield = false;
		
		SoundManager._SoundManager.PlaySound(SoundType.ShieldDisable);
		
		gameObject.SetActive(false);
	}
}
