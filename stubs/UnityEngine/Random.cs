// Stand-in for Unity's engine (UnityEngine): Random, a seedable System.Random behind it.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int s) { rng = new System.Random(s); }
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		// Integer form: max exclusive, min returned when max <= min.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
