// Part of the Unity engine stand-in (not the engine): what a renderer remembers; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool enabledFlag = true;
		Material shared;
		Material instance;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		// The renderer's own copy, made on first use.
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = shared != null ? new Material(shared) : new Material("Default");
					shared = instance;
				}
				return instance;
			}
		}

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			Renderer r = (Renderer)copy;
			r.enabledFlag = enabledFlag;
			r.shared = shared;
			r.instance = null;
			r.sortingOrder = sortingOrder;
			r.sortingLayerName = sortingLayerName;
		}
	}
}
