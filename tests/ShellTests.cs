/*
 * Covers the menu shell around the panels: the landing's info and quit prompts, the music and
 * sound switches and whether they last past a new Boot, help and about, the Return path from each
 * hub panel, and the tap lock. Most tests end on MainUI.canClick, so each flow must leave input
 * unlocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShellTests : GameTest
{
	[Fact]
	public void TheLandingShowsTheCompanyInfoAndItsQuitPromptClosesOrQuits()
	{
		Boot();
		GameObject info = UIMainManager.Instance.uiLanding.componyeInFo;
		Scenes.Tap("Landing/B_Info");
		Assert.True(info.activeSelf);
		Scenes.Tap("Landing/CompanyInfo/B_Close");
		Assert.False(info.activeSelf);

		Scenes.Tap("Landing/B_Quit");
		UIQuiteGame prompt = Scenes.First<UIQuiteGame>();
		Assert.NotNull(prompt);
		Scenes.Tap(prompt.transform.Find("B_Close").gameObject);
		Assert.Null(Scenes.First<UIQuiteGame>());
		// After Close, First finds no prompt and no quit has been requested. Only the Confirm
		// button below requests one.
		Assert.False(Host.quitRequested);

		Scenes.Tap("Landing/B_Quit");
		Scenes.Tap(Scenes.First<UIQuiteGame>().transform.Find("B_Confirm").gameObject);
		Assert.True(Host.quitRequested);
		Assert.True(MainUI.Instance.canClick);
	}

	[Fact]
	public void TheSettingsSwitchMusicAndSoundOffAndANewStartKeepsThat()
	{
		OpenHub();
		UISetting setting = UIMainManager.Instance.uiSetting;
		Assert.True(MainUI.Instance.audio.isPlaying);
		Scenes.Tap("PlayerSelect/UI_Upper/B_Setting");
		Assert.True(setting.gameObject.activeSelf);
		Assert.False(setting.musicOff.activeSelf);

		Scenes.Tap("Setting/B_Music");
		Scenes.Tap("Setting/B_Sound");
		Assert.False(MainUI.Instance.audio.isPlaying);
		Assert.True(setting.musicOff.activeSelf);
		Assert.True(setting.soundOff.activeSelf);
		// With the sound off, the button sounds (PlaySound) play nothing.
		int played = SoundManager._SoundManager.audios.Sum(a => a.playCount);
		Scenes.Tap("Setting/B_Close");
		Assert.Equal(played, SoundManager._SoundManager.audios.Sum(a => a.playCount));
		Assert.False(setting.gameObject.activeSelf);
		Assert.True(MainUI.Instance.canClick);

		// A new Boot reads the saved settings. Music and sound must come back off, and the music
		// must not start playing.
		Boot();
		Assert.False(MainUI.Instance.isMusicOn);
		Assert.False(MainUI.Instance._IsOpenSound);
		Assert.False(MainUI.Instance.audio.isPlaying);
	}

	[Fact]
	public void HelpAndAboutOpenFromTheSettingsAndClose()
	{
		OpenHub();
		UISetting setting = UIMainManager.Instance.uiSetting;
		UIAbout about = setting.panel_About.GetComponent<UIAbout>();
		Scenes.Tap("PlayerSelect/UI_Upper/B_Setting");
		Scenes.Tap("Setting/B_Help");
		Assert.True(setting.panel_Help.activeSelf);
		Scenes.Tap("Help/B_Close");
		Assert.False(setting.panel_Help.activeSelf);

		// The title and channel lines show on the Eydvs1 channel only.
		Scenes.Tap("Setting/B_About");
		Assert.True(about.gameObject.activeSelf);
		Assert.False(about.text_Egame.activeSelf);
		Scenes.Tap("About/B_Close");
		// Changing the channel in memory is enough. The same About panel shows both lines on its
		// next open.
		MainUI.Instance.tChannelType = ChannelType.Eydvs1;
		Scenes.Tap("Setting/B_About");
		Assert.True(about.text_Tilte.activeSelf);
		Assert.True(about.text_Egame.activeSelf);
		Scenes.Tap("About/B_Close");
		Assert.False(about.gameObject.activeSelf);
		Assert.True(setting.gameObject.activeSelf);
		Assert.True(MainUI.Instance.canClick);
	}

	[Fact]
	public void TheBackButtonLeadsEachPanelToTheHubAndTheHubToTheLanding()
	{
		OpenHub();
		UIMainManager m = UIMainManager.Instance;
		GameObject hub = m.playerSelect.gameObject;
		// Each hub button opens a panel that hides the hub. B_Return must show the hub again and
		// make it curPanel before the next button is tried.
		foreach (string button in new[] { "Bottom_Lower/B_Battle", "Bottom_Lower/B_Skill", "Bottom_Lower/B_Partner", "Bottom_Lower/B_Shop", "UI_Upper/B_Achi", "UI_Upper/B_Rank" })
		{
			Scenes.Tap("PlayerSelect/" + button, 1f);
			Assert.False(hub.activeSelf, button);
			Scenes.Tap("B_Return", 1f);
			Assert.True(hub.activeSelf, button);
			Assert.Same(hub, MainUI.Instance.curPanel);
		}

		Scenes.Tap("PlayerSelect/UI_Upper/B_Rank", 1f);
		// The score shop opens from the rank charts, so the first Return goes back to the charts
		// and the second to the hub.
		Scenes.Tap("Charts/B_ScoreShop", 1f);
		Assert.True(m.panel_ScoreShop.activeSelf);
		Scenes.Tap("B_Return", 1f);
		Assert.True(m.uiCharts.gameObject.activeSelf);
		Assert.False(m.panel_ScoreShop.activeSelf);
		Scenes.Tap("B_Return", 1f);
		Assert.True(hub.activeSelf);

		// Return on the hub itself leaves the menu for the landing alone.
		Scenes.Tap("B_Return", 1f);
		Assert.Equal(new[] { "landing" }, Scenes.ActiveScreens());
		Assert.True(MainUI.Instance.canClick);
	}

	[Fact]
	public void TheInputLockIgnoresASecondTap()
	{
		OpenHub();
		Scenes.Tap("PlayerSelect/UI_Upper/B_Setting");
		GameObject music = Scenes.Menu("Setting/B_Music");
		// Two taps come back to back before any RunFor. The lock lets only the first through, so
		// music ends off instead of being toggled back on.
		Host.Tap(music);
		Host.Tap(music);
		Host.RunFor(0.5f);
		Assert.False(MainUI.Instance.isMusicOn);
		Assert.True(MainUI.Instance.canClick);
	}
}
