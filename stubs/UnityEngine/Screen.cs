// Part of the Unity engine stand-in (not the engine): a fixed 1024x576 landscape screen.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 576; } }
	}
}
