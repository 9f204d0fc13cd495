using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's scenes and prefabs, and the small helpers the example and the tests share: register
/// the builders, boot the game to its landing screen, list the active screens, find objects.
/// </summary>
public static partial class Scenes
{
	static bool registered;

	/// <summary>Registers the scene builders ("main", "UIMain", "Battle"), the menu's and the battle's prefabs. Safe to call again.</summary>
	public static void Register()
	{
		if (registered)
		{
			return;
		}
		registered = true;
		Host.RegisterScene(MainScene.Name, MainScene.Build);
		Host.RegisterScene(MenuScene.Name, MenuScene.Build);
		Prefabs.RegisterMenu();
		Host.RegisterScene(BattleScene.Name, BattleScene.Build);
		BattlePrefabs.Register();
	}

	/// <summary>
	/// Starts the game as a device would: resets the engine, registers the builders, points the save
	/// folder at dataPath (created if missing), uses a portrait 720x1280 screen (the layout's 16:9),
	/// loads "main" and runs frames (splash logos, loading bar, UIMain) until the landing screen
	/// shows its "tap to start" prompt. Returns whether it got there within maxFrames.
	/// </summary>
	public static bool Boot(string dataPath, int maxFrames = 5000)
	{
		Host.Reset();
		Register();
		Application.persistentDataPath = dataPath;
		Application.platform = RuntimePlatform.WindowsPlayer;
		Screen.width = 720;
		Screen.height = 1280;
		Host.LoadScene(MainScene.Name);
		return Host.RunUntil(LandingReady, maxFrames);
	}

	/// <summary>The landing screen is active and its tap-to-start collider is on (the logo animation ended).</summary>
	static bool LandingReady()
	{
		UIMainManager m = UIMainManager.Instance;
		if (m == null || m.uiLanding == null || !m.uiLanding.gameObject.activeInHierarchy)
		{
			return false;
		}
		Collider c = m.uiLanding.GetComponent<Collider>();
		return c != null && c.enabled;
	}

	/// <summary>
	/// From the landing screen: taps it (UILanding.OnMouseDown) and runs frames until the hub
	/// (UIPlayerSelect) is active and the input lock is free again. Returns whether it got there.
	/// </summary>
	public static bool EnterHub(int maxFrames = 300)
	{
		UIMainManager m = UIMainManager.Instance;
		if (m == null)
		{
			return false;
		}
		Host.Tap(m.uiLanding.gameObject);
		return Host.RunUntil(HubShown, maxFrames);
	}

	/// <summary>The menu scene is up, the hub (UIPlayerSelect) is active and the input lock is free.</summary>
	public static bool HubShown()
	{
		UIMainManager m = UIMainManager.Instance;
		return m != null && m.playerSelect.gameObject.activeInHierarchy && MainUI.Instance.canClick;
	}

	/// <summary>The menu's screens (panels and overlays), by name, in a fixed order.</summary>
	static List<KeyValuePair<string, GameObject>> Screens()
	{
		List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
		UIMainManager m = UIMainManager.Instance;
		if (m == null)
		{
			return list;
		}
		Add(list, "landing", m.uiLanding);
		Add(list, "hub (player select)", m.playerSelect);
		Add(list, "level select", m.uiSelectLevel);
		Add(list, "skills", m.uiPanelSkill);
		if (m.playerSelect != null)
		{
			Add(list, "partners", m.playerSelect.panel_Partner);
			Add(list, "shop", m.uiPanelShop);
			Add(list, "endless", m.playerSelect.panel_EndLess);
			Add(list, "settings", m.playerSelect.panel_Setting);
			Add(list, "daily reward", m.playerSelect.uiDayReward);
			Add(list, "naming", m.playerSelect.randomName);
			Add(list, "kid package tips", m.playerSelect.kidPackage_Tips);
			Add(list, "discount tips", m.playerSelect.speDiscountTips);
		}
		Add(list, "charts", m.uiCharts);
		Add(list, "score shop", m.panel_ScoreShop);
		Add(list, "achievements", m.uIPanelAchieve);
		Add(list, "draw", m.panel_Draw);
		if (m.uiSetting != null)
		{
			Add(list, "help", m.uiSetting.panel_Help);
			Add(list, "about", m.uiSetting.panel_About);
		}
		Add(list, "tips", m.tips_General);
		Add(list, "unlock tips", m.tips_Unlock);
		Add(list, "not enough gold (t_False)", m.t_False);
		Add(list, "guide girl", m.guideLili);
		if (m.uiLanding != null)
		{
			Add(list, "company info", m.uiLanding.componyeInFo);
		}
		UIQuiteGame quit = First<UIQuiteGame>();
		if (quit != null)
		{
			Add(list, "quit prompt", quit.gameObject);
		}
		return list;
	}

	static void Add(List<KeyValuePair<string, GameObject>> list, string name, Component c)
	{
		Add(list, name, c != null ? c.gameObject : null);
	}

	static void Add(List<KeyValuePair<string, GameObject>> list, string name, GameObject go)
	{
		if (go != null)
		{
			list.Add(new KeyValuePair<string, GameObject>(name, go));
		}
	}

	/// <summary>Names of the screens active now.</summary>
	public static List<string> ActiveScreens()
	{
		List<string> names = new List<string>();
		foreach (KeyValuePair<string, GameObject> s in Screens())
		{
			if (s.Value.activeInHierarchy)
			{
				names.Add(s.Key);
			}
		}
		return names;
	}

	/// <summary>
	/// An object of the menu scene by its path under the UIMain root, e.g. "PlayerSelect/Bottom_Lower/B_Battle"
	/// (inactive ones too); null when there is none.
	/// </summary>
	public static GameObject Menu(string path)
	{
		UIMainManager m = UIMainManager.Instance;
		if (m == null)
		{
			return null;
		}
		Transform t = m.transform.Find(path);
		return t != null ? t.gameObject : null;
	}

	/// <summary>The first live, active component of type T, or null.</summary>
	public static T First<T>() where T : Component
	{
		List<T> all = Host.FindAll<T>();
		return all.Count > 0 ? all[0] : null;
	}

	/// <summary>Taps obj (see Host.Tap), then runs frames for seconds (default: long enough for a handler's 0.1 s click delay).</summary>
	public static void Tap(GameObject obj, float seconds = 0.5f)
	{
		Host.Tap(obj);
		Host.RunFor(seconds);
	}

	/// <summary>Taps the object at the menu path (see <see cref="Menu"/>), then runs frames for seconds.</summary>
	public static void Tap(string menuPath, float seconds = 0.5f)
	{
		GameObject go = Menu(menuPath);
		if (go == null)
		{
			throw new ArgumentException("no menu object " + menuPath);
		}
		Tap(go, seconds);
	}
}
