// Part of the Unity engine stand-in (not the engine): a sprite; art is missing, so sprites are blank and named.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		internal Sprite(string name)
		{
			this.name = name;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(texture != null ? texture.name : ""); }
	}
}
