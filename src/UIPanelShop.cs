/*
 * Runs the shop panel reached from player select: it fits its scroll area to the screen shape,
 * returns to player select under MainUI's canClick lock, and swaps in one tip per item type.
 */
using UnityEngine;
using System.Collections;

public class UIPanelShop : MonoBehaviour {
	public GameObject ui_PlayerSelect;
	public tk2dTextMesh[] tips;
	public GameObject t_Tip;
	public GameObject shop_Main;
	public UIRewardTip shop_Tip;
	
	void Start(){
		// Only screens whose height/width is more than 0.05 away from 1.78 are adjusted. At 1.5, y
		// = 2.64*1.5-6.1 = -2.14 and yBar = -6.74*1.5+23 = 12.89.
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f) > 0.05f){
			shop_Main.transform.localPosition = new Vector3(-5f, 2.64f*((float)Screen.height/(float)Screen.width) - 6.1f, -5f);
			shop_Main.GetComponent<tk2dUIScrollableArea>().yBar = -6.74f*((float)Screen.height/(float)Screen.width) + 23f;
		}
	}

	IEnumerator ReturnBack(){
		// Return is ignored while another action holds the canClick lock; the lock is released before
		// this panel is disabled.
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;  //按钮变成不可用
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1); 
			yield return new WaitForSeconds(0.1f);
			SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1);  
			ui_PlayerSelect.SetActive(true);

			MainUI.Instance.curPanel = ui_PlayerSelect;
			MainUI.Instance.panelForBack = ui_PlayerSelect;

			MainUI.Instance.canClick = true;
			this.gameObject.SetActive(false);
		}
	}

	public void DisplayTip(ShopItemType s){
		if(shop_Tip.t_Reward != null)
			shop_Tip.t_Reward.SetActive(false);
		// (int)s indexes tips directly, so tips must follow ShopItemType's order. The tip shown
		// before was hidden just above.
		t_Tip = tips[(int)s].gameObject;
		shop_Tip.t_Reward = t_Tip;
		shop_Tip.gameObject.SetActive(true);
	}
}
