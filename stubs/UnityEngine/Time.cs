// Stand-in for Unity's engine (UnityEngine): Time, the simulated clock EngineHost advances.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		static float _timeScale = 1;
		public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0 ? 0 : value; } }

		internal static void Advance(float real)
		{
			frameCount++;
			realtimeSinceStartup += real;
			// Uncapped, unlike Unity, which limits deltaTime to Time.maximumDeltaTime.
			deltaTime = real * _timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = fixedTime = 0;
			frameCount = 0; fixedDeltaTime = 0.02f; _timeScale = 1;
		}
	}
}
