using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	/// <summary>
	/// Past the tutorial, with levels 1, 2, .. won with the stars given, as the victory screen saves
	/// them, the level select opened from the hub's battle button.
	/// </summary>
	UISelectLevel OpenLevelSelect(params int[] stars)
	{
		OpenHub();
		for (int i = 0; i < stars.Length; i++)
		{
			MainUI.Instance.SaveLevelResult(i + 1, stars[i], 0);
		}
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Battle", 2f);
		return UIMainManager.Instance.uiSelectLevel;
	}

	static string Stars(GameObject item)
	{
		string s = "";
		foreach (tk2dSprite star in item.GetComponent<LevelItem>().stars)
		{
			s += star.spriteName == "S_Star_1" ? "*" : ".";
		}
		return s;
	}

	[Fact]
	public void TheLevelSelectShowsTheSavedProgress()
	{
		UISelectLevel sl = OpenLevelSelect(2, 3, 1, 1, 1, 1);

		GameObject[] items = sl.chapters[0].chapters[0].items;
		Assert.Equal("**.", Stars(items[0]));
		Assert.Equal("***", Stars(items[1]));
		Assert.True(items[5].activeSelf);
		Assert.False(sl.buttonLeft.activeSelf);
		Assert.True(sl.buttonRight.activeSelf);

		// A swipe to the left pages to chapter 2 (level 7 is open), which still needs its stars.
		Host.Drag(Scenes.Menu("SelectLevel/Level_Main"), new Vector2(-10f, 0));
		Host.RunFor(1f);
		Assert.Equal(1, MainUI.Instance.GetLastChapter());
		Assert.True(sl.tips.activeSelf);
		Assert.Equal("x10", sl.starCount.text);

		// Normal opens once all of Easy is won.
		Scenes.Tap("SelectLevel/B_Normal");
		Assert.True(UIMainManager.Instance.tips_General.gameObject.activeSelf);
		Assert.Equal("简单难度全通后开放", UIMainManager.Instance.tips_General.t_General.text);
	}

	[Fact]
	public void WithEnoughStarsAChapterUnlocks()
	{
		UISelectLevel sl = OpenLevelSelect(2, 2, 2, 2, 2, 2);
		Scenes.Tap("SelectLevel/B_Right", 1f);
		Scenes.Tap("SelectLevel/Tips/B_UnLock", 1f);

		Assert.False(sl.tips.activeSelf);
		Assert.True(sl.chapters[0].chapters[1].items[0].activeSelf);
		Assert.Equal(0, MainUI.Instance.GetChapterStatus(2));
		Assert.Equal(2, MainUI.Instance.GetStarsCount());
	}

	[Fact]
	public void ShortOfStarsAChapterStaysLockedAndAnUnpaidPaymentKeepsItLocked()
	{
		UISelectLevel sl = OpenLevelSelect(1, 1, 1, 1, 1, 1);
		Scenes.Tap("SelectLevel/B_Right", 1f);
		Scenes.Tap("SelectLevel/Tips/B_UnLock", 1f);
		Assert.True(sl.tips_False.activeSelf);
		Assert.Equal(6, MainUI.Instance.GetStarsCount());

		Scenes.Tap("SelectLevel/Tips_False/B_Pay", 1f);
		Assert.Equal(new[] { "30000921242015:2" }, PaymentService.requests.ToArray());
		Assert.True(MainUI.Instance.canClick);
		Assert.True(sl.tips_False.activeSelf);
		Assert.Equal(10, MainUI.Instance.GetChapterStatus(2));
		Assert.False(sl.chapters[0].chapters[1].items[0].activeSelf);
	}

	[Fact]
	public void StartingALevelHandsItToTheBattle()
	{
		UISelectLevel sl = OpenLevelSelect(3);
		Scenes.Tap(sl.chapters[0].chapters[0].items[1], 0);

		Assert.Equal(2, MainUI.Instance.StageId);
		Assert.Equal(BattleType.Normal, MainUI.Instance.battleType);
		Assert.True(MainUI.Instance.loadingBattle.activeSelf);
		// The battle scene replaces the menu; its SceneManager starts on the next frame.
		Assert.True(Host.RunUntil(() => SceneManager.instance != null, 3));
		Assert.True(UIMainManager.Instance == null);
		Host.Frame();
		Assert.Equal(2, SceneManager.instance.iLevel);
	}
}
