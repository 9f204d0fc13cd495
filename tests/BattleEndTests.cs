/*
 * Drives battles from a hub whose tutorial and guides are already finished, then checks the
 * screens and the save once the battle ends. OpenHubPastGuides is the shared setup, and every test
 * calls it first. Most tests start a campaign or endless battle, often with the hero made
 * invincible, and run frames until a victory button, the revive offer or the hub shows. The tests
 * cover the star count and gold payout after a win, the Next and Restart buttons, reviving once
 * after a defeat, the 10000-gold endless entry price, and the endless score saved when the hero
 * falls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleEndTests : GameTest
{
	/// <summary>The hub past the tutorial (its first two wins done), popups closed, the battle guides off.</summary>
	void OpenHubPastGuides()
	{
		OpenHub();
		// Both the battle guides and the two win guides are finished on top of OpenHub's
		// returning-player state, before any battle starts.
		Scenes.FinishBattleGuides();
		MainUI.Instance.FinishFristWinGuide();
		MainUI.Instance.FinishWinGuide();
	}

	[Fact]
	public void WinningLevel1SavesItsStarsOpensLevel2AddsTheGoldAndReturnBringsTheHubBack()
	{
		OpenHubPastGuides();
		int gold = MainUI.Instance.GetGoldCount();
		Assert.True(Scenes.StartBattle(1), "the battle did not start");
		Controller hero = Controller.Instance;
		// Invincibility keeps the hero alive, so the wait below can only end on the victory screen
		// or by running out of frames.
		hero.isInvincible = true;
		// The last wave ends, the hero flies off (Controller.EndShow) and the victory screen shows its result.
		Victory victory = UIBattleManager.instance.victory.GetComponent<Victory>();
		Assert.True(Scenes.RunBattleUntil(() => victory.buttonReturn.activeSelf, 30 * 120), "no victory");
		SceneManager scene = SceneManager.instance;
		// Counts how many of the three star conditions held: no gold lost, the boss was hit, and
		// no revive was used.
		int met = new[] { scene.lostGold == 0, scene.isHitBoss, scene.iUseReborn == 0 }.Count(b => b);
		// A win always earns at least one star. With no condition met, met is 0 but stars is 1;
		// with gold kept and no revive but the boss never hit, both are 2.
		int stars = Mathf.Clamp(met, 1, 3);
		Assert.Equal(met, victory.victoryTexts.Count(t => t.s_Right.activeSelf));
		Assert.Equal(stars, victory.s_Levels.Count(s => s.gameObject.activeSelf));
		Assert.True(hero.totalGold > 0);
		// Index 0 of the saved stars belongs to level 1. A current level of 2 means the win
		// unlocked the next level.
		Assert.Equal(stars, MainUI.Instance.GetLevelStars(0)[0]);
		Assert.Equal(2, MainUI.Instance.GetCurLevel());
		Assert.Equal(gold + hero.totalGold, MainUI.Instance.GetGoldCount());
		Assert.Equal((gold + hero.totalGold).ToString(), victory.textGold.text);
		// The constructor clears the analytics record for each test, so this call can only come
		// from this battle.
		Assert.Contains("FinishLevel:1", Umeng.GA.calls);

		Scenes.Tap(victory.buttonReturn);
		Assert.True(Host.RunUntil(Scenes.HubShown, 300), "the hub did not come back");
		Assert.Same(UIMainManager.Instance.playerSelect.gameObject, MainUI.Instance.curPanel);
		Assert.False(MainUI.Instance.loadingBattle.activeSelf);
		Assert.True(MainUI.Instance.uiCamera.activeSelf);
		Assert.True(MainUI.Instance.audio.isPlaying);
	}

	[Fact]
	public void NextAfterLevel7LoadsLevel8AndTheRestartButtonBootsTheGameAgain()
	{
		OpenHubPastGuides();
		// One saved star on level 6 makes level 7 playable.
		MainUI.Instance.SaveLevelResult(6, 1, 0);
		Assert.True(Scenes.StartBattle(7), "the battle did not start");
		Controller.Instance.isInvincible = true;
		Victory victory = UIBattleManager.instance.victory.GetComponent<Victory>();
		Assert.True(Scenes.RunBattleUntil(() => victory.buttonNext.activeSelf, 30 * 150), "no victory");
		Scenes.Tap(victory.buttonNext);
		Assert.True(Host.RunUntil(() => Scenes.BattleLoaded() && SceneManager.instance.iLevel == 8, 3000), "level 8 did not load");

		// Restart goes all the way back to the landing screen. The battle scene manager is gone
		// and the time scale is back to 1.
		Scenes.Tap(Controller.Instance.ButtonReStart);
		Assert.True(Host.RunUntil(() => Scenes.ActiveScreens().Contains("landing"), 5000), "the game did not start again");
		Assert.True(SceneManager.instance == null, "the battle scene is still up");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DefeatRevivesWhileTheSkillsReviveLastsThenEndsTheBattle()
	{
		OpenHubPastGuides();
		// With skill 1008 set, the first defeat offers a revive and the second ends the battle.
		MainUI.Instance.ChangeSkillXml(1008);
		Assert.True(Scenes.StartBattle(1), "the battle did not start");
		Controller hero = Controller.Instance;
		UIBattleManager hud = UIBattleManager.instance;
		// 100000 damage is far beyond any HP here, so a single hit knocks the hero out.
		hero.BeAttacked(100000);
		Assert.True(Host.RunUntil(() => hud.revive.activeSelf, 30), "no revive offer");
		// The time scale is 0, so the game is paused while the offer waits.
		Assert.Equal(0f, Time.timeScale);

		Host.Tap(hud.revive.transform.Find("B_ReBorn").gameObject);
		Assert.True(Scenes.RunBattleUntil(() => hero.isAlive && hero.gameObject.activeSelf, 60), "the hero did not come back");
		// After one revive the counter reads 1, time runs again, and the HP text shows full life
		// over full life.
		Assert.Equal(1, SceneManager.instance.iUseReborn);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(hero.playerProperty.tMaxLife + "/" + hero.playerProperty.tMaxLife, hud.t_Hp.text);

		// The second lethal hit shows no offer and goes straight back to the hub. Level 1 keeps 0
		// stars.
		hero.BeAttacked(100000);
		Assert.True(Host.RunUntil(Scenes.HubShown, 300), "the battle did not end");
		Assert.Equal(0, MainUI.Instance.GetLevelStars(0)[0]);
	}

	[Fact]
	public void EndlessWithoutTenThousandGoldDoesNotStart()
	{
		OpenHubPastGuides();
		// This spends all but 9999 gold, one short of the entry price. From 22000 it spends 12001.
		MainUI.Instance.UseGold(MainUI.Instance.GetGoldCount() - 9999);
		Assert.False(Scenes.EnterEndless(100));
		Assert.Equal(9999, MainUI.Instance.GetGoldCount());
		// The failed entry leaves the battle type Normal and shows the t_False tip.
		Assert.Equal(BattleType.Normal, MainUI.Instance.battleType);
		Assert.True(UIMainManager.Instance.t_False.activeSelf);
	}

	[Fact]
	public void AnEndlessRunStartsAtLevel1TakesEachLevelsHpAndSavesItsScoreWhenTheHeroFalls()
	{
		OpenHubPastGuides();
		int gold = MainUI.Instance.GetGoldCount();
		int points = MainUI.Instance.GetPointsCount();
		Assert.True(Scenes.StartEndless(), "the endless battle did not start");
		Assert.Equal(BattleType.EndLess, MainUI.Instance.battleType);
		// The 10000-gold entry price is taken when the run starts.
		Assert.Equal(gold - 10000, MainUI.Instance.GetGoldCount());
		Assert.Equal(1, SceneManager.instance.iLevel);
		BattleSetupTests.AssertLevelHp(1, Scenes.LiveMonsters());
		Controller hero = Controller.Instance;
		hero.isInvincible = true;
		// The run must reach level 2 with a score above 0 and monsters alive, so that level 2's HP
		// can be checked too.
		Assert.True(Scenes.RunBattleUntil(() => SceneManager.instance.iLevel == 2 && hero.totalScore > 0 && Scenes.LiveMonsters().Count > 0, 30 * 120), "no score");
		BattleSetupTests.AssertLevelHp(2, Scenes.LiveMonsters());
		hero.BeAttacked(100000);
		Assert.True(Host.RunUntil(Scenes.HubShown, 300), "the battle did not end");

		EndlessInfo info = MainUI.Instance.GetEndLessInfo();
		// An endless run saves its score and adds it to the points. Its totalGold stays 0.
		Assert.Equal(0, hero.totalGold);
		Assert.Equal(hero.totalScore, info.curScore);
		Assert.Equal(1, info.curLevel);
		Assert.Equal(points + hero.totalScore, MainUI.Instance.GetPointsCount());
	}
}
