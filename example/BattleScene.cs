using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the battle scene, "Battle" (MainUI.LoadBattle loads it): SceneManager with its camera, map
/// parent and the five maps' music; the managers (monsters, bullets, effects, props, obstacles); the
/// hero (Controller) with its models, magnets and effects, its partners and the special attack;
/// and the HUD (UIBattleManager) with the prop buttons, the boss bars, the story and guide overlay
/// (Plot, with the free prop choice), the revive offer and the victory screens. The play area is
/// around the world origin on the hero's plane z = -4.5; the HUD sits apart at x = 100 so that its
/// buttons never meet the battle's colliders.
/// </summary>
public class BattleScene
{
	/// <summary>Scene name (MainUI.battleScene).</summary>
	public const string Name = "Battle";

	/// <summary>Where the HUD root is in the world.</summary>
	static readonly Vector3 HudPosition = new Vector3(100f, 0, 0);

	SceneManager scene;
	Controller hero;
	UIBattleManager hud;
	Plot plot;

	/// <summary>The scene builder registered under <see cref="Name"/>.</summary>
	public static void Build()
	{
		new BattleScene().BuildAll();
	}

	void BuildAll()
	{
		BuildScene();
		BuildManagers();
		BuildHud();
		BuildPlot();
		BuildHero();
		BuildPartners();
		scene.plot = plot;

		FillPlaceholders();
	}

	void BuildScene()
	{
		GameObject go = Obj("SceneManager", null);
		go.AddComponent<AudioSource>(); // the battle music
		scene = Add<SceneManager>(go);
		GameObject cam = Obj("Camera", go.transform, new Vector3(0, 0, -10f));
		cam.AddComponent<Camera>();
		scene.tCamera = cam;
		scene.mapTran = Obj("Map", go.transform, new Vector3(0, 0, 0)).transform;
		scene.monstersParent = Obj("Monsters", go.transform).transform;
		// One clip a map type (MapType Map01..Map05).
		scene.tMusic = new AudioClip[5];
		for (int i = 0; i < scene.tMusic.Length; i++)
		{
			scene.tMusic[i] = new AudioClip();
			scene.tMusic[i].name = "Music_Map0" + (i + 1);
		}
	}

	void BuildManagers()
	{
		MonsterManager monsters = New<MonsterManager>("MonsterManager", null);
		monsters.monstersParent = Obj("MonsterPool", monsters.transform).transform;
		New<CartsManager>("CartsManager", null);
		New<EffectsManager>("EffectsManager", null);
		New<PropManager>("PropManager", null);
		New<ObstaclesManager>("ObstaclesManager", null);
	}

