using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builders of the prefabs the battle loads through Resources.Load(path, typeof(GameObject)): maps,
/// the heroes' weapons (PlayerCartEmitters), bullets (Carts), monsters and bosses, the monsters'
/// emitters (MonsterCartEmitters), the team, the boss warning, obstacles, props and effects, each
/// with the components, tags and colliders the code takes from the instance it makes. Art is blank.
///
/// World units as the code uses them: the play area is x -0.7..0.7, y -1.1..1.1; everything that
/// meets sits on the hero's plane, z = -4.5 (bullets start where their emitter is). Colliders are
/// sized for that scale: a monster 0.1 in radius, a boss 0.25, the hero 0.06, a bullet about 0.04 x 0.1.
///
/// Which monster carries which weapon (the event its team fires): Three a hammer (HammerAttack),
/// Four a crossbow (ArrowAttack), Five is the walking bomb (tag Bomb, no bullets), Six a catapult
/// (StoneAttack), Seven throws moons (MoonAttack), Eight drills (ZuanAttack), Nine has two poison
/// jets (PoisonAttack), Twelve a blade (CutAttack); the others only fire their emitters (EmitCartAll).
/// Seven's moons and Eight's drills leave on their attack clip's events, which ClipEvents plays.
/// Monster cart emitters 0..19 are the monsters' (parent type Monster), 20..26 the bosses' (Boss).
/// </summary>
public static class BattlePrefabs
{
	/// <summary>Monster emitters per prefab index: index 20 and up are the bosses'.</summary>
	const int FirstBossEmitter = 20;

	/// <summary>Registers every battle prefab path.</summary>
	public static void Register()
	{
		Keep(typeof(MonsterCartEmitter), "monsterController", "cartsTrans");
		Keep(typeof(MonsterManager), "targetM");
		// A team's children are its monsters (the wave ends when none is left), a monster's blade is Twelve's only.
		Keep(typeof(MonsterTeamContr), "targetGo");
		Keep(typeof(MonsterController), "cutAttack");

		foreach (MapType map in Enum.GetValues(typeof(MapType)))
		{
			string path = "Maps/" + map;
			Host.RegisterPrefab(path, () => Sprite(Last(path), null).gameObject);
		}

		PlayerResources heroes = new PlayerResources();
		CartType[][] heroCarts =
		{
			new[] { CartType.P_ZF_1, CartType.P_ZF_2, CartType.P_ZF_3 },
			new[] { CartType.P_ZY_1, CartType.P_ZY_2, CartType.P_ZY_3 },
			new[] { CartType.P_MC_1, CartType.P_MC_2, CartType.P_MC_3 },
			new[] { CartType.P_GY_1, CartType.P_GY_1, CartType.P_GY_1 },
			new[] { CartType.P_HZ_1, CartType.P_HZ_2, CartType.P_HZ_3 },
		};
		for (int hero = 0; hero < 5; hero++)
		{
			for (int level = 0; level < 3; level++)
			{
				string path = heroes.allPlayerPre[hero].weapons[0].weaponPrefab[level];
				CartType type = heroCarts[hero][level];
				int count = level + 1;
				Host.RegisterPrefab(path, () => PlayerWeapon(path, type, count));
			}
		}

		// The game's path tables: a prefab's index in its table is its type.
		RegisterEach(new CartsList().cartPaths, (path, i) => Cart(path, (CartType)Math.Min(i, (int)CartType.P_ZY_4)));
		RegisterEach(new MonsterPrefab()._monstersPath, (path, i) => IsBoss((MonsterType)i) ? Boss(path, (MonsterType)i) : Monster(path, (MonsterType)i));
		RegisterEach(new MonsterCartEmitterPrefab().emitterPaths, MonsterEmitter);
		RegisterEach(new ObstaclePrefab().prefabPath, Obstacle);
		RegisterEach(new PorpPrefab().PrefabsName, (path, i) => Prop(path, (PropType)i));
		RegisterEach(new EffectPrefab().effects, (path, i) => Effect(path, (EffectType)i));

		Host.RegisterPrefab("Other/MonsterTeam", Team);
		Host.RegisterPrefab("Boss/jinggao", BossWarning);
		Host.RegisterPrefab("Effect/DeadEffect", () => Sprite("DeadEffect", null).gameObject);
	}

