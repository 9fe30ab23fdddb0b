using UnityEngine;

/// <summary>
/// Sits on the MainCamera. Initialize puts the camera back where it started; SetSwing shakes it for a
/// number of frames, on each axis that is switched on, by up to its range in sprite pixels (1/100
/// unit), and the shake dies down back to the start position.
/// </summary>
public class CameraControl : MonoBehaviour {

	public struct SwingWork {
		public int time;		// 揺れる全フレーム数
		public int count;		// 残りフレーム数
		public bool swing_x;
		public float range_x;
		public bool swing_y;
		public float range_y;
	}
	public SwingWork work;

	const float PIXEL = 0.01f;

	Vector3 start_position;

	public void Awake() {
		start_position = transform.position;
	}

	public void Initialize() {
		work.time = 0;
		work.count = 0;
		transform.position = start_position;
	}

	public void SetSwing(int time, bool swing_x, int range_x, bool swing_y, int range_y) {
		work.time = time;
		work.count = time;
		work.swing_x = swing_x;
		work.range_x = range_x * PIXEL;
		work.swing_y = swing_y;
		work.range_y = range_y * PIXEL;
	}

	void Update() {
		if (SystemControl.sys.IsPaused()) return;
		if (work.count <= 0) return;

		work.count--;
		// Swings to alternate sides, shrinking to nothing on the last frame.
		float rate = (float)work.count / work.time;
		float side = ((work.count & 1) == 0) ? 1.0f : -1.0f;
		Vector3 offset = Vector3.zero;
		if (work.swing_x) offset.x = work.range_x * rate * side;
		if (work.swing_y) offset.y = work.range_y * rate * side;
		transform.position = start_position + offset;
	}
}