	/// <summary>
	/// The HUD: head, hp and weapon bars, gold, the three prop buttons (they call the hero's use
	/// methods), the boss name and bars (hidden until the warning ends), the revive offer, the
	/// victory and endless victory screens.
	/// </summary>
	void BuildHud()
	{
		hud = New<UIBattleManager>("UIBattle", null, HudPosition);
		Transform t = hud.transform;
		GameObject top = Obj("Top", t, new Vector3(0, 7f, -1f));
		hud.headSprite = Sprite("Head", top.transform);
		GameObject hp = Obj("HpBar", top.transform, new Vector3(1.5f, 0, 0));
		hud.hpBar = Sprite("Bar", hp.transform).transform;
		hud.t_Hp = Label("T_Hp", hp.transform);
		hud.weaponBar = Sprite("WeaponBar", top.transform).transform;
		hud.weaponBar.localPosition = new Vector3(1.5f, -0.5f, 0);
		hud.weaponBar.localScale = new Vector3(0, 1, 1);
		hud.t_Gold = Label("T_Gold", top.transform);
		hud.t_Gold.transform.localPosition = new Vector3(-3f, 0, 0);
		hud.t_Gold.text = "0";

		GameObject bottom = Obj("Bottom", t, new Vector3(0, -7f, -1f));
		GameObject shield = Button("B_Shield", bottom.transform, new Vector3(-2.5f, 0, 0), null, "UseShield");
		hud.t_Shield = Label("T_Count", shield.transform);
		GameObject drum = Button("B_Drum", bottom.transform, new Vector3(0, 0, 0), null, "UseDrum");
		hud.t_Drum = Label("T_Count", drum.transform);
		GameObject spe = Button("B_SpeAttack", bottom.transform, new Vector3(2.5f, 0, 0), null, "UseSpeAttack");
		hud.t_SpeAttack = Label("T_Count", spe.transform);

		hud.bossBloodBar = Obj("BossBloodBar", top.transform, new Vector3(0, -1.2f, 0), false);
		hud.bossName = Label("BossName", hud.bossBloodBar.transform);
		hud.bossBloodBar_1 = Sprite("Bar_1", hud.bossBloodBar.transform).gameObject;
		hud.bossBloodBar_2 = Obj("Bar_2", hud.bossBloodBar.transform, new Vector3(0, 0, -0.01f));
		hud.bossBloodBar_2.AddComponent<tk2dSprite>();

		hud.revive = Obj("Revive", t, new Vector3(0, 0, -5f), false);
		Sprite("Bottom", hud.revive.transform);
		Button("B_ReBorn", hud.revive.transform, new Vector3(-1.5f, -2f, -1f), hud.gameObject, "ReBorn");
		Button("B_GiveUp", hud.revive.transform, new Vector3(1.5f, -2f, -1f), hud.gameObject, "GiveUp");

		hud.endLessVictory = Obj("EndLessVictory", t, new Vector3(0, 0, -5f), false);
		Sprite("Bottom", hud.endLessVictory.transform);
		Button("B_Return", hud.endLessVictory.transform, new Vector3(0, -3f, -1f), scene.gameObject, "ExitBattle");

		Victory victory = New<Victory>("Victory", t, new Vector3(0, 0, -6f), false);
		hud.victory = victory.gameObject;
		Transform v = victory.transform;
		victory.textGold = Label("T_Gold", v);
		victory.t_Level = Label("T_Level", v);
		victory.t_Achieve = Label("T_Achieve", v);
		victory.s_Light = Sprite("S_Light", v).gameObject;
		victory.aniVictory = Obj("Ani", v).AddComponent<Animator>();
		victory.buttonNext = Button("B_Next", v, new Vector3(1.5f, -4f, -1f), victory.gameObject, "BattleNext", false);
		victory.buttonReturn = Button("B_Return", v, new Vector3(-1.5f, -4f, -1f), victory.gameObject, "BattleReturn", false);
		// Shows with the return button (ChangeButton), once the result is saved.
		Button("B_Skill", victory.buttonReturn.transform, new Vector3(1.5f, -1.5f, 0), victory.gameObject, "GoToSkill");
		// The result: a right or wrong mark a condition, the stars, the gold won in digit sprites.
		victory.textResult = Obj("TextResult", v, false);
		victory.victoryTexts = new VictoryText[3];
		for (int i = 0; i < 3; i++)
		{
			victory.victoryTexts[i] = New<VictoryText>("VictoryText_" + i, victory.textResult.transform, new Vector3(0, 1f - i, -1f));
		}
		victory.s_Levels = new Transform[3];
		victory.t_Gold = Obj("GoldWon", v, false);
		victory.t_GoldCount = Sprites("Num_", victory.t_Gold.transform, 6);
	}

