/*
 * Checks that Boot shows the landing alone, and that entering the hub shows it and makes it
 * MainUI's current panel.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootShowsTheLandingAndATapOpensTheHub()
	{
		Boot();
		Assert.Equal(new[] { "landing" }, Scenes.ActiveScreens());

		Assert.True(Scenes.EnterHub());
		GameObject hub = UIMainManager.Instance.playerSelect.gameObject;
		Assert.True(hub.activeInHierarchy);
		Assert.Same(hub, MainUI.Instance.curPanel);
	}
}
