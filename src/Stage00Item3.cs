/*
 * Same arc motion as the layer-1 item at half the speed, raised by an altitude offset, and
 * requeued at 60 degrees on layer 2 once it passes 120.
 */
using UnityEngine;

public class Stage00Item3 : MonoBehaviour {
	public int Layer;
	public float angle;
	public float altitude ;
	public bool reverse ;

	SpriteRenderer render;
	float draw_center ;

	public void Awake() {
		render = GetComponent<SpriteRenderer>();
		// draw_center is negative, so the item sits on the far side of (0, field_center) from the
		// (angcos, angsin) direction, 0.12 beyond field_center.
		draw_center = -SystemControl.work.gw.field_center - 0.12f;
	}

	public void Initialize() {
		DrawItem();

		enabled = true;
		SingletonMonoBehaviour<PrefabManager>.Instance.EnableComponent(this.gameObject, true);
	}

	void Update() {
		if (SystemControl.sys.IsPaused()) return;
		DrawItem() ;
	}

	private void DrawItem() {
		// At 0.06666 degrees per frame, going from 60 to 120 takes about 900 frames.
		if (SystemControl.work.gw.is_scroll) angle += 0.06666f ;
		float item_angle = angle;
		item_angle = 180 - item_angle;
		if (item_angle < 0) item_angle += 360;
		float rot = 90 - item_angle;
		if(rot < 0) rot += 360 ;

		if (angle > 120) {
			SetRestart();
			return ;
		}

		Vector2 offset ;
		// Altitudes 0, 1 and 2 from FrontField lift the item by 0.75, 1.5 and 2.25 above the arc.
		float alt = (altitude + 1)  * 0.75f ;
		offset.x = SubRoutine.angcos(item_angle) * draw_center;
		offset.y = (SubRoutine.angsin(item_angle) * draw_center) + SystemControl.work.gw.field_center + alt;

		transform.position = new Vector3(offset.x, offset.y, transform.position.z);
		transform.rotation = Quaternion.Euler(0, 0, rot) ;

		render.enabled = true;
	}

	private void SetRestart() {
		GameObject go = GameObject.FindGameObjectWithTag("Field");
		FrontField ff = go.GetComponent<FrontField>();

		SetItem(ff, 60, 2);
		SingletonMonoBehaviour<PrefabManager>.Instance.ReleaseGameObject(this.gameObject);
	}

	// Queues the next item on this stage's field; the other stages' items override it.
	protected virtual void SetItem(FrontField ff, float time, int layer) {
		ff.Set00Item(time, layer);
	}


}
