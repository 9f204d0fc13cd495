/*
 * Animates a cart bomb: enabling resets it to the first sprite and small collider, and StartBomb
 * sends DontMoving, drifts the object upward, pulses its scale, swaps to the second sprite with a
 * larger collider and spin, pulses between full and 0.3 scale, and destroys it.
 */
using UnityEngine;
using System.Collections;

public class CartBomb : MonoBehaviour {

	public GameObject sprite1;
	public GameObject sprite2;
	public BoxCollider bCollider;
	
	private string bomb1 = "NewCart_25";	
	private string bomb2 = "NewCart_26";	
	private Vector3 bombCollider1 = new Vector3(0.2f,0.2f,0.1f);
	private Vector3 bombCollider2 = new Vector3(0.32f,0.32f,0.1f);
	
	void OnEnable () {
		sprite1.SetActive(true);
		sprite2.SetActive(false);
		bCollider.size = bombCollider1;
	}
	
	IEnumerator StartBomb(){
		yield return new WaitForSeconds(0.3f);
		SendMessage("DontMoving",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("Moving");
		Vector3 startScale = transform.localScale;
		Vector3 endScale = Vector3.one;
		// j only takes 0 and 1, so each step jumps straight between scales rather than easing,
		// giving two pulses of 0.1 s each way.
		for (int i = 0; i < 2;i++){
			for (int j = 0; j <= 1; j ++){
				transform.localScale = Vector3.Lerp(startScale,endScale,j);
				yield return new WaitForSeconds(0.05f);
			}
			for (int k = 0; k <= 1; k ++){
				transform.localScale = Vector3.Lerp(endScale,startScale,k);
				yield return new WaitForSeconds(0.05f);
			}
		}
		for (int i = 0; i <= 1;i ++){
			transform.localScale = Vector3.Lerp(startScale,endScale,i);
			yield return new WaitForSeconds(0.05f);
		}
		// Shrinks x and y to zero in 11 steps of 0.05 s, then swaps sprite and collider while the
		// object has no size.
		startScale = new Vector3(0,0,1);
		for (int i = 0; i <= 10; i++){
			transform.localScale = Vector3.Lerp(endScale,startScale,i * 0.1f);
			yield return new WaitForSeconds(0.05f);
		}
		
		sprite1.SetActive(false);
		sprite2.SetActive(true);
		bCollider.size = bombCollider2;
		// Roting adds 20 degrees of z rotation every 0.05 s, about 400 degrees per second, until
		// the object is destroyed.
		StartCoroutine("Roting");
		for (int i = 0; i <= 10; i++){
			transform.localScale = Vector3.Lerp(startScale,endScale,i * 0.1f);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1.2f);
		// From here the bomb alternates between full and 0.3 scale, holding 3 s small and 1.2 s
		// full.
		startScale = new Vector3(0.3f,0.3f,1);
		for (int i = 0; i <= 10; i++){
			transform.localScale = Vector3.Lerp(endScale,startScale,i * 0.1f);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(3.0f);
		for (int i = 0; i <= 10; i++){
			transform.localScale = Vector3.Lerp(startScale,endScale,i * 0.1f);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1.2f);
		for (int i = 0; i <= 10; i++){
			transform.localScale = Vector3.Lerp(endScale,startScale,i * 0.1f);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(3.0f);
		for (int i = 0; i <= 10; i++){
			transform.localScale = Vector3.Lerp(startScale,endScale,i * 0.1f);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1.2f);
		Destroy(gameObject);
	}
	
	IEnumerator Moving(){
		while (true){
			// Upward speed is ConstManager.baseOffset units per second, scaled by frame time.
			transform.localPosition += new Vector3(0,ConstManager.baseOffset*Time.deltaTime,0);
			yield return 0;
		}
	}
	
	IEnumerator Roting(){
		while(true){
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3(0,0,20));
			yield return new WaitForSeconds(0.05f);
		}
	}
}
