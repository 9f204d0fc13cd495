using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	[Fact]
	public void TheFirstLevelsStoryPlaysBeforeTheBattleAndNotOnASecondPlay()
	{
		OpenHub();
		Assert.True(Scenes.EnterBattle(1), "the battle did not load");
		Controller.Instance.isInvincible = true;
		Dialogue yuRou = SceneManager.instance.plot.arrDialogue[1];
		// The free prop first, then YuRou's line types out while the game waits.
		Assert.True(Scenes.RunBattleUntil(() => yuRou.s_Click.activeSelf), "no story");
		Assert.Equal("将军，黄巾贼来袭！", yuRou.text.text);
		Assert.Equal(yuRou.text.text.Length, yuRou.text.maxChars);
		Assert.Equal(0f, Time.timeScale);
		Assert.Empty(Scenes.LiveMonsters());
		Assert.True(Scenes.RunBattleUntil(Scenes.BattleStarted), "the battle did not start");
		// The win (its first-win guide line leads back to the hub) saves the story as told.
		Assert.True(Scenes.RunBattleUntil(Scenes.HubShown, 30 * 150), "no win");

		bool told = false;
		Assert.True(Scenes.EnterBattle(1), "the battle did not load again");
		yuRou = SceneManager.instance.plot.arrDialogue[1];
		Assert.True(Scenes.RunBattleUntil(() => (told |= yuRou.gameObject.activeSelf) || Scenes.BattleStarted()), "the second battle did not start");
		Assert.False(told);
	}

	[Fact]
	public void TheBossSpeaksInTheRightHandPanelAtItsWarning()
	{
		OpenHub();
		Scenes.FinishBattleGuides();
		MainUI.Instance.SaveLevelResult(5, 1, 0);
		Assert.True(Scenes.StartBattle(6), "the battle did not start");
		Controller.Instance.isInvincible = true;
		Plot plot = SceneManager.instance.plot;
		Dialogue other = plot.arrDialogue[2];
		Assert.True(Scenes.RunBattleUntil(() => other.s_Click.activeSelf, 30 * 60), "the boss did not speak");
		Assert.Equal("张角", other.name.text);
		Assert.Equal("Zhangjiao", other.icon.spriteName);
		Assert.Equal("苍天已死，黄天当立！", other.text.text);
		Assert.Equal(0f, Time.timeScale);

		Scenes.Tap(plot.button.gameObject);
		Assert.True(Host.RunUntil(() => plot.arrDialogue[0].s_Click.activeSelf, 100), "the hero did not answer");
		Assert.False(other.s_Click.activeSelf);
		Assert.Equal("正要会会他！", plot.arrDialogue[0].text.text);
	}

	[Fact]
	public void AGuideShowsOnce()
	{
		BootToHub();
		Assert.True(Scenes.StartBattle(1), "the battle did not start");
		Controller hero = Controller.Instance;
		hero.isInvincible = true;
		Plot plot = SceneManager.instance.plot;
		Assert.True(Scenes.RunBattleUntil(() => !plot.gameObject.activeSelf), "the start's guides did not end");
		// The move guide paused the game as the first weapon started; the hero fires once it is answered.
		Assert.True(Scenes.RunBattleUntil(() => SceneManager.instance.iKillCount > 0, 30 * 20), "the hero's bullets killed nothing");

		// The first hit pauses the game and points at the drum; its tap uses one and ends the guide.
		hero.BeAttacked(10);
		Assert.True(Host.RunUntil(() => plot.arrDialogue[1].s_Click.activeSelf, 100), "no heal guide");
		Assert.Equal("呀！！将军您受伤了，快使用充能池回复血量！", plot.arrDialogue[1].text.text);
		Assert.Equal(0f, Time.timeScale);
		Scenes.Tap(plot.mash);
		Assert.False(MainUI.Instance.isHealGuide);
		Assert.Equal(0, SceneManager.instance.tPlayerInfo.freeDrumstickNum);

		hero.BeAttacked(10);
		Host.Frames(10);
		Assert.False(plot.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Boot();
		Assert.False(MainUI.Instance.isHealGuide);
	}

	[Fact]
	public void TheTutorialStepMovesOnAndANewStartResumesIt()
	{
		// As a session left it after the partner guide: step 7, the first win done, level 2 open.
		Boot();
		MenuSetup.Save("Guide/Step", "7");
		MenuSetup.Save("Guide/FristWin", "0");
		MenuSetup.Save("Guide/Win", "0");
		MenuSetup.Save("OpenLevel", "2");
		Assert.True(Scenes.EnterHub(), "the hub did not open");
		MenuSetup.CloseArrivalPopups();
		MenuSetup.TapGuide(UIMainManager.Instance.playerSelect.b_Guide, "GuideToSelectLevel");
		MenuSetup.TapGuide(UIMainManager.Instance.uiSelectLevel.b_Guide, "GuideAttackTwo");
		Assert.True(Host.RunUntil(Scenes.BattleLoaded, 3000), "the battle did not load");
		Assert.Equal(2, SceneManager.instance.iLevel);
		Controller.Instance.isInvincible = true;

		// The second win: YuRou announces Zhao Yun, her mask leads back to the hub, step 8.
		Dialogue yuRou = SceneManager.instance.plot.arrDialogue[1];
		Assert.True(Scenes.RunBattleUntil(() => UIBattleManager.instance.victory.activeSelf && yuRou.gameObject.activeInHierarchy, 30 * 150), "no second-win guide");
		Assert.Equal("将军将军！子龙将军前来助阵了，咱们快去迎接他吧！", yuRou.text.text);
		Assert.True(Scenes.RunBattleUntil(Scenes.HubShown, 300), "the hub did not come back");
		Assert.Equal(8, MainUI.Instance.uiGuideFinish);
		Assert.False(MainUI.Instance.GetAllPlayerStatus()[(int)Player.Zhaoyun - 1]);

		// A new start goes on at step 8: the hand points at the arrow to Zhao Yun.
		Boot();
		Assert.True(Scenes.EnterHub(), "the hub did not open");
		MenuSetup.CloseArrivalPopups();
		MenuSetup.TapGuide(UIMainManager.Instance.playerSelect.b_Guide, "GuideToZY");
		Assert.Equal(9, MainUI.Instance.uiGuideFinish);
	}
}
