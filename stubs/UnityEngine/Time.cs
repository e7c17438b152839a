// Stand-in for UnityEngine's Time: simulated clock advanced by Engine.Step; timeScale scales time/deltaTime.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f, levelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This is fixed at 0.02 and read-only here, whereas Unity lets it be set.
		/// </summary>
		public static float fixedDeltaTime { get; } = 0.02f;
		public static int frameCount { get; private set; }

		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * scale;
			time += deltaTime;
		}

		internal static void LevelLoaded() { levelLoadTime = time; }

		internal static void ResetAll()
		{
			scale = 1f;
			levelLoadTime = time = deltaTime = 0f;
			frameCount = 0;
		}
	}
}
