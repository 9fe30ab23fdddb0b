// Part of the Unity engine stand-in (not the engine): the base of uGUI graphics; colour is remembered.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return Engine.UseRectTransform(gameObject); } }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Graphic g = (Graphic)copy;
			g.color = color;
		}
	}
}
