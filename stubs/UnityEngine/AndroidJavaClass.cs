// Part of the Unity engine stand-in (not the engine): Java classes; only the game's JavaSubRoutine.GetLocale answers.
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className.EndsWith(".JavaSubRoutine") && methodName == "GetLocale" && typeof(T) == typeof(string))
				return (T)(object)RegionInfo.CurrentRegion.TwoLetterISORegionName;
			Debug.Log("AndroidJavaClass " + className + "." + methodName + " is not available here");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
