/*
 * Moves one sprite along a circular arc around the field centre while the field scrolls. Awake
 * caches the renderer, the transform and a negative radius. The caller fills the Work names, Layer
 * and start angle before calling Initialize, which picks the sprite and draws the first frame.
 * Update then redraws on each unpaused frame until the arc ends.
 */
using System;
using UnityEngine;

public class Stage04Item2 : MonoBehaviour {

	public struct Work {
		public string usesprite_filename;
		public string filename;
		public int Layer;
		public float angle;
		public float time;
		public bool reverse;

		public SpriteRenderer render;
		public Sprite[] sprites;
		public float draw_center;
		public Transform trans;
	}
	public Work work;

	public void Awake() {
		work.render = GetComponent<SpriteRenderer> ();
		work.draw_center = -SystemControl.work.gw.field_center - 0.3f;
		work.trans = transform;
	}
		
	public void Initialize() {
	
		work.sprites = Resources.LoadAll<Sprite>(work.usesprite_filename);
		work.render.sprite = Array.Find<Sprite>(work.sprites,(sprite) => { return sprite.name.Equals(work.filename);});

		// Higher Layer values give a lower sorting order: Layer 0 sorts at 4 and Layer 1 at 3.
		work.render.sortingOrder = 4 - work.Layer;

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
			work.angle += 0.13333f;
		}
	
		float	item_angle = work.angle;
		item_angle = 180.0f-item_angle;
		if (item_angle < 0) item_angle+=360.0f;

		float	sp_ang = 90.0f-item_angle;
		if (sp_ang < 0) sp_ang+=360.0f;

		// This check runs after the angle step but before positioning, so the frame that passes
		// 120 is not drawn. At 0.13333 per scrolling frame, a start angle of 0 lasts about 900
		// frames.
		if (work.angle > 120.0f) {
			SetRestart ();
			return;
		}

		Vector2	pos;

		pos.x = SubRoutine.angcos (item_angle) * work.draw_center;
		pos.y = SubRoutine.angsin (item_angle) * work.draw_center + SystemControl.work.gw.field_center;

		work.trans.position = new Vector3 (pos.x,pos.y,work.trans.position.z);
		work.trans.rotation = Quaternion.Euler (0, 0, sp_ang);

		work.render.enabled = true;
	}

	void SetRestart() {
		// Asks the field to set up the next item first, then returns this object to the pool.
		GameObject.FindGameObjectWithTag("Field").GetComponent<FrontField> ().Set04Item(60,1);
		SingletonMonoBehaviour<PrefabManager>.Instance.ReleaseGameObject(gameObject);
	}

}