	/// <summary>
	/// The story and guide overlay (inactive until used): three dialogue panels (hero, YuRou, other)
	/// advanced by a full-screen button, the highlight mask (its button finishes a use-prop guide),
	/// the guide hand, the move hint, the prop frame, and the free prop choice offered before each
	/// battle (three buttons).
	/// </summary>
	void BuildPlot()
	{
		plot = New<Plot>("Plot", hud.transform, new Vector3(0, 0, -8f), false);
		Transform t = plot.transform;
		GameObject go = plot.gameObject;
		string[] panels = { "Dialogue_Player", "Dialogue_YuRou", "Dialogue_Other" };
		plot.arrDialogue = new Dialogue[3];
		for (int i = 0; i < 3; i++)
		{
			Dialogue d = New<Dialogue>(panels[i], t, new Vector3(0, -4f + i * 0.1f, -1f), false);
			d.icon = Sprite("Icon", d.transform);
			d.name = Label("Name", d.transform);
			d.text = Label("Text", d.transform);
			d.s_Click = Sprite("S_Click", d.transform, false).gameObject;
			plot.arrDialogue[i] = d;
		}
		// The whole screen: a tap shows the next line once the line is typed out.
		GameObject next = Button("B_Next", t, new Vector3(0, 0, -2f), go, "DisplayNext");
		next.GetComponent<BoxCollider>().size = new Vector3(10f, 16f, 0.1f);
		plot.button = next.GetComponent<tk2dButton>();
		plot.button.enabled = false;

		plot.mash = Button("Mash", t, new Vector3(0, 0, -3f), go, "FinishUseProp", false);
		plot.mash.GetComponent<BoxCollider>().enabled = false;
		plot.mash.GetComponent<tk2dButton>().enabled = false;
		GuideHand hand = New<GuideHand>("Finger", t, new Vector3(0, 0, -4f), false);
		hand.s_Hand = Sprite("S_Hand", hand.transform).transform;
		plot.finger = hand.transform;
		plot.s_Move = Sprite("S_Move", t, false).gameObject;

		PropFrame frame = New<PropFrame>("PropFrame", t, false);
		frame.items = Objs("Item_", frame.transform, 3);
		plot.propFrame = frame.gameObject;

		plot.freeProp = Obj("FreeProp", t, new Vector3(0, 0, -2f), false);
		Transform free = plot.freeProp.transform;
		Sprite("Bottom", free);
		plot.drumstItem = Button("B_Drumstick", free, new Vector3(-2f, 0, -1f), go, "ChooseDrumstick").transform;
		plot.shieldItem = Button("B_Shield", free, new Vector3(0, 0, -1f), go, "ChooseShield").transform;
		plot.speAttItem = Button("B_SpeAttack", free, new Vector3(2f, 0, -1f), go, "ChooseSpeAttack").transform;
		plot.effect_Select = Obj("Effect_Select", free, false);
		plot.b_Confirm = Obj("B_Confirm", free, false);

		Transform bottom = hud.transform.Find("Bottom");
		plot.heal_Trans = bottom.Find("B_Drum");
		plot.speAttac_Trans = bottom.Find("B_SpeAttack");
	}

	/// <summary>
	/// The hero: tag Player, a 0.06 sphere, Controller with the five heroes' models and weapons, the
	/// turn models, the gold magnet (tag Absorb) and the prop magnet (tag PorpAbsorb) scaled to the
	/// play area, its effects, and the special attack (three sweeping lines tagged SpeAttack).
	/// </summary>
	void BuildHero()
	{
		GameObject go = Obj("Player", null, new Vector3(0, -1.2f, -4.5f));
		go.tag = "Player";
		go.AddComponent<SphereCollider>().radius = 0.06f;
		hero = Add<Controller>(go);
		Transform t = go.transform;

		hero.playerModels = new GameObject[5];
		hero.playerWeapons = new Animator[5];
		hero.weaponNormal = new GameObject[5];
		hero.weaponCrazy = new GameObject[5];
		hero.effectCrazys = new GameObject[5];
		hero.crazyAnis = new Animator[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject model = Sprite("Model_" + (Player)i, t, false).gameObject;
			hero.playerModels[i] = model;
			hero.playerWeapons[i] = Obj("Weapon", model.transform).AddComponent<Animator>();
			hero.weaponNormal[i] = Sprite("WeaponNormal", model.transform).gameObject;
			hero.weaponCrazy[i] = Sprite("WeaponCrazy", model.transform, false).gameObject;
			hero.effectCrazys[i] = Obj("EffectCrazy", model.transform, false);
			hero.crazyAnis[i] = hero.effectCrazys[i].AddComponent<Animator>();
		}
		Set(hero, "modelFront", Sprite("Model_Front", t).gameObject);
		Set(hero, "modelLeft", Sprite("Model_Left", t, false).gameObject);
		Set(hero, "modelRight", Sprite("Model_Right", t, false).gameObject);

		GameObject magnet = Obj("Magnet", t);
		magnet.tag = "Absorb";
		magnet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		hero.magnet = magnet.AddComponent<SphereCollider>();
		hero.magnet.enabled = false;
		GameObject propMagnet = Obj("PropMagnet", t);
		propMagnet.tag = "PorpAbsorb";
		propMagnet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		SphereCollider pm = propMagnet.AddComponent<SphereCollider>();
		// Drops sit at z -4.8, 0.3 behind the hero: the reach (0.45) covers that gap and about 0.35 across.
		pm.radius = 1.5f;
		pm.enabled = false;
		hero.propMagnet = pm;

		ShieldEffect shield = New<ShieldEffect>("ShieldEffect", t, false);
		hero.shieldEffect = shield.gameObject;
		hero.touchProp = New<TouchProp>("TouchProp", t, false).gameObject;
		hero.touchPropOther = New<TouchProp>("TouchPropOther", t, false).gameObject;
		hero.effectBlood = New<TouchProp>("EffectBlood", t, false).gameObject;

		SpeAttackManager spe = New<SpeAttackManager>("SpeAttackManager", null);
		SpeAttack attack = New<SpeAttack>("SpeAttack", spe.transform, ConstManager.initPos, false);
		attack.light1 = Line("Light1", attack.transform, 0);
		attack.light2 = Line("Light2", attack.transform, -0.1f);
		attack.light3 = Line("Light3", attack.transform, -0.2f);
		spe.speAttack = attack;
		hero.speAttackManager = spe;
		// The restart button (ScreenAdaption.ReStartGame), shown in the HUD.
		GameObject restart = Button("B_ReStart", hud.transform, new Vector3(0, 5f, -1f), null, "ReStartGame");
		restart.GetComponent<tk2dButton>().targetObject = Add<ScreenAdaption>(restart).gameObject;
		hero.ButtonReStart = restart;

		// The HUD's prop buttons call the hero.
		Transform bottom = hud.transform.Find("Bottom");
		foreach (string b in new[] { "B_Shield", "B_Drum", "B_SpeAttack" })
		{
			bottom.Find(b).GetComponent<tk2dButton>().targetObject = go;
		}
	}

