/*
 * Builds the menu scene in two phases. BuildAll first lists, through Keep, the fields on certain
 * component types that the game code sets itself. It then creates UIMainManager at x = 20 with
 * CartShowManager, UIUpper and every panel and overlay as bare components, stored in this
 * instance's fields. After that, one Wire step per panel builds that panel's children and points
 * its fields at the other panels, and FillPlaceholders runs once at the end. Because every panel
 * exists before any wiring starts, a Wire step can reference any panel regardless of the order the
 * steps run in.
 */
using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the "UIMain" scene (loaded additively by UILoadGame): UIMainManager with every menu panel,
/// wired the way the panels follow each other. Every panel starts inactive; UILoadGame activates
/// the landing. The menu sits at x = 20 in world space, as the code's guide positions
/// (world position - 20 used as a local position) and PartnerSprite's focus point (20, 0.62, -5)
/// expect.
/// </summary>
public class MenuScene
{
	/// <summary>Scene name, as UILoadGame loads it.</summary>
	public const string Name = "UIMain";

	/// <summary>
	/// The UIMain object and its transform. Every panel is parented under this transform, so the
	/// panels inherit its x = 20 offset.
	/// </summary>
	UIMainManager manager;
	Transform root;

	/// <summary>
	/// These fields are filled by BuildAll before any Wire step runs and are then read by all of
	/// the Wire steps; one instance serves one build.
	/// </summary>
	UILanding landing;
	UIPlayerSelect hub;
	UISelectLevel selectLevel;
	UIPanelSkill skill;
	UIPanelPartner partner;
	UIPanelShop shop;
	UIPanelScoreShop scoreShop;
	UICharts charts;
	UIPanelAchieve achieve;
	Panel_Draw draw;
	EndlessBattle endless;
	UISetting setting;
	UIHelp help;
	UIAbout about;
	UIGuideLili guideLili;
	UITipsFrame tipsGeneral;
	UITipsFrame tipsUnlock;
	UIUpper upper;
	/// <summary>
	/// Starts as a plain object. WireOverlays later adds Discount_Tip to it, and UIMainManager
	/// receives it as t_False.
	/// </summary>
	GameObject tFalse;

	/// <summary>The scene builder registered under <see cref="Name"/>.</summary>
	public static void Build()
	{
		// A fresh instance per build, so the panel fields never carry objects over from an earlier
		// load of the scene.
		new MenuScene().BuildAll();
	}

	/// <summary>
	/// The order is fixed: Keep lists, then creation of every panel, then the Wire steps, then
	/// FillPlaceholders. Running a Wire step before its panels exist would read null fields.
	/// </summary>
	void BuildAll()
	{
		// Set by the code before use.
		Keep(typeof(UITipsFrame), "curItem", "parentObj");
		Keep(typeof(UIPanelShop), "t_Tip");
		Keep(typeof(UIPanelScoreShop), "t_Tip");
		Keep(typeof(FireWeapon), "partnerController");
		Keep(typeof(DragPartner), "viewCamera");
		Keep(typeof(UISelectPartner), "viewCamera");
		Keep(typeof(LevelItem), "effect_choose");
		// Wired where used: a shop row points at its own shop only, only the fire partner has a weapon.
		Keep(typeof(ShopItem), "uIPanelShop", "uiPanelScoreShop");
		Keep(typeof(PartnerSprite), "fireWeapon");

		// Built with no parent, so this position is in world space. It is the x = 20 at which
		// MainScene's UI camera looks.
		manager = New<UIMainManager>("UIMain", null, new Vector3(20f, 0f, 0f));
		root = manager.transform;

		CartShowManager carts = New<CartShowManager>("CartShowManager", root);
		// The hero preview's bullets fly from the LED (see WireHub) and vanish 1 unit away from it.
		carts.cartsPlayer = Obj("CartsPlayer", carts.transform, new Vector3(0, -3f, -2f)).transform;
		carts.cartsPartner = Obj("CartsPartner", carts.transform).transform;

		upper = New<UIUpper>("UIUpper", root);

		// Panels first (as objects), so every panel can point at the others while it is wired.
		landing = New<UILanding>("Landing", root, false);
		hub = New<UIPlayerSelect>("PlayerSelect", root, false);
		selectLevel = New<UISelectLevel>("SelectLevel", root, false);
		skill = New<UIPanelSkill>("Skill", root, false);
		partner = New<UIPanelPartner>("Partner", root, false);
		shop = New<UIPanelShop>("Shop", root, false);
		scoreShop = New<UIPanelScoreShop>("ScoreShop", root, false);
		charts = New<UICharts>("Charts", root, false);
		achieve = New<UIPanelAchieve>("Achieve", root, false);
		draw = New<Panel_Draw>("Draw", root, new Vector3(0, 0, -10f), false);
		endless = New<EndlessBattle>("EndLess", root, new Vector3(0, 0, -10f), false);
		setting = New<UISetting>("Setting", root, new Vector3(0, 0, -20f), false);
		help = New<UIHelp>("Help", root, new Vector3(0, 0, -25f), false);
		about = New<UIAbout>("About", root, new Vector3(0, 0, -25f), false);
		tipsGeneral = New<UITipsFrame>("TipsGeneral", root, new Vector3(0, 0, -30f), false);
		tipsUnlock = New<UITipsFrame>("TipsUnlock", root, new Vector3(0, 0, -30f), false);
		// A plain GameObject for now. It is placed at the same depth as the tip frames because it
		// is also a popup.
		tFalse = Obj("T_False", root, new Vector3(0, 0, -30f), false);
		guideLili = New<UIGuideLili>("GuideLili", root, new Vector3(0, 0, -40f), false);

		// Each Wire step reads only the panel fields assigned above and the objects it builds
		// itself, never a field set by another Wire step, so the order of this list does not
		// matter.
		WireManager();
		WireLanding();
		WireHub();
		WireSelectLevel();
		WireSkill();
		WirePartner();
		WireShops();
		WireCharts();
		WireAchieve();
		WireDraw();
		WireEndless();
		WireOverlays();
		WireGuideLili();

		// Runs after every Wire step, the same way MainScene.Build ends.
		FillPlaceholders();
	}

	void WireManager()
	{
		manager.uIPanelAchieve = achieve;
		manager.uiPanelSkill = skill;
		manager.playerSelect = hub;
		manager.uiLanding = landing;
		manager.uiPanelShop = shop;
		manager.uiSelectLevel = selectLevel;
		manager.uIUpper = upper;
		manager.uiCharts = charts;
		manager.t_False = tFalse;
		manager.uiSetting = setting;
		manager.guideLili = guideLili;
		manager.tips_Unlock = tipsUnlock.gameObject;
		manager.selectLevel = selectLevel.gameObject;
		manager.panel_ScoreShop = scoreShop.gameObject;
		manager.panel_Draw = draw.gameObject;
		manager.tips_General = tipsGeneral;
		// The manager starts in the Player show mode, which matches the hero-select hub as the
		// first panel reached after the landing.
		manager.showType = ShowType.Player;

		// The achievement toast.
		TipsAchieveItem toast = New<TipsAchieveItem>("TipsAchieve", root, new Vector3(0, -2f, -40f), false);
		manager.tips_Achieve = toast;

		// The shared back button: ButtonReturn sends ReturnBack to MainUI's current panel.
		GameObject back = Button("B_Return", root, new Vector3(-4f, 7f, -1f), null, "ReturnBack");
		back.GetComponent<tk2dButton>().targetObject = back;
		Add<ButtonReturn>(back);
		manager.b_Return = back.transform;

		// Shown for a second after the discount package is bought from t_False.
		manager.discountShow = Obj("DiscountShow", root, new Vector3(0, 0, -35f), false);
	}

