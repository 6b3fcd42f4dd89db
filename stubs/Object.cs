// Stand-in for the Unity engine's Object (base of scene objects and assets: Destroy, Instantiate, "destroyed equals null"), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public string name
		{
			get
			{
				Component c = this as Component;
				if (c != null)
					return c.gameObject.name;
				return objectName;
			}
			set
			{
				Component c = this as Component;
				if (c != null)
					c.gameObject.name = value;
				else
					objectName = value;
			}
		}

		public override string ToString()
		{
			if (destroyed)
				return "null";
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null;
			bool bNull = (object)b == null;
			if (aNull && bNull)
				return true;
			if (aNull)
				return b.destroyed;
			if (bNull)
				return a.destroyed;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object obj)
		{
			EngineHost.MarkForDestroy(obj);
		}

		public static void DestroyObject(Object obj)
		{
			EngineHost.MarkForDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component)
				go = ((Component)target).gameObject;
			if (go != null)
				go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		/// <summary>
		/// Passing anything but a GameObject throws InvalidCastException at the cast below, whereas
		/// Unity's Instantiate also clones a component, by cloning its GameObject, and other
		/// assets.
		/// </summary>
		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			// the game instantiates only GameObjects
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from == null)
					continue;
				Component to = (Component)pair.Value;
				if (from is Behaviour)
					((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
				if (from is MonoBehaviour)
					CopyFields(from, to, from.GetType(), map, 0);
				else
					to.CopyFrom(from);
			}
			root.name = source.name + "(Clone)";
			if (placed)
			{
				root.transform.localPosition = position;
				root.transform.localRotation = rotation;
			}
			else
			{
				root.transform.localPosition = source.transform.position;
				root.transform.localRotation = source.transform.rotation;
			}
			EngineHost.Refresh(root);
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelfFlag = source.activeSelfFlag;
			go.layer = source.layer;
			go.tag = source.tag;
			if (parent != null)
				go.transform.Attach(parent);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
					map[c] = go.AddRaw(c.GetType());
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					if (!IsSerializable(f.FieldType))
						continue;
					if (depth > 7 && IsSerializableClass(f.FieldType))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
				}
			}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& !t.IsGenericType && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsSerializable(Type t)
		{
			// Every value type passes this check and CopyValue returns it as it is. A public field
			// holding a custom struct without [Serializable] is therefore copied by Instantiate
			// here, whereas Unity would leave it at its default value.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && !IsList(t.GetElementType()) && IsSerializable(t.GetElementType());
			if (IsList(t))
				return !t.GetGenericArguments()[0].IsArray && !IsList(t.GetGenericArguments()[0]) && IsSerializable(t.GetGenericArguments()[0]);
			return IsSerializableClass(t);
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (type.IsValueType || type == typeof(string))
				return value;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object mapped;
				if (value != null && map.TryGetValue((Object)value, out mapped))
					return mapped;
				return value;
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				Array from = (Array)value;
				Array to = Array.CreateInstance(element, from == null ? 0 : from.Length);
				for (int i = 0; i < to.Length; i++)
					to.SetValue(CopyValue(from.GetValue(i), element, map, depth), i);
				return to;
			}
			if (IsList(type))
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				if (value != null)
				{
					foreach (object item in (IList)value)
						list.Add(CopyValue(item, element, map, depth));
				}
				return list;
			}
			object copy;
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				copy = Activator.CreateInstance(type, true);
			else
				copy = RuntimeHelpers.GetUninitializedObject(type);
			if (value != null)
				CopyFields(value, copy, type, map, depth + 1);
			return copy;
		}
	}
}
