using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part for the game. Boots the first scene with the save folder in
/// ./example-data, runs frames through the splash logos and the loading bar until the landing
/// screen shows, prints which screens are active, and stops.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "example-data");
		bool ready = Scenes.Boot(data);
		Console.WriteLine(ready
			? "Landing screen reached after " + Time.time.ToString("0.0") + " s of game time."
			: "The landing screen did not show.");
		Console.WriteLine("Active screens:");
		foreach (string name in Scenes.ActiveScreens())
		{
			Console.WriteLine("  " + name);
		}
		return ready && Host.exceptions.Count == 0 ? 0 : 1;
	}
}
