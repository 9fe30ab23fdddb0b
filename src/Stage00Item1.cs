/*
 * Moves a layer-0 item along an arc around (0, field_center) by turning the time left before its
 * spawn time into a display angle each frame. When that angle drops below 60 (or rises above 120
 * when reversed), it queues a successor 2.123 s later through FrontField and returns itself to the
 * pool.
 */
using UnityEngine;

public class Stage00Item1 : MonoBehaviour {

	public string usesprite_filename ;
	public string filename ;
	public int Layer ;
	public float time;
	public bool reverse ;

	SpriteRenderer render;
	Sprite[] sprites;
	float draw_center ;


	public void Awake() {
		render = GetComponent<SpriteRenderer>();
		draw_center = -SystemControl.work.gw.field_center - 0.3f;
	}

	public void Initialize() {
		string sprite_path = usesprite_filename + "/Texture/" + filename;
		render.sprite = Resources.Load<Sprite>(sprite_path);
		render.sortingOrder = 4 - Layer ;

		DrawItem();

		enabled = true;
		SingletonMonoBehaviour<PrefabManager>.Instance.EnableComponent(this.gameObject, true);
	}

	void Update() {
		if (SystemControl.sys.IsPaused()) return;
		if (time == 0) return; // *** 最初

		DrawItem() ;
	}

	private void DrawItem() {
		float item_angle = MakeTimeToDisplayAngle();

		if(reverse) item_angle = 180 - item_angle ;
		if (item_angle < 0) item_angle += 360;
		// rot turns the sprite to follow the arc: an item at 150 degrees gets -60, wrapped to 300.
		float rot = 90 - item_angle;
		if(rot < 0) rot += 360 ;

		if(!reverse) {
			if (item_angle < 60) {
				SetRestart();
				return ;
			}
		} else {
			if (item_angle > 120) {
				SetRestart();
				return ;
			}
		}

		Vector2 offset ;
		offset.x = SubRoutine.angcos(item_angle) * draw_center;
		offset.y = (SubRoutine.angsin(item_angle) * draw_center) + SystemControl.work.gw.field_center;

		transform.position = new Vector3(offset.x, offset.y, transform.position.z);
		transform.rotation = Quaternion.Euler(0, 0, rot) ;

		render.enabled = true;
	}

	void SetRestart() {
		GameObject go = GameObject.FindGameObjectWithTag("Field");
		FrontField ff = go.GetComponent<FrontField>();

		SetItem(ff, time + 2.123f, 0);
		SingletonMonoBehaviour<PrefabManager>.Instance.ReleaseGameObject(this.gameObject);
	}

	// Queues the next item on this stage's field; the other stages' items override it.
	protected virtual void SetItem(FrontField ff, float time, int layer) {
		ff.Set00Item(time, layer);
	}


	/// <summary>
	/// distance grows by 500 for each second until time, plus the distance of HitCheck.MarkerAngle,
	/// so at time == proc_time the item sits at the marker's distance; the C# remainder can be
	/// negative, hence the +360.
	/// </summary>
	public float MakeTimeToDisplayAngle() {
		float angle = 0.0f;

		float marker_distance = SubRoutine.Angle2Distance(HitCheck.MarkerAngle);

		const float first_distance = 500.0f;
		float master_time = time - SystemControl.proc_time;
		float distance = (master_time * first_distance) + marker_distance;

		angle = distance / ItemManager.ITEM_DIS2ANG % 360;
		if (angle < 0) angle += 360;
		if (angle > 360) angle -= 360;

		return angle;
	}

	private float GetScrollSpeed() {
		return Get1BeatDistance() / 2000 ;
	}

	private float Get1BeatDistance() {
		return Get1MeasureDistance() / SystemControl.work.gw.stage_beat;
	}

	/// <summary>
	/// With bpm 120 and beat 4, a measure lasts (240/120) * (4/4) = 2 s, giving SEC1DISTANCE * 2.
	/// </summary>
	private float Get1MeasureDistance() {
		float sec = ((240.0f / SystemControl.work.gw.stage_bpm) * (SystemControl.work.gw.stage_beat / 4.0f));
		return ItemManager.SEC1DISTANCE * sec ;
	}

}
