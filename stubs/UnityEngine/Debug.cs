// Part of the Unity engine stand-in (not the engine): the console log, kept in Host.Log and printed.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) { Write(ToText(message), false); }
		public static void LogError(object message) { Write(ToText(message), true); }

		static string ToText(object message) { return message == null ? "Null" : message.ToString(); }

		static void Write(string text, bool error)
		{
			Engine.log.Add(text);
			if (error) Console.Error.WriteLine(text);
			else Console.WriteLine(text);
		}
	}
}
