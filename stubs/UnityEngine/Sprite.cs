// Part of the Unity engine stand-in (not the engine): a sprite; art is missing, so sprites are blank and named.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		internal Sprite(string name)
		{
			this.name = name;
			texture = new Texture2D(name);
			rect = new Rect(0f, 0f, 100f, 100f);
		}

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public float pixelsPerUnit { get { return 100f; } }
		public Vector2 pivot { get { return new Vector2(rect.width / 2f, rect.height / 2f); } }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite(texture != null ? texture.name : "");
			s.texture = texture;
			s.rect = rect;
			return s;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}
}
