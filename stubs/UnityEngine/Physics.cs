// Stand-in for the Unity engine: colliders, Rigidbody, and trigger enter/exit between overlapping colliders (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool colliderEnabled = true;
		public bool enabled { get { return colliderEnabled; } set { colliderEnabled = value; } }

		// World-space bounds: a sphere (center, radius) or an axis-aligned box (min, max).
		internal virtual bool GetSphere(out Vector3 c, out float r) { c = Vector3.zero; r = 0; return false; }
		internal virtual void GetBox(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; }
	}

	public sealed class SphereCollider : Collider
	{
		[SerializeField] float sphereRadius = 0.5f;
		public float radius { get { return sphereRadius; } set { sphereRadius = value; } }
		internal override bool GetSphere(out Vector3 c, out float r)
		{
			Transform t = transform;
			c = t.position;
			Vector3 s = t.lossyScale;
			r = sphereRadius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return true;
		}
	}

	public sealed class BoxCollider : Collider
	{
		[SerializeField] Vector3 boxSize = Vector3.one;
		public Vector3 size { get { return boxSize; } set { boxSize = value; } }
		/// <summary>
		/// The overlap test uses the world axis-aligned box around the eight transformed corners. A
		/// rotated box therefore overlaps more space here than in Unity, which tests the oriented
		/// box.
		/// </summary>
		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = Vector3.Scale(boxSize * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = t.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public sealed class Rigidbody : Component
	{
		/// <summary>
		/// Empty here. In Unity this puts the rigidbody to sleep until something wakes it.
		/// </summary>
		public void Sleep() { }
	}

	internal static class Triggers
	{
		static readonly Dictionary<(int, int), (Collider a, Collider b)> touching = new Dictionary<(int, int), (Collider, Collider)>();

		internal static void Clear() { touching.Clear(); }

		static bool Usable(Collider c) { return !c.destroyed && c.enabled && (object)c.go != null && !c.go.destroyed && !c.go.isAsset && !c.go.suspended && c.go.activeInHierarchy; }

		static bool Related(GameObject a, GameObject b)
		{
			for (Transform t = a.transform; (object)t != null; t = t.parentT) if ((object)t.go == b) return true;
			for (Transform t = b.transform; (object)t != null; t = t.parentT) if ((object)t.go == a) return true;
			return false;
		}

		static bool Overlap(Collider a, Collider b)
		{
			bool sa = a.GetSphere(out Vector3 ca, out float ra), sb = b.GetSphere(out Vector3 cb, out float rb);
			if (sa && sb) { Vector3 d = ca - cb; return d.x * d.x + d.y * d.y + d.z * d.z < (ra + rb) * (ra + rb); }
			if (sa || sb)
			{
				Collider box = sa ? b : a;
				Vector3 c = sa ? ca : cb;
				float r = sa ? ra : rb;
				box.GetBox(out Vector3 mn, out Vector3 mx);
				float dx = c.x - Math.Max(mn.x, Math.Min(c.x, mx.x)), dy = c.y - Math.Max(mn.y, Math.Min(c.y, mx.y)), dz = c.z - Math.Max(mn.z, Math.Min(c.z, mx.z));
				return dx * dx + dy * dy + dz * dz < r * r;
			}
			a.GetBox(out Vector3 amin, out Vector3 amax);
			b.GetBox(out Vector3 bmin, out Vector3 bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		internal static void Step()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in Host.objects)
				foreach (Component c in g.components)
					if (c is Collider col && Usable(col)) all.Add(col);
			all.Sort((x, y) => x.id.CompareTo(y.id));
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any two overlapping usable colliders get OnTriggerEnter and OnTriggerExit
					// here, on unrelated objects, with no isTrigger flag or Rigidbody required.
					// Unity sends trigger messages only when one collider is a trigger and one of
					// the pair has a Rigidbody.
					if ((object)a.go == b.go || Related(a.go, b.go) || !Overlap(a, b)) continue;
					var key = (a.id, b.id);
					now.Add(key);
					if (!touching.ContainsKey(key)) { touching[key] = (a, b); entered.Add((a, b)); }
				}
			List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
			foreach (var kv in touching) if (!now.Contains(kv.Key)) exited.Add(kv.Value);
			foreach (var p in exited) touching.Remove((p.Item1.id, p.Item2.id));
			foreach (var p in exited) { Send(p.Item1, p.Item2, "OnTriggerExit"); Send(p.Item2, p.Item1, "OnTriggerExit"); }
			foreach (var p in entered) { Send(p.Item1, p.Item2, "OnTriggerEnter"); Send(p.Item2, p.Item1, "OnTriggerEnter"); }
		}

		static void Send(Collider to, Collider other, string msg)
		{
			GameObject g = to.go;
			if ((object)g == null || g.destroyed || g.isAsset || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Messages.Deliver(mb, msg, other, true);
		}
	}
}
