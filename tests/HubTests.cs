/*
 * Opens the hub through GameTest's helpers and taps its controls by scene path. The tests cover
 * browsing heroes with arrows and drags, the unlock tip and its payment, the first visit's story
 * and naming, the badges, the hero pick kept across a new boot, and a locked hero being kept out
 * of battle. PaymentService.answerPaid decides whether a purchase succeeds, and the base class
 * resets it for each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HubTests : GameTest
{
	/// <summary>
	/// Level 1's button on the level-select screen. It is used both as a tap target and to find its
	/// LevelItem.
	/// </summary>
	const string FirstLevel = "SelectLevel/Level_Main/Degrees/Degree_0/Chapter_0/Level_1";

	[Fact]
	public void ArrowsAndSwipesBrowseTheHeroesAndTheLedShowsEach()
	{
		UIPlayerSelect hub = OpenHub();
		// Heroes 1..4 are locked and wear their price; the first hero's attack preview fires.
		Assert.Equal(new[] { true, true, true, true }, hub.player_Price.Select(p => p.activeSelf));
		Assert.True(Host.RunUntil(() => Host.FindAll<CartShowNormal>().Count > 0, 60));

		// The right arrow moves from hero 0 to hero 1 and swaps the attack preview to match.
		Scenes.Tap("PlayerSelect/Button_R");
		Assert.Equal(1, hub.curPlayerIndex);
		Assert.True(hub.attackShowPlayers[1].activeSelf);
		Assert.False(hub.attackShowPlayers[0].activeSelf);
		GameObject model = Scenes.Menu("PlayerSelect/Players");
		// A 10-unit drag to the right steps backward: from 1 to 0, then wrapping from 0 to 4, the
		// last hero.
		Host.Drag(model, new Vector2(10f, 0));
		Host.RunFor(1f);
		Assert.Equal(0, hub.curPlayerIndex);
		Host.Drag(model, new Vector2(10f, 0));
		Host.RunFor(1f);
		Assert.Equal(4, hub.curPlayerIndex);
		Assert.True(hub.players[4].gameObject.activeSelf);

		// The change button turns the LED from the attack preview to hero 4's stats. The input
		// lock is free again afterwards.
		Scenes.Tap("PlayerSelect/Bottom_Led/B_Change", 1f);
		LedPlayerInfo led = hub.playersProperty.GetComponent<LedPlayerInfo>();
		Assert.False(hub.playersAttack.activeSelf);
		Assert.Equal("黄忠", led.playerName.text);
		Assert.Equal(new[] { "500", "120", "8" }, new[] { led.hp.text, led.attack.text, led.speed.text });
		Assert.Equal(0.5f, led.led_Bars[0].localScale.x, 3);
		Assert.True(MainUI.Instance.canClick);
	}

	[Fact]
	public void TheUnlockTipSellsTheHeroesAndTheEndlessRunGoesOn()
	{
		UIPlayerSelect hub = OpenHub();
		GameObject tip = UIMainManager.Instance.tips_Unlock;
		// Hero 1 is locked, so entering the endless run opens the unlock tip instead.
		Scenes.Tap("PlayerSelect/Button_R");
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_EndLess");
		Scenes.Tap("EndLess/B_Enter");
		Assert.True(tip.activeSelf);
		Assert.Equal("30", tip.GetComponent<UITipsFrame>().t_General.text);

		// Unpaid: nothing changes and the tip stays.
		Scenes.Tap("TipsUnlock/B_Unlock");
		// Unpaid, the tip stays open, the status is unchanged and input is not locked.
		Assert.True(tip.activeSelf);
		Assert.False(MainUI.Instance.GetPlayerStatus());
		Assert.True(MainUI.Instance.canClick);

		// Paid, all four statuses read false.
		PaymentService.answerPaid = true;
		int gold = MainUI.Instance.GetGoldCount();
		Scenes.Tap("TipsUnlock/B_Unlock", 0.2f);
		Assert.Equal(new[] { false, false, false, false }, MainUI.Instance.GetAllPlayerStatus());
		// Gold is the purchase's 250000 minus the endless entry price of 10000. From 22000 that
		// leaves 262000.
		Assert.Equal(gold + 250000 - 10000, MainUI.Instance.GetGoldCount());
		Assert.Equal(BattleType.EndLess, MainUI.Instance.battleType);
		// The hub's manager is gone because the endless battle scene has replaced it.
		Assert.True(UIMainManager.Instance == null, "the endless battle did not start");
	}

	[Fact]
	public void TheFirstVisitTellsTheStoryNamesThePlayerAndMovesTheStepOn()
	{
		BootToHub();
		UIPlayerSelect hub = UIMainManager.Instance.playerSelect;
		UIGuideLili lili = UIMainManager.Instance.guideLili;
		// After one second the story's first line is still being typed, so its shown length sits
		// between 2 and 15.
		Host.RunFor(1f);
		Assert.True(hub.text_Bottom.activeSelf);
		Assert.InRange(hub.arrText_1[0].maxChars, 2, 15);
		Scenes.Tap("PlayerSelect/Text_Bottom/B_Skip");
		Assert.Equal(1, MainUI.Instance.uiGuideFinish);

		// The day's reward and the first-game notice come first, then the guide girl speaks twice.
		Scenes.Tap("PlayerSelect/DayReward/B_Receive", 2f);
		// Only after the day's reward and the first-game notice does the guide girl start
		// speaking.
		Scenes.Tap(Scenes.First<Tips_FirstGame>().transform.Find("B_Receive").gameObject, 1f);
		Assert.True(Host.RunUntil(() => lili.s_Click.activeSelf, 300));
		Assert.Equal("欢迎您进入机将三国的世界，我是引导员雨柔~~", lili.t_Guide.text);
		Scenes.Tap("GuideLili/B_Next", 1f);
		Assert.True(Host.RunUntil(() => lili.s_Click.activeSelf, 300));
		Scenes.Tap("GuideLili/B_Next", 1f);

		// The naming panel follows her second line. Random must offer a different name, and
		// Confirm saves the one shown.
		RandomName naming = hub.randomName;
		Assert.True(naming.gameObject.activeSelf);
		string offered = naming.t_Name.text;
		Scenes.Tap("PlayerSelect/RandomName/B_Random");
		Assert.NotEqual(offered, naming.t_Name.text);
		string name = naming.t_Name.text;
		Scenes.Tap("PlayerSelect/RandomName/B_Confirm");
		Assert.Equal(name, MainUI.Instance.GetPlayerName());

		// The hub slides in and the hand points at the LED's change button.
		MenuSetup.TapGuide(hub.b_Guide, "GuideLedChange");
		// Tapping the guide hand opens the LED panel and moves the tutorial step to 2.
		Assert.True(hub.playersProperty.activeSelf);
		Assert.Equal(2, MainUI.Instance.uiGuideFinish);

		// A new boot on the same save folder keeps both the step and the name.
		Boot();
		Assert.Equal(2, MainUI.Instance.uiGuideFinish);
		Assert.Equal(name, MainUI.Instance.GetPlayerName());
	}

	[Fact]
	public void TheHubBadgesFollowTheSaveOnEachVisit()
	{
		UIPlayerSelect hub = OpenHub();
		Assert.True(hub.skillRedPoint.activeSelf);
		Assert.True(hub.drawRedPoint.activeSelf);
		Assert.False(hub.rankRedPoint.activeSelf);
		Assert.False(hub.achieveChange.activeSelf);

		// The save is changed so that every badge flips: all gold spent, no free draw left, an
		// endless result saved and 100 kills added.
		MainUI.Instance.UseGold(MainUI.Instance.GetGoldCount());
		MainUI.Instance.UpdateFreeCount(0);
		MainUI.Instance.SaveEndLessResult(500, 2);
		MainUI.Instance.AddKills(100);
		// Visiting the shop and coming back makes the hub recompute its badges from the save.
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Shop");
		Scenes.Tap("B_Return");
		Assert.False(hub.skillRedPoint.activeSelf);
		Assert.False(hub.drawRedPoint.activeSelf);
		Assert.True(hub.rankRedPoint.activeSelf);
		Assert.True(hub.achieveChange.activeSelf);
		Assert.Equal("1", hub.achicount.text);
	}

	[Fact]
	public void ThePickSurvivesANewStart()
	{
		OpenHub();
		// From hero 0 the left arrow wraps to hero 4. Tapping Battle then saves that pick.
		Scenes.Tap("PlayerSelect/Button_L");
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Battle");

		Boot();
		Assert.True(Scenes.EnterHub());
		UIPlayerSelect hub = UIMainManager.Instance.playerSelect;
		Assert.Equal(4, hub.curPlayerIndex);
		Assert.True(hub.players[4].gameObject.activeSelf);
		Assert.True(hub.attackShowPlayers[4].activeSelf);
	}

	[Fact]
	public void ALockedHeroOpensTheUnlockTipInsteadOfTheBattle()
	{
		OpenHub();
		Scenes.Tap("PlayerSelect/Button_R");
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Battle");
		// Tapping level 1 with locked hero 1 opens the unlock tip for that level item. Level
		// select stays open and no loading screen appears.
		Scenes.Tap(FirstLevel);
		UITipsFrame tip = UIMainManager.Instance.tips_Unlock.GetComponent<UITipsFrame>();
		Assert.True(tip.gameObject.activeSelf);
		Assert.Same(Scenes.Menu(FirstLevel).GetComponent<LevelItem>(), tip.curItem);
		Assert.True(UIMainManager.Instance.uiSelectLevel.gameObject.activeSelf);
		Assert.False(MainUI.Instance.loadingBattle.activeSelf);

		Scenes.Tap("TipsUnlock/B_Close");
		Assert.False(tip.gameObject.activeSelf);
		Assert.True(MainUI.Instance.canClick);
	}
}
