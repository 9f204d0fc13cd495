/*
 * Adaption scales the transform against a 480x800 screen, e.g. 720x1280 gives 1.5 and 1.6.
 * ReStartGame reloads "main" and resets timeScale to 1.
 */
using UnityEngine;

public class ScreenAdaption : MonoBehaviour {
	
	

	void Start () {
	
	}
	
	

	void Adaption(){
		
		float scaleX = (float)Screen.width/480;
		float scaleY = (float)Screen.height/800;
		
		Debug.Log (Screen.height);
		Debug.Log (scaleY);
		
		transform.localScale = new Vector3(scaleX,scaleY,1f);
	}
	
	
	
	void ReStartGame(){
			
		Application.LoadLevel("main");
		
		Time.timeScale =1;
	}
	
}
