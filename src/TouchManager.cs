/*
 * Tracks up to five touches, or three mouse buttons off phones, in a fixed slot array and updates
 * a state per slot each frame. On phones a slot is chosen by fingerId, elsewhere by mouse button
 * index. IsStateArray, GetPos and GetObject read the slots. GetObject turns touch points into 2D
 * collider hits through the MainCamera. GetTouchObject pairs a press with a release to detect a
 * tap on one object. The query methods go through SystemControl.touch, so that instance must be
 * registered.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TouchManager : MonoBehaviour {
	/// <summary>
	/// On phones UPCNT lasts one frame, because TouchEvent resets such slots on the next update.
	/// CLICK and FLICK are never assigned in this class.
	/// </summary>
	public enum touch_type {
		UP,		//	指が離れているか、指が離れて一定数のフレームが経過した状態
		UPCNT,	//	指が離れた瞬間
		DOWN,	//	指が触れた瞬間
		DOWNCNT,//	指が触れていて、一定数のフレームが経過した状態
		STAY,	//	指が触れていて、一定数のフレームが経過していない状態かつ移動していない状態
		FLICK,	//	指が触れていて、一定数のフレームが経過していない状態かつ移動している状態
		MOVE,	//	指が触れていて、一定数のフレームが経過したかつ移動している状態
		CLICK,
		MAX,
	};

	public enum pos_type {
		NEW,
		OLD,
		NOW,
		MAX,
	};

	public enum angdis_type {
		FROMOLD,
		FROMDOWN,
		MAX,
	};

	public struct TouchData {
		public int id;			//	識別子
		public touch_type state;//	タッチ状況
		public float down_x,down_y;		//	タッチ開始位置
		public float old_x,old_y;		//	最後のタッチ位置
		public float new_x,new_y;		//	現在のタッチ位置
		public float now_x,now_y;		//	指を置いてないときの位置
		/// <summary>
		/// Holds the TickCount in milliseconds of the last press or move, compared against the 499
		/// ms limits.
		/// </summary>
		public long down_time;	//	タッチ持続時間
		public long click_count;//	クリックカウント
	};

	/// <summary>
	/// Sizes the slot array; fingerIds at or above it are ignored.
	/// </summary>
	public static int MAX_THUMB = 5;
	public TouchData[] touch;

	public int touch_id;
	public GameObject touch_object;

	public int touch_count;		//	触れている指の数
	
	//	dpi変数
	float dpi;

	// Use this for initialization
	public void Awake () {
		// Allocated in Awake, so the slots exist before any Start or Update runs.
		touch = new TouchData[MAX_THUMB];
		for( int i=0; i<MAX_THUMB; ++i ) {
			touch[i] = new TouchData();
			// reset sets id to -1, which IsStateArray treats as an unused slot; `click_count` and
			// `now_x`/`now_y` are left as they are.
			reset(i);
		}
		touch_id = 0;
		touch_object = null;

		Input.multiTouchEnabled = true;
	}
	
	// Update is called once per frame
	public void Update () {
		if ( (Application.platform == RuntimePlatform.IPhonePlayer)
		||	(Application.platform == RuntimePlatform.Android) ) {
			TouchEvent();
		}
		else {
			MouseEvent();
		}

	}

	void MouseEvent() {

		int i;//	マウスボタンの数
		float posx,posy;
		float sax,say;
		long now = System.Environment.TickCount;
		long diff;
		long movee_out = 499;
		long click_out = 499;

		// Always reports three slots for the mouse.
		touch_count = 3;
		for( i=0; i<3; ++i ) {
			diff = now - touch[i].down_time;
			touch[i].now_x = posx = Input.mousePosition.x;
			touch[i].now_y = posy = Input.mousePosition.y;
			// While a button is held, a move of 2 or more pixels from the press point on either
			// axis gives MOVE. For example, a press at (100,100) and a position of (101,103) gives
			// 3 on y, so MOVE. The move also restamps the time and skips the press and release
			// checks; anything smaller gives STAY.
			if ( touch[i].state == touch_type.DOWN || touch[i].state == touch_type.STAY || touch[i].state == touch_type.MOVE ) {
					if ( Input.GetMouseButton(i) ) {
						sax = touch[i].down_x - posx;
						sax = ((sax < 0)?(-sax):(sax));
						say = touch[i].down_y - posy;
						say = ((say < 0)?(-say):(say));
						if ( sax >= 2 || say >= 2 ) {
							touch[i].id = i;
							touch[i].old_x = touch[i].new_x;
							touch[i].old_y = touch[i].new_y;
							touch[i].new_x = posx;
							touch[i].new_y = posy;
							touch[i].state = TouchManager.touch_type.MOVE;
							touch[i].down_time = now;
							continue;
						}
						else {
							touch[i].state = TouchManager.touch_type.STAY;
						}
					}
			}
			if ( Input.GetMouseButtonDown(i) ) {
				touch[i].id = i;
				touch[i].down_x = touch[i].new_x = posx;
				touch[i].down_y = touch[i].new_y = posy;
				touch[i].state = TouchManager.touch_type.DOWN;
				touch[i].down_time = now;
			}

			if ( Input.GetMouseButtonUp(i) ) {
				touch_type dstate = touch[i].state;
				touch[i].id = i;
				touch[i].old_x = touch[i].new_x;
				touch[i].old_y = touch[i].new_y;
				touch[i].state = TouchManager.touch_type.UPCNT;
				// A release within 499 ms of the press raises `click_count`, so it grows over
				// quick taps in a row. A MOVE released within 499 ms of the last move keeps its
				// count. Any other release zeroes both the count and the time.
				if ( (dstate == TouchManager.touch_type.DOWN || dstate == TouchManager.touch_type.STAY) && diff < click_out ) {
					touch[i].down_time = now;
					touch[i].click_count++;
				}
				else if ( dstate == TouchManager.touch_type.MOVE && diff < movee_out ) {
					touch[i].down_time = now;
				}
				else {
					touch[i].down_time = 0;
					touch[i].click_count = 0;
				}
			}
		}
	}

	public void resetAll() {
		for( int no=0; no<MAX_THUMB; ++no ) {
			reset(no);
		}
	}

	public void reset( int no ) {
		touch[no].id = -1;
		touch[no].state = touch_type.UP;
		touch[no].down_x = touch[no].down_y =
			touch[no].new_x = touch[no].new_y = 
				touch[no].old_x = touch[no].old_y = -1f;
		touch[no].down_time = 0;
	}

	//	指定したタッチの状態を持つタッチ番号一覧を取得
	//	Get contact number list with touch state
	public int[] IsStateArray( touch_type state ) {
		int i;
		// With a mouse the button slots are scanned; on a phone every slot is, since slots are
		// indexed by fingerId.
		int ck_max = touch_count;
		touch_type state2;
		List<int> listdata = new List<int>();

		if ( (Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android) ) {
			ck_max = MAX_THUMB;
		}
		for ( i=0; i<ck_max; ++i ) {
			TouchData pTouch = touch[i];
			touch_type desh = state;
			if ( pTouch.id == -1 ) {
				continue;
			}
			state2 = pTouch.state;
			// Asking for DOWNCNT matches every held slot, because STAY and MOVE are compared as
			// DOWN.
			if ( state == touch_type.DOWNCNT ) {
				if ( state2 == touch_type.STAY ) state2 = touch_type.DOWN;
				if ( state2 == touch_type.MOVE ) state2 = touch_type.DOWN;
				desh = touch_type.DOWN;
			}
			if ( state2 == desh ) {
				if ( desh == touch_type.FLICK ) {
					pTouch.state = touch_type.UP;
				}
				listdata.Add( i );
			}
		}
		return listdata.ToArray();
	}

	//	タッチしている位置の情報を取得
	//	Obain the information of the touched position
	public Vector2 GetPos( int no, pos_type mode ) {
		// `pos_type.MAX` matches no branch and returns (0,0); NOW is refreshed every frame, even
		// without a press on desktop.
		Vector2 vec = new Vector2();
		TouchData pTouch = touch[no];
		//	一つ下のフレームのデータ
		if ( mode == pos_type.OLD ) {
			vec.x = pTouch.old_x;
			vec.y = pTouch.old_y;
		}
		//	現在のフレームのデータ
		if ( mode == pos_type.NOW ) {
			vec.x = pTouch.now_x;
			vec.y = pTouch.now_y;
		}
		//	新しいところのデータを取る
		if ( mode == pos_type.NEW ) {
			vec.x = pTouch.new_x;
			vec.y = pTouch.new_y;
		}

		return vec;
	}

	//	タッチの状態・位置等を更新
	//	Update the touch state / position etc
	public void TouchEvent() {
		Touch touch;
		TouchPhase phase;
		int FingerId;
		float posx,posy;
		float sax,say;
		long now = System.Environment.TickCount;
		long diff;
		long movee_out = 499;
		touch_count = Input.touchCount;
		// Clamped to the slot count.
		if ( touch_count > MAX_THUMB ) touch_count = MAX_THUMB;
		// A slot whose finger lifted last frame is free again.
		for( int no=0; no<MAX_THUMB; ++no ) {
			if ( this.touch[no].state == touch_type.UPCNT ) reset(no);
		}

		for( int i=0; i<touch_count; ++i ) {
			touch = Input.GetTouch(i);
			phase = touch.phase;
			FingerId = touch.fingerId;
			// A fingerId of 5 or more has no slot and is dropped.
			if ( FingerId >= MAX_THUMB ) continue;
			this.touch[FingerId].now_x = posx = touch.position.x;
			this.touch[FingerId].now_y = posy = touch.position.y;
			diff = now - this.touch[FingerId].down_time;
			switch ( phase ) {
			case TouchPhase.Began:
				this.touch[FingerId].id = FingerId;
				this.touch[FingerId].down_x = this.touch[FingerId].new_x = posx;
				this.touch[FingerId].down_y = this.touch[FingerId].new_y = posy;
				this.touch[FingerId].state = touch_type.DOWN;
				this.touch[FingerId].down_time = now;
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				this.touch[FingerId].id = FingerId;
				this.touch[FingerId].old_x = this.touch[FingerId].new_x;
				this.touch[FingerId].old_y = this.touch[FingerId].new_y;
				this.touch[FingerId].state = touch_type.UPCNT;
				break;
			case TouchPhase.Moved:
				sax = this.touch[FingerId].down_x - posx;
				sax = ((sax < 0)?(-sax):(sax));
				say = this.touch[FingerId].down_y - posy;
				say = ((say < 0)?(-say):(say));
				// Uses the same 2-pixel rule as the mouse. A smaller move turns into STAY only
				// after 499 ms since the last press or move; before that the state stays
				// unchanged.
				if ( sax >= 2 || say >= 2 ) {
					this.touch[FingerId].id = FingerId;
					this.touch[FingerId].old_x = this.touch[FingerId].new_x;
					this.touch[FingerId].old_y = this.touch[FingerId].new_y;
					this.touch[FingerId].new_x = posx;
					this.touch[FingerId].new_y = posy;
					this.touch[FingerId].state = touch_type.MOVE;
					this.touch[FingerId].down_time = now;
				}
				else if ( diff >= movee_out ) {
					this.touch[FingerId].state = touch_type.STAY;
				}
				break;
			case TouchPhase.Stationary:
				this.touch[FingerId].state = touch_type.STAY;
				break;
			}
		}
	}

	public GameObject[] GetObject( touch_type type ) {
		// The result runs parallel to the matching slots, with null where no collider is under the
		// point.
		int[] keys = SystemControl.touch.IsStateArray(type);
		List<GameObject> objs = new List<GameObject>();
		for ( int i=0; i<keys.Length; ++i ) {
			Vector2 pos = SystemControl.touch.GetPos(keys[i],TouchManager.pos_type.NOW);	//	画面をタッチした位置
			//	タッチした画面位置をゲーム中の位置に変換
			Camera target_camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
			// Needs a camera tagged "MainCamera"; the touch point is projected at its near clip
			// plane.
			Vector3 position = target_camera.ScreenToWorldPoint(new Vector3( pos.x, pos.y,target_camera.nearClipPlane));
			//	タッチしている位置にあるギミックがあったら動作を開始させる
			Collider2D col = Physics2D.OverlapPoint(position);
			if ( col == null ) {
				objs.Add( null );
			}
			else {
				objs.Add( col.transform.gameObject );
			}
		}
		return objs.ToArray();
	}

	/// <summary>
	/// In step 0 it waits for a DOWN slot, remembers the object under the first one (possibly null)
	/// and moves to step 1. In step 1 it waits for UPCNT, then returns true and goes back to 0.
	/// `result` is set only when the same object was under the release. Every other call returns
	/// false.
	/// </summary>
	public bool GetTouchObject(out GameObject result) {
		result = null;
		switch( touch_id ) {
			case 0://	DOWN_CNT
				GameObject[] keys = SystemControl.touch.GetObject(touch_type.DOWN);
				touch_object = null;
				if ( keys.Length > 0 ) {
					touch_object = keys[0];
					touch_id = 1;
				}
				break;
			case 1://	UP_CNT
				GameObject[] objs = SystemControl.touch.GetObject(TouchManager.touch_type.UPCNT);
				if ( objs.Length > 0 ) {
					if ( touch_object == objs[0] ) {
						result = touch_object;
					}
					touch_id = 0;
					return true;
				}
				break;
		}
		return false;
	}
}
