// Part of the Unity engine stand-in (not the engine): the phone's activity indicator and vibration, logged.
namespace UnityEngine
{
	public sealed class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Engine.Log("Handheld.SetActivityIndicatorStyle " + style); }
		public static void StartActivityIndicator() { Engine.Log("Handheld.StartActivityIndicator"); }
		public static void StopActivityIndicator() { Engine.Log("Handheld.StopActivityIndicator"); }
		public static void Vibrate() { Engine.Log("Handheld.Vibrate"); }
	}

	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3
	}
}