	/// <summary>Registers build(path, index) for each path of a table (empty slots left out).</summary>
	static void RegisterEach(string[] paths, Func<string, int, GameObject> build)
	{
		for (int i = 0; i < paths.Length; i++)
		{
			string path = paths[i];
			int index = i;
			if (path != null)
			{
				Host.RegisterPrefab(path, () => build(path, index));
			}
		}
	}

	/// <summary>Whether the monster type is one of the seven bosses (MonsterType Boss*).</summary>
	static bool IsBoss(MonsterType type)
	{
		return type.ToString().StartsWith("Boss", StringComparison.Ordinal);
	}

	static string Last(string path)
	{
		return path.Substring(path.LastIndexOf('/') + 1);
	}

	/// <summary>A hero's weapon at one level: CartEmitterManager over count emitters side by side, firing straight up.</summary>
	static GameObject PlayerWeapon(string path, CartType type, int count)
	{
		CartEmitterManager manager = New<CartEmitterManager>(Last(path), null);
		manager.tCartEmitters = new CartEmitter[count];
		for (int i = 0; i < count; i++)
		{
			float x = (i - (count - 1) / 2f) * 0.06f;
			CartEmitter e = New<CartEmitter>("Emitter_" + i, manager.transform, new Vector3(x, 0.08f, 0));
			e.tCartType = type;
			e.tCartEmitType = CartEmitType.StraightUp;
			e.cartScal = 1f;
			// The first shot waits a moment, in scaled time, so a guide's pause holds it back.
			e.timeWait = 0.1f;
			// Guan Yu's blade stops this far above the hero (CartNormal's TopSlime).
			e.gyLength = 0.9f;
			manager.tCartEmitters[i] = e;
		}
		FillPlaceholders();
		return manager.gameObject;
	}

