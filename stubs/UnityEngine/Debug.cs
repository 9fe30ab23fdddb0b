// Part of the Unity engine stand-in (not the engine): the console log, kept in Host.Log and printed.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Write(ToText(message), false); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(ToText(message), false); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(ToText(message), true); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Engine.LogException(exception); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void Break() { }

		static string ToText(object message) { return message == null ? "Null" : message.ToString(); }

		static void Write(string text, bool error)
		{
			Engine.log.Add(text);
			if (error) Console.Error.WriteLine(text);
			else Console.WriteLine(text);
		}
	}
}
