// Part of the Unity engine stand-in (not the engine): game time, advanced 1/60 s per frame.
using System.Diagnostics;

namespace UnityEngine
{
	public sealed class Time
	{
		internal const float FrameSeconds = 1f / 60f;

		static readonly Stopwatch sinceStartup = Stopwatch.StartNew();
		internal static double timeExact;
		static int frames;
		static float scale = 1f;

		/// <summary>
		/// Always 1/60 s times timeScale in this stub; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return FrameSeconds * scale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get { return frames; } }
		public static float realtimeSinceStartup { get { return (float)sinceStartup.Elapsed.TotalSeconds; } }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			frames++;
			timeExact += (double)FrameSeconds * scale;
		}

		internal static void Reset()
		{
			frames = 0;
			timeExact = 0;
			scale = 1f;
		}
	}
}
