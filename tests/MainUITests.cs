/*
 * Checks MainUI's save files and gold spending. A first boot writes four XML files into dataPath,
 * and the battle scene that loads next reads them back into SceneManager. A refused gold spend
 * must change neither the in-memory count nor PlayerInfo.xml, which SavedPlayerInfo compares as
 * raw file text.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainUITests : GameTest
{
	string SavedPlayerInfo()
	{
		return File.ReadAllText(Path.Combine(dataPath, "PlayerInfo.xml"));
	}

	[Fact]
	public void AFirstRunWritesTheFourSaveFilesThatSceneManagerReads()
	{
		Boot();
		foreach (string name in new[] { "PlayerInfo", "Skills", "Formations", "Props" })
		{
			Assert.True(File.Exists(Path.Combine(dataPath, name + ".xml")), name);
		}

		// The battle scene reads them through SceneManager's own readers when it starts.
		Assert.True(Scenes.EnterBattle(1), "the battle did not load");
		SceneManager scene = SceneManager.instance;
		Assert.Equal(Player.Zhangfei, scene.tPlayerInfo.player);
		Assert.Equal(100, scene.tPlayerInfo.Attack);
		Assert.Equal(600, scene.tPlayerInfo.Life);
		Assert.Equal(1, scene.tPlayerInfo.iDrumCount);
		Assert.Equal(new[] { true, false, false, false }, scene.activePartners);
		Assert.Equal("Head_Zhangfei", UIBattleManager.instance.headSprite.spriteName);
		Assert.NotNull(scene.tFormatEffect.XiaoXiao);
	}

	[Fact]
	public void SpendingMoreGoldThanHeldChangesNothing()
	{
		Boot();
		int gold = MainUI.Instance.GetGoldCount();
		string before = SavedPlayerInfo();

		// gold + 1 is the smallest overdraw. The exact-balance call below shows the limit is
		// inclusive, leaving 0.
		Assert.False(MainUI.Instance.UseGold(gold + 1));
		Assert.Equal(gold, MainUI.Instance.GetGoldCount());
		Assert.Equal(before, SavedPlayerInfo());

		Assert.True(MainUI.Instance.UseGold(gold));
		Assert.Equal(0, MainUI.Instance.GetGoldCount());
	}
}
