// Stand-in for the Unity engine: the player loop (Host is not a Unity type; the host program and tests drive frames, scenes and prefabs through it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static bool quitRequested;
		public static readonly List<string> log = new List<string>();
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<string> pendingLoads = new List<string>();
		internal static readonly List<(string scene, AsyncOperation op)> asyncLoads = new List<(string, AsyncOperation)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static int frame, assetDepth, buildDepth, cloneDepth;

		internal class PendingInvoke { public MonoBehaviour target; public string method; public double due; }

		public static void Reset()
		{
			foreach (GameObject g in objects) Kill(g);
			foreach (GameObject g in prefabs.Values) Kill(g);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingStart.Clear(); pendingDestroy.Clear();
			pendingLoads.Clear(); asyncLoads.Clear(); prefabs.Clear(); Triggers.Clear();
			assetDepth = buildDepth = cloneDepth = 0;
			Time.Reset(); Input.Reset();
			Random.rng = new System.Random(0);
			quitRequested = false;
			log.Clear(); exceptions.Clear();
		}
		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) { mb.live = false; mb.StopAllCoroutines(); } }
			foreach (Transform ch in g.transform.children) Kill(ch.go);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

		internal static GameObject GetPrefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject p) && p) return p;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			assetDepth++;
			try { p = build(); }
			catch (Exception e) { Report(e); p = null; }
			finally { assetDepth--; }
			if ((object)p != null) prefabs[path] = p;
			return p;
		}

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) { Log("Level '" + name + "' couldn't be loaded because it is not registered."); return; }
			int first = objects.Count;
			buildDepth++;
			try { build(); }
			catch (Exception e) { Report(e); }
			finally { buildDepth--; }
			if (buildDepth > 0) return;
			List<GameObject> created = objects.GetRange(first, objects.Count - first);
			foreach (GameObject g in created) g.suspended = false;
			foreach (GameObject g in created) Activate(g, false);
		}

		public static void Frame(float dt = 1f / 30f)
		{
			frame++;
			Time.Advance(dt);
			RunStarts();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || !mb.live || mb.destroyed) continue;
					if (!mb.started) { RunStart(mb); if (!mb.live) continue; }
					Lifecycle(mb, "Update");
				}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if (co.Ready) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (Time.timeD + 1e-5 < inv.due) continue;
				invokes.Remove(inv);
				if (inv.target.destroyed) continue;
				var m = Messages.Find(inv.target.GetType(), inv.method, null, false);
				if (m == null) Log("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
				else Messages.Call(m, inv.target, null);
			}
			Triggers.Step();
			RunDestroys();
			RunLoads();
			Input.EndFrame();
		}
		public static void Frames(int n, float dt = 1f / 30f) { for (int i = 0; i < n && !quitRequested; i++) Frame(dt); }
		public static void RunFor(float seconds, float dt = 1f / 30f)
		{
			for (double t = 0; t + 1e-6 < seconds && !quitRequested; t += dt) Frame(dt);
		}
		public static bool RunUntil(Func<bool> cond, int maxFrames = 10000, float dt = 1f / 30f)
		{
			for (int i = 0; ; i++)
			{
				if (cond()) return true;
				if (i >= maxFrames || quitRequested) return false;
				Frame(dt);
			}
		}

		public static List<T> FindAll<T>() where T : Component
		{
			List<T> r = new List<T>();
			foreach (GameObject g in objects)
				if (!g.destroyed && !g.suspended && g.activeInHierarchy)
					foreach (Component c in g.components) if (!c.destroyed && c is T t) r.Add(t);
			return r;
		}

		public static void Tap(GameObject go)
		{
			if (!go || !go.activeInHierarchy) return;
			// Unity sends OnMouseDown and OnMouseUp only to objects with a collider under the
			// pointer; here both go straight to every live behaviour on go, with no raycast, and
			// within one call.
			Mouse(go, "OnMouseDown");
			Mouse(go, "OnMouseUp");
		}
		public static void Drag(GameObject go, Vector2 delta, int steps = 5)
		{
			if (!go || !go.activeInHierarchy) return;
			Input.SetMouseButton(0, true);
			Mouse(go, "OnMouseDown");
			Vector2 step = delta / steps;
			for (int i = 0; i < steps; i++)
			{
				Input.SetAxis("Mouse X", step.x);
				Input.SetAxis("Mouse Y", step.y);
				Input.mousePosition = Input.mousePosition + new Vector3(step.x * 10f, step.y * 10f, 0);
				Mouse(go, "OnMouseDrag");
				Frame();
			}
			Input.SetAxis("Mouse X", 0);
			Input.SetAxis("Mouse Y", 0);
			Input.SetMouseButton(0, false);
			Mouse(go, "OnMouseUp");
		}
		static void Mouse(GameObject go, string msg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.live && !mb.destroyed && go.activeInHierarchy) Messages.Deliver(mb, msg, null, false);
		}

		internal static void Log(string msg) { log.Add(msg); }
		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			log.Add("Exception: " + e);
			Console.Error.WriteLine(e);
		}

		static bool Live(GameObject g) { return !g.isAsset && !g.suspended && g.activeInHierarchy; }

		// Brings the behaviours of a subtree in line with activeInHierarchy: Awake/OnEnable or OnDisable (re-entrant).
		internal static void Refresh(GameObject g) { if ((object)g != null) Activate(g, true); }
		static void Activate(GameObject g, bool recurse)
		{
			if (g.isAsset || g.suspended || g.destroyed) return;
			if (Live(g))
			{
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed || !Live(g)) continue;
					if (!mb.awoken) { mb.awoken = true; Lifecycle(mb, "Awake"); }
					if (mb.enabled && !mb.live && !mb.destroyed && Live(g)) Enable(mb);
				}
			}
			else
			{
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb)
					{
						mb.StopAllCoroutines();
						if (mb.live) { mb.live = false; Lifecycle(mb, "OnDisable"); }
					}
			}
			if (recurse) foreach (Transform ch in g.transform.children.ToArray()) if (ch.go.transform.parentT == g.transform) Activate(ch.go, true);
		}
		static void Enable(MonoBehaviour mb)
		{
			mb.live = true;
			if (!mb.started) pendingStart.Add(mb);
			Lifecycle(mb, "OnEnable");
		}
		internal static void RefreshBehaviour(MonoBehaviour mb)
		{
			GameObject g = mb.go;
			if (g.isAsset || g.suspended || mb.destroyed || !mb.awoken) return;
			if (mb.enabled && !mb.live && Live(g)) Enable(mb);
			else if (!mb.enabled && mb.live) { mb.live = false; Lifecycle(mb, "OnDisable"); }
		}
		internal static void Lifecycle(MonoBehaviour mb, string name)
		{
			var m = Messages.Find(mb.GetType(), name, null, false);
			if (m != null) Messages.Call(m, mb, null);
		}
		static void RunStart(MonoBehaviour mb)
		{
			mb.started = true;
			Lifecycle(mb, "Start");
		}
		static void RunStarts()
		{
			// Rounds are capped at 100 per frame, which Unity does not do; a behaviour still
			// waiting after that gets Start in the Update pass below, just before its first
			// Update.
			for (int guard = 0; pendingStart.Count > 0 && guard < 100; guard++)
			{
				MonoBehaviour[] list = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour mb in list)
					if (!mb.started && mb.live && !mb.destroyed) RunStart(mb);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject g && g.isAsset || obj is Component c && (object)c.go != null && c.go.isAsset)
			{
				Log("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}
		static void RunDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			objects.RemoveAll(g => g.destroyed);
		}
		internal static void DestroyNow(Object o)
		{
			// OnDisable is sent, but DestroyNow never sends OnDestroy, which Unity sends to each
			// behaviour it destroys.
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				g.dying = true;
				Activate(g, true);
				Kill(g);
				if ((object)g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
			}
			else if (o is Transform) Log("Can't destroy Transform component.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					if (mb.live) { mb.live = false; Lifecycle(mb, "OnDisable"); }
				}
				c.destroyed = true;
				c.go?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void RunLoads()
		{
			foreach (var l in asyncLoads.ToArray())
			{
				// Progress rises by 0.3 per frame and stops at 0.9, so the third frame after the
				// request (0.3, 0.6, 0.9) loads the whole scene at once and only then reports 1
				// and isDone; in Unity, progress follows the real load.
				l.op.progress = Math.Min(0.9f, l.op.progress + 0.3f);
				if (l.op.progress < 0.89f) continue;
				asyncLoads.Remove(l);
				LoadScene(l.scene);
				l.op.progress = 1f;
				l.op.isDone = true;
			}
			while (pendingLoads.Count > 0)
			{
				string name = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && (object)g.transform.parentT == null && !g.dontDestroyOnLoad) DestroyNow(g);
				objects.RemoveAll(g => g.destroyed);
				LoadScene(name);
			}
		}
	}
}
