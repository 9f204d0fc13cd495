using UnityEngine;
using Xunit;

public class ChartsDrawTests : GameTest
{
	[Fact]
	public void TheLeaderboardShowsTheSavedRecordInItsPlace()
	{
		Boot();
		MenuSetup.Save("Name", "Tester");
		MenuSetup.Save("Endless/Best", "70000");
		MenuSetup.EnterHubPastTutorial();
		MenuSetup.CloseArrivalPopups();

		Scenes.Tap("PlayerSelect/UI_Upper/B_Rank");
		// Six others score more (250000 ... 80000): the player's row is the seventh, rank digit 7.
		ChartsItem row = UIMainManager.Instance.uiCharts.items[6];
		Assert.Equal("Tester", row.tName.text);
		Assert.Equal("70000", row.score.text);
		Assert.Equal("Charts_Item_Bottom", row.bottom.spriteName);
		Assert.Equal("Charts_Num_7", row.numbers[0].spriteName);
		Assert.Equal("Charts_Item_Bottom_1", UIMainManager.Instance.uiCharts.items[5].bottom.spriteName);
	}

	[Fact]
	public void AScoreShopBuySpendsPointsOrShowsTheTip()
	{
		Boot();
		MenuSetup.Save("Points", "2500");
		MenuSetup.EnterHubPastTutorial();
		MenuSetup.CloseArrivalPopups();
		Scenes.Tap("PlayerSelect/UI_Upper/B_Rank");
		Scenes.Tap("Charts/B_ScoreShop");
		UIPanelScoreShop shop = UIMainManager.Instance.panel_ScoreShop.GetComponent<UIPanelScoreShop>();

		Scenes.Tap("ScoreShop/Shop_Main/Item_Drumstick/B_Buy", 0.2f);
		Assert.Equal(500, MainUI.Instance.GetPointsCount());
		Assert.Equal(2, MainUI.Instance.GetPropCount(ShopItemType.Drumstick));
		Assert.True(shop.shop_Tip.gameObject.activeSelf);

		// 500 left: the next buy only shows the not-enough-points tip.
		Host.RunFor(1f);
		Scenes.Tap("ScoreShop/Shop_Main/Item_Drumstick/B_Buy", 0.2f);
		Assert.True(shop.tip_NotScore.activeSelf);
		Assert.Equal(500, MainUI.Instance.GetPointsCount());
		Assert.Equal(2, MainUI.Instance.GetPropCount(ShopItemType.Drumstick));

		// Back goes to the leaderboard.
		Scenes.Tap("B_Return");
		Assert.True(UIMainManager.Instance.uiCharts.gameObject.activeSelf);
		Assert.False(shop.gameObject.activeSelf);
	}

	[Fact]
	public void AFreeDrawSpendsNoGoldAndAddsTheCard()
	{
		OpenHub();
		Scenes.Tap("PlayerSelect/Bottom_Right/B_Draw");
		Panel_Draw draw = UIMainManager.Instance.panel_Draw.GetComponent<Panel_Draw>();
		Assert.Equal("1", draw.freeCount.text);

		int[] before = Stock();
		Scenes.Tap("Draw/Card_2", 2f);
		Assert.True(draw.items[2].item.gameObject.activeSelf);
		AssertDrawn(draw, 2, before, 0);
		Assert.Equal("0", MainUI.Instance.GetDrawInfo()[0]);
		Scenes.Tap("Draw/B_Close");
		Assert.False(UIMainManager.Instance.playerSelect.drawRedPoint.activeSelf);
	}

	[Fact]
	public void AGoldDrawSpends10000AndAddsWhatWasDrawn()
	{
		Boot();
		MenuSetup.Save("Draw/Date", MenuSetup.Date(0));
		MenuSetup.Save("Draw/Free", "0");
		MenuSetup.EnterHubPastTutorial();
		MenuSetup.CloseArrivalPopups();
		Scenes.Tap("PlayerSelect/Bottom_Right/B_Draw");
		Panel_Draw draw = UIMainManager.Instance.panel_Draw.GetComponent<Panel_Draw>();

		// No free draw left: the card opens the choice of gold or points.
		Scenes.Tap("Draw/Card_4");
		Assert.True(draw.otherDraw.activeSelf);
		int[] before = Stock();
		Scenes.Tap("Draw/OtherDraw/B_Gold", 2f);
		Assert.Equal((before[0] - 10000).ToString(), draw.goldCount.text);
		AssertDrawn(draw, 4, before, 10000);

		// Closed while the cards still turn, the panel lets the paid draw end and pay out first.
		Scenes.Tap("Draw/B_Cont");
		Scenes.Tap("Draw/Card_1");
		before = Stock();
		Scenes.Tap("Draw/OtherDraw/B_Gold", 0.1f);
		Scenes.Tap("Draw/B_Close", 2f);
		Assert.False(draw.gameObject.activeSelf);
		AssertDrawn(draw, 1, before, 10000);
	}

	// Gold and the three props, as saved.
	static int[] Stock()
	{
		MainUI m = MainUI.Instance;
		return new[] { m.GetGoldCount(), m.GetPropCount(ShopItemType.Drumstick), m.GetPropCount(ShopItemType.Shield), m.GetPropCount(ShopItemType.SpeAttack) };
	}

	// The stock is what it was, less the price, plus what the picked card shows (a key unlocks instead).
	static void AssertDrawn(Panel_Draw draw, int card, int[] before, int price)
	{
		DrawItem item = draw.items[card];
		int[] expected = (int[])before.Clone();
		expected[0] -= price;
		int at = System.Array.IndexOf(new[] { "Gold", "Drumstick", "Shield", "SpeAttack" }, item.item.spriteName);
		if (at >= 0)
		{
			expected[at] += int.Parse(item.tCount.text.Substring(1));
		}
		else
		{
			Assert.StartsWith("恭喜解锁", draw.desc_1.text);
		}
		MainUI.Instance.LoadSave();
		Assert.Equal(expected, Stock());
	}
}
