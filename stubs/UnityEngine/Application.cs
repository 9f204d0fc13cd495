// Stand-in for the Unity engine: Application, Resources, Debug and Handheld.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		static string dataPath;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static string persistentDataPath
		{
			get
			{
				// Unity's persistentDataPath is read-only and fixed per app; here it can be set,
				// defaults to a temp folder, and is created on first read or set.
				if (dataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "PersistentData");
				return dataPath;
			}
			set { dataPath = value; Directory.CreateDirectory(value); }
		}
		public static void LoadLevel(string name) { Host.pendingLoads.Add(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Host.asyncLoads.Add((name, op));
			return op;
		}
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				// Text comes from .xml or .txt files in a Resources folder beside the program, not
				// from built assets as in Unity.
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return Host.GetPrefab(path);
		}
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject p = Host.GetPrefab(path);
				if ((object)p == null) Host.Log("Resources.Load: no prefab registered for '" + path + "'");
				return p;
			}
			Object o = Load(path);
			if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			Host.Log("Resources.Load: nothing of type " + systemTypeInstance.Name + " at '" + path + "'");
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
