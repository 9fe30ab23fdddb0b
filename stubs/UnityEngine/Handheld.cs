// Part of the Unity engine stand-in (not the engine): the phone's activity indicator, logged.
namespace UnityEngine
{
	public sealed class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Engine.Log("Handheld.SetActivityIndicatorStyle " + style); }
		public static void StartActivityIndicator() { Engine.Log("Handheld.StartActivityIndicator"); }
		public static void StopActivityIndicator() { Engine.Log("Handheld.StopActivityIndicator"); }
	}

	public enum AndroidActivityIndicatorStyle
	{
		Small = 2
	}
}
