// Stand-in for UnityEngine.Random (Unity 4): seedable (Engine.Reset sets seed 0, so runs repeat).
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random generator = new System.Random(0);
		static int currentSeed;

		internal static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		// In [0, 1].
		private static float value
		{
			get { return (float)(generator.Next(0, 1 << 24) / (double)((1 << 24) - 1)); }
		}

		// min inclusive, max exclusive (min if max <= min).
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		// Both ends inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}
	}
}
