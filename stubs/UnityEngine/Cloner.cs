// Stand-in for Unity's Object.Instantiate: not Unity. Copies a GameObject tree with its
// components; a script's serialized fields are copied, and references into the copied tree are
// pointed at the copies, as Unity does. Awake runs once the whole copy stands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		public static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is GameObject g ? g : (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			Player.BeginBuild();
			GameObject copy;
			try
			{
				copy = CopyTree(source, parent, map);
				copy.name = source.name + "(Clone)";
				if (place)
				{
					copy.transform.position = position;
					copy.transform.rotation = rotation;
				}
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			finally
			{
				Player.EndBuild();
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.activeSelfValue = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && Object.Alive(c)))
			{
				Component n = copy.GetComponent(c.GetType()) is Component existing && !map.ContainsValue(existing) ? existing : copy.AddComponent(c.GetType());
				map[c] = n;
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
			}
			foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool serialized = engineType || (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);
					if (!serialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _:
					return value;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var list = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in l) list.Add(CopyValue(item, map));
					return list;
			}
			Type type = value.GetType();
			// A reference value that is not rebuilt here is handed over as is, so original and
			// clone share one object. This covers an instance of a class without [Serializable],
			// and a System collection other than arrays and List<T>, such as a Dictionary. Unity
			// does not serialize such fields, so its clone keeps its own initial value instead.
			if (type.IsValueType || !type.IsSerializable || type.Assembly != typeof(Cloner).Assembly && type.Namespace?.StartsWith("System") == true) return value;
			object copy = Activator.CreateInstance(type, true);
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
