// Part of the Unity engine stand-in (not the engine): an orthographic camera's view over the 1024x576 screen.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
		}

		public float aspect { get { Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; } }

		// The first enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.ActiveComponents())
				{
					Camera cam = c as Camera;
					if (cam != null && cam.enabled && cam.CompareTag("MainCamera")) return cam;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect p = pixelRect;
			float vx = p.width > 0f ? (position.x - p.x) / p.width : 0f;
			float vy = p.height > 0f ? (position.y - p.y) / p.height : 0f;
			return ViewportToWorldPoint(new Vector3(vx, vy, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect p = pixelRect;
			return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			// Always an orthographic projection around the camera, whereas Unity also projects for
			// perspective cameras.
			Vector3 local = new Vector3((position.x * 2f - 1f) * orthographicSize * aspect, (position.y * 2f - 1f) * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = orthographicSize;
			float w = orthographicSize * aspect;
			return new Vector3(w != 0f ? (local.x / w + 1f) / 2f : 0f, h != 0f ? (local.y / h + 1f) / 2f : 0f, local.z);
		}

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Camera c = (Camera)copy;
			c.orthographicSize = orthographicSize;
			c.nearClipPlane = nearClipPlane;
			c.rect = rect;
		}
	}
}
