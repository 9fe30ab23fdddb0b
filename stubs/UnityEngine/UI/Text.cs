// Part of the Unity engine stand-in (not the engine): a uGUI text's state; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		string value = "";

		public virtual string text { get { return value; } set { this.value = value ?? ""; } }
		public int fontSize { get; set; } = 14;

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Text t = (Text)copy;
			t.value = value;
			t.fontSize = fontSize;
		}
	}
}
