// Part of the Unity engine stand-in (not the engine): game time, advanced 1/60 s per frame.
using System.Diagnostics;

namespace UnityEngine
{
	public sealed class Time
	{
		internal const float FrameSeconds = 1f / 60f;

		static readonly Stopwatch sinceStartup = Stopwatch.StartNew();
		internal static double timeExact;
		static double unscaledExact;
		internal static double levelLoadTime;
		static int frames;
		static float scale = 1f;

		public static float time { get { return (float)timeExact; } }
		public static float unscaledTime { get { return (float)unscaledExact; } }
		public static float timeSinceLevelLoad { get { return (float)(timeExact - levelLoadTime); } }
		public static float deltaTime { get { return FrameSeconds * scale; } }
		public static float unscaledDeltaTime { get { return FrameSeconds; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.333f;
		public static float fixedTime { get { return time; } }
		public static int frameCount { get { return frames; } }
		public static int renderedFrameCount { get { return frames; } }
		public static float realtimeSinceStartup { get { return (float)sinceStartup.Elapsed.TotalSeconds; } }
		public static int captureFramerate { get; set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			frames++;
			timeExact += (double)FrameSeconds * scale;
			unscaledExact += FrameSeconds;
		}

		internal static void Reset()
		{
			frames = 0;
			timeExact = 0;
			unscaledExact = 0;
			levelLoadTime = 0;
			scale = 1f;
		}
	}
}
