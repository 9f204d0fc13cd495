using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	[Fact]
	public void AReadyAchievementShowsItsToastPaysOnceAndThenShowsReceived()
	{
		OpenHub();
		UIMainManager menu = UIMainManager.Instance;

		// The first skill upgrade makes achievement 1 ready: its toast shows, the hub badge counts it.
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Skill");
		Scenes.Tap("Skill/Skill_Main/Skill_1001");
		Scenes.Tap("Skill/B_Upgrade", 0.1f);
		Assert.True(menu.tips_Achieve.gameObject.activeSelf);
		Assert.Equal("升级技能1次", menu.tips_Achieve.desc.text);
		Scenes.Tap("B_Return");
		Assert.Equal("1", menu.playerSelect.achicount.text);

		Scenes.Tap("PlayerSelect/UI_Upper/B_Achi");
		AchieveItem item = menu.uIPanelAchieve.items[0];
		Assert.Equal("进度 1/1", item.progress.text);
		int gold = MainUI.Instance.GetGoldCount();
		Scenes.Tap(item.b_Receive);
		Assert.True(menu.uIPanelAchieve.reward_Tip.activeSelf);
		Assert.Equal("IsReceived", item.progress.text);
		Assert.False(item.b_Receive.activeSelf);

		// Back on the hub the badge is gone; reopened (and after a reload) it stays received, paid once.
		Scenes.Tap("B_Return");
		Assert.False(menu.playerSelect.achieveChange.activeSelf);
		MainUI.Instance.LoadSave();
		Scenes.Tap("PlayerSelect/UI_Upper/B_Achi");
		Assert.Equal("IsReceived", item.progress.text);
		Assert.False(item.b_Receive.activeSelf);
		Assert.Equal(gold + 2000, MainUI.Instance.GetGoldCount());
	}

	[Fact]
	public void TheDailyRewardComesOnceADayAndTheNextDayGivesDayTwos()
	{
		Boot();
		MenuSetup.EnterHubPastTutorial();
		UIDayReward panel = UIMainManager.Instance.playerSelect.uiDayReward;
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal(22000, MainUI.Instance.GetGoldCount());
		// The very first game's notice follows the reward, once.
		Scenes.Tap("PlayerSelect/DayReward/B_Receive", 2f);
		Tips_FirstGame notice = Scenes.First<Tips_FirstGame>();
		Assert.NotNull(notice);
		Scenes.Tap(notice.transform.Find("B_Receive").gameObject, 1f);
		Assert.Null(Scenes.First<Tips_FirstGame>());

		// Back to the landing and in again the same day: no reward.
		Scenes.Tap("B_Return");
		Assert.True(Scenes.EnterHub());
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(22000, MainUI.Instance.GetGoldCount());

		// The next day (the saved date moved back one day): day 2's 10000 gold, and no notice.
		Scenes.Tap("B_Return");
		MenuSetup.Save("DayReward/Date", MenuSetup.Date(1));
		Assert.True(Scenes.EnterHub());
		Assert.True(panel.gameObject.activeSelf);
		Assert.True(panel.items[0].s_IsReceived.activeSelf);
		Assert.False(panel.items[1].s_IsReceived.activeSelf);
		Assert.Equal(32000, MainUI.Instance.GetGoldCount());
		Scenes.Tap("PlayerSelect/DayReward/B_Receive", 2f);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Null(Scenes.First<Tips_FirstGame>());
	}

	[Fact]
	public void DaySevenGivesItsThreeRewards()
	{
		Boot();
		MenuSetup.Save("DayReward/Day", "6");
		MenuSetup.Save("DayReward/Date", MenuSetup.Date(1));
		MenuSetup.EnterHubPastTutorial();
		UIDayReward panel = UIMainManager.Instance.playerSelect.uiDayReward;
		Assert.True(panel.gameObject.activeSelf);
		Assert.True(panel.items[5].s_IsReceived.activeSelf);
		Assert.Equal(20000 + 50000, MainUI.Instance.GetGoldCount());
		Assert.Equal(1 + 2, MainUI.Instance.GetPropCount(ShopItemType.Shield));
		Assert.Equal(1 + 2, MainUI.Instance.GetPropCount(ShopItemType.SpeAttack));
		Assert.Equal(1, MainUI.Instance.GetPropCount(ShopItemType.Drumstick));
	}
}
