// Part of the Unity engine stand-in (not the engine): random numbers.
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random generator = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}
}
