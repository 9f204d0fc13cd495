/*
 * Forwards ReturnBack to MainUI's current panel only when isReturnable is set.
 */
using UnityEngine;

public class ButtonReturn : MonoBehaviour {
	
	
	
	void ReturnBack(){
		if(MainUI.Instance.isReturnable){
			MainUI.Instance.curPanel.SendMessage("ReturnBack",SendMessageOptions.DontRequireReceiver);
		}
		
	}
}
