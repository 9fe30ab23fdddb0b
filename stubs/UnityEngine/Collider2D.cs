// Part of the Unity engine stand-in (not the engine): the base of 2D colliders.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		// Whether the world point lies inside this collider's shape.
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}
}
