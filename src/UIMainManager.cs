/*
 * Holds scene references to the main UI panels and exposes itself through the static Instance,
 * which is set in Awake. It also handles buying the discount package. ConfirmBuyDisCountPackage
 * takes the click lock and starts a payment through MainUI.Pay, naming BuyDisCountPackageFinish as
 * the callback that receives the result.
 */
using UnityEngine;
using System.Collections;

public class UIMainManager : MonoBehaviour
{
	public static UIMainManager Instance;

	public UIPanelAchieve uIPanelAchieve;
	public UIPanelSkill uiPanelSkill;
	public UIPlayerSelect playerSelect;
	public UILanding uiLanding;
	public UIPanelShop uiPanelShop;
	public UISelectLevel uiSelectLevel;
	public UIUpper uIUpper;
	public UICharts uiCharts;
	public GameObject t_False;
	public UISetting uiSetting;
	public UIGuideLili guideLili;

	public TipsAchieveItem tips_Achieve;

	public Transform b_Return;
	public GameObject tips_Unlock;
	public GameObject selectLevel;

	public GameObject panel_ScoreShop;
	public GameObject panel_Draw;

	public UITipsFrame tips_General;

	public ShowType showType;

	public GameObject discountShow;

	void Awake()
	{
		Instance = this;
	}

	IEnumerator ConfirmBuyDisCountPackage()
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy,1.0f);
			yield return new WaitForSeconds(0.1f);

			// canClick stays false here and is set back in BuyDisCountPackageFinish.
			MainUI.Instance.Pay(ToolType.TOOL10,this.gameObject,"BuyDisCountPackageFinish");
		}
	}

	IEnumerator BuyDisCountPackageFinish(bool isSuccess)
	{

		if (isSuccess)
		{
			// On success the package is granted, t_False is hidden and the discount notice shows
			// for one second.
			MainUI.Instance.BuyThings(ShopItemType.PackageFive);
			this.t_False.SetActive(false);
			discountShow.SetActive(true);

			yield return new WaitForSeconds(1.0f);
			discountShow.SetActive(false);
		}

		// This runs on failure too, releasing the lock taken before the payment.
		MainUI.Instance.canClick = true;
	}
}