	void WireLanding()
	{
		GameObject go = landing.gameObject;
		// The collider covers the landing object itself. The buttons below sit at z -1, in front
		// of it.
		go.AddComponent<BoxCollider>(); // the whole screen: a tap anywhere starts
		landing.panel_PlayerSelect = hub.gameObject;
		// The company info panel closes itself the way the help panel does.
		landing.componyeInFo = Obj("CompanyInfo", go.transform, new Vector3(0, 0, -5f), false);
		// Adding UIHelp gives the company info object the ButtonClose handler that its own B_Close
		// button calls on the next line.
		Add<UIHelp>(landing.componyeInFo);
		Button("B_Close", landing.componyeInFo.transform, new Vector3(3f, 5f, -1f), landing.componyeInFo, "ButtonClose");
		Button("B_Info", go.transform, new Vector3(-3f, -7f, -1f), go, "DisplayInfo");
		Button("B_Quit", go.transform, new Vector3(3f, -7f, -1f), go, "QuitGame");

		// LoGoAni receives the five logo pieces, the hidden tap-to-start sprite and the landing
		// object it belongs to.
		LoGoAni logo = New<LoGoAni>("Logo", go.transform);
		logo.logo_L = Sprite("Logo_L", logo.transform).transform;
		logo.logo_R = Sprite("Logo_R", logo.transform).transform;
		logo.logo_LD = Sprite("Logo_LD", logo.transform).transform;
		logo.logo_RD = Sprite("Logo_RD", logo.transform).transform;
		logo.logo_Text = Sprite("Logo_Text", logo.transform).transform;
		logo.t_Landing = Sprite("T_Landing", go.transform, false).gameObject; // "tap to start"
		logo.landing = go;
		logo.effect = Obj("Effect", logo.transform, false);
	}

	void WireHub()
	{
		Transform t = hub.transform;
		GameObject h = hub.gameObject;

		hub.panel_Partner = partner.gameObject;
		hub.panel_SelectLevel = selectLevel.gameObject;
		hub.panel_Skill = skill.gameObject;
		hub.panel_Shop = shop.gameObject;
		hub.panel_Landing = landing.gameObject;
		hub.panel_Setting = setting.gameObject;
		hub.panel_EndLess = endless.gameObject;
		hub.curPlayerIndex = 0;

		// The five heroes' models, swiped by PlayersModel, with their price badges.
		PlayersModel model = New<PlayersModel>("Players", t, new Vector3(0, 1f, -1f));
		model.gameObject.AddComponent<BoxCollider>();
		model.uiPlayerSelect = hub;
		hub.playerContas = model.transform;
		hub.players = new Transform[5];
		// Heroes 1..4 carry a price badge (GetAllPlayerStatus), the first hero is always free.
		hub.player_Price = new GameObject[4];
		for (int i = 0; i < 5; i++)
		{
			// The third argument i == 0 makes hero 0 the only active model at start. Every price
			// badge starts hidden.
			hub.players[i] = Sprite("Player_" + i, model.transform, i == 0).transform;
			if (i > 0)
			{
				hub.player_Price[i - 1] = Sprite("Price", hub.players[i], false).gameObject;
			}
		}

		// The bottom and top bars, each anchored to the UI camera.
		GameObject upperBar = Anchor("UI_Upper", t, new Vector3(0, 7.5f, -2f));
		GameObject led = Anchor("Bottom_Led", t, new Vector3(0, -3f, -2f));
		GameObject left = Anchor("Bottom_Left", t, new Vector3(-3f, -6f, -2f));
		GameObject lower = Anchor("Bottom_Lower", t, new Vector3(0, -7.5f, -2f));
		GameObject right = Anchor("Bottom_Right", t, new Vector3(3f, -6f, -2f));
		hub.ui_Upper = upperBar;
		hub.bottom_Led = led;
		hub.bottom_Left = left;
		hub.bottom_Lower = lower;
		hub.bottom_Right = right;

		// The LED: attack preview of each hero, or its stat bars.
		hub.ledInside = Obj("LedInside", led.transform).transform;
		hub.playersAttack = Obj("PlayersAttack", hub.ledInside);
		hub.attackShowPlayers = new GameObject[5];
		// The order of these names fixes each hero's index: attackShowPlayers[2] is MC, matching
		// hub.players[2].
		string[] heroes = { "ZF", "ZY", "MC", "GY", "HZ" };
		for (int i = 0; i < 5; i++)
		{
			hub.attackShowPlayers[i] = BuildPlayerShow(heroes[i], hub.playersAttack.transform, i).gameObject;
		}
		// The stat view sits at x -5 and starts hidden, while PlayersAttack starts shown. B_Change
		// sends LedChange to the hub to switch between the two views.
		LedPlayerInfo info = New<LedPlayerInfo>("PlayersProperty", hub.ledInside, new Vector3(-5f, 0, 0), false);
		info.uiPlayerSelect = hub;
		info.led_Bars = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			info.led_Bars[i] = Sprite("LedBar_" + i, info.transform).transform;
		}
		hub.playersProperty = info.gameObject;
		GameObject change = Button("B_Change", led.transform, new Vector3(3f, 1.5f, -1f), h, "LedChange");
		hub.b_Change = change.transform;
		hub.t_Change = Sprite("T_Change", change.transform).transform;

		// Bars' buttons.
		hub.b_Battle = Button("B_Battle", lower.transform, new Vector3(0, 0, -1f), h, "GotoSelectLevel").transform;
		hub.b_Skill = Button("B_Skill", lower.transform, new Vector3(-2.5f, 0, -1f), h, "GotoUpgradeSkill").transform;
		hub.skillRedPoint = Obj("SkillRedPoint", hub.b_Skill, false);
		hub.b_Partner = Button("B_Partner", lower.transform, new Vector3(2.5f, 0, -1f), h, "GotoSelectParter").transform;
		Button("B_Shop", lower.transform, new Vector3(-4.5f, 0, -1f), h, "GotoShop");
		Button("B_EndLess", lower.transform, new Vector3(4.5f, 0, -1f), h, "GotoEndLess");

