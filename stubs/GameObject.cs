// Stand-in for the Unity engine's GameObject (name, tag, layer, components, activity, Find), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool kept;
		Transform ownTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			isAsset = EngineHost.assetMode;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			if (!isAsset)
				EngineHost.scene.Add(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		internal bool ActiveInHierarchy
		{
			get
			{
				for (Transform t = ownTransform; t != null; t = t.parent)
				{
					if (!t.owner.activeSelfFlag)
						return false;
				}
				return true;
			}
		}

		// in the scene (not an asset, not destroyed) and active with all its parents
		internal bool IsLive
		{
			get { return !destroyed && !isAsset && ActiveInHierarchy; }
		}

		public bool active
		{
			get { return ActiveInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
				return;
			activeSelfFlag = value;
			EngineHost.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetFlags(ownTransform, state);
			EngineHost.Refresh(this);
		}

		static void SetFlags(Transform t, bool state)
		{
			t.owner.activeSelfFlag = state;
			foreach (Transform child in t.children)
				SetFlags(child, state);
		}

		public T AddComponent<T>() where T : Component
		{
			Component c = AddRaw(typeof(T));
			EngineHost.RefreshComponent(c);
			return (T)c;
		}

		internal Component AddRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type)
					return c;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.scene)
			{
				// Names are compared whole, so a path such as "Parent/Child", which Unity's Find
				// accepts, finds nothing here.
				if (go.name == name && go.IsLive)
					return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.scene)
			{
				if (go.tag == tag && go.IsLive)
					found.Add(go);
			}
			return found.ToArray();
		}
	}
}
