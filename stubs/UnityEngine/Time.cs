// Stand-in for UnityEngine.Time (Unity engine): game and real time, advanced only by PlayerLoop.Frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double gameTime;
		internal static double realTime;
		private static float scale = 1f;

		public static float time { get { return (float)Time.gameTime; } }
		public static float realtimeSinceStartup { get { return (float)Time.realTime; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return Time.scale; }
			set { Time.scale = value; }
		}

		internal static void Advance(float step)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = step;
			// No cap here, unlike Unity, which limits deltaTime to Time.maximumDeltaTime.
			Time.deltaTime = step * Time.scale;
			Time.realTime += step;
			Time.gameTime += step * Time.scale;
		}

		internal static void Reset()
		{
			Time.gameTime = 0;
			Time.realTime = 0;
			Time.scale = 1f;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0;
		}
	}
}
