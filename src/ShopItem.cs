/*
 * Shop entry button. BuySomething and ScoreBuySomething both flash the buy sprite and disable its
 * collider for 0.1 seconds while holding MainUI's shared canClick lock. The paid path hands
 * payment to MainUI.Pay and finishes in the BuyFinish callback. The score path charges through
 * ScoreBuyThings and shows its tip at once.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;



public class ShopItem : MonoBehaviour
{
	public ShopItemType tShopItemType;
	public UIPanelShop uIPanelShop;
	public tk2dSprite buyButton;
	public UIPanelScoreShop uiPanelScoreShop;

	IEnumerator BuySomething()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.UpgradeSuccess,1.0f);
			buyButton.SetSprite("B_Buy_2");
			buyButton.gameObject.collider.enabled =false;
			yield return new WaitForSeconds(0.1f);
			buyButton.SetSprite("B_Buy_1");
			buyButton.gameObject.collider.enabled =true;

			// Each item type maps to a fixed ToolType. Pay receives this object and the method
			// name "BuyFinish", and that method is where canClick is set back to true.
			switch(tShopItemType)
			{
			case ShopItemType.Drumstick:
				MainUI.Instance.Pay(ToolType.TOOL4,gameObject,"BuyFinish");
				break;
			case ShopItemType.Shield:
				MainUI.Instance.Pay(ToolType.TOOL5,gameObject,"BuyFinish");
				break;
			case ShopItemType.SpeAttack:
				MainUI.Instance.Pay(ToolType.TOOL6,gameObject,"BuyFinish");
				break;
			case ShopItemType.Gold:
				MainUI.Instance.Pay(ToolType.TOOL7,gameObject,"BuyFinish");
				break;
			case ShopItemType.PackageTwo:
				MainUI.Instance.Pay(ToolType.TOOL8,gameObject,"BuyFinish");
				break;
			case ShopItemType.PackageFour:
				MainUI.Instance.Pay(ToolType.TOOL11,gameObject,"BuyFinish");
				break;
			case ShopItemType.PackageFive:
				MainUI.Instance.Pay(ToolType.TOOL10,gameObject,"BuyFinish");
				break;

			}
		}
	}

	/// <summary>
	/// On success, this records the purchase and shows the shop tip. The click lock is released
	/// whether or not the payment succeeded.
	/// </summary>
	void BuyFinish(bool success)
	{
		if(success)
		{
			MainUI.Instance.BuyThings(tShopItemType);
			
			uIPanelShop.DisplayTip(tShopItemType);
		}
		MainUI.Instance.canClick = true;
	}

	IEnumerator ScoreBuySomething()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.UpgradeSuccess,1.0f);
			buyButton.SetSprite("B_Buy_2");
			buyButton.gameObject.collider.enabled =false;
			yield return new WaitForSeconds(0.1f);
			buyButton.SetSprite("B_Buy_1");
			buyButton.gameObject.collider.enabled =true;
			// ScoreBuyThings returns its result as a bool, so no callback is involved and the lock
			// is released before the purchase. A false result shows the not-enough-score tip.
			MainUI.Instance.canClick = true;

			if(MainUI.Instance.ScoreBuyThings(tShopItemType,2000))
			{
				uiPanelScoreShop.DisplayTip(tShopItemType);
			}
			else
			{
				uiPanelScoreShop.tip_NotScore.SetActive(true);
			}
		}
	}
}