		Button("B_Setting", upperBar.transform, new Vector3(4f, 0, -1f), h, "GotoSetting");
		GameObject achi = Button("B_Achi", upperBar.transform, new Vector3(-4f, 0, -1f), h, "GotoAchieve");
		hub.b_Achi = achi.transform;
		hub.t_Achi = Sprite("T_Achi", achi.transform).transform;
		hub.achieveChange = Obj("AchieveChange", achi.transform, false);
		hub.achicount = Label("AchiCount", hub.achieveChange.transform);
		GameObject rank = Button("B_Rank", upperBar.transform, new Vector3(-2f, 0, -1f), h, "GotoCharts");
		hub.t_Rank = Sprite("T_Rank", rank.transform).transform;
		hub.rankRedPoint = Obj("RankRedPoint", rank.transform, false);

		// The four offer buttons are split two per side bar, 1 unit above and 1 unit below each
		// anchor.
		hub.package = Button("B_Package", left.transform, new Vector3(0, 1f, -1f), h, "BuyDisCountPackage");
		hub.SpeDisPackage = Button("B_SpeDisPackage", left.transform, new Vector3(0, -1f, -1f), h, "BuySpeDisCountPackage");
		hub.kidPackage = Button("B_KidPackage", right.transform, new Vector3(0, 1f, -1f), h, "BuyKidPackage");
		hub.s_KidPackage = hub.kidPackage.GetComponent<tk2dSprite>();
		hub.cardDraw = Button("B_Draw", right.transform, new Vector3(0, -1f, -1f), h, "Draw");
		hub.drawRedPoint = Obj("DrawRedPoint", hub.cardDraw.transform, false);

		hub.button_L = Button("Button_L", t, new Vector3(-4f, 1f, -2f), h, "ButtonLeft");
		hub.button_R = Button("Button_R", t, new Vector3(4f, 1f, -2f), h, "ButtonRight");
		hub.light_Up = Obj("Light_Up", t);
		hub.effect_Player = Obj("Effect_Player", t);
		hub.cs_cj = Obj("CS_CJ", t);

		// The opening story crawl and its skip button.
		hub.text_Bottom = Obj("Text_Bottom", t, new Vector3(0, 0, -6f), false);
		Button("B_Skip", hub.text_Bottom.transform, new Vector3(4f, -7f, -1f), h, "SkipText");
		hub.text_1 = Obj("Text_1", hub.text_Bottom.transform, false);
		hub.arrText_1 = Labels("Text_1_", hub.text_1.transform, 8, false);

		// Daily reward, naming, offers (overlays of the hub).
		hub.uiDayReward = BuildDayReward(t);
		hub.randomName = BuildRandomName(t);
		hub.kidPackage_Tips = BuildKidPackageTips(t);
		hub.packageTips = Obj("PackageTips", t, new Vector3(0, 0, -12f), false);
		// These are three tip objects, one for each package offer.
		hub.buyPackage_Tips = Objs("BuyPackage_Tips_", hub.packageTips.transform, 3);
		// WireDiscountTip returns the tip's GameObject, which is what speDiscountTips holds. The
		// buy button goes to the hub, while Close goes to the tip itself.
		hub.speDiscountTips = WireDiscountTip(New<Discount_Tip>("SpeDiscountTips", t, new Vector3(0, 0, -12f), false), h, "ConfirmBuySpeDisCountPackage");
		hub.speDiscountShow = Obj("SpeDiscountShow", t, new Vector3(0, 0, -13f), false);

