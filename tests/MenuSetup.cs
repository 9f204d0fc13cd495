using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// Setup the menu panels' tests share: the save as an earlier session left it, and the hub opened
/// past the tutorial, with the popups of the day's first arrival closed.
/// </summary>
public static class MenuSetup
{
	/// <summary>
	/// Sets the save's PlayerInfo element at path (e.g. "Endless/Best"; created when missing) and
	/// has MainUI read the save again.
	/// </summary>
	public static void Save(string path, string value)
	{
		string file = Path.Combine(Application.persistentDataPath, "PlayerInfo.xml");
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		XmlNode node = doc.DocumentElement;
		foreach (string name in path.Split('/'))
		{
			node = node.SelectSingleNode(name) ?? node.AppendChild(doc.CreateElement(name));
		}
		node.InnerText = value;
		doc.Save(file);
		MainUI.Instance.LoadSave();
	}

	/// <summary>The date daysAgo days before today, as the save keeps dates.</summary>
	public static string Date(int daysAgo)
	{
		return DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd");
	}

	/// <summary>From the landing: the tutorial is saved as done, then a tap opens the hub (the day's reward shows first).</summary>
	public static void EnterHubPastTutorial()
	{
		Save("Guide/Step", "10");
		Assert.True(Scenes.EnterHub(), "the hub did not open");
	}

	/// <summary>Takes the daily reward, reads the first-game notice and closes the discount offer that follow it.</summary>
	public static void CloseArrivalPopups()
	{
		Scenes.Tap("PlayerSelect/DayReward/B_Receive", 2f);
		Tips_FirstGame notice = Scenes.First<Tips_FirstGame>();
		if (notice != null)
		{
			Scenes.Tap(notice.transform.Find("B_Receive").gameObject, 1f);
		}
		Scenes.Tap("PlayerSelect/SpeDiscountTips/B_Close", 1f);
	}

	/// <summary>Runs frames until the panel's guide button waits for the message, then taps it.</summary>
	public static void TapGuide(GameObject button, string message)
	{
		tk2dButton b = button.GetComponent<tk2dButton>();
		Assert.True(Host.RunUntil(() => button.activeInHierarchy && b.enabled && b.messageName == message, 600), "no guide to " + message);
		Scenes.Tap(button);
	}
}
