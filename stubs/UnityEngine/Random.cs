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
	}
}
