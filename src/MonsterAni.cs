/*
 * Animates a monster's two hammers. Each hammer coroutine hides the resting hammer, shows a moving
 * hammer and chain, extends them in six 0.05-second steps, pauses 0.1 seconds, then retracts and
 * restores the resting hammer, taking about 0.7 seconds in all. OnEnable puts both sides back at
 * rest.
 */
using UnityEngine;
using System.Collections;

public class MonsterAni : MonoBehaviour {
	public GameObject orihammer_L;
	public GameObject orihammer_R;
	public Transform chain_L;
	public Transform chain_R;
	public Transform hammer_L;
	public Transform hammer_R;
	
	Vector3 initHammerPos = new Vector3(0,-0.785f,-0.3176f);
	Vector3 toHammerPos = new Vector3(0,-5.27f,-0.3176f);
	
	/// <summary>
	/// Disabling the object stops a running swing partway through, so this reset keeps the hammers
	/// from reappearing mid-swing.
	/// </summary>
	void OnEnable () {
		orihammer_L.SetActive(true);
		hammer_L.gameObject.SetActive(false);
		chain_L.gameObject.SetActive(false);
		
		orihammer_R.SetActive(true);
		hammer_R.gameObject.SetActive(false);
		chain_R.gameObject.SetActive(false);
	}
	
	IEnumerator HammerL(){
		
		orihammer_L.SetActive(false);
		hammer_L.gameObject.SetActive(true);
		chain_L.gameObject.SetActive(true);
		
		// The step fraction t = i * 0.2 runs 0 to 1. At i = 3, t = 0.6: the hammer's y is -0.785 +
		// 0.6 * -4.485 = -3.476, the chain's y is -2.285 * 0.6 - 0.475 = -1.846, and the chain's
		// y-scale is 0.6.
		for(int i = 0; i <6;i++){
			hammer_L.localPosition = Vector3.Lerp(initHammerPos,toHammerPos,i*0.2f);
			chain_L.localPosition = new Vector3(0,-2.285f*i*0.2f - 0.475f,0.5f);
			chain_L.localScale = new Vector3(1,i*0.2f,1);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(0.1f);
		// Retraction starts at i = 5, so the fully extended frame is shown again before the hammer
		// pulls back to t = 0.
		for(int i = 5; i >=0;i--){
			hammer_L.localPosition = Vector3.Lerp(initHammerPos,toHammerPos,i*0.2f);
			chain_L.localPosition = new Vector3(0,-2.285f*i*0.2f - 0.475f,0.5f);
			chain_L.localScale = new Vector3(1,i*0.2f,1);
			yield return new WaitForSeconds(0.05f);
		}
		orihammer_L.SetActive(true);
		hammer_L.gameObject.SetActive(false);
		chain_L.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same timing and positions as HammerL, applied to the right-side objects.
	/// </summary>
	IEnumerator HammerR(){
		
		orihammer_R.SetActive(false);
		hammer_R.gameObject.SetActive(true);
		chain_R.gameObject.SetActive(true);
		
		for(int i = 0; i <6;i++){
			hammer_R.localPosition = Vector3.Lerp(initHammerPos,toHammerPos,i*0.2f);
			chain_R.localPosition = new Vector3(0,-2.285f*i*0.2f - 0.475f,0.5f);
			chain_R.localScale = new Vector3(1,i*0.2f,1);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(0.1f);
		for(int i = 5; i >=0;i--){
			hammer_R.localPosition = Vector3.Lerp(initHammerPos,toHammerPos,i*0.2f);
			chain_R.localPosition = new Vector3(0,-2.285f*i*0.2f - 0.475f,0.5f);
			chain_R.localScale = new Vector3(1,i*0.2f,1);
			yield return new WaitForSeconds(0.05f);
		}
		orihammer_R.SetActive(true);
		hammer_R.gameObject.SetActive(false);
		chain_R.gameObject.SetActive(false);
	}
}
