using UnityEngine;

/// <summary>
/// Attaching this script to a camera makes it possible to link the size of its viewport
/// to that of an object in the game world. For example, it's possible to have a mini-map
/// in the corner of the screen by using this script.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam;
	
	
	void Start ()
	{
		mCam = camera;
		
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen y grows upward, so bottom-right gives the lower edge. All values are screen
			// fractions: tl.x 200 on an 800-wide screen gives x 0.25.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				 (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Follows the viewport's height fraction: fullSize 1 and a quarter-height rect give
			// 0.25.
			float pixelSize = (fullSize * rect.height);
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != pixelSize) mCam.orthographicSize = pixelSize;
		}
	}
}
