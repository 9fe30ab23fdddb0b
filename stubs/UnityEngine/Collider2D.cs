// Part of the Unity engine stand-in (not the engine): the base of 2D colliders.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		// Whether the world point lies inside this collider's shape.
		public virtual bool OverlapPoint(Vector2 point) { return false; }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			((Collider2D)copy).isTrigger = isTrigger;
		}
	}
}
