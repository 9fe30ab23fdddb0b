// Part of the Unity engine stand-in (not the engine): Java classes; only the game's JavaSubRoutine.GetLocale answers.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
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

		public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
