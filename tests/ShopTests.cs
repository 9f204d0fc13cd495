/*
 * Checks purchases through PaymentService in two modes. By default requests are only recorded and
 * nothing is granted; with answerPaid set to true, each purchase succeeds. Goods reloads the save
 * and folds gold, the three prop counts, the starter pack index and the count of locked heroes
 * into one string. Each test then compares the whole saved state after buying.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void UnpaidPurchasesGiveNothingAndFreeTheInput()
	{
		OpenHub();
		// Taken before any tap, so the last assertion catches a grant from any of the four
		// purchases.
		string before = Goods();

		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Shop");
		Scenes.Tap("Shop/Shop_Main/Item_Gold/B_Buy");
		Assert.True(MainUI.Instance.canClick);
		Scenes.Tap("B_Return");
		Scenes.Tap("PlayerSelect/Bottom_Right/B_KidPackage");
		Scenes.Tap("PlayerSelect/KidPackage_Tips/B_Buy");
		Assert.True(MainUI.Instance.canClick);
		Scenes.Tap("PlayerSelect/SpeDiscountTips/B_Buy");
		Assert.True(MainUI.Instance.canClick);
		Scenes.Tap("PlayerSelect/Bottom_Left/B_Package");
		Scenes.Tap("T_False/B_Buy");
		Assert.True(MainUI.Instance.canClick);

		// Gold, starter pack 1, the special discount and the discount pack were each asked for.
		Assert.Equal(new[] { "30000921242007:2", "TOOL12:0.1", "TOOL11:30", "TOOL10:20" }, PaymentService.requests.ToArray());
		Assert.Equal(before, Goods());
	}

	[Fact]
	public void APaidShopItemAddsWhatItHolds()
	{
		OpenHub();
		PaymentService.answerPaid = true;
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Shop");
		Scenes.Tap("Shop/Shop_Main/Item_PackageTwo/B_Buy", 0.2f);
		Assert.True(UIMainManager.Instance.uiPanelShop.shop_Tip.gameObject.activeSelf);
		// Against the hub's 22000 gold and one of each prop, PackageTwo adds 80000 gold and three
		// of each prop. The gold item then adds 20000 more.
		Assert.Equal("gold 102000, props 4 4 4, kid pack 0, locked heroes 4", Goods());
		Scenes.Tap("Shop/Shop_Main/Item_Gold/B_Buy", 0.2f);
		Assert.Equal("gold 122000, props 4 4 4, kid pack 0, locked heroes 4", Goods());
	}

	[Fact]
	public void PaidStarterPacksAddTheirGoodsAndMoveToTheNext()
	{
		OpenHub();
		PaymentService.answerPaid = true;
		UIPlayerSelect hub = UIMainManager.Instance.playerSelect;
		string[] after = {
			"gold 32000, props 2 2 2, kid pack 1, locked heroes 4",
			"gold 132000, props 5 5 5, kid pack 2, locked heroes 4",
			"gold 382000, props 10 10 10, kid pack -1, locked heroes 4" };
		// Each paid pack moves the hub's sprite and tips to the next index. After the third, the
		// saved index reads -1 and the pack button hides.
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal("B_KidPackage_" + (i + 1), hub.s_KidPackage.spriteName);
			Scenes.Tap("PlayerSelect/Bottom_Right/B_KidPackage");
			Assert.True(hub.kidPackage_Tips.tips[i].activeSelf);
			Scenes.Tap("PlayerSelect/KidPackage_Tips/B_Buy", 1.5f);
			// Traced: gold goes 22000 + 10000 = 32000, + 100000 = 132000, + 250000 = 382000, and
			// props go 1 → 2 → 5 → 10.
			Assert.Equal(after[i], Goods());
		}
		Assert.False(hub.kidPackage.activeSelf);
	}

	[Fact]
	public void ThePaidSpecialDiscountUnlocksEveryHero()
	{
		Boot();
		MenuSetup.EnterHubPastTutorial();
		UIPlayerSelect hub = UIMainManager.Instance.playerSelect;
		// The offer follows the day's reward on arrival.
		Scenes.Tap("PlayerSelect/DayReward/B_Receive", 2f);
		Assert.True(hub.speDiscountTips.activeSelf);
		PaymentService.answerPaid = true;
		Scenes.Tap("PlayerSelect/SpeDiscountTips/B_Buy", 0.2f);
		Assert.False(hub.speDiscountTips.activeSelf);
		Assert.True(hub.speDiscountShow.activeSelf);
		Assert.False(hub.player_Price[1].activeSelf);
		// Every hero unlocks, leaving 0 locked, and gold is 250000 above the 22000 the day's
		// reward leaves.
		Assert.Equal("gold 272000, props 1 1 1, kid pack 0, locked heroes 0", Goods());
	}

	[Fact]
	public void ThePaidNotEnoughGoldPackAddsItsGold()
	{
		OpenHub();
		PaymentService.answerPaid = true;
		Scenes.Tap("PlayerSelect/Bottom_Left/B_Package");
		Assert.True(UIMainManager.Instance.t_False.activeSelf);
		Scenes.Tap("T_False/B_Buy", 0.2f);
		Assert.False(UIMainManager.Instance.t_False.activeSelf);
		Assert.True(UIMainManager.Instance.discountShow.activeSelf);
		// canClick is checked only after a second of frames has run with discountShow up.
		Host.RunFor(1f);
		Assert.True(MainUI.Instance.canClick);
		// 422000 is 400000 above the 22000 start; props and heroes are unchanged.
		Assert.Equal("gold 422000, props 1 1 1, kid pack 0, locked heroes 4", Goods());
	}

	// What the purchases can add, as read back from the save files.
	static string Goods()
	{
		MainUI m = MainUI.Instance;
		m.LoadSave();
		int locked = 0;
		foreach (bool b in m.GetAllPlayerStatus())
		{
			locked += b ? 1 : 0;
		}
		return "gold " + m.GetGoldCount() + ", props " + m.GetPropCount(ShopItemType.Drumstick) + " " + m.GetPropCount(ShopItemType.Shield) + " "
			+ m.GetPropCount(ShopItemType.SpeAttack) + ", kid pack " + m.GetKidpackageIndex() + ", locked heroes " + locked;
	}
}
