// Stand-in for the Android native plug-in's AndroidNative calls: the share intent is logged, and the app is suspended and resumed as when the share app opens.
using UnityEngine;

public static class AndroidNative
{
	public static void SetLogLevel(int level)
	{
	}

	public static void StartShareIntent(string caption, string message, string subject, string media, string filter)
	{
		Debug.Log("StartShareIntent " + filter + ": " + caption + " / " + message + " / " + subject + " (image " + (media == null ? 0 : media.Length) + " base64 chars)");
		Host.Suspend();
		Host.ResumeApp();
	}
}
