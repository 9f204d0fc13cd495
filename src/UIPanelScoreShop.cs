/*
 * Runs the score shop panel: it fits its scroll area to the screen shape, returns to the charts
 * panel under MainUI's shared canClick lock, and shows one reward tip at a time.
 */
using UnityEngine;
using System.Collections;

public class UIPanelScoreShop : MonoBehaviour {
	public GameObject uiPanel_Charts;
	public tk2dTextMesh[] tips;
	public GameObject t_Tip;
	public GameObject shop_Main;
	public UIRewardTip shop_Tip;
	public GameObject tip_NotScore;

	void Start(){
		// The layout moves only when height/width is more than 0.05 away from 1.78. At 2.0, y =
		// 2.64*2-6.1 = -0.82 and yBar = -6.43*2+19.45 = 6.59.
		if(Mathf.Abs((float)Screen.height/(float)Screen.width - 1.78f) > 0.05f){
			shop_Main.transform.localPosition = new Vector3(-5f, 2.64f*((float)Screen.height/(float)Screen.width) - 6.1f, -5f);
			shop_Main.GetComponent<tk2dUIScrollableArea>().yBar = -6.43f*((float)Screen.height/(float)Screen.width) + 19.45f;
		}
	}
	
	IEnumerator ReturnBack(){
		// canClick is a shared input lock; it stays false during the 0.1 s wait so a second tap cannot
		// start another return.
		if(MainUI.Instance.canClick){
			MainUI.Instance.canClick = false;  //按钮变成不可用
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1); 
			yield return new WaitForSeconds(0.1f);
			SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1); 
			uiPanel_Charts.SetActive(true);
			
			MainUI.Instance.curPanel = uiPanel_Charts;
			MainUI.Instance.panelForBack = uiPanel_Charts;
			
			MainUI.Instance.canClick = true;  //打开图表的时候按钮变成可用
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The enum value indexes tips, so tips must be ordered like ShopItemType. The previous tip is
	/// hidden first so that only one shows.
	/// </summary>
	public void DisplayTip(ShopItemType s){
		if(shop_Tip.t_Reward != null)
			shop_Tip.t_Reward.SetActive(false);
		t_Tip = tips[(int)s].gameObject;
		shop_Tip.t_Reward = t_Tip;
		shop_Tip.gameObject.SetActive(true);
	}
}
