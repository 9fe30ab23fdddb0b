// Part of the Unity engine stand-in (not the engine): a sprite renderer's state; nothing is drawn.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			SpriteRenderer s = (SpriteRenderer)copy;
			s.sprite = sprite;
			s.color = color;
		}
	}
}
