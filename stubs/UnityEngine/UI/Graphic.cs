// Part of the Unity engine stand-in (not the engine): the base of uGUI graphics; colour and material are remembered.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		Material mat;

		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return Engine.UseRectTransform(gameObject); } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

		public virtual Material material
		{
			get
			{
				if (mat == null) mat = new Material("Default UI Material");
				return mat;
			}
			set { mat = value; }
		}

		public void SetAllDirty() { }
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			Color c = color;
			c.a = alpha;
			color = c;
		}

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Graphic g = (Graphic)copy;
			g.color = color;
			g.raycastTarget = raycastTarget;
			g.mat = mat;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}
}
