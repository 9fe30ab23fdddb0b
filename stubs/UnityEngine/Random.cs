// Part of the Unity engine stand-in (not the engine): random numbers.
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		// The upper bound is excluded for ints and included for floats.
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static float value { get { return (float)generator.NextDouble(); } }
		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = generator.NextDouble() * 2.0 * System.Math.PI;
				double r = System.Math.Sqrt(generator.NextDouble());
				return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
			}
		}
	}
}
