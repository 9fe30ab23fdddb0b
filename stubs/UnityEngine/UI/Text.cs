// Part of the Unity engine stand-in (not the engine): a uGUI text's state; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		string value = "";

		public virtual string text { get { return value; } set { this.value = value ?? ""; } }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Text t = (Text)copy;
			t.value = value;
			t.fontSize = fontSize;
			t.fontStyle = fontStyle;
			t.alignment = alignment;
			t.lineSpacing = lineSpacing;
			t.supportRichText = supportRichText;
			t.resizeTextForBestFit = resizeTextForBestFit;
			t.horizontalOverflow = horizontalOverflow;
			t.verticalOverflow = verticalOverflow;
		}
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}

	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}
}
