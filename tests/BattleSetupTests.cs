/*
 * Reads each level's monster HP from its XML resource and compares the live monsters with it. The
 * battle-end and play tests reuse AssertLevelHp. The single test here loads level 1 after adding
 * props, then checks the HUD's hero head and prop counts, the hero's position and the first wave.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Xunit;

public class BattleSetupTests : GameTest
{
	/// <summary>The Hp the level's scene items give each monster type.</summary>
	static Dictionary<MonsterType, int> LevelHp(int level)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load("Xml/SceneItemsProperty_" + level).ToString());
		Dictionary<MonsterType, int> hp = new Dictionary<MonsterType, int>();
		foreach (XmlNode m in doc.SelectNodes("SceneItemsProperty/Level/Monsters/Monster"))
		{
			// The Type number is cast straight to MonsterType. If a type appears twice, the
			// indexer keeps the later Hp.
			hp[(MonsterType)int.Parse(m.SelectSingleNode("Type").InnerText)] = int.Parse(m.SelectSingleNode("Hp").InnerText);
		}
		return hp;
	}

	/// <summary>Each monster has the Hp the level's data gives its type.</summary>
	internal static void AssertLevelHp(int level, List<MonsterController> monsters)
	{
		Dictionary<MonsterType, int> hp = LevelHp(level);
		// An empty list would pass the loop with nothing checked, so at least one monster is
		// required.
		Assert.NotEmpty(monsters);
		foreach (MonsterController m in monsters)
		{
			Assert.True(hp.ContainsKey(m.attackProperty.monsterType), m.attackProperty.monsterType + " is not in level " + level + "'s data");
			Assert.Equal(hp[m.attackProperty.monsterType], m.currentHP);
			// attackSpace must also equal the level's Hp, as it does for a monster still at full
			// health.
			Assert.Equal(hp[m.attackProperty.monsterType], m.attackProperty.attackSpace);
		}
	}

	[Fact]
	public void Level1LoadsPlacesTheHeroAndSendsItsFirstWaveWithTheLevelsHp()
	{
		BootToHub();
		// Each saved stock starts at 1, so adding 2, 4 and 6 gives the HUD its 3, 5 and 7.
		MainUI.Instance.AddProps(ShopItemType.Drumstick, 2);
		MainUI.Instance.AddProps(ShopItemType.Shield, 4);
		MainUI.Instance.AddProps(ShopItemType.SpeAttack, 6);

		Assert.True(Scenes.EnterBattle(1), "the battle did not load");
		Assert.False(MainUI.Instance.loadingBattle.activeSelf);
		UIBattleManager hud = UIBattleManager.instance;
		Assert.Equal("Head_Zhangfei", hud.headSprite.spriteName);
		Assert.Equal("3", hud.t_Drum.text);
		Assert.Equal("5", hud.t_Shield.text);
		Assert.Equal("7", hud.t_SpeAttack.text);

		Assert.True(Scenes.RunBattleUntil(Scenes.BattleStarted), "the battle did not start");
		Vector3 hero = Controller.Instance.transform.position;
		// The hero sits just below the centre line, at depth -4.5.
		Assert.InRange(hero.y, -0.7f, -0.5f);
		Assert.Equal(-4.5f, hero.z);
		List<MonsterController> first = Scenes.LiveMonsters();
		Assert.All(first, m => Assert.Equal(MonsterType.One, m.attackProperty.monsterType));
		AssertLevelHp(1, first);
		// The free drumstick chosen before the battle counts on top of the saved three.
		Assert.Equal("4", hud.t_Drum.text);
	}
}
