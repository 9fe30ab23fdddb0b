// Part of the Unity engine stand-in (not the engine): key codes.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Mouse0 = 323
	}
}
