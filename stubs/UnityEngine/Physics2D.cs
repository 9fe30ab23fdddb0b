// Part of the Unity engine stand-in (not the engine): point queries against the 2D colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Physics2D
	{
		public const int DefaultRaycastLayers = -5;

		// Among enabled colliders on active objects under the point, the most recently created one.
		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			Collider2D[] all = OverlapPointAll(point, layerMask);
			return all.Length > 0 ? all[0] : null;
		}

		// Newest first.
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Component c in Engine.ActiveComponents())
			{
				Collider2D col = c as Collider2D;
				if (col == null || !col.enabled || (layerMask & (1 << col.gameObject.layer)) == 0) continue;
				if (col.OverlapPoint(point)) found.Add(col);
			}
			found.Reverse();
			return found.ToArray();
		}
	}
}
