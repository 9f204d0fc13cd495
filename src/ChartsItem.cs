/*
 * On screens whose height/width ratio is more than 0.05 away from 1.78, Awake shrinks the
 * leaderboard row's y scale, e.g. a ratio of 2.0 gives 0.89.
 */
using UnityEngine;

public class ChartsItem : MonoBehaviour {
	
	public tk2dSprite bottom;
	public tk2dTextMesh tName;
	public tk2dTextMesh score;
	public tk2dSprite[] numbers;
	
	
	void Awake(){
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f)> 0.05f){
			transform.localScale = new Vector3(1,1/((float)Screen.height/(float)Screen.width /1.78f),1);
		}
	}
}
