// Part of the Unity engine stand-in (not the engine): a box collider, tested against points in its own local space.
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 world = new Vector3(point.x, point.y, transform.position.z);
			Vector3 local = transform.InverseTransformPoint(world);
			Vector3 s = transform.lossyScale;
			if (s.x == 0f || s.y == 0f) return false;
			return Mathf.Abs(local.x - offset.x) <= Mathf.Abs(size.x) / 2f && Mathf.Abs(local.y - offset.y) <= Mathf.Abs(size.y) / 2f;
		}

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			BoxCollider2D b = (BoxCollider2D)copy;
			b.size = size;
			b.offset = offset;
		}
	}
}
