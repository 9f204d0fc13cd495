using System.Reflection;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the first scene, "main": MainUI (with its menu music source) carrying, as children so
/// they survive every later scene load, the UI camera, the battle loading overlay and SoundManager;
/// and the loading screen UILoadGame (splash logos, then the bar while UIMain loads).
/// </summary>
public static class MainScene
{
	/// <summary>Scene name (ScreenAdaption.ReStartGame reloads it).</summary>
	public const string Name = "main";

	/// <summary>Number of AudioSources under SoundManager (sounds played at once).</summary>
	const int SoundChannels = 6;

	/// <summary>The scene builder registered under <see cref="Name"/>.</summary>
	public static void Build()
	{
		GameObject hub = Obj("MainUI", null);
		hub.AddComponent<AudioSource>(); // MainUI.audio: the menu music
		// Not in the placeholder pass: its panel and scene fields are the game's own state.
		MainUI mainUI = hub.AddComponent<MainUI>();

		// Looks at the menu (x = 20) and shows its 18 units of height, so a drag's screen points land on the menu.
		Camera cam = Obj("UICamera", hub.transform, new Vector3(20f, 0, -100f)).AddComponent<Camera>();
		cam.orthographicSize = 9f;
		mainUI.uiCamera = cam.gameObject;
		mainUI.loadingBattle = Obj("LoadingBattle", hub.transform, new Vector3(0, 0, -90f), false);
		mainUI.loadingBattle.AddComponent<tk2dSprite>();

		SoundManager sound = New<SoundManager>("SoundManager", hub.transform);
		for (int i = 0; i < SoundChannels; i++)
		{
			Obj("Audio_" + i, sound.transform).AddComponent<AudioSource>();
		}
		// PlaySound finds the clip by the field named like the SoundType: a blank clip for each.
		foreach (FieldInfo f in typeof(SoundManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType == typeof(AudioClip))
			{
				AudioClip clip = new AudioClip();
				clip.name = f.Name;
				f.SetValue(sound, clip);
			}
		}

		UILoadGame load = New<UILoadGame>("UILoadGame", null, new Vector3(0, 0, -50f));
		Transform t = load.transform;
		load.logo_Egame = Sprite("Logo_Egame", t).gameObject;
		load.logo_FH = Sprite("Logo_FH", t).gameObject;
		load.logo_SOLTEDEX = Sprite("Logo_SOLTEDEX", t).gameObject;
		// The white mask fading over the logos.
		load.s_Logo = Sprite("S_Logo", t);
		load.s_Logo.transform.localPosition = new Vector3(0, 0, -1f);
		load.loading = Obj("Loading", t, false);
		load.barMash = Sprite("BarMash", load.loading.transform).transform;
		load.barPercent = Label("BarPercent", load.loading.transform);

		FillPlaceholders();
	}
}
