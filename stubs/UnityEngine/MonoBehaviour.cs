// Stand-in for the Unity engine: MonoBehaviour, coroutines, yield instructions, Invoke and by-name message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool done;
		internal int readyFrame;
		internal double waitUntil = double.NegativeInfinity;
		internal AsyncOperation waitOp;
		internal Coroutine waitCo;

		internal bool Ready
		{
			get
			{
				if (Host.frame < readyFrame) return false;
				if (Time.timeD + 1e-5 < waitUntil) return false;
				if (waitOp != null && !waitOp.isDone) return false;
				if (waitCo != null && !waitCo.done) return false;
				return true;
			}
		}

		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Host.Report(e); more = false; }
			if (done) return;
			if (!more) { done = true; return; }
			object y = routine.Current;
			readyFrame = Host.frame + 1;
			waitUntil = double.NegativeInfinity;
			// Any other yielded value, including an IEnumerator, only waits one frame here. Unity
			// runs a yielded IEnumerator as a nested coroutine and resumes this one only after it
			// finishes.
			waitOp = y as AsyncOperation;
			waitCo = y as Coroutine;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) waitUntil = Time.timeD + w.seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, value, true); }
		public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(null, routine); }

		Coroutine StartByName(string methodName, object value, bool hasArg)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value, hasArg);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Host.Log("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object r = Messages.Call(m, this, value);
			return r == null ? null : StartRoutine(methodName, (IEnumerator)r);
		}

		internal Coroutine StartRoutine(string name, IEnumerator routine)
		{
			if ((object)go == null || !go.activeInHierarchy || go.isAsset || destroyed)
			{
				Host.Log("Coroutine couldn't be started because the game object '" + ((object)go != null ? go.name : "") + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, name = name, routine = routine };
			coroutines.Add(c);
			c.Step();
			if (!c.done) Host.coroutines.Add(c);
			coroutines.RemoveAll(x => x.done);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines) if (c.name == methodName) c.done = true;
			coroutines.RemoveAll(x => x.done);
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.PendingInvoke { target = this, method = methodName, due = Time.timeD + time });
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string, Type, bool), MethodInfo> cache = new Dictionary<(Type, string, Type, bool), MethodInfo>();

		// Method of this name on the runtime class or its bases (any accessibility), chosen by the argument's runtime type.
		internal static MethodInfo Find(Type type, string name, object arg, bool hasArg)
		{
			Type at = arg?.GetType();
			var key = (type, name, at, hasArg);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			List<MethodInfo> cands = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) cands.Add(m);
			MethodInfo best = null;
			if (hasArg && at != null)
			{
				best = cands.Find(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == at)
					?? cands.Find(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(at));
			}
			else if (hasArg)
				best = cands.Find(m => m.GetParameters().Length == 1 && (!m.GetParameters()[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(m.GetParameters()[0].ParameterType) != null));
			if (best == null) best = cands.Find(m => m.GetParameters().Length == 0);
			cache[key] = best;
			return best;
		}

		internal static object Call(MethodInfo m, object target, object arg)
		{
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Host.Report(e.InnerException ?? e); }
			catch (Exception e) { Host.Report(e); }
			return null;
		}

		// Deliver to one behaviour; IEnumerator results start as coroutines registered under the method name.
		internal static bool Deliver(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(mb.GetType(), name, arg, hasArg);
			if (m == null) return false;
			object r = Call(m, mb, arg);
			if (r is IEnumerator e) mb.StartRoutine(name, e);
			return true;
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			if ((object)go != null && !go.destroyed && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && Deliver(mb, name, arg, hasArg)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Host.Log("SendMessage " + name + " has no receiver!");
		}
	}
}
