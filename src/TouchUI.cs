/*
 * Turns raw touches into left and right button states for an on-screen pad. Each frame, Update
 * hit-tests touch positions against 2D colliders through the main camera, sets flags for the
 * button whose GameObject name matches, and swaps each button's sprite between held and released
 * art. The Is queries read those flags, so Start must run before Enabled or Update.
 */
using UnityEngine;


public class TouchUI : MonoBehaviour {
	public enum BTNID {
		RIGHT,// 右
		LEFT,// 左
		MENU,// 決定（講談画面専用）
		MAX
	};
	public struct TouchState
	{
		public bool trg;
		public bool cnt;
	};

	bool is_touch_enabled;
	bool is_action_wait;
	/// <summary>
	/// One entry per button: trg is filled from touches in the DOWN state and cnt from those in
	/// DOWNCNT; the MENU slot is never set.
	/// </summary>
	TouchState[] touches = new TouchState[(int)BTNID.MAX];
	GameObject[] command = new GameObject[(int)BTNID.MAX];
	/// <summary>
	/// Five sprites (MAX-1+3 = 2+3); pairs 0-1 and 2-3 serve the right and left buttons, with the
	/// odd index shown while held.
	/// </summary>
	Sprite[] BtnSprite = new Sprite[(int)BTNID.MAX-1 + 3];
	string[] BtnSpriteList = new string[(int)BTNID.MAX-1 + 3] { "BtnEatS1", "BtnEatS0", "BtnEatL1", "BtnEatL0", "BtnStop" };
	
	// Use this for initialization
	public void Start ()
	{
		// Only the right and left children are looked up, so command[MENU] stays null and the
		// sprite loop stops at MAX-1.
		this.command [(int)BTNID.RIGHT] = this.transform.FindChild ("BtnR").gameObject;
		this.command [(int)BTNID.LEFT] = this.transform.FindChild ("BtnL").gameObject;
		for (int i = 0; i < ((int)BTNID.MAX); i++) {
			touches[i] = new TouchState();
			touches[i].cnt = touches[i].trg = false;
		}
		// スプライト情報取得
		Sprite[] sprts = Resources.LoadAll<Sprite> ("Texture/item");
		// Names are matched exactly; a name with no matching sprite leaves its slot null.
		for (int i = 0; i < ((int)BTNID.MAX - 1 + 3); i++) {
			for(int n = 0; n < sprts.Length; n++){
				if( BtnSpriteList[i] == sprts[n].name ){
					BtnSprite[i] = sprts[n];
				}
			}
		}
	}
	
	public void Enabled(bool sw){
		is_touch_enabled = sw;
		this.command[(int)BTNID.RIGHT].GetComponent<SpriteRenderer>().enabled = sw;
		this.command[(int)BTNID.RIGHT].GetComponent<BoxCollider2D>().enabled = sw;
		this.command[(int)BTNID.LEFT].GetComponent<SpriteRenderer>().enabled = sw;
		this.command[(int)BTNID.LEFT].GetComponent<BoxCollider2D>().enabled = sw;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Returns before the per-frame clear, so while disabled the flags keep their last values.
		if (is_touch_enabled == false) {
			return;
		}
		
		int[] cnts = SystemControl.touch.IsStateArray (TouchManager.touch_type.DOWNCNT);
		int[] downs = SystemControl.touch.IsStateArray (TouchManager.touch_type.DOWN);
		GameObject camera = GameObject.FindGameObjectWithTag ("MainCamera");
		Camera CAM = camera.GetComponent<Camera > ();
		
		// Cleared every frame so a button reads true only while a touch hits it in this frame.
		for (int i=0; i<((int)BTNID.MAX); i++) {
			this.touches[i].cnt = this.touches[i].trg = false;
		}
		
		for (int i=0; i<cnts.Length; i++) {
			int id = cnts [i];
			Vector2 pos = SystemControl.touch.GetPos (id, TouchManager.pos_type.NEW);
			// The touch is projected onto the near clip plane, OverlapPoint returns one collider
			// there, and buttons are told apart by GameObject name.
			Vector3 targetpos = CAM.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, CAM.nearClipPlane));
			Collider2D col2D = Physics2D.OverlapPoint (targetpos);
			if (col2D) {
				GameObject work = col2D.transform.gameObject;
				if( work.name == "BtnR" ){
					this.touches[(int)BTNID.RIGHT].cnt = true;
				}
				if( work.name == "BtnL" ){
					this.touches[(int)BTNID.LEFT].cnt = true;
				}
			}
		}
		
		for (int i=0; i<downs.Length; i++) {
			int id = downs [i];
			Vector2 pos = SystemControl.touch.GetPos (id, TouchManager.pos_type.NEW);
			Vector3 targetpos = CAM.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, CAM.nearClipPlane));
			Collider2D col2D = Physics2D.OverlapPoint (targetpos);
			if (col2D) {
				GameObject work = col2D.transform.gameObject;
				if( work.name == "BtnR" ){
					this.touches[(int)BTNID.RIGHT].trg = true;
				}
				if( work.name == "BtnL" ){
					this.touches[(int)BTNID.LEFT].trg = true;
				}
			}
		}
		// BTN表示切り換え
		for (int i = 0; i < ((int)BTNID.MAX)-1; i++) {
			SpriteRenderer render = command [i].GetComponent<SpriteRenderer> ();
			// Example: the left button (i=1) held gives index 1*2+1 = 3, BtnEatL0; released gives
			// 2, BtnEatL1.
			render.sprite = BtnSprite [i * 2 + ((this.touches [i].cnt) ? 1 : 0)];
		}
	}
	
	// 操作無効
	public void SetReaction(bool sw){
		// While true, the four Is queries report false, though Update keeps tracking touches.
		is_action_wait = sw;
	}
	
	// 左ボタン押下
	public bool IsLeftDown(){
		if (is_action_wait) {
			return false;
		}
		return touches[(int)BTNID.LEFT].trg;
	}
	// 右ボタン押下
	public bool IsRightDown(){
		if (is_action_wait) {
			return false;
		}
		return touches[(int)BTNID.RIGHT].trg;
	}
	// 左ボタン継続
	public bool IsLeft(){
		if (is_action_wait) {
			return false;
		}
		return touches[(int)BTNID.LEFT].cnt;
	}
	// 右ボタン継続
	public bool IsRight(){
		if (is_action_wait) {
			return false;
		}
		return touches[(int)BTNID.RIGHT].cnt;
	}

	// 決定ボタン押下
	public bool IsMenuButton(){
		GameObject camera = GameObject.FindGameObjectWithTag ("MainCamera");
		Camera CAM = camera.GetComponent<Camera > ();
		// Ignores is_touch_enabled and is_action_wait, and returns on the first DOWN touch that
		// hits any collider, so that collider's name alone decides the result.
		foreach (int id in SystemControl.touch.IsStateArray (TouchManager.touch_type.DOWN)) {
			Vector2 pos = SystemControl.touch.GetPos (id, TouchManager.pos_type.NEW);
			Vector3 targetpos = CAM.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, CAM.nearClipPlane));
			Collider2D col2D = Physics2D.OverlapPoint (targetpos);
			if (col2D) {
				GameObject work = col2D.transform.gameObject;
				return work.name == "BtnMenu";
			}
		}
		return false;
	}

	public bool IsThrow(){
		return false;
	}
}
