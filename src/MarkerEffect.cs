using UnityEngine;

/// <summary>
/// The burst at the judge marker on a GOOD, GREAT or PERFECT (pooled prefabs MarkerEffect/*).
/// Initialize places it where HitCheck draws the marker and starts it; it grows and fades for the
/// rating's frames, then gives itself back to the pool.
/// </summary>
public class MarkerEffect : MonoBehaviour {

	public struct EffectWork {
		public int judge;
		public int time;		// 経過フレーム
	}
	public EffectWork work;

	/// <summary>
	/// Frames and growth indexed by SubRoutine.JudgeType; MISS and BAD get none.
	/// </summary>
	static readonly int[] EffectFrame = new int[] { 0, 0, 12, 16, 20 };
	static readonly float[] EffectScale = new float[] { 0.0f, 0.0f, 0.3f, 0.5f, 0.8f };

	SpriteRenderer render;

	public void Awake() {
		render = GetComponent<SpriteRenderer>();
	}

	public void Initialize(int judge) {
		work.judge = Mathf.Clamp(judge, (int)SubRoutine.JudgeType.MISS, (int)SubRoutine.JudgeType.PERFECT);
		work.time = 0;

		// Placed as HitCheck.DrawItem places the judge marker.
		float angle = HitCheck.MarkerAngle;
		float rot = 90.0f - angle;
		if (rot < 0) rot += 360.0f;
		float distance = -SystemControl.work.gw.field_center - 0.6f;
		Vector2 pos;
		pos.x = SubRoutine.angcos(angle) * distance;
		pos.y = SubRoutine.angsin(angle) * distance + SystemControl.work.gw.field_center;
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, rot);

		enabled = true;
		SingletonMonoBehaviour<PrefabManager>.Instance.EnableComponent(gameObject, true);
		DrawEffect();
	}

	void Update() {
		if (SystemControl.sys.IsPaused()) return;

		if (++work.time >= EffectFrame[work.judge]) {
			SingletonMonoBehaviour<PrefabManager>.Instance.ReleaseGameObject(gameObject);
			return;
		}
		DrawEffect();
	}

	void DrawEffect() {
		float rate = (EffectFrame[work.judge] == 0) ? 1.0f : (float)work.time / EffectFrame[work.judge];
		float scale = 1.0f + EffectScale[work.judge] * rate;
		transform.localScale = new Vector3(scale, scale, 1.0f);
		Color c = render.color;
		render.color = new Color(c.r, c.g, c.b, 1.0f - rate);
	}
}
