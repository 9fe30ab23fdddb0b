// Part of the Unity engine stand-in (not the engine): what a renderer remembers; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool enabledFlag = true;
		Material shared;
		Material instance;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public bool isVisible { get { return enabledFlag && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }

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
			set
			{
				shared = value;
				instance = value;
			}
		}

		public Material sharedMaterial
		{
			get
			{
				if (shared == null) shared = new Material("Default");
				return shared;
			}
			set
			{
				shared = value;
				instance = null;
			}
		}

		public Material[] materials { get { return new Material[] { material }; } set { material = value != null && value.Length > 0 ? value[0] : null; } }
		public Material[] sharedMaterials { get { return new Material[] { sharedMaterial }; } set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; } }

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			Renderer r = (Renderer)copy;
			r.enabledFlag = enabledFlag;
			r.shared = shared;
			r.instance = null;
			r.sortingOrder = sortingOrder;
			r.sortingLayerName = sortingLayerName;
			r.sortingLayerID = sortingLayerID;
		}
	}
}
