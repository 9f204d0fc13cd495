/*
 * On every enable it starts the PlayAni coroutine by name, which ends at once.
 */
using UnityEngine;
using System.Collections;

public class AnimationPlay : MonoBehaviour {
	
	
	public AnimationState _currState;
	
	public AnimationClip clip;
	
	
	public void OnEnable(){
		StartCoroutine( "PlayAni");
	}
	
	
	IEnumerator PlayAni(){
		
		yield break;
	}
}
