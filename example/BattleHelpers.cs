using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers the battle tests share: enter a campaign or endless battle from the hub the way the
/// player does, answer what the battle asks on the way (the free prop, story and guide lines), and
/// look at the field.
/// </summary>
public static partial class Scenes
{
	/// <summary>The level select's item (LevelItem) of a campaign level, or null (built for all 90, shown per chapter).</summary>
	static LevelItem LevelItemOf(int level)
	{
		UIMainManager m = UIMainManager.Instance;
		if (m == null || level < 1 || level > 90)
		{
			return null;
		}
		UISelectLevel sl = m.uiSelectLevel;
		int index = level - 1;
		return sl.chapters[index / 30].chapters[index % 30 / 6].items[index % 6].GetComponent<LevelItem>();
	}

	/// <summary>
	/// From the hub: taps the battle button (the level select opens) and then the level's item once it
	/// shows (an open level of the chapter shown). While the hub's battle button is not shown (the first
	/// start's introduction, or another panel is open), or for a level whose item does not show, makes
	/// the call the item's button makes (LevelItem.EnterLevel: StageId, battleType Normal,
	/// MainUI.LoadBattle). Runs frames until the battle scene is up and its loading screen is gone.
	/// Returns whether it got there.
	/// </summary>
	public static bool EnterBattle(int level, int maxFrames = 3000)
	{
		LevelItem item = LevelItemOf(level);
		GameObject battle = Menu("PlayerSelect/Bottom_Lower/B_Battle");
		bool open = battle != null && battle.activeInHierarchy;
		if (open)
		{
			Tap(battle);
		}
		if (item != null && open && Host.RunUntil(() => item.gameObject.activeInHierarchy && MainUI.Instance.canClick, 200))
		{
			Host.Tap(item.gameObject);
		}
		else if (item != null)
		{
			item.EnterLevel();
		}
		else
		{
			MainUI.Instance.StageId = level;
			MainUI.Instance.battleType = BattleType.Normal;
			MainUI.Instance.LoadBattle();
		}
		return Host.RunUntil(BattleLoaded, maxFrames);
	}

	/// <summary>
	/// From the hub: taps the endless button, then the endless panel's enter button (it pays 10000
	/// gold); while the hub's bars are hidden (the first start's introduction) makes the call that
	/// button makes (EndlessBattle.Entering). Runs frames until the endless battle is up and its
	/// loading screen is gone. Returns whether it got there (false without the gold).
	/// </summary>
	public static bool EnterEndless(int maxFrames = 3000)
	{
		GameObject button = Menu("PlayerSelect/Bottom_Lower/B_EndLess");
		if (button != null && button.activeInHierarchy)
		{
			Tap(button);
			Tap("EndLess/B_Enter");
		}
		else
		{
			UIMainManager.Instance.playerSelect.panel_EndLess.GetComponent<EndlessBattle>().Entering();
		}
		return Host.RunUntil(BattleLoaded, maxFrames);
	}

	/// <summary>
	/// Turns off the in-battle guides (MainUI's Finish…Guide calls, saved), for tests of the battle
	/// itself: the first battle's guides pause it.
	/// </summary>
	public static void FinishBattleGuides()
	{
		MainUI ui = MainUI.Instance;
		ui.FinishColliderGuide();
		ui.FinishMoveGuide();
		ui.FinishPropGuide();
		ui.FinishWeaponLevelGuide();
		ui.FinishHealGuide();
		ui.FinishBombGuide();
		ui.FinishMonsterOneGuide();
		ui.FinishSpeAttackGuide();
	}

	/// <summary>The battle scene is up and MainUI's loading screen is gone.</summary>
	public static bool BattleLoaded()
	{
		return SceneManager.instance != null && MainUI.Instance != null && !MainUI.Instance.loadingBattle.activeSelf;
	}

	/// <summary>The battle has started: the hero is alive on the field and the first wave's monsters are out.</summary>
	public static bool BattleStarted()
	{
		return BattleLoaded() && Controller.Instance != null && Controller.Instance.isAlive && LiveMonsters().Count > 0;
	}

	/// <summary>
	/// Runs frames until cond holds (checked before each frame), answering on the way what the battle
	/// asks: the free prop offered before the battle (taps freeProp's button), story and guide lines
	/// (taps the dialogue button once the line is typed out) and the use-prop guides (taps the mask).
	/// Returns whether cond held within maxFrames.
	/// </summary>
	public static bool RunBattleUntil(Func<bool> cond, int maxFrames = 3000, ShopItemType freeProp = ShopItemType.Drumstick)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (cond())
			{
				return true;
			}
			if (Host.quitRequested)
			{
				return false;
			}
			Answer(freeProp);
			Host.Frame();
		}
		return cond();
	}

	static void Answer(ShopItemType freeProp)
	{
		SceneManager scene = SceneManager.instance;
		if (scene == null || scene.plot == null || !scene.plot.gameObject.activeInHierarchy)
		{
			return;
		}
		Plot plot = scene.plot;
		if (plot.freeProp.activeInHierarchy && plot.freeProp.transform.localScale.y >= 0.99f)
		{
			Transform choice = freeProp == ShopItemType.Shield ? plot.shieldItem : freeProp == ShopItemType.SpeAttack ? plot.speAttItem : plot.drumstItem;
			Host.Tap(choice.gameObject);
		}
		else if (plot.button.enabled && plot.button.gameObject.activeInHierarchy)
		{
			Host.Tap(plot.button.gameObject);
		}
		else if (plot.mash.activeInHierarchy && plot.mash.GetComponent<tk2dButton>().enabled && plot.mash.GetComponent<Collider>().enabled)
		{
			Host.Tap(plot.mash);
		}
	}

	/// <summary>
	/// From the hub: enters the campaign level (see <see cref="EnterBattle"/>), takes the free prop and
	/// runs (answering story and guides) until the battle has started. Returns whether it did.
	/// </summary>
	public static bool StartBattle(int level, ShopItemType freeProp = ShopItemType.Drumstick, int maxFrames = 3000)
	{
		return EnterBattle(level, maxFrames) && RunBattleUntil(BattleStarted, maxFrames, freeProp);
	}

	/// <summary>From the hub: enters the endless battle (see <see cref="EnterEndless"/>) and runs until it has started.</summary>
	public static bool StartEndless(ShopItemType freeProp = ShopItemType.Drumstick, int maxFrames = 3000)
	{
		return EnterEndless(maxFrames) && RunBattleUntil(BattleStarted, maxFrames, freeProp);
	}

	/// <summary>The monsters on the field: those held by the wave teams, in team order.</summary>
	public static List<MonsterController> LiveMonsters()
	{
		List<MonsterController> list = new List<MonsterController>();
		if (MonsterManager.instance == null)
		{
			return list;
		}
		foreach (MonsterTeamContr team in MonsterManager.instance.teamControls)
		{
			if (team == null)
			{
				continue;
			}
			foreach (MonsterController mc in team.GetComponentsInChildren<MonsterController>())
			{
				list.Add(mc);
			}
		}
		return list;
	}
}
