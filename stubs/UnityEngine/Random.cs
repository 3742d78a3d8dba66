// Stand-in for Unity's Random: Range over one seeded System.Random, reseeded with 0 whenever the
// host resets the world, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random(0);

		static Random()
		{
			Host.Resetting += () => _random = new System.Random(0);
		}

		/// <summary>Ints: max is excluded (Range(0, 2) gives 0 or 1); equal bounds give min.</summary>
		public static int Range(int min, int max)
		{
			if (min < max)
				return _random.Next(min, max);
			if (min > max)
				return max + 1 + _random.Next(min - max);
			return min;
		}

		/// <summary>Floats: anywhere between the bounds, in either order.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}
	}
}
