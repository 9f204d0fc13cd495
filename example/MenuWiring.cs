using UnityEngine;
using static SceneKit;

/// <summary>
/// Wiring of the menu's settings panel and tip popups.
/// </summary>
public static class MenuWiring
{
	/// <summary>Resources path of the quit prompt (MainUI.quitPromptPath).</summary>
	public const string QuitPromptPath = "UI/QuiteGame";

	/// <summary>The settings panel: music and sound switches, help, about and close; help and about open from it.</summary>
	public static void Setting(UISetting setting, UIHelp help, UIAbout about)
	{
		Transform t = setting.transform;
		GameObject go = setting.gameObject;
		GameObject music = Button("B_Music", t, new Vector3(-2f, 2f, -1f), go, "ButtonMusic");
		setting.musicOff = Obj("MusicOff", music.transform, false);
		setting.musicOff.AddComponent<tk2dSprite>();
		GameObject sound = Button("B_Sound", t, new Vector3(2f, 2f, -1f), go, "ButtonSound");
		setting.soundOff = Obj("SoundOff", sound.transform, false);
		setting.soundOff.AddComponent<tk2dSprite>();
		Button("B_Help", t, new Vector3(-2f, -1f, -1f), go, "ButtonHelp");
		Button("B_About", t, new Vector3(2f, -1f, -1f), go, "ButtonAbout");
		Button("B_Close", t, new Vector3(3f, 4f, -1f), go, "ButtonClose");
		setting.panel_Help = help.gameObject;
		setting.panel_About = about.gameObject;
	}

	/// <summary>
	/// A tip popup: its text and close button; the unlock tip (a locked hero was picked) also has the
	/// button that pays for the heroes.
	/// </summary>
	public static void TipsFrame(UITipsFrame tips, bool unlock)
	{
		Transform t = tips.transform;
		tips.t_General = Label("T_General", t);
		Button("B_Close", t, new Vector3(3f, 3f, -1f), tips.gameObject, "Close");
		if (unlock)
		{
			Button("B_Unlock", t, new Vector3(0, -2f, -1f), tips.gameObject, "ConfirmUnlock");
		}
	}
}
