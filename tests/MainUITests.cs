using System.Collections.Generic;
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
		MainUI.Instance.LoadBattle();
		Host.RunFor(0.5f);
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

		Assert.False(MainUI.Instance.UseGold(gold + 1));
		Assert.Equal(gold, MainUI.Instance.GetGoldCount());
		Assert.Equal(before, SavedPlayerInfo());

		Assert.True(MainUI.Instance.UseGold(gold));
		Assert.Equal(0, MainUI.Instance.GetGoldCount());
	}

	[Fact]
	public void PayAnswersUnpaidByDefaultAndAPaidBuyAddsTheItemToTheSave()
	{
		Boot();
		PayAnswer buyer = new GameObject("Buyer").AddComponent<PayAnswer>();
		MainUI.Instance.Pay(ToolType.TOOL7, buyer.gameObject, "Paid");
		PaymentService.answerPaid = true;
		MainUI.Instance.Pay(ToolType.TOOL7, buyer.gameObject, "Paid");
		Assert.Equal(new[] { false, true }, buyer.answers);
		Assert.Equal(new[] { "30000921242007:2", "30000921242007:2" }, PaymentService.requests);

		int gold = MainUI.Instance.GetGoldCount();
		MainUI.Instance.BuyThings(ShopItemType.Gold);
		Assert.Contains("<Gold>" + (gold + 20000) + "</Gold>", SavedPlayerInfo());
	}

	[Fact]
	public void LoadBattleThenEndBattleBringsTheHubBack()
	{
		Boot();
		MenuSetup.EnterHubPastTutorial();
		MenuSetup.CloseArrivalPopups();
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Battle");
		Scenes.Tap("SelectLevel/Level_Main/Degrees/Degree_0/Chapter_0/Level_1", 0.2f);
		Assert.Equal(1, MainUI.Instance.StageId);
		Assert.Equal(BattleType.Normal, MainUI.Instance.battleType);
		Assert.True(UIMainManager.Instance == null, "the menu scene is still loaded");

		MainUI.Instance.SendMessage("EndBattle");
		Assert.True(Host.RunUntil(() => UIMainManager.Instance != null && UIMainManager.Instance.playerSelect.gameObject.activeSelf, 100));
		Assert.Same(UIMainManager.Instance.playerSelect.gameObject, MainUI.Instance.curPanel);
		Assert.False(MainUI.Instance.loadingBattle.activeSelf);
		Assert.True(MainUI.Instance.uiCamera.activeSelf);
		Assert.True(MainUI.Instance.audio.isPlaying);
		Assert.True(MainUI.Instance.canClick);
	}

	/// <summary>The target of a payment: records each answer sent back.</summary>
	class PayAnswer : MonoBehaviour
	{
		public List<bool> answers = new List<bool>();

		void Paid(bool paid)
		{
			answers.Add(paid);
		}
	}
}
