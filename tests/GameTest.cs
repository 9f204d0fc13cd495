using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test gets a save folder of its own and a clean payment and analytics
/// record; a game exception logged by the engine during the test fails it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		PaymentService.answerPaid = false;
		PaymentService.requests.Clear();
		Umeng.GA.calls.Clear();
	}

	/// <summary>Boots the first scene to the landing screen (a new start on the same save folder when called again).</summary>
	protected void Boot()
	{
		Assert.True(Scenes.Boot(dataPath), "the landing screen did not show");
	}

	/// <summary>Boots and taps the landing: the hub is open and the input lock free.</summary>
	protected void BootToHub()
	{
		Boot();
		Assert.True(Scenes.EnterHub(), "the hub did not open");
	}

	/// <summary>Boots, saves the tutorial as done, taps the landing and closes the day's arrival popups: the hub as a returning player sees it.</summary>
	protected UIPlayerSelect OpenHub()
	{
		Boot();
		MenuSetup.EnterHubPastTutorial();
		MenuSetup.CloseArrivalPopups();
		return UIMainManager.Instance.playerSelect;
	}

	public void Dispose()
	{
		PaymentService.answerPaid = false;
		Assert.Empty(Host.exceptions);
		Host.Reset();
		if (Directory.Exists(dataPath))
		{
			Directory.Delete(dataPath, true);
		}
	}
}
