// Stand-in for the Unity engine's player loop (frames, life cycle, scene loading), with the handle the host drives it by, written for this project.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public long order;
		}

		// live scene objects, roots and children, in creation order
		internal static List<GameObject> scene = new List<GameObject>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool assetMode;
		internal static string pendingLevel;
		static bool building;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Object> pendingDestroy = new List<Object>();
		static List<Invocation> invocations = new List<Invocation>();
		static long invocationCount;
		static HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
		static bool previousButton;
		static GameObject hovered;
		static string resourcesFolder;

		public static float FrameTime = 1f / 30f;
		public static string PrefsFile = "playerprefs.txt";
		public static Vector3 MousePosition { get; set; }
		public static bool MouseButton { get; set; }
		public static bool QuitRequested { get; internal set; }

		public static string ResourcesFolder
		{
			get
			{
				if (resourcesFolder == null)
				{
					resourcesFolder = FindResources(Directory.GetCurrentDirectory());
					if (resourcesFolder == null)
						resourcesFolder = FindResources(AppContext.BaseDirectory);
				}
				return resourcesFolder;
			}
			set { resourcesFolder = value; }
		}

		static string FindResources(string start)
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "Resources");
				if (Directory.Exists(candidate))
					return candidate;
			}
			return null;
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// a GameObject registered becomes an asset (prefab), out of the scene with its children
		public static void RegisterResource(string path, Object asset)
		{
			resources[path] = asset;
			GameObject go = asset as GameObject;
			if (go != null)
				MakeAsset(go);
		}

		static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			scene.Remove(go);
			foreach (Component c in go.components)
				c.isEnabled = false;
			foreach (Transform child in go.transform.children)
				MakeAsset(child.gameObject);
		}

		public static void BeginAssets()
		{
			assetMode = true;
		}

		public static void EndAssets()
		{
			assetMode = false;
		}

		public static void PressKey(KeyCode key)
		{
			pressedKeys.Add(key);
		}

		public static Vector3 WorldToScreenPoint(Camera cam, Vector3 world)
		{
			return cam.WorldToScreenPoint(world);
		}

		public static List<GameObject> SceneObjects()
		{
			return new List<GameObject>(scene);
		}

		// like GameObject.Find, inactive objects included
		public static GameObject Find(string name)
		{
			foreach (GameObject go in scene)
			{
				if (go.name == name)
					return go;
			}
			return null;
		}

		// Awake / OnEnable / OnDisable for the object and its children, as their activity now asks
		internal static void Refresh(GameObject go)
		{
			if (building || go.isAsset || go.destroyed)
				return;
			foreach (Component c in go.components.ToArray())
				RefreshComponent(c);
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void RefreshComponent(Component c)
		{
			GameObject go = c.gameObject;
			if (building || go.isAsset || c.destroyed)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (!go.IsLive)
			{
				if (c.isEnabled)
				{
					c.isEnabled = false;
					if (mb != null)
						Messages.Call(mb, "OnDisable", null, false);
				}
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				if (mb != null)
					Messages.Call(mb, "Awake", null, false);
				Animation a = c as Animation;
				if (a != null && a.playAutomatically)
					a.Play();
				if (!go.IsLive || c.destroyed)
					return;
			}
			bool wanted = !(c is Behaviour) || ((Behaviour)c).enabledFlag;
			if (wanted && !c.isEnabled)
			{
				c.isEnabled = true;
				if (mb != null)
					Messages.Call(mb, "OnEnable", null, false);
			}
			else if (!wanted && c.isEnabled)
			{
				c.isEnabled = false;
				if (mb != null)
					Messages.Call(mb, "OnDisable", null, false);
			}
		}

		internal static void MarkForDestroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed || pendingDestroy.Contains(obj))
				return;
			pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
				return;
			// Destroying a Transform is silently ignored here, whereas Unity refuses it with an
			// error message.
			if (obj is GameObject)
				DestroyGameObject((GameObject)obj);
			else if (obj is Transform)
				return;
			else if (obj is Component)
				RemoveComponent((Component)obj);
			else
				obj.destroyed = true;
		}

		static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
				CollectTree(child.gameObject, list);
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c.isEnabled)
					{
						c.isEnabled = false;
						if (c is MonoBehaviour)
							Messages.Call((MonoBehaviour)c, "OnDisable", null, false);
					}
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c.awoken && c is MonoBehaviour && !c.destroyed)
						Messages.Call((MonoBehaviour)c, "OnDestroy", null, false);
				}
			}
			go.transform.Attach(null);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
				scene.Remove(g);
			}
		}

		static void RemoveComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (c.isEnabled)
			{
				c.isEnabled = false;
				if (mb != null)
					Messages.Call(mb, "OnDisable", null, false);
			}
			if (c.awoken && mb != null)
				Messages.Call(mb, "OnDestroy", null, false);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay)
		{
			Invocation i = new Invocation();
			i.target = target;
			i.method = method;
			i.due = Time.time + delay;
			i.order = invocationCount++;
			invocations.Add(i);
		}

		internal static void CancelInvokes(MonoBehaviour target)
		{
			invocations.RemoveAll(delegate (Invocation i) { return i.target == target; });
		}

		static void RunInvokes()
		{
			List<Invocation> due = new List<Invocation>();
			foreach (Invocation i in invocations)
			{
				if (i.due <= Time.time)
					due.Add(i);
			}
			due.Sort(delegate (Invocation a, Invocation b)
			{
				int c = a.due.CompareTo(b.due);
				return c != 0 ? c : a.order.CompareTo(b.order);
			});
			foreach (Invocation i in due)
			{
				if (!invocations.Remove(i) || i.target.destroyed)
					continue;
				if (!Messages.Call(i.target, i.method, null, false))
					Debug.Log("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// the components of that type on the live scene objects
		internal static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in scene)
			{
				if (!go.IsLive)
					continue;
				foreach (Component c in go.components)
				{
					if (c is T)
						list.Add((T)c);
				}
			}
			return list;
		}

		/// <summary>
		/// Only OnMouseEnter, OnMouseExit and OnMouseDown are sent here, and the hovered object is
		/// recomputed once per frame; Unity also sends OnMouseOver, OnMouseUp and OnMouseDrag.
		/// </summary>
		static void MouseMessages()
		{
			GameObject over = null;
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
				over = hit.collider.gameObject;
			if ((object)over != (object)hovered)
			{
				if (hovered != null)
					Messages.Send(hovered, "OnMouseExit", null, false, SendMessageOptions.DontRequireReceiver);
				hovered = over;
				if (over != null)
					Messages.Send(over, "OnMouseEnter", null, false, SendMessageOptions.DontRequireReceiver);
			}
			if (Input.buttonDown && over != null)
				Messages.Send(over, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver);
		}

		public static void Frame()
		{
			// Each frame advances time by the fixed FrameTime, not by measured elapsed time as
			// Unity's deltaTime does. For example, with FrameTime 1/30 and timeScale 0.5, every
			// frame adds about 0.0167 s to Time.time and 0.0333 s to real time.
			Time.delta = FrameTime * Time.timeScale;
			Time.scaledTime += Time.delta;
			Time.realTime += FrameTime;

			Input.mouse = MousePosition;
			Input.buttonDown = MouseButton && !previousButton;
			Input.buttonUp = !MouseButton && previousButton;
			previousButton = MouseButton;
			Input.keysDown = pressedKeys;
			pressedKeys = new HashSet<KeyCode>();

			MouseMessages();

			Starts();

			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (mb.isEnabled && mb.started && !mb.destroyed)
					Messages.Call(mb, "Update", null, false);
			}

			RunInvokes();

			foreach (Animation a in Live<Animation>())
			{
				if (a.isEnabled && !a.destroyed)
					a.Step(Time.deltaTime);
			}

			// what this frame created starts before the physics step that includes it
			Starts();
			// In this loop collisions are stepped after Update, invokes and animation have run,
			// whereas Unity steps physics before Update within a frame.
			Physics.StepCollisions();

			DestroyPending();

			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (mb.isEnabled && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					Messages.Call(mb, "Start", null, false);
				}
			}
		}

		static void DestroyPending()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 0.0001);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		// loads at once: the scene's objects but those kept go, the builder makes the new ones,
		// which then get Awake / OnEnable in creation order
		public static void LoadLevel(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in scene.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.kept)
					DestroyGameObject(go);
			}
			Application.levelName = name;
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in scene.ToArray())
			{
				if (!go.destroyed)
				{
					foreach (Component c in go.components.ToArray())
						RefreshComponent(c);
				}
			}
			// what the new scene's Awakes destroyed is gone before their first frame
			DestroyPending();
		}

		// for tests: back to a fresh engine (the game's own statics are not touched)
		public static void Reset()
		{
			building = false;
			assetMode = false;
			foreach (GameObject go in scene.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null)
					DestroyGameObject(go);
			}
			scene.Clear();
			scenes.Clear();
			resources.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			invocations.Clear();
			pressedKeys.Clear();
			previousButton = false;
			hovered = null;
			MousePosition = Vector3.zero;
			MouseButton = false;
			QuitRequested = false;
			Input.mouse = Vector3.zero;
			Input.buttonDown = false;
			Input.buttonUp = false;
			Input.keysDown = new HashSet<KeyCode>();
			Time.delta = 0;
			Time.scaledTime = 0;
			Time.realTime = 0;
			Time.timeScale = 1f;
			Physics.ignoredLayers.Clear();
			Physics.contacts.Clear();
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Application.levelName = "";
			PlayerPrefs.loaded = false;
		}
	}
}
