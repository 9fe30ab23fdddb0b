/*
 * Moves one sprite along an arc around a point just below the field centre while the field
 * scrolls. Its radius offset is smaller than Stage04Item2's and its angle step is a quarter as
 * large. Awake caches the renderer, the transform and the negative radius. The caller sets the
 * Work names, Layer and start angle before Initialize draws the first frame. Update then redraws
 * on each unpaused frame until the end angle is passed.
 */
using System;
using UnityEngine;

public class Stage04Item3 : MonoBehaviour {

	public struct Work {
		public string usesprite_filename;
		public string filename;
		public int Layer;
		public float angle;
		public bool reverse;

		public SpriteRenderer render;
		public Sprite[] sprites;
		public float draw_center;
		public Transform trans;
	}
	public Work work;

	public void Awake() {
		work.render = GetComponent<SpriteRenderer> ();
		work.draw_center = -SystemControl.work.gw.field_center - 0.12f;
		work.trans = transform;
	}
		
	public void Initialize() {
		
		work.sprites = Resources.LoadAll<Sprite>(work.usesprite_filename);
		work.render.sprite = Array.Find<Sprite>(work.sprites,(sprite) => { return sprite.name.Equals(work.filename);});

		work.render.sortingOrder = 4 - work.Layer;

		// This first draw also advances the angle if the field is already scrolling.
		DrawItem ();
		enabled = true;

		SingletonMonoBehaviour<PrefabManager>.Instance.EnableComponent(gameObject,true);
	}
	
	void Update () {
		if (SystemControl.sys.IsPaused()) return;
		DrawItem ();
	}
	//描画
	void DrawItem() {

		if (SystemControl.work.gw.is_scroll) {
			// At this step, a start angle of 0 passes the 135 limit after about 4050 scrolling
			// frames.
			work.angle += 0.03333f;
		}

		float	item_angle = work.angle;
		item_angle = 180.0f-item_angle;
		if (item_angle < 0) item_angle+=360.0f;

		// Turns the sprite to follow the arc. For angle 0, item_angle is 180 and sp_ang is
		// 90 - 180 + 360 = 270.
		float	sp_ang = 90.0f-item_angle;
		if (sp_ang < 0) sp_ang+=360.0f;

		if (work.angle > 135.0f) {
			SetRestart ();
			return;
		}

		Vector2	pos;

		pos.x = SubRoutine.angcos (item_angle) * work.draw_center;
		// The arc centre sits 0.2 below the field centre on y only; x stays centred on 0.
		pos.y = SubRoutine.angsin (item_angle) * work.draw_center + SystemControl.work.gw.field_center-0.2f;

		work.trans.position = new Vector3 (pos.x,pos.y,work.trans.position.z);
		work.trans.rotation = Quaternion.Euler (0, 0, sp_ang);

		work.render.enabled = true;
	}

	void SetRestart() {
		// The field is told to set up the next item with 45 and 2 before this object is released
		// to the pool.
		GameObject.FindGameObjectWithTag("Field").GetComponent<FrontField> ().Set04Item(45,2);
		SingletonMonoBehaviour<PrefabManager>.Instance.ReleaseGameObject(gameObject);
	}

}