	static GameObject Line(string name, Transform parent, float y)
	{
		GameObject line = Obj(name, parent, new Vector3(0, y, 0), false);
		line.tag = "SpeAttack";
		line.AddComponent<tk2dSprite>();
		// The sweep runs at z -5 (SpeAttack.BeAttacking), 0.5 in front of the field: the depth reaches it.
		line.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.08f, 1.2f);
		Add<SpeAttackLine>(line);
		return line;
	}

	/// <summary>
	/// The four partners (Partner One..Four), inactive until called: tag Partner, a small sphere, a
	/// blood bar; One burns with its FireWeapon, the others fire through their own emitters (two
	/// levels down, as CartEmitter looks its partner up).
	/// </summary>
	void BuildPartners()
	{
		GameObject root = Obj("Partners", null);
		hero.partners = new GameObject[4];
		CartType[] carts = { CartType.PartnerOne, CartType.PartnerTwo, CartType.PartnerOne, CartType.PartnerFour };
		for (int i = 0; i < 4; i++)
		{
			PartnerController p = New<PartnerController>("Partner_" + i, root.transform, new Vector3(0, -1.2f, -4.5f), false);
			p.gameObject.tag = "Partner";
			p.gameObject.AddComponent<SphereCollider>().radius = 0.05f;
			p.partnerType = (Partner)i;
			p.bloodBar = Sprite("BloodBar", p.transform).transform;
			CartEmitterManager emitters = New<CartEmitterManager>("Emitters", p.transform);
			Set(p, "tCartEmitters", emitters);
			if (i == 0)
			{
				emitters.tCartEmitters = new CartEmitter[0];
				FireWeapon fire = New<FireWeapon>("FireWeapon", p.transform, new Vector3(0, 0.25f, 0));
				fire.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.4f, 0.2f);
				fire.partnerController = p;
				Set(p, "tNormalWeapon", fire);
			}
			else
			{
				CartEmitter e = New<CartEmitter>("Emitter", emitters.transform, new Vector3(0, 0.06f, 0));
				e.tCartType = carts[i];
				e.tCartEmitType = CartEmitType.StraightUp;
				e.cartScal = 1f;
				e.spanCount = 3;
				e.timeRound = 0.5f;
				emitters.tCartEmitters = new[] { e };
			}
			hero.partners[i] = p.gameObject;
		}
	}
}
