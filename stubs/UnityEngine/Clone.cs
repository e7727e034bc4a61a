// Stand-in for the Unity engine: Instantiate's copy. As Unity's serializer does, a copy gets the serialized
// fields (public or [SerializeField]) of the original, with references into the copied hierarchy pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Action<GameObject> place)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).m_gameObject : null);
			if (go == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(go, null, map, made);
			root.m_name = go.m_name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			if (place != null)
				place(root);
			bool was = false;
			foreach (GameObject g in made)
			{
				g.m_asset = false;
				Player.AddObject(g);
			}
			Player.ActiveChanged(root, was);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject dst = new GameObject(src.m_name, src.m_placeholder, true);
			made.Add(dst);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.isStatic = src.isStatic;
			dst.m_activeSelf = src.m_activeSelf;
			map[src] = dst;
			Transform st = src.m_transform, dt = dst.m_transform;
			map[st] = dt;
			dt.m_localPosition = st.m_localPosition;
			dt.m_localRotation = st.m_localRotation;
			dt.m_localScale = st.m_localScale;
			CopyFields(st, dt, map);
			if (parent != null)
			{
				dt.m_parent = parent;
				parent.m_children.Add(dt);
			}
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = dst;
				dst.m_components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.m_children)
				if (!child.m_destroyed)
					CopyTree(child.m_gameObject, dt, map, made);
			return dst;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour)
				((Behaviour)dst).m_enabled = ((Behaviour)src).m_enabled;
			for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!engine && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0)
						continue;
					if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType))
					{
						// an event keeps its own runtime listeners; the copy gets the persistent calls
						UnityEventBase from = (UnityEventBase)f.GetValue(src), to = (UnityEventBase)f.GetValue(dst);
						if (from != null && to != null)
						{
							foreach (KeyValuePair<int, object> arg in from.m_persistentArgs)
								to.m_persistentArgs[to.m_persistent.Count + arg.Key] = arg.Value;
							foreach (KeyValuePair<Object, string> call in from.m_persistent)
								to.m_persistent.Add(new KeyValuePair<Object, string>((Object)CopyValue(call.Key, map), call.Value));
						}
						continue;
					}
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
			// a toggle joins its (copied) group, as it does when it is enabled
			UI.Toggle toggle = dst as UI.Toggle;
			if (toggle != null && toggle.group != null)
				toggle.group = toggle.group;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				// An array of more than one dimension is copied shallowly here; Unity does not
				// serialize such arrays, so its copy keeps the field's initializer value.
				if (array.Rank == 1)
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			// an object of a [Serializable] class of the game's own is a value to the serializer: the copy gets its own,
			// with its serialized fields copied the same way (as deep as Unity's serializer goes)
			Type type = value != null ? value.GetType() : null;
			if (type != null && type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly
				&& type.Assembly != typeof(Object).Assembly && !type.Assembly.GetName().Name.StartsWith("System") && type.GetConstructor(Type.EmptyTypes) != null && s_depth < 7)
			{
				object copy = Activator.CreateInstance(type);
				s_depth++;
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
							f.SetValue(copy, CopyValue(f.GetValue(value), map));
				s_depth--;
				return copy;
			}
			// Values of other types, such as a Dictionary, are shared by reference here; in Unity
			// such a field of the copy keeps its initializer value.
			return value;
		}
		static int s_depth;
	}
}
