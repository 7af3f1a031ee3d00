// Stand-in for Unity's Object.Instantiate (Unity engine, not available here): clones a GameObject hierarchy and points references inside it at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Clones a GameObject hierarchy for Instantiate. CloneTree builds the copies and maps each
	/// original object and component to its copy. CopyFields then points references through that
	/// map, and the engine host registers and activates the new objects.
	/// </summary>
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.ShallowCopy();

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> created = new List<GameObject>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(src, map, created, sources);
			foreach (Component c in sources) CopyFields(c, map[c], map, true);

			root.name = src.name + "(Clone)";
			// Without a position the root keeps the original's local values, now taken at the scene root.
			if (place) { root.tr.lp = position; root.tr.lr = rotation; }
			if (parent != null) root.tr.SetParent(parent, false);
			EngineHost.InstantiateDone(created);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<GameObject> created, List<Component> sources)
		{
			GameObject g = new GameObject(src.name, false, src.tr is RectTransform);
			g.tag = src.tag;
			g.layer = src.layer;
			g.selfActive = src.selfActive;
			created.Add(g);
			map[src] = g;
			map[src.tr] = g.tr;
			sources.Add(src.tr);
			g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = g;
				if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
				g.components.Add(copy);
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in src.tr.children)
			{
				GameObject cc = CloneTree(child.go, map, created, sources);
				cc.tr.parentT = g.tr;
				g.tr.children.Add(cc.tr);
			}
			return g;
		}

		static bool EngineOwned(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, bool component)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (component && EngineOwned(t)) continue;
				// Every declared field is copied, private ones included, whereas Unity's
				// Instantiate carries over only serialized fields and leaves the rest at their
				// defaults.
				foreach (FieldInfo f in t.GetFields(Fields)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate) return v;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				if (!t.GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Serializable classes of the game are copied with the component, as Unity's serializer does.
			if (t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly)
			{
				if (map.TryGetValue(v, out object done)) return done;
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = copy;
				CopyFields(v, copy, map, false);
				return copy;
			}
			return v;
		}
	}
}
