// Stand-in for the Unity engine's assets and services (Resources, textures, materials, renderers, sound, TextMesh, PlayerPrefs, Screen, Application, Debug, enums and attributes), written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public static class Resources
	{
		// a registered asset, else <ResourcesFolder>/<path>.png as a Texture2D, else null
		public static Object Load(string path)
		{
			// Only PNG files under the resources folder load, each as a Texture2D; Unity's
			// Resources.Load can return any asset type from the project's Resources folders.
			Object asset;
			if (EngineHost.resources.TryGetValue(path, out asset))
				return asset;
			string folder = EngineHost.ResourcesFolder;
			if (folder == null)
				return null;
			string file = Path.Combine(folder, path + ".png");
			if (!File.Exists(file))
				return null;
			ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
			Texture2D texture = new Texture2D(image.Width, image.Height);
			for (int y = 0; y < image.Height; y++)
			{
				// row 0 of the texture is the bottom row of the image
				int row = image.Height - 1 - y;
				for (int x = 0; x < image.Width; x++)
				{
					int i = (row * image.Width + x) * 4;
					texture.pixels[y * image.Width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			int slash = path.LastIndexOf('/');
			texture.name = slash < 0 ? path : path.Substring(slash + 1);
			return texture;
		}
	}

	public class Texture : Object
	{
		internal int textureWidth;
		internal int textureHeight;

		public int anisoLevel = 1;
		public FilterMode filterMode = FilterMode.Bilinear;

		public int width
		{
			get { return textureWidth; }
		}

		public int height
		{
			get { return textureHeight; }
		}
	}

	public class Texture2D : Texture
	{
		internal Color[] pixels;

		public Texture2D(int width, int height)
		{
			textureWidth = width;
			textureHeight = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = new Color(1, 1, 1, 1);
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height)
		{
		}

		int Index(int x, int y)
		{
			x = Math.Max(0, Math.Min(textureWidth - 1, x));
			y = Math.Max(0, Math.Min(textureHeight - 1, y));
			return y * textureWidth + x;
		}

		// y counts from the bottom row, as in the engine
		public Color GetPixel(int x, int y)
		{
			return pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = color;
		}

		/// <summary>
		/// Empty here because pixels are read straight from the array; Unity's Apply uploads the
		/// changed pixels to the graphics card.
		/// </summary>
		public void Apply()
		{
		}
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		Texture GetTexture(string propertyName)
		{
			Texture t;
			textures.TryGetValue(propertyName, out t);
			return t;
		}
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		List<Material> instances = new List<Material>();

		public bool enabled = true;

		// the renderer's own copy of a shared material, made once, as the engine does
		Material Instance(int index)
		{
			if (shared[index] == null || instances.Contains(shared[index]))
				return shared[index];
			Material m = new Material(shared[index]);
			m.name = shared[index].name + " (Instance)";
			shared[index] = m;
			instances.Add(m);
			return m;
		}

		public Material material
		{
			get
			{
				if (shared.Length == 0)
				{
					shared = new Material[] { new Material() };
					instances.Add(shared[0]);
				}
				return Instance(0);
			}
			set { sharedMaterial = value; }
		}

		public Material sharedMaterial
		{
			get { return shared.Length == 0 ? null : shared[0]; }
			set
			{
				if (shared.Length == 0)
					shared = new Material[1];
				shared[0] = value;
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++)
					Instance(i);
				return (Material[])shared.Clone();
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}

		internal override void CopyFrom(Component source)
		{
			Renderer r = (Renderer)source;
			enabled = r.enabled;
			shared = (Material[])r.shared.Clone();
		}
	}

	public class TextMesh : Component
	{
		public string text = "";

		internal override void CopyFrom(Component source)
		{
			text = ((TextMesh)source).text;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			if (clip == null)
				return;
			// No sound plays here, and isPlaying stays true until Stop, whereas Unity's turns
			// false when a non-looping clip ends.
			playing = true;
			Debug.Log("sound: play " + clip.name + " on " + gameObject.name);
		}

		public void Stop()
		{
			playing = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			// Only logs the name here; position and volume are ignored, where Unity plays the clip
			// at that point and volume.
			if (clip != null)
				Debug.Log("sound: " + clip.name);
		}

		internal override void CopyFrom(Component source)
		{
			clip = ((AudioSource)source).clip;
			volume = ((AudioSource)source).volume;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		internal static bool loaded;

		static Dictionary<string, int> Values
		{
			get
			{
				if (!loaded)
				{
					loaded = true;
					values.Clear();
					if (File.Exists(EngineHost.PrefsFile))
					{
						foreach (string line in File.ReadAllLines(EngineHost.PrefsFile))
						{
							int eq = line.LastIndexOf('=');
							int v;
							if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v))
								values[line.Substring(0, eq)] = v;
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			int v;
			Values.TryGetValue(key, out v);
			return v;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(EngineHost.PrefsFile, lines);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public static class Screen
	{
		public static int width
		{
			// Fixed at 1280 by 720 here, where Unity reports the real screen or window size.
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}

		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		internal static string levelName = "";

		public static string loadedLevelName
		{
			get { return levelName; }
		}

		public static bool isEditor
		{
			// Always false here; Unity gives true when running in the Editor.
			get { return false; }
		}

		// takes effect at the end of the frame
		public static void LoadLevel(string name)
		{
			EngineHost.pendingLevel = name;
		}

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			// the engine writes the preferences when the application quits
			PlayerPrefs.Save();
			Debug.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message == null ? "Null" : message.ToString());
		}
	}
}
