// Stand-in for the Unity engine: Object.Instantiate (deep clone of a hierarchy through its serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (!src)
			{
				Host.Log("The Object you want to instantiate is null.");
				return null;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			GameObject root;
			Host.cloneDepth++;
			try
			{
				root = CloneTree(src, null, map, pairs);
				root.name = src.name + "(Clone)";
				foreach (var p in pairs) CopyFields(p.from, p.to, map);
			}
			finally { Host.cloneDepth--; }
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			// Unity runs Awake and OnEnable inside Instantiate; here they are held back while a
			// scene is being built or another clone is in progress, and left for that outer call.
			if (Host.buildDepth == 0 && Host.cloneDepth == 0)
			{
				foreach (Object o in map.Values) if (o is GameObject g) g.suspended = false;
				Host.Refresh(root);
			}
			if (original is Component) return map[original];
			return root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.activeSelfFlag = src.activeSelfFlag;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			Transform st = src.transform, dt = dst.transform;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
			if ((object)parent != null) { dt.parentT = parent; parent.children.Add(dt); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform ch in st.children) CloneTree(ch.go, dt, map, pairs);
			return dst;
		}

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serializable(f.FieldType, true)) continue;
					l.Add(f);
				}
			return fieldCache[type] = l.ToArray();
		}

		// Unity's serializable field types: primitives, strings, enums, engine objects and structs, [Serializable] user types, T[] and List<T> of those.
		static bool Serializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			if (allowCollection && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), false);
			if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], false);
			return UserSerializable(t);
		}
		static bool UserSerializable(Type t)
		{
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsGenericType && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
				&& t.Assembly != typeof(object).Assembly && t.Namespace?.StartsWith("System") != true;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, depth));
		}

		static object Copy(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			// Null stays null; Unity's serializer fills a null field of a [Serializable] class
			// type with a new instance.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && t.Namespace == "UnityEngine") return v;
			if (t.IsArray)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), t.GetElementType(), map, depth), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList a = (IList)v, n = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (object e in a) n.Add(Copy(e, et, map, depth));
				return n;
			}
			// Plain objects nested deeper than eight levels become null here; Unity's serializer
			// stops at ten.
			if (depth > 7) return null;
			Type vt = v.GetType();
			// The runtime type is kept, so a subclass stays a subclass; Unity copies plain objects
			// by the declared field type.
			object c = vt.IsValueType ? v
				: vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
				? RuntimeHelpers.GetUninitializedObject(vt) : Activator.CreateInstance(vt, true);
			CopyFields(v, c, map, depth + 1);
			return c;
		}
	}
}
