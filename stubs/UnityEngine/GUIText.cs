// Part of the Unity engine stand-in (not the engine): the old screen text component's state; nothing is drawn.
namespace UnityEngine
{
	public sealed class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public Vector2 pixelOffset { get; set; }
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool richText { get; set; } = true;
		public Material material { get; set; }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			GUIText g = (GUIText)copy;
			g.text = text;
			g.fontSize = fontSize;
			g.fontStyle = fontStyle;
			g.pixelOffset = pixelOffset;
			g.color = color;
			g.anchor = anchor;
			g.alignment = alignment;
			g.lineSpacing = lineSpacing;
			g.richText = richText;
		}
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}
}
