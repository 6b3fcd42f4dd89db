// Stand-in for the Unity engine's Time (frame time scaled by timeScale, real time not), written for this project.
namespace UnityEngine
{
	public static class Time
	{
		internal static float delta;
		internal static double scaledTime;
		internal static double realTime;
		static float scale = 1f;

		public static float deltaTime
		{
			get { return delta; }
		}

		public static float time
		{
			get { return (float)scaledTime; }
		}

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)realTime; }
		}
	}
}
