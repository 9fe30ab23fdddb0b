// Part of the Unity engine stand-in (not the engine): a UI canvas; nothing is drawn.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public float scaleFactor { get; set; } = 1f;
		public float planeDistance { get; set; } = 100f;

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Canvas c = (Canvas)copy;
			c.renderMode = renderMode;
			c.worldCamera = (Camera)cloner.Map(worldCamera);
			c.sortingOrder = sortingOrder;
			c.sortingLayerName = sortingLayerName;
			c.scaleFactor = scaleFactor;
			c.planeDistance = planeDistance;
		}
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}
}
