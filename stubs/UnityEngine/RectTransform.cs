// Part of the Unity engine stand-in (not the engine): the transform of a UI object.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
	}
}
