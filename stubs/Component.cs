// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour, and its message calls by name, written for this project.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool isEnabled;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return owner.GetComponent(type);
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, options);
		}

		// engine components copy their state here when instantiated
		internal virtual void CopyFrom(Component source)
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				EngineHost.RefreshComponent(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			EngineHost.CancelInvokes(this);
		}
	}

	// Calls script methods by name, as the engine does for its messages.
	internal static class Messages
	{
		class Receiver
		{
			public MethodInfo method;
			public Type parameter;
		}

		static Dictionary<Type, Dictionary<string, Receiver[]>> cache = new Dictionary<Type, Dictionary<string, Receiver[]>>();

		// the methods of that name, with no or one parameter, declared by the type or else its nearest base class
		static Receiver[] Find(Type type, string name)
		{
			Dictionary<string, Receiver[]> byName;
			if (!cache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, Receiver[]>();
				cache[type] = byName;
			}
			Receiver[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<Receiver> list = new List<Receiver>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && list.Count == 0; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] parameters = m.GetParameters();
					if (m.Name != name || parameters.Length > 1 || m.IsGenericMethodDefinition)
						continue;
					Receiver r = new Receiver();
					r.method = m;
					r.parameter = parameters.Length == 1 ? parameters[0].ParameterType : null;
					list.Add(r);
				}
			}
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		static bool Accepts(Type parameter, object value)
		{
			if (value == null)
				return !parameter.IsValueType;
			if (parameter.IsInstanceOfType(value))
				return true;
			return value is AnimationEvent && parameter == typeof(float);
		}

		internal static bool HasReceiver(GameObject go, string name)
		{
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour && Find(c.GetType(), name).Length > 0)
					return true;
			}
			return false;
		}

		// Calls the method if the behaviour has one; false when it has none.
		internal static bool Call(MonoBehaviour target, string name, object value, bool hasValue)
		{
			Receiver[] receivers = Find(target.GetType(), name);
			if (receivers.Length == 0)
				return false;
			Receiver chosen = null;
			if (hasValue)
			{
				foreach (Receiver r in receivers)
				{
					if (r.parameter != null && Accepts(r.parameter, value))
					{
						chosen = r;
						break;
					}
				}
			}
			if (chosen == null)
			{
				foreach (Receiver r in receivers)
				{
					if (r.parameter == null)
					{
						chosen = r;
						break;
					}
				}
			}
			if (chosen == null)
			{
				Debug.Log("Failed to call function " + name + " of class " + target.GetType().Name);
				return true;
			}
			object[] args = null;
			if (chosen.parameter != null)
			{
				if (value is AnimationEvent && chosen.parameter == typeof(float))
					value = ((AnimationEvent)value).floatParameter;
				args = new object[] { value };
			}
			try
			{
				chosen.method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException != null ? e.InnerException : e);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if ((object)go == null || !go.IsLive)
				return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && Call(mb, name, value, hasValue))
					received = true;
			}
			// A missing receiver is reported with Debug.Log here, whereas Unity reports "has no
			// receiver" as an error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + name + " has no receiver!");
		}

		// printed as the engine logs an exception, and the game goes on
		internal static void LogException(Exception e)
		{
			// Only the exception's type, message and first stack-trace line go to standard error,
			// whereas Unity logs the whole exception through its console log; in both cases the
			// game goes on.
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
			if (e.StackTrace != null)
				Console.Error.WriteLine(e.StackTrace.Split('\n')[0].Trim());
		}
	}
}
