// Part of the Unity engine stand-in (not the engine): the old screen text component's state; nothing is drawn.
namespace UnityEngine
{
	public sealed class GUIText : Behaviour
	{
		public int fontSize { get; set; }
		public Vector2 pixelOffset { get; set; }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			GUIText g = (GUIText)copy;
			g.fontSize = fontSize;
			g.pixelOffset = pixelOffset;
		}
	}
}