	static bool IsMonsterCart(CartType type)
	{
		switch (type)
		{
			case CartType.PlayerNormal: // slot 0 is the shared monster bullet (MonsterCartGeneral)
			case CartType.MonsNormal5:
			case CartType.MonsNormal6:
			case CartType.MonsNormal7:
			case CartType.Moon:
			case CartType.Arrow:
			case CartType.Stone:
			case CartType.DZ_Weapon_L:
			case CartType.DZ_Weapon_R:
			case CartType.MonsCartBomb:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// A bullet: a monster's (MonsterCartSimple, tag MonsterCart, re-skinned through cartSprite) or a
	/// hero's or partner's (CartNormal of its type, tag PlayerCart, spent on its first hit).
	/// </summary>
	static GameObject Cart(string path, CartType type)
	{
		GameObject go = Obj(Last(path), null);
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		if (IsMonsterCart(type))
		{
			go.tag = "MonsterCart";
			box.size = new Vector3(0.04f, 0.06f, 0.2f);
			MonsterCartSimple cart = Add<MonsterCartSimple>(go);
			cart.cartSprite = sprite;
			cart.speed = 0.8f;
			cart.speedRate = 1f;
			if (type == CartType.MonsCartBomb)
			{
				CartBomb bomb = Add<CartBomb>(go);
				bomb.sprite1 = Sprite("Sprite1", go.transform).gameObject;
				bomb.sprite2 = Sprite("Sprite2", go.transform, false).gameObject;
				bomb.bCollider = box;
			}
		}
		else
		{
			go.tag = "PlayerCart";
			box.size = new Vector3(0.04f, 0.1f, 0.2f);
			CartNormal cart = Add<CartNormal>(go);
			Set(cart, "tCartType", type);
			cart.tCartAttType = CartAttType.BodyHarmOnce;
		}
		FillPlaceholders();
		return go;
	}

	/// <summary>
	/// A monster: tag Monster (Bomb for the walking bomb Five), a 0.1 sphere, MonsterController with
	/// its own blood bar, an animator body whose attack event has fired (MonsterBehavi.isAttack, which
	/// the clip would set), a plane the emitters hang from, and the weapon its type uses.
	/// </summary>
	static GameObject Monster(string path, MonsterType type)
	{
		GameObject go = Obj(Last(path), null);
		go.tag = type == MonsterType.Five ? "Bomb" : "Monster";
		go.AddComponent<SphereCollider>().radius = 0.1f;
		MonsterController mc = Add<MonsterController>(go);
		mc.tMonsterType = type;
		Body(mc, go.transform);
		Transform bar = Obj("BloodBar", go.transform, new Vector3(0, 0.13f, -0.01f)).transform;
		Set(mc, "_BloodBarTransform", Sprite("Bar", bar).transform);
		mc.planeEmit = Obj("PlaneEmit", go.transform).transform;

		switch (type)
		{
			case MonsterType.Three:
				Hammer hammer = New<Hammer>("Hammer", go.transform, new Vector3(0, -0.1f, 0));
				hammer.gameObject.tag = "Hammer";
				hammer.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.12f, 0.08f, 0.2f);
				hammer.monsterController = mc;
				break;
			case MonsterType.Four:
				Bullista bullista = New<Bullista>("Bullista", go.transform);
				bullista.body = bullista.gameObject.AddComponent<Uni2DSprite>();
				bullista.mMonsterController = mc;
				break;
			case MonsterType.Six:
				Catapult catapult = New<Catapult>("Catapult", go.transform);
				catapult.handle = catapult.gameObject.AddComponent<Uni2DSprite>();
				catapult.mMonsterController = mc;
				break;
			case MonsterType.Seven:
				Add<MoonAttack>(mc.mController.gameObject).mMonsterController = mc;
				Clip(mc, new[] { "LeftMoon", "RightMoon" }, new[] { 0.2f, 0.4f });
				break;
			case MonsterType.Eight:
				ZuanContr zuan = Add<ZuanContr>(mc.mController.gameObject);
				zuan.hand_L = Obj("Hand_L", zuan.transform, new Vector3(-0.08f, 0, 0)).transform;
				zuan.hand_R = Obj("Hand_R", zuan.transform, new Vector3(0.08f, 0, 0)).transform;
				zuan.zuan_L = Drill("Zuan_L", zuan.hand_L, mc);
				zuan.zuan_R = Drill("Zuan_R", zuan.hand_R, mc);
				Clip(mc, new[] { "ZuanBeReady", "ZuanAttack" }, new[] { 0f, 0.6f });
				break;
			case MonsterType.Nine:
				mc.poisonWeapons = new PoisonWeapon[2];
				for (int i = 0; i < 2; i++)
				{
					PoisonWeapon poison = New<PoisonWeapon>("Poison_" + i, go.transform, new Vector3(i == 0 ? -0.1f : 0.1f, -0.3f, 0), false);
					poison.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.4f, 0.2f);
					poison.monsterController = mc;
					mc.poisonWeapons[i] = poison;
				}
				break;
			case MonsterType.Twelve:
				CutAttack cut = New<CutAttack>("Cut", go.transform, new Vector3(0, -0.12f, 0));
				cut.gameObject.tag = "Cut";
				cut.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.15f, 0.06f, 0.2f);
				cut.mAnimator = cut.gameObject.AddComponent<Animator>();
				cut.monsterController = mc;
				mc.cutAttack = cut;
				break;
		}
		FillPlaceholders();
		return go;
	}

	/// <summary>The attack clip's events on the body (the animator's object): see <see cref="ClipEvents"/>.</summary>
	static void Clip(MonsterController mc, string[] events, float[] times)
	{
		ClipEvents clip = Add<ClipEvents>(mc.mController.gameObject);
		clip.animator = mc.mController;
		clip.events = events;
		clip.times = times;
	}

	/// <summary>A drill of Eight: hurts and stuns the hero like a hammer (tag Hammer).</summary>
	static Transform Drill(string name, Transform hand, MonsterController mc)
	{
		Hammer drill = New<Hammer>(name, hand);
		drill.gameObject.tag = "Hammer";
		drill.gameObject.AddComponent<tk2dSprite>();
		drill.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.12f, 0.2f);
		drill.monsterController = mc;
		return drill.transform;
	}

	static void Body(MonsterController mc, Transform parent)
	{
		GameObject body = Sprite("Body", parent).gameObject;
		mc.mController = body.AddComponent<Animator>();
		mc.monsterBehavi = Add<MonsterBehavi>(body);
		mc.monsterBehavi.isAttack = true;
	}

	/// <summary>
	/// A boss: tag Monster, a 0.25 sphere, MonsterController (its bars are the HUD's), BossControl over
	/// its two forms (animator_A with BossAttack on form 1, whose attackCount phase one clears;
	/// animator_B on form 2, which carries the BossAttack that phase two sends its volleys to) and a
	/// plane for the emitters. Lv Bu also carries the two emitter sets his EmitCart switches between.
	/// </summary>
	static GameObject Boss(string path, MonsterType type)
	{
		GameObject go = Obj(Last(path), null);
		go.tag = "Monster";
		go.AddComponent<SphereCollider>().radius = 0.25f;
		MonsterController mc = Add<MonsterController>(go);
		mc.tMonsterType = type;
		mc.planeEmit = Obj("PlaneEmit", go.transform).transform;

		BossControl boss = Add<BossControl>(go);
		boss.boss1 = Sprite("Boss1", go.transform).gameObject;
		boss.animator_A = boss.boss1.AddComponent<Animator>();
		Add<BossAttack>(boss.boss1);
		boss.boss2 = Sprite("Boss2", go.transform, false).gameObject;
		boss.animator_B = boss.boss2.AddComponent<Animator>();
		boss.bossTrans = Sprite("BossTrans", go.transform, false).gameObject;
		boss.bossAttack = BossAttacks(boss.boss2.transform);
		mc.mController = boss.animator_A;
		mc.monsterBehavi = Add<MonsterBehavi>(boss.boss1);
		mc.monsterBehavi.isAttack = true;

		if (type == MonsterType.BossLvBu)
		{
			mc.monsterCartEmitters1 = new System.Collections.Generic.List<MonsterCartEmitter>();
			mc.monsterCartEmitters2 = new System.Collections.Generic.List<MonsterCartEmitter>();
			for (int set = 1; set <= 2; set++)
			{
				Transform root = Obj("Emit" + set, mc.planeEmit).transform;
				int count = set == 1 ? 3 : 5;
				for (int i = 0; i < count; i++)
				{
					MonsterCartEmitter e = Emitter("Emitter_" + i, root, CartType.MonsNormal3, CartEmitType.Normal, CartEmitParentType.Boss, 180f + (i - (count - 1) / 2f) * 15f);
					e.cartCountOfRound = set == 1 ? 1 : 2;
					e.roundTimeSpan = set == 1 ? 1.5f : 1f;
					e.cartTimeSpan = 0.2f;
					e.delay = 0.5f;
					e.speedRate = 1f;
					(set == 1 ? mc.monsterCartEmitters1 : mc.monsterCartEmitters2).Add(e);
				}
			}
		}
		FillPlaceholders();
		return go;
	}

	/// <summary>
	/// The second form's volleys (BossControl.bossAttack; form 2 is the one active in phase two): ZJ
	/// eight bullets all round, DC a fan of five, YS a fan of six, SSX three aimed at the hero. Boss
	/// emitters two levels below the form, so three below the boss as InitParent looks.
	/// </summary>
	static BossAttack BossAttacks(Transform form)
	{
		BossAttack attack = Add<BossAttack>(form.gameObject);
		attack.zj_Eight = Volley("ZJ_Eight", form, 8, 45f, 0f, CartEmitType.Normal);
		attack.dc_Five = Volley("DC_Five", form, 5, 15f, 150f, CartEmitType.Normal);
		attack.ys_Six = Volley("YS_Six", form, 6, 12f, 150f, CartEmitType.Normal);
		attack.ssx_Three = Volley("SSX_Three", form, 3, 0f, 180f, CartEmitType.ToTarget);
		return attack;
	}

	static MonsterCartEmitter[] Volley(string name, Transform form, int count, float step, float first, CartEmitType emit)
	{
		Transform root = Obj(name, form).transform;
		MonsterCartEmitter[] emitters = new MonsterCartEmitter[count];
		for (int i = 0; i < count; i++)
		{
			emitters[i] = Emitter("Emitter_" + i, root, CartType.MonsNormal3, emit, CartEmitParentType.Boss, first + step * i);
			emitters[i].transform.localPosition = new Vector3((i - (count - 1) / 2f) * 0.08f, 0, 0);
			emitters[i].speedRate = 1f;
		}
		return emitters;
	}

	static MonsterCartEmitter Emitter(string name, Transform parent, CartType cart, CartEmitType emit, CartEmitParentType owner, float angle)
	{
		MonsterCartEmitter e = New<MonsterCartEmitter>(name, parent);
		e.tCartType = cart;
		e.tCartEmitType = emit;
		e.tMonsCartMoveType = MonsCartMoveType.Line;
		e.tParentType = owner;
		e.angleType = MonsCartAngleType.Fixed;
		e.transRot = new Vector3(0, 0, angle);
		return e;
	}

	static readonly CartType[] emitterCarts =
	{
		CartType.MonsNormal1, CartType.MonsNormal2, CartType.MonsNormal, CartType.MonsNormal3, CartType.MonsNormal4,
		CartType.MonsterFire, CartType.MonsNewCart_1, CartType.MonsNewCart_2, CartType.MonsNewCart_3, CartType.MonsNewCart_4,
		CartType.MonsNewCart_5, CartType.MonsNewCart_6, CartType.MonsNewCart_7, CartType.MonsNewCart_8, CartType.MonsNewCart_9,
	};

	/// <summary>
	/// A monster's emitter prefab: a root (what ReturMonster destroys) over one or more
	/// MonsterCartEmitters. Index mod 3 picks the pattern: 0 one bullet straight down, 1 one aimed at
	/// the hero, 2 a fan of three. Indexes from 20 are the bosses' (parent type Boss): fans of five
	/// and aimed pairs.
	/// </summary>
	static GameObject MonsterEmitter(string path, int index)
	{
		GameObject root = Obj(Last(path), null);
		bool boss = index >= FirstBossEmitter;
		CartEmitParentType owner = boss ? CartEmitParentType.Boss : CartEmitParentType.Monster;
		CartType cart = emitterCarts[index % emitterCarts.Length];
		switch (index % 3)
		{
			case 0:
				if (boss)
				{
					for (int i = 0; i < 5; i++)
					{
						Emitter("Emitter_" + i, root.transform, cart, CartEmitType.Normal, owner, 150f + 15f * i);
					}
				}
				else
				{
					Emitter("Emitter", root.transform, cart, CartEmitType.Normal, owner, 180f);
				}
				break;
			case 1:
				Emitter("Emitter_L", root.transform, cart, CartEmitType.ToTarget, owner, 180f).transform.localPosition = new Vector3(boss ? -0.1f : 0, 0, 0);
				if (boss)
				{
					Emitter("Emitter_R", root.transform, cart, CartEmitType.ToTarget, owner, 180f).transform.localPosition = new Vector3(0.1f, 0, 0);
				}
				break;
			default:
				for (int i = 0; i < 3; i++)
				{
					Emitter("Emitter_" + i, root.transform, cart, CartEmitType.Normal, owner, 160f + 20f * i);
				}
				break;
		}
		FillPlaceholders();
		return root;
	}

	static GameObject Team()
	{
		MonsterTeamContr team = New<MonsterTeamContr>("MonsterTeam", null);
		FillPlaceholders();
		return team.gameObject;
	}

	/// <summary>The boss warning: BossWarn shows the boss bars and destroys itself after 3 s.</summary>
	static GameObject BossWarning()
	{
		BossWarn warn = New<BossWarn>("jinggao", null);
		warn.gameObject.AddComponent<tk2dSprite>();
		FillPlaceholders();
		return warn.gameObject;
	}

	/// <summary>
	/// An obstacle: tag Obstacle, a box, Obstacle with its four looks (normal, half broken, broken,
	/// explosion) and hp bar; the tower also shoots (Tower, with an emitter three levels down).
	/// </summary>
	static GameObject Obstacle(string path, int index)
	{
		GameObject go = Obj(Last(path), null);
		go.tag = "Obstacle";
		go.AddComponent<BoxCollider>().size = new Vector3(0.25f, 0.15f, 0.2f);
		Obstacle o = Add<Obstacle>(go);
		Set(o, "type", (ObstacleType)index);
		Set(o, "sprite", Sprite("HpBar", go.transform).transform);
		Set(o, "orginWidth", 1f);
		Set(o, "orginHeight", 1f);
		o.itSelfs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			o.itSelfs[i] = Sprite("Look_" + i, go.transform, i == 0).gameObject;
		}
		o.itSelfs[3].AddComponent<Uni2DSprite>();
		o.curItSelf = o.itSelfs[0];
		if ((ObstacleType)index == ObstacleType.Tower)
		{
			Tower tower = Add<Tower>(go);
			tower.normalStatus = o.itSelfs[0];
			tower.hurtStatus = o.itSelfs[1];
			tower.destroyStatus = o.itSelfs[2];
			tower.attackStatus = Sprite("Attack", go.transform, false).gameObject;
			Transform turret = Obj("Emit", Obj("Turret", go.transform).transform).transform;
			MonsterCartEmitter e = Emitter("Emitter", turret, CartType.Tower, CartEmitType.ToTarget, CartEmitParentType.Obstacle, 180f);
			e.delay = 1f;
			e.roundTimeSpan = 3f;
			e.cartCountOfRound = 1;
			e.cartTimeSpan = 0.2f;
			e.speedRate = 1f;
			tower.carts = new[] { e };
		}
		FillPlaceholders();
		return go;
	}

	/// <summary>A prop: Prop of its type, a small sphere the hero's magnets catch, and a Rigidbody (boss drops remove it).</summary>
	static GameObject Prop(string path, PropType type)
	{
		GameObject go = Sprite(Last(path), null).gameObject;
		go.AddComponent<SphereCollider>().radius = 0.04f;
		go.AddComponent<Rigidbody>();
		global::Prop prop = Add<global::Prop>(go);
		prop.propType = type;
		prop.count = 1;
		FillPlaceholders();
		return go;
	}

	/// <summary>An effect: Effect of its type (it returns itself to the pool); Ma Chao's blasts hurt monsters (tag MCBomb).</summary>
	static GameObject Effect(string path, EffectType type)
	{
		GameObject go = Sprite(Last(path), null).gameObject;
		global::Effect effect = Add<global::Effect>(go);
		effect.tEffectType = type;
		if (type == EffectType.MCBomb_1 || type == EffectType.MCBomb_2)
		{
			go.tag = "MCBomb";
			go.AddComponent<SphereCollider>().radius = 0.12f;
		}
		FillPlaceholders();
		return go;
	}
}