		// The tutorial's mask, guide button and hand.
		Guide(t, out hub.guideFrame, out hub.b_Guide, out hub.guideHand);
		hub.s_Black = Obj("S_Black", hub.guideFrame.transform, false);
	}

	/// <summary>
	/// Builds a bar root that carries both tk2dCameraAnchor and UIAnc. Its children are positioned
	/// relative to that root.
	/// </summary>
	GameObject Anchor(string name, Transform parent, Vector3 pos)
	{
		GameObject go = Obj(name, parent, pos);
		go.AddComponent<tk2dCameraAnchor>();
		Add<UIAnc>(go);
		return go;
	}

	/// <summary>Guide mask, guide button (its target and message are set by the code) and guide hand of a panel.</summary>
	void Guide(Transform panel, out GameObject frame, out GameObject button, out GuideHand hand)
	{
		frame = Obj("GuideFrame", panel, new Vector3(0, 0, -15f), false);
		// Created inactive, with a null target and an empty message. Until the game code sets
		// both, tapping it sends nothing useful.
		button = Button("B_Guide", panel, new Vector3(0, 0, -16f), null, "", false);
		hand = New<GuideHand>("GuideHand", panel, new Vector3(0, 0, -17f), false);
		hand.s_Hand = Sprite("S_Hand", hand.transform).transform;
		hand.effect = Obj("Effect", hand.transform, false);
	}

	/// <summary>
	/// The attack preview of one hero: three levels of display-only emitters (turning with the
	/// emitter, so no battle target is looked for) and the weapon sprites.
	/// </summary>
	PlayerShow BuildPlayerShow(string hero, Transform parent, int index)
	{
		// Built inactive under PlayersAttack, and it keeps a reference to the hub.
		PlayerShow show = New<PlayerShow>("Show_" + hero, parent, false);
		show.uiPlayerSelect = hub;
		// ShowTypes always returns three types, one for each upgrade level, so indices 0 to 2 are
		// safe.
		CartShowType[] types = ShowTypes(hero);
		// Each level holds exactly one emitter, of that level's show type.
		show.level_1 = new[] { Emitter("Level_1", show.transform, types[0]) };
		show.level_2 = new[] { Emitter("Level_2", show.transform, types[1]) };
		show.level_3 = new[] { Emitter("Level_3", show.transform, types[2]) };
		show.weaponNormal = Obj("WeaponNormal", show.transform);
		show.weaponFire = Obj("WeaponFire", show.transform, false);
		show.weaponCrazy = Obj("WeaponCrazy", show.transform, false);
		show.crazyEffect = Obj("CrazyEffect", show.transform, false);
		show.crazyEffect_P = Obj("CrazyEffect_P", show.transform, false);
		// The Animator is added to the crazy weapon object, which starts hidden.
		show.weaponAni = show.weaponCrazy.AddComponent<Animator>();
		return show;
	}

	/// <summary>
	/// Of the five hero names in WireHub, only GY has no case and takes the default set. The ZF and
	/// MC cases skip every other type (1, 3, 5), while ZY and HZ use 1, 2, 3.
	/// </summary>
	static CartShowType[] ShowTypes(string hero)
	{
		switch (hero)
		{
			case "ZF": return new[] { CartShowType.P_ZF_1, CartShowType.P_ZF_3, CartShowType.P_ZF_5 };
			case "ZY": return new[] { CartShowType.P_ZY_1, CartShowType.P_ZY_2, CartShowType.P_ZY_3 };
			case "MC": return new[] { CartShowType.P_MC_1, CartShowType.P_MC_3, CartShowType.P_MC_5 };
			case "HZ": return new[] { CartShowType.P_HZ_1, CartShowType.P_HZ_2, CartShowType.P_HZ_3 };
			default: return new[] { CartShowType.PlayerZF, CartShowType.P_ZF_2, CartShowType.P_ZF_4 };
		}
	}

	/// <summary>
	/// The settings are shared by every display emitter. RotateZ makes the shots turn with the
	/// emitter, and the rate, attack and round values are all 1, with 3 per span.
	/// </summary>
	static CartShowEmitter Emitter(string name, Transform parent, CartShowType type)
	{
		CartShowEmitter e = New<CartShowEmitter>(name, parent);
		e.tCartShowType = type;
		e.tCartEmitType = CartEmitType.RotateZ;
		e.tCartSpanType = CartSpanType.Normal;
		e.speedRatio = 1;
		e.timeSpan = 1;
		e.attackRatio = 1;
		e.spanCount = 3;
		e.timeRound = 1;
		return e;
	}

	UIDayReward BuildDayReward(Transform parent)
	{
		// The popup sits at z -10 over the hub and holds seven days of rewards.
		UIDayReward day = New<UIDayReward>("DayReward", parent, new Vector3(0, 0, -10f), false);
		day.items = new DayRewardItem[7];
		for (int i = 0; i < 7; i++)
		{
			// x = -3 + i lays the days out from -3 to 3; Day_1 is items[0].
			DayRewardItem item = New<DayRewardItem>("Day_" + (i + 1), day.transform, new Vector3(-3f + i, 0, -1f));
			item.s_IsReceived = Obj("S_IsReceived", item.transform, false);
			item.effect = Obj("Effect", item.transform, false);
			day.items[i] = item;
		}
		day.effect = Obj("Effect", day.transform);
		day.boxTip = Obj("BoxTip", day.transform, false);
		UIDayRewardTip tip = New<UIDayRewardTip>("DayRewardTip", day.transform, new Vector3(0, 0, -3f), false);
		tip.bottom = Sprite("Bottom", tip.transform).transform;
		// Seven reward texts, one per day, to match items.
		tip.t_Rewards = Objs("T_Reward_", tip.transform, 7);
		day.uiDayRewardTip = tip;
		// Sends GetDayRewards to the DayReward object, which carries UIDayReward.
		Button("B_Receive", day.transform, new Vector3(0, -4f, -2f), day.gameObject, "GetDayRewards");
		return day;
	}

	RandomName BuildRandomName(Transform parent)
	{
		// The popup sits at z -10. The random and confirm buttons both message the RandomName
		// component.
		RandomName rn = New<RandomName>("RandomName", parent, new Vector3(0, 0, -10f), false);
		rn.t_Name = Label("T_Name", rn.transform);
		rn.b_Random = Button("B_Random", rn.transform, new Vector3(3f, 0, -1f), rn.gameObject, "CreatName").transform;
		Button("B_Confirm", rn.transform, new Vector3(0, -2f, -1f), rn.gameObject, "NameConfirm");
		return rn;
	}

	KidPackage_Tips BuildKidPackageTips(Transform parent)
	{
		// Buying is handled by the hub (ConfirmBuyKidPackage), while closing goes to
		// KidPackage_Tips itself.
		KidPackage_Tips kt = New<KidPackage_Tips>("KidPackage_Tips", parent, new Vector3(0, 0, -11f), false);
		kt.tips = Objs("Tip_", kt.transform, 3);
		kt.rmb_Count = Label("Rmb_Count", kt.transform);
		kt.t_Num = Sprite("T_Num", kt.transform);
		Button("B_Buy", kt.transform, new Vector3(0, -3f, -1f), hub.gameObject, "ConfirmBuyKidPackage");
		Button("B_Close", kt.transform, new Vector3(3f, 3f, -1f), kt.gameObject, "Close");
		return kt;
	}

	/// <summary>A package offer popup: buy button to its handler, close button to Discount_Tip.Close.</summary>
	static GameObject WireDiscountTip(Discount_Tip tip, GameObject buyTarget, string buyMessage)
	{
		// Both a package offer on the hub and the gold-short popup use this helper. Only the buy
		// target and message differ between them.
		tip.s_Sprite = Sprite("S_Sprite", tip.transform).transform;
		tip.light = Sprite("Light", tip.transform).transform;
		Button("B_Buy", tip.transform, new Vector3(0, -3f, -1f), buyTarget, buyMessage);
		Button("B_Close", tip.transform, new Vector3(3f, 3f, -1f), tip.gameObject, "Close");
		return tip.gameObject;
	}

	void WireSelectLevel()
	{
		UISelectLevel sl = selectLevel;
		Transform t = sl.transform;
		GameObject go = sl.gameObject;
		sl.ui_PlayerSelect = hub.gameObject;

		// Level_Main carries the Levels swipe, a collider for it and the scroll area. Levels'
		// field uiPanelPartner is given the level panel.
		GameObject main = Obj("Level_Main", t);
		Levels swipe = Add<Levels>(main);
		main.AddComponent<BoxCollider>();
		swipe.uiPanelPartner = sl;
		sl.level_Main = main;
		sl.scrollArea = main.AddComponent<tk2dUIScrollableArea>();

		// Three difficulties of five chapters of six levels; a difficulty column is 18 units high,
		// a chapter strip 10 units wide.
		sl.degreesTrans = Obj("Degrees", main.transform).transform;
		// Both degreeses and chapters are indexed by difficulty: 0 is easy, 1 normal and 2 hard.
		sl.degreeses = new Transform[3];
		sl.chapters = new DegreeChapters[3];
		for (int d = 0; d < 3; d++)
		{
			// Degree_2 sits at (-5, 36). Its chapter c is at x 5 + 10c, so Chapter_0 lines up with
			// the Degrees origin and Chapter_4 is 40 units to the right.
			DegreeChapters dc = New<DegreeChapters>("Degree_" + d, sl.degreesTrans, new Vector3(-5f, 18f * d, 0));
			dc.chapters = new Chapter[5];
			for (int c = 0; c < 5; c++)
			{
				Chapter ch = New<Chapter>("Chapter_" + c, dc.transform, new Vector3(5f + 10f * c, 0, 0));
				ch.gameObject.AddComponent<BoxCollider>();
				ch.gameObject.AddComponent<tk2dUIScrollableArea>();
				ch.uiSelectLevel = sl;
				ch.items = new GameObject[6];
				for (int i = 0; i < 6; i++)
				{
					// y = 5 - 2.4 * (5 - i) runs from -7 for Level_1 up to 5 for Level_6. The
					// button starts with a null target and is then pointed at itself, so LoadLevel
					// reaches its LevelItem.
					GameObject itemGo = Button("Level_" + (i + 1), ch.transform, new Vector3(-9f, 5f - 2.4f * (5 - i), 0), null, "LoadLevel", false);
					LevelItem item = Add<LevelItem>(itemGo);
					itemGo.GetComponent<tk2dButton>().targetObject = itemGo;
					// Ids run from 1 to 90. For hard (d = 1 is normal): d = 1, c = 2, i = 3 gives
					// 30 + 12 + 3 + 1 = 46.
					item.idLevel = d * 30 + c * 6 + i + 1;
					item.uISelectLevel = sl;
					item.stars = Sprites("Star_", itemGo.transform, 3);
					item.pack_tips = Obj("Pack_Tips", itemGo.transform, false).transform;
					ch.items[i] = itemGo;
				}
				dc.chapters[c] = ch;
			}
			sl.chapters[d] = dc;
			sl.degreeses[d] = dc.transform;
		}
		// The tutorial taps the first chapter's first two levels through these.
		sl.itemLevels = sl.chapters[0].chapters[0].items;
		sl.effect_Choose = Obj("Effect_Choose", t, false);

		sl.buttons = new GameObject[3];
		// buttons follows the same difficulty index as degreeses and chapters.
		sl.buttons[0] = Button("B_Easy", t, new Vector3(-3f, 6f, -1f), go, "GotoEasyDegree");
		sl.buttons[1] = Button("B_Normal", t, new Vector3(0, 6f, -1f), go, "GotoNormalDegree");
		sl.buttons[2] = Button("B_Hard", t, new Vector3(3f, 6f, -1f), go, "GotoHardDegree");
		// The chapter arrows start hidden.
		sl.buttonLeft = Button("B_Left", t, new Vector3(-4.5f, 0, -1f), go, "GetLeftChapter", false);
		sl.buttonRight = Button("B_Right", t, new Vector3(4.5f, 0, -1f), go, "GetRightChapter", false);

		// Chapter unlock by stars, and by payment when the stars are short.
		sl.tips = Obj("Tips", t, new Vector3(0, 0, -5f), false);
		sl.starCount = Label("StarCount", sl.tips.transform);
		Button("B_UnLock", sl.tips.transform, new Vector3(-1.5f, -2f, -1f), go, "UnLockChapter");
		Button("B_Close", sl.tips.transform, new Vector3(1.5f, -2f, -1f), go, "CloseTips");
		sl.tips_False = Obj("Tips_False", t, new Vector3(0, 0, -5f), false);
		Button("B_Pay", sl.tips_False.transform, new Vector3(-1.5f, -2f, -1f), go, "MoneyUnLockChapter");
		Button("B_Return", sl.tips_False.transform, new Vector3(1.5f, -2f, -1f), go, "ChapterReturn");

		// Adds this panel's own guide frame, button and hand.
		Guide(t, out sl.guideFrame, out sl.b_Guide, out sl.guideHand);
	}

	void WireSkill()
	{
		UIPanelSkill sk = skill;
		Transform t = sk.transform;
		GameObject go = sk.gameObject;
		sk.ui_PlayerSelect = hub.gameObject;
		// The scroll area sits on the skill grid's root, which is 5 units left of the panel.
		sk.skill_Main = Obj("Skill_Main", t, new Vector3(-5f, 0, -1f));
		sk.skill_Main.AddComponent<tk2dUIScrollableArea>();

		// Ten skills (ids 1001..1010), five points each; the first four have three tiers.
		sk.skillsIcon = new SkillButton[10];
		sk.redPoints = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// Four icons per row, 2.5 apart: i = 9 gives column 1 and row 2, which is (2.5, -5)
			// with id 1010. Each icon targets itself so that ClickSkill reaches its SkillButton.
			GameObject icon = Button("Skill_" + (1001 + i), sk.skill_Main.transform, new Vector3(2.5f * (i % 4), -2.5f * (i / 4), 0), null, "ClickSkill");
			icon.GetComponent<tk2dButton>().targetObject = icon;
			SkillButton sb = Add<SkillButton>(icon);
			sb.id = 1001 + i;
			sb.uiPanelSkill = sk;
			// Five point markers per skill, created active.
			sb.points = Objs("Point_", icon.transform, 5, true);
			sb.s_BeSelect = Obj("S_BeSelect", icon.transform, false);
			sk.skillsIcon[i] = sb;
			sk.redPoints[i] = Obj("RedPoint", icon.transform, false);
		}
		// skillTwo is the icon with id 1002.
		sk.skillTwo = sk.skillsIcon[1];
		sk.skillTitle = Label("SkillTitle", t);
		sk.skillDesc = Label("SkillDesc", t);
		sk.goldCount = Label("GoldCount", t);
		// Both upgrade buttons start hidden and send their messages to the skill panel.
		sk.buttonConfirm = Button("B_Upgrade", t, new Vector3(-1.5f, -6f, -1f), go, "UpgradeSkill", false);
		sk.buttonConfirmOnce = Button("B_Once", t, new Vector3(1.5f, -6f, -1f), go, "ButtonOnce", false);
		sk.effect_Upgrade = Obj("Effect_Upgrade", t, false);
		Guide(t, out sk.guideFrame, out sk.b_Guide, out sk.guideHand);
	}

	void WirePartner()
	{
		UIPanelPartner p = partner;
		Transform t = p.transform;
		GameObject go = p.gameObject;
		// The partner panel receives UIUpper and the hub directly.
		p.uiUpper = upper;
		p.ui_PlayerSelect = hub.gameObject;

		// Tabs.
		p.pOriPos = new Vector3(-2f, 6f, -1f);
		p.pFinPos = new Vector3(-2f, 6.1f, -1f);
		p.fOriPos = new Vector3(2f, 6f, -1f);
		p.fFinPos = new Vector3(2f, 6.1f, -1f);
		p.buttonPartner = Button("B_PartnerTab", t, p.pOriPos, go, "SelectPartner");
		p.buttonFormation = Button("B_FormationTab", t, p.fFinPos, go, "SelectFormation");
		Button("B_Left", t, new Vector3(-4.5f, 1f, -1f), go, "ButtonLeft");
		Button("B_Right", t, new Vector3(4.5f, 1f, -1f), go, "ButtonRight");

		// Partner tab: a carousel of four partners turning about its centre (2.38 above the focus
		// point, so the partner in front is exactly on it), swiped through UISelectPartner.
		UISelectPartner sp = New<UISelectPartner>("SelectPartner", t);
		sp.gameObject.AddComponent<BoxCollider>();
		p.selectPartner = sp.gameObject;
		// The carousel's centre is 2.38 above 0.62, giving y = 3.0. A partner at local (0, -2.38)
		// therefore lands at y 0.62, z -5 relative to the panel, which is the world focus point
		// when SelectPartner and the panel sit at their parents' origins.
		GameObject carousel = Obj("Partners", sp.transform, new Vector3(0, 0.62f + 2.38f, -5f));
		sp.partners = carousel;
		p.partnersTran = carousel.transform;
		// Partner 0 fights with its own (fire) weapon, shown as Meichang; 1..3 emit PartnerTwo..Four bullets.
		Partner[] kinds = { Partner.Meichang, Partner.Two, Partner.Three, Partner.Four };
		p.partners = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Partner 1 (the panel's default current partner) faces front before any turn.
			float a = (i - 1) * Mathf.PI / 2f;
			Vector3 pos = new Vector3(2.38f * Mathf.Sin(a), -2.38f * Mathf.Cos(a), 0);
			p.partners[i] = BuildPartnerSprite(kinds[i], carousel.transform, pos).gameObject;
		}
		// curPartner must match the partner placed in front by the angle offset above.
		p.curPartner = 1;
		p.infoFrame = Obj("InfoFrame", sp.transform, new Vector3(0, -4f, -1f));
		Transform info = p.infoFrame.transform;
		p.partnerName = Label("PartnerName", info);
		p.partnerDesc1 = Label("PartnerDesc1", info);
		p.partnerDesc2 = Label("PartnerDesc2", info);
		p.partnerDesc3 = Label("PartnerDesc3", info);
		p.pMoneyType = Sprite("PMoneyType", info);
		p.goldCount = Label("GoldCount", info);
		p.t_Hp = Label("T_Hp", info);
		p.t_Attack = Label("T_Attack", info);
		p.t_Speed = Label("T_Speed", info);
		// B_Activate starts hidden and sends BeActivate to the partner panel. The same object is
		// stored as both buttonChange and b_Change.
		p.buttonChange = Button("B_Activate", sp.transform, new Vector3(0, -6f, -1f), go, "BeActivate", false);
		p.b_Change = p.buttonChange.transform;

		// Formation tab: five formations in a ring of three slots, swiped through UIFormats.
		GameObject sf = Obj("SelectFormation", t, false);
		p.selectFormation = sf;
		// The swipe area sits 10 units below the tab root, and its collider is what UIFormats
		// swipes against.
		UIFormats swipe = New<UIFormats>("FormatsSwipe", sf.transform, new Vector3(0, -10f, 0));
		swipe.gameObject.AddComponent<BoxCollider>();
		swipe.uiPanelPartner = p;
		// In front of the panel's buttons (z -1), so a dragged partner only ever meets partners.
		p.formatContas = Obj("Formats", sf.transform, new Vector3(0, 1.6f, -3f)).transform;
		p.formations = new GameObject[5];
		p.formatsTran = new Transform[5];
		for (int f = 0; f < 5; f++)
		{
			// Every formation is built inactive at x -30, off to the side of the ring.
			Formation fm = BuildFormation(f, p.formatContas);
			p.formations[f] = fm.gameObject;
			p.formatsTran[f] = fm.transform;
		}
		// The tutorial drags the second seated partner of the first formation onto the first.
		p.partnerOne = p.formations[0].GetComponent<Formation>().partners[0].transform;
		p.partnerTwo = p.formations[0].GetComponent<Formation>().partners[1].transform;

		// Six description labels for the formations, under a hidden container.
		p.formatDescs = Obj("FormatDescs", sf.transform, new Vector3(0, -4f, -1f), false);
		p.formationDescs = Labels("FormationDesc_", p.formatDescs.transform, 6);
		p.l_Frame = Obj("L_Frame", sf.transform, false);
		p.r_Frame = Obj("R_Frame", sf.transform, false);
		p.fMoneyType = Sprite("FMoneyType", sf.transform);
		p.goldFormat = Label("GoldFormat", sf.transform);
		// Unlock, choose and the already-active marker share one position and all start hidden.
		p.buttonUnlock = Button("B_Unlock", sf.transform, new Vector3(0, -6f, -1f), go, "BeActivate", false);
		p.buttonActive = Button("B_Choose", sf.transform, new Vector3(0, -6f, -1f), go, "ChooseFormation", false);
		p.buttonIsActived = Obj("IsActived", sf.transform, new Vector3(0, -6f, -1f), false);

		Guide(t, out p.guideFrame, out p.b_Guide, out p.guideHand);
	}

	PartnerSprite BuildPartnerSprite(Partner kind, Transform parent, Vector3 pos)
	{
		// Every carousel partner gets its own sprite and a hidden lock marker.
		PartnerSprite ps = New<PartnerSprite>("Partner_" + kind, parent, pos);
		ps.gameObject.AddComponent<tk2dSprite>();
		ps.tPartner = kind;
		ps.s_Lock = Obj("S_Lock", ps.transform, false);
		// Meichang gets a FireWeapon and an empty carts array rather than null, so code that loops
		// over carts sees no emitters.
		if (kind == Partner.Meichang)
		{
			FireWeapon fire = New<FireWeapon>("FireWeapon", ps.transform);
			fire.fireBegin = Obj("FireBegin", fire.transform, false);
			fire.fireAttack = Obj("FireAttack", fire.transform, false);
			fire.effect = Obj("Effect", fire.transform, false);
			ps.fireWeapon = fire;
			ps.carts = new CartShowEmitter[0];
		}
		else
		{
			// Only Two, Three and Four reach this branch; any kind other than Two or Three gets
			// PartnerFour.
			CartShowType type = kind == Partner.Two ? CartShowType.PartnerTwo : kind == Partner.Three ? CartShowType.PartnerThree : CartShowType.PartnerFour;
			CartShowEmitter e = Emitter("Emitter", ps.transform, type);
			// Partner emitters use the common Emitter settings plus a left arc.
			e.tArcType = ArcType.Left;
			ps.carts = new[] { e };
		}
		return ps;
	}

	/// <summary>
	/// One formation: four seats (children, 1.5 apart so seated partners never overlap), the four
	/// partners (draggable, each with a collider so a partner dropped on another swaps seats), the
	/// five heroes (only the current one shows) and the lock.
	/// </summary>
	Formation BuildFormation(int f, Transform parent)
	{
		// The formation type is the enum value at index f, so formation 0 is (FormationType)0.
		Formation fm = New<Formation>("Formation_" + f, parent, new Vector3(-30f, 0, 0), false);
		fm.tFormationType = (FormationType)f;
		fm.seats = new GameObject[4];
		fm.partners = new GameObject[4];
		// The save names a seat's partner by (int)Partner, 0..3.
		Partner[] kinds = { Partner.One, Partner.Two, Partner.Three, Partner.Four };
		for (int s = 0; s < 4; s++)
		{
			// Seats are centred on x: s = 0 is at -2.25 and s = 3 at 2.25, 1.5 apart.
			fm.seats[s] = Obj("Seat_" + s, fm.transform, new Vector3(-2.25f + 1.5f * s, -1.5f, 0));
		}
		for (int i = 0; i < 4; i++)
		{
			// Each partner is a child of its seat, so seat and partner share an index, which tSeat
			// records as (Seat)i.
			DragPartner dp = New<DragPartner>("Partner_" + kinds[i], fm.seats[i].transform);
			dp.gameObject.AddComponent<tk2dSprite>();
			BoxCollider box = dp.gameObject.AddComponent<BoxCollider>();
			// A 1-unit box within 1.5-unit seat spacing leaves 0.5 between neighbouring colliders.
			box.size = new Vector3(1f, 1f, 1f);
			dp.tPartner = kinds[i];
			dp.tSeat = (Seat)i;
			dp.formatId = f;
			dp.isUseableCheck = true;
			// The partner is placed at defaultPos once here, 0.2 in front of its seat, which is
			// the position it returns to.
			dp.defaultPos = new Vector3(0, 0, -0.2f);
			dp.childPart = Obj("ChildPart", dp.transform);
			dp.transform.localPosition = dp.defaultPos;
			fm.partners[i] = dp.gameObject;
		}
		// Five hero objects, one per hero index used in WireHub.
		fm.players = Objs("Player_", fm.transform, 5);
		fm.s_Lock = Obj("S_Lock", fm.transform, false);
		return fm;
	}

	void WireShops()
	{
		// Real-money shop: the seven items ShopItem sells; tips are indexed by ShopItemType.
		UIPanelShop s = shop;
		s.ui_PlayerSelect = hub.gameObject;
		s.shop_Main = Obj("Shop_Main", s.transform, new Vector3(-5f, 0, -5f));
		s.shop_Main.AddComponent<tk2dUIScrollableArea>();
		s.shop_Tip = RewardTip(s.transform);
		s.tips = ShopTips(s.shop_Tip.transform);
		// Seven rows in this order. Row i is placed at y = -2.5 * i, so PackageFive is at -15.
		ShopItemType[] sold = { ShopItemType.Drumstick, ShopItemType.Shield, ShopItemType.SpeAttack, ShopItemType.Gold,
			ShopItemType.PackageTwo, ShopItemType.PackageFour, ShopItemType.PackageFive };
		for (int i = 0; i < sold.Length; i++)
		{
			ShopItem item = ShopItemObj(s.shop_Main.transform, sold[i], i, "BuySomething");
			item.uIPanelShop = s;
		}

		// Score shop (from the charts): items bought with points.
		UIPanelScoreShop ss = scoreShop;
		ss.uiPanel_Charts = charts.gameObject;
		ss.shop_Main = Obj("Shop_Main", ss.transform, new Vector3(-5f, 0, -5f));
		ss.shop_Main.AddComponent<tk2dUIScrollableArea>();
		ss.shop_Tip = RewardTip(ss.transform);
		ss.tips = ShopTips(ss.shop_Tip.transform);
		// The not-enough-points tip gets a Tips component and sits at the reward tip's depth.
		ss.tip_NotScore = Obj("Tip_NotScore", ss.transform, new Vector3(0, 0, -8f), false);
		Add<Tips>(ss.tip_NotScore);
		ShopItemType[] scored = { ShopItemType.Drumstick, ShopItemType.Shield, ShopItemType.SpeAttack };
		for (int i = 0; i < scored.Length; i++)
		{
			ShopItem item = ShopItemObj(ss.shop_Main.transform, scored[i], i, "ScoreBuySomething");
			item.uiPanelScoreShop = ss;
		}
	}

	/// <summary>
	/// Both shops build the same hidden reward tip at z -8 with its bottom sprite.
	/// </summary>
	static UIRewardTip RewardTip(Transform parent)
	{
		UIRewardTip tip = New<UIRewardTip>("Shop_Tip", parent, new Vector3(0, 0, -8f), false);
		tip.bottom = Sprite("Bottom", tip.transform).transform;
		return tip;
	}

	static tk2dTextMesh[] ShopTips(Transform parent)
	{
		// n counts the names in ShopItemType, so there is one tip per declared type even though
		// each shop sells fewer.
		int n = Enum.GetValues(typeof(ShopItemType)).Length;
		return Labels("Tip_", parent, n, false);
	}

	/// <summary>A shop row whose buy button (collider, sprite, tk2dButton) sends message to the row.</summary>
	static ShopItem ShopItemObj(Transform parent, ShopItemType type, int row, string message)
	{
		// Row position: row 2 is at y -5. The buy button messages the row's own object.
		ShopItem item = New<ShopItem>("Item_" + type, parent, new Vector3(0, -2.5f * row, 0));
		item.tShopItemType = type;
		GameObject buy = Button("B_Buy", item.transform, new Vector3(3f, 0, -1f), item.gameObject, message);
		// buyButton holds the sprite on the button object, not the button itself.
		item.buyButton = buy.GetComponent<tk2dSprite>();
		return item;
	}

	void WireCharts()
	{
		UICharts c = charts;
		c.rankPoint = Obj("RankPoint", c.transform, false);
		// Thirteen rows 1 unit apart, from y 6 for Item_0 down to -6 for Item_12.
		c.items = new ChartsItem[13];
		for (int i = 0; i < 13; i++)
		{
			ChartsItem item = New<ChartsItem>("Item_" + i, c.transform, new Vector3(0, 6f - 1f * i, -1f));
			item.bottom = Sprite("Bottom", item.transform);
			item.tName = Label("TName", item.transform);
			item.score = Label("Score", item.transform);
			// Five number sprites per row, all starting hidden.
			item.numbers = Sprites("Num_", item.transform, 5, false);
			c.items[i] = item;
		}
		// The message name is kept exactly as the handler spells it.
		Button("B_ScoreShop", c.transform, new Vector3(3f, -7f, -1f), c.gameObject, "TrunToScoreShop");
	}

	void WireAchieve()
	{
		UIPanelAchieve a = achieve;
		Transform t = a.transform;
		a.achieve_Main = Obj("Achieve_Main", t, new Vector3(-5f, 0, -5f));
		a.achieve_Main.AddComponent<tk2dUIScrollableArea>();
		// The array length and the loop bound both use AchievementRows, so they stay the same.
		a.items = new AchieveItem[AchievementRows];
		for (int i = 0; i < AchievementRows; i++)
		{
			AchieveItem item = New<AchieveItem>("Item_" + i, a.achieve_Main.transform, new Vector3(0, -2.5f * i, 0));
			item.desc = Label("Desc", item.transform);
			item.progress = Label("Progress", item.transform);
			item.rewardDesc = Label("RewardDesc", item.transform);
			// The receive button starts hidden and messages the row itself.
			item.b_Receive = Button("B_Receive", item.transform, new Vector3(3f, 0, -1f), item.gameObject, "ReceiveReward", false);
			item.s_RewardIcon = Sprite("S_RewardIcon", item.transform);
			item.t_Title1 = Sprite("T_Title1", item.transform);
			item.t_Title3 = Sprite("T_Title3", item.transform);
			item.s_ItemIcon = Sprite("S_ItemIcon", item.transform);
			a.items[i] = item;
		}
		a.reward_Tip = Obj("Reward_Tip", t, new Vector3(0, 0, -8f), false);
		Add<Tips>(a.reward_Tip);
		a.rewardDesc = Label("RewardDesc", a.reward_Tip.transform);
		a.rewardIcon = Sprite("RewardIcon", a.reward_Tip.transform);
		Guide(t, out a.guideFrame, out a.b_Guide, out a.guideHand);
	}

	/// <summary>Rows of the achievement list: as many as MainUI.GetAchievements returns (12).</summary>
	const int AchievementRows = 12;

	void WireDraw()
	{
		Panel_Draw d = draw;
		Transform t = d.transform;
		GameObject go = d.gameObject;
		// Six cards in two rows of three.
		d.items = new DrawItem[6];
		for (int i = 0; i < 6; i++)
		{
			// Card i is placed at (-3 + 3 * (i % 3), 2 - 3.5 * (i / 3)), so i = 4 lands at (0,
			// -1.5). Each card targets itself so that B_Draw reaches its DrawItem.
			GameObject card = Button("Card_" + i, t, new Vector3(-3f + 3f * (i % 3), 2f - 3.5f * (i / 3), -1f), null, "B_Draw");
			card.GetComponent<tk2dButton>().targetObject = card;
			DrawItem item = Add<DrawItem>(card);
			// tIndex matches the card's slot in items.
			item.tIndex = i;
			item.panel_Draw = d;
			item.bottom = Sprite("Bottom", card.transform);
			item.effect = Obj("Effect", card.transform, false);
			item.item = Sprite("Item", card.transform, false);
			item.tCount = Label("TCount", card.transform, false);
			d.items[i] = item;
		}
		d.goldCount = Label("GoldCount", t);
		d.pointsCount = Label("PointsCount", t);
		d.freeCount = Label("FreeCount", t);
		d.desc = Label("Desc", t);
		d.desc_1 = Label("Desc_1", t);
		d.desc_2 = Label("Desc_2", t);
		d.desc_3 = Label("Desc_3", t);
		Button("B_Close", t, new Vector3(4f, 7f, -1f), go, "Close");
		// B_About sends a message named B_About to the draw panel.
		Button("B_About", t, new Vector3(-4f, 7f, -1f), go, "B_About");
		d.b_Cont = Button("B_Cont", t, new Vector3(0, -6f, -1f), go, "ContinueDraw", false);

		// Paying for a draw: with gold or with points.
		d.otherDraw = Obj("OtherDraw", t, new Vector3(0, 0, -5f), false);
		d.b_Gold = Button("B_Gold", d.otherDraw.transform, new Vector3(-2f, 0, -1f), go, "GoldDraw").transform;
		d.b_Points = Button("B_Points", d.otherDraw.transform, new Vector3(2f, 0, -1f), go, "PointsDraw").transform;
		Button("B_CloseBuy", d.otherDraw.transform, new Vector3(3f, 3f, -1f), go, "CloseBuy");
		d.tip_goldCount = Label("Tip_GoldCount", d.otherDraw.transform);
		d.tip_pointsCount = Label("Tip_PointsCount", d.otherDraw.transform);

		// Both tips sit at z -6, in front of the paying popup.
		d.tips_NotPoints = Obj("Tips_NotPoints", t, new Vector3(0, 0, -6f), false);
		Add<Tips>(d.tips_NotPoints);
		d.tips_About = Obj("Tips_About", t, new Vector3(0, 0, -6f), false);
		d.effect_SelectCard = Obj("Effect_SelectCard", t, false);
		d.effect_SelectType = Obj("Effect_SelectType", t, false);
	}

	void WireEndless()
	{
		EndlessBattle e = endless;
		e.uiPlayerSelect = hub;
		e.t_curScore = Label("T_CurScore", e.transform);
		e.t_tarScore = Label("T_TarScore", e.transform);
		e.rewards = new RewardItem[4];
		for (int i = 0; i < 4; i++)
		{
			RewardItem r = New<RewardItem>("Reward_" + i, e.transform, new Vector3(-3f + 2f * i, 0, -1f));
			r.s_Reward = Sprite("S_Reward", r.transform);
			r.count_Reward = Label("Count_Reward", r.transform);
			e.rewards[i] = r;
		}
		Button("B_Enter", e.transform, new Vector3(0, -4f, -1f), e.gameObject, "EnterBattle");
		Button("B_Close", e.transform, new Vector3(3f, 4f, -1f), e.gameObject, "Close");
	}

	void WireOverlays()
	{
		// Not enough gold: the discount package offer (bought through UIMainManager).
		WireDiscountTip(Add<Discount_Tip>(tFalse), manager.gameObject, "ConfirmBuyDisCountPackage");

		// Help and about close themselves.
		Button("B_Close", help.transform, new Vector3(3f, 5f, -1f), help.gameObject, "ButtonClose");
		Button("B_Close", about.transform, new Vector3(3f, 5f, -1f), about.gameObject, "ButtonClose");
		// The about panel's texts start hidden.
		about.text_Tilte = Obj("Text_Title", about.transform, false);
		about.text_Egame = Obj("Text_Egame", about.transform, false);

		// WireSetting is called from here, so its help and about links point at the same panels
		// that received their close buttons above.
		WireSetting();
		WireTipsFrame(tipsGeneral, false);
		WireTipsFrame(tipsUnlock, true);
	}

	/// <summary>The settings panel: music and sound switches, help, about and close; help and about open from it.</summary>
	void WireSetting()
	{
		// All setting buttons message the setting panel.
		Transform t = setting.transform;
		GameObject go = setting.gameObject;
		GameObject music = Button("B_Music", t, new Vector3(-2f, 2f, -1f), go, "ButtonMusic");
		// Each off marker is a hidden child of its switch button.
		setting.musicOff = Sprite("MusicOff", music.transform, false).gameObject;
		GameObject sound = Button("B_Sound", t, new Vector3(2f, 2f, -1f), go, "ButtonSound");
		setting.soundOff = Sprite("SoundOff", sound.transform, false).gameObject;
		Button("B_Help", t, new Vector3(-2f, -1f, -1f), go, "ButtonHelp");
		Button("B_About", t, new Vector3(2f, -1f, -1f), go, "ButtonAbout");
		Button("B_Close", t, new Vector3(3f, 4f, -1f), go, "ButtonClose");
		// Setting keeps the help and about panels so that it can open them.
		setting.panel_Help = help.gameObject;
		setting.panel_About = about.gameObject;
	}

	/// <summary>
	/// A tip popup: its text and close button; the unlock tip (a locked hero was picked) also has the
	/// button that pays for the heroes.
	/// </summary>
	static void WireTipsFrame(UITipsFrame tips, bool unlock)
	{
		// Both frames share a text label and a close button.
		Transform t = tips.transform;
		tips.t_General = Label("T_General", t);
		Button("B_Close", t, new Vector3(3f, 3f, -1f), tips.gameObject, "Close");
		if (unlock)
		{
			// Only the unlock frame (tipsUnlock) gets ConfirmUnlock.
			Button("B_Unlock", t, new Vector3(0, -2f, -1f), tips.gameObject, "ConfirmUnlock");
		}
	}

	void WireGuideLili()
	{
		UIGuideLili g = guideLili;
		Transform t = g.transform;
		// Lili is placed at the lower left, in front of the guide panel. Her sprite carries its
		// own Animator.
		g.lili = Obj("Lili", t, new Vector3(-8f, -4f, -1f)).transform;
		g.m_Lili = Sprite("M_Lili", g.lili).transform;
		g.m_Lili.gameObject.AddComponent<Animator>();
		g.s_Frame = Sprite("S_Frame", t, false).transform;
		g.t_Guide = Label("T_Guide", g.s_Frame);
		// A tap on the guide (once the text is out) makes her leave.
		GameObject next = Button("B_Next", t, new Vector3(0, 0, -2f), g.gameObject, "Disappear");
		g.tButton = next.GetComponent<tk2dButton>();
		g.s_Click = Obj("S_Click", t, false);
	}
}
