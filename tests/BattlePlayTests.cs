using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattlePlayTests : GameTest
{
	static GameObject HudButton(string name)
	{
		return UIBattleManager.instance.transform.Find("Bottom/" + name).gameObject;
	}

	/// <summary>The hub (a first start), the battle guides off, campaign level <paramref name="level"/> open (one star on the level before it).</summary>
	void OpenLevel(int level)
	{
		BootToHub();
		Scenes.FinishBattleGuides();
		if (level > 1)
		{
			MainUI.Instance.SaveLevelResult(level - 1, 1, 0);
		}
	}

	[Fact]
	public void HeroBulletLowersMonsterHpAndItsDeathCountsAndDrops()
	{
		OpenLevel(1);
		Assert.True(Scenes.StartBattle(1), "the battle did not start");
		List<MonsterController> wave = Scenes.LiveMonsters();
		MonsterController monster = wave[0];
		int full = monster.currentHP;
		int kills = SceneManager.instance.iKillCount;

		Assert.True(Scenes.RunBattleUntil(() => monster.currentHP < full, 30 * 5), "no bullet met the monster");
		Assert.Equal(full - Controller.Instance.tDamage, monster.currentHP);

		Vector3 at = monster.transform.position;
		Assert.True(Scenes.RunBattleUntil(() => { if (monster.isActive) at = monster.transform.position; return !monster.isActive; }, 30 * 10), "the monster did not die");
		Assert.Equal(kills + wave.Count(m => !m.isActive), SceneManager.instance.iKillCount);
		// Level 1's monsters drop 5 gold (SceneItemsProperty_1).
		Prop gold = Host.FindAll<Prop>().Single(p => Vector2.Distance(p.transform.position, at) < 0.15f);
		Assert.Equal(PropType.Gold, gold.propType);
		Assert.Equal(5, gold.count);
	}

	[Fact]
	public void EnemyBulletLowersTheHerosHpAndTheDrumHealsItFromTheSavedStock()
	{
		OpenLevel(3);
		int drums = MainUI.Instance.GetPropCount(ShopItemType.Drumstick);
		Assert.True(Scenes.StartBattle(3, ShopItemType.Shield), "the battle did not start");
		UIBattleManager hud = UIBattleManager.instance;
		int max = Controller.Instance.playerProperty.tMaxLife;
		Assert.Equal(drums.ToString(), hud.t_Drum.text);
		Assert.True(Scenes.RunBattleUntil(() => hud.t_Hp.text != "", 30 * 20), "the hero was not hit");
		// Level 3's monsters fire bullets of Attack 36 (SceneItemsProperty_3).
		Assert.Equal((max - 36) + "/" + max, hud.t_Hp.text);
		Assert.Equal((max - 36) / (float)max, hud.hpBar.localScale.x, 3);

		Host.Tap(HudButton("B_Drum"));
		Assert.Equal(max + "/" + max, hud.t_Hp.text);
		Assert.Equal((drums - 1).ToString(), hud.t_Drum.text);
		Assert.Equal(drums - 1, MainUI.Instance.GetPropCount(ShopItemType.Drumstick));
	}

	[Fact]
	public void WaveEndStartsTheNextWave()
	{
		OpenLevel(3);
		Assert.True(Scenes.StartBattle(3), "the battle did not start");

		// Level 3: wave 1 is two teams of two (One, Two), wave 2 opens with a team of Three.
		Assert.True(Scenes.RunBattleUntil(() => Scenes.LiveMonsters().Any(m => m.attackProperty.monsterType == MonsterType.Three), 30 * 60), "wave 2 did not come");
		Assert.All(Scenes.LiveMonsters(), m => Assert.Equal(MonsterType.Three, m.attackProperty.monsterType));
		BattleSetupTests.AssertLevelHp(3, Scenes.LiveMonsters());
	}

	[Fact]
	public void APressAtTheScreensCornerPixelKeepsTheFramesRunningAndADragFromThereMovesTheHero()
	{
		OpenLevel(1);
		Assert.True(Scenes.StartBattle(1), "the battle did not start");
		Transform hero = Controller.Instance.transform;
		float x = hero.position.x;
		Input.mousePosition = Vector3.zero;
		Input.SetMouseButton(0, true);
		// A frame that never ends is the fault; the frame runs on a thread of its own so that the test can tell.
		System.Threading.Thread frame = new System.Threading.Thread(() => Host.Frame()) { IsBackground = true };
		frame.Start();
		Assert.True(frame.Join(5000), "the frame did not end");
		Input.mousePosition = new Vector3(64, 0, 0);
		Host.Frame();
		Input.mousePosition = new Vector3(128, 0, 0);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Assert.Equal(x + 64 * 1.12f / Screen.width, hero.position.x, 3);
	}

	[Fact]
	public void AfterAHammersStunTheHeroFiresAgain()
	{
		OpenLevel(3);
		Assert.True(Scenes.StartBattle(3), "the battle did not start");
		Controller hero = Controller.Instance;
		Assert.True(Scenes.RunBattleUntil(() => Scenes.LiveMonsters().Any(m => m.attackProperty.monsterType == MonsterType.Three), 30 * 60), "no hammer came");
		Hammer hammer = Scenes.LiveMonsters().First(m => m.attackProperty.monsterType == MonsterType.Three).GetComponentInChildren<Hammer>();
		hammer.transform.position = hero.transform.position;
		Assert.True(Scenes.RunBattleUntil(() => hero.effectVertigo.activeSelf, 5), "no stun");
		Assert.True(Scenes.RunBattleUntil(() => !hero.effectVertigo.activeSelf, 30 * 3), "the stun did not end");
		// A bullet just above the hero was fired after the stun.
		Assert.True(Scenes.RunBattleUntil(() => Host.FindAll<CartNormal>().Any(c => c.gameObject.activeInHierarchy && c.transform.position.y < hero.transform.position.y + 0.2f), 30 * 2), "the hero did not fire again");
	}

	[Fact]
	public void BossHpReachingZeroMovesItToItsSecondPhase()
	{
		OpenLevel(6);
		Assert.True(Scenes.StartBattle(6), "the battle did not start");
		Assert.True(Scenes.RunBattleUntil(() => Scenes.LiveMonsters().Any(m => m.attackProperty.monsterType == MonsterType.BossZhangjiao), 30 * 120), "the boss did not come");
		MonsterController boss = Scenes.LiveMonsters().Single();
		BossControl form = boss.GetComponent<BossControl>();
		MonsterTeamContr team = boss.transform.parent.GetComponent<MonsterTeamContr>();
		int kills = SceneManager.instance.iKillCount;
		UIBattleManager hud = UIBattleManager.instance;

		Assert.True(Scenes.RunBattleUntil(() => form.boss2.activeSelf, 30 * 30), "the boss did not change form");
		Assert.False(form.boss1.activeSelf);
		Assert.True(boss.isActive);
		Assert.InRange(boss.currentHP, boss.attackProperty.attackSpace / 2, boss.attackProperty.attackSpace);
		Assert.Equal(kills, SceneManager.instance.iKillCount);
		Assert.Equal(0f, hud.bossBloodBar_2.transform.localScale.x);
		Assert.InRange(hud.bossBloodBar_1.transform.localScale.x, 0.5f, 1f);

		// Out of its line of fire and shielded, the hero lets the boss live on: its team leaves
		// phase one's path (warning, fire, phase-one attacks, patrol: steps 0-3) for phase two's.
		Input.mousePosition = new Vector3(360, 640, 0);
		Host.Drag(Controller.Instance.gameObject, new Vector2(100, 0));
		Host.Tap(HudButton("B_Shield"));
		Assert.True(Scenes.RunBattleUntil(() => team.i > 4, 30 * 10), "phase two's path did not start");
		Assert.True(boss.isActive);

		// Killed before its next attack step, the boss's empty team goes on to the victory screen.
		boss.BeAttacked(boss.currentHP);
		Assert.True(Scenes.RunBattleUntil(() => UIBattleManager.instance.victory.activeSelf, 30 * 30), "no victory");
	}
}
