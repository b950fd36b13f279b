// Stand-in for UnityEngine.Random (Unity engine): seeded random numbers (PlayerLoop.Reset reseeds).
namespace UnityEngine
{
	public static class Random
	{
		internal static System.Random generator = new System.Random(0);

		public static float Range(float min, float max)
		{
			return min + (float)Random.generator.NextDouble() * (max - min);
		}

		// The upper bound is excluded, as in Unity.
		public static int Range(int min, int max)
		{
			return max <= min ? min : Random.generator.Next(min, max);
		}
	}
}
