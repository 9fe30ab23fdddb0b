/*
 * Drives the player character on a circular field: each frame it advances the approach angle,
 * turns left and right presses from TouchUI into bites judged against the item and marker that
 * HitCheck currently reports, and then places and rotates the root object from the shared angle.
 * Single items, held (long) items and XL barrage items each have their own path. All three score
 * through settings-table multipliers, the chain counter and the overdrive display, and can heal or
 * damage the shared life. State lives in the work struct and in SystemControl.work. Awake must run
 * before Initialize, and Initialize before the first draw, which needs SPIKE_CENTER.
 */
using UnityEngine;

public class DeadSpikeSan : MonoBehaviour {

	/// <summary>
	/// Sits one above the res scale used for scoring: (JUDGE)(res+1) turns res -1 into FAIL, 0 into
	/// MISS and 4 into PERFECT.
	/// </summary>
	public enum JUDGE {
		FAIL = 0,
		MISS,
		BAD,
		GOOD,
		GREAT,
		PERFECT,
		MAX
	};

	public enum ANIM {
		ANIM_NORMAL = 0,
		ANIM_EAT_S,
		ANIM_EAT_L,
		ANIM_BITE,
		ANIM_SINK,
		ANIM_FLOAT,
		ANIM_MAX
	};

	/// <summary>
	/// ProgramUpdate advances the approach angle in every state except STANDBY, STATE_BITE and
	/// STATE_FINISH. The input handlers set OPEN when a bite starts, LONG while a hold continues
	/// and WALK when biting may resume.
	/// </summary>
	public enum STATE {
		STANDBY = 0,		//スタンバイ
		WALK,				//待機
		UNRELATED,			//無関係
		NORMAL,				//単発
		LONG,				//長押し
		BARRAGE,			//連打
		FIRE,
		OPEN,
		STATE_BITE,
		STATE_LODGE,
		STATE_BITE_NORMAL,
		STATE_BITE_PERFECT,
		STATE_DAMAGE,
		STATE_FINISH,
		STATE_MAX
	};

	/// <summary>
	/// AnimBiteEnd reads LONG_R and LONG_L to return to the LONG state instead of WALK; EatLong
	/// sets NONE on the final tap so the hold can end.
	/// </summary>
	public enum ACTION {
		NONE = 0,		//何もしていない
		NORMAL_R,		//単発右
		NORMAL_L,		//単発左
		LONG_R,			//長押し右
		LONG_L,			//長押し左
		BARRAGE,		//連打
		FIRE,
		MAX
	};

	/// <summary>
	/// Per-character state that every handler in this class reads and writes through the work
	/// field.
	/// </summary>
	public struct DeadSpikeWork {
		/// ****************************************
		/// 現在の状態
		public STATE		state;				
		/// ****************************************
		/// 現在のアクション
		public ACTION		action;				
		public int			sink_success;
		/// <summary>
		/// Grade of the most recent bite on the JUDGE scale.
		/// </summary>
		public JUDGE		open_result;
		/// ****************************************
		/// 消えまでの時間
		public int			hide_time;			
		/// ****************************************
		/// 消えているかどうか
		public bool			hide_sw;
		public int			anim_lodge;
		/// ****************************************
		/// 噛んでいるかどうか
		public bool			bitestop;			
		public bool			limitlock;
		public int			limitcount;
		public float		size;
		public int			touch_index;
		public int			effect_time;
		public int			lodge_flag;
		/// ****************************************
		/// 噛んだ時間
		public int			bite_time;
		/// ****************************************
		/// 噛む速さ
		public float		bite_speed;
		/// ****************************************
		/// 噛んでいいかどうか
		public bool			bite_ok;
		/// ****************************************
		/// 噛んで良いのかのチェック
		public bool			bite_check;
		public bool			dec_time;
		public int			level;

		public HitCheck.HitState hit_state;
		public int			serialnumber;
		/// <summary>
		/// Presses counted during the current barrage.
		/// </summary>
		public int			same_count;
		/// <summary>
		/// Presses a full barrage expects; BarrageInitialize sets it to a quarter of the item's
		/// range.
		/// </summary>
		public int			barrage_count;
		public bool			barrage_enabled;
		/// <summary>
		/// Set once EatBarrage has graded a barrage. It blocks a second grading, and while it stays
		/// set it keeps TouchIDMAIN from starting another barrage.
		/// </summary>
		public bool			barrage_result;

		/// <summary>
		/// Hold segments eaten since the last EndLong.
		/// </summary>
		public int			long_count;
		/// <summary>
		/// Grade taken at the start of a hold and reused by EatLong for every later segment of it.
		/// </summary>
		public int			long_result;
		/// <summary>
		/// Counts hold starts since the last final tap; only the first one shows the judgement
		/// animation and applies damage.
		/// </summary>
		public int			long_up;
		/// <summary>
		/// Which button a hold is tied to: 0 none, 1 right, 2 left.
		/// </summary>
		public int			button_sw;
		public int			button_change;
		public bool			barrage_mode;
	};

	[System.Serializable]
	public struct MainWork {
		public bool is_scroll;
		public bool is_bonus;
		public bool is_pause;
		public bool is_restart;
		public bool pause_sw;
		public bool start_sw;
		public float distance;
		public int	step;
		public float scrollspeed;
		public int	stage;
		public int	calorie;
		public int	point;
		// リザルト遷移演出用
		public float bomb_scale;
		public float bomb_transparen;
	};


	//******************************
	public const float base_angle = 83.0f;


	/// <summary>
	/// Settings keys for base points, indexed by the masked item type.
	/// </summary>
	private string[] score_name = {
		"ITEM_R",
		"ITEM_L",
		"ITEM_RL",
		"ITEM_LL",
		"ITEM_XL"
	};

	/// <summary>
	/// Settings keys holding percentage multipliers, indexed by res 0 (MISS) to 4 (PERFECT).
	/// </summary>
	private string[] score_multiply = {
		"EAT_MISS",
		"EAT_BAD",
		"EAT_GOOD",
		"EAT_GREAT",
		"EAT_PERFECT"
	};

	/// <summary>
	/// Settings keys giving the percentage of barrage_count presses needed for each barrage grade,
	/// indexed like score_multiply.
	/// </summary>
	private string[] barrage_multiply = {
		"BARRAGE_MISS",
		"BARRAGE_BAD",
		"BARRAGE_GOOD",
		"BARRAGE_GREAT",
		"BARRAGE_PERFECT"
	};

	/// <summary>
	/// Settings keys for integer point multipliers applied when IsOverDrive() returns 2, indexed
	/// like score_multiply.
	/// </summary>
	private string[] score_bonus = {
		"OD_EAT_MISS",
		"OD_EAT_BAD",
		"OD_EAT_GOOD",
		"OD_EAT_GREAT",
		"OD_EAT_PERFECT"
	};
	//******************************
	public DeadSpikeWork work;

	private Animator anim;
	private SpriteRenderer render;

	private TouchUI touch_ui;
	private GameObject parent;
	private GameObject hit_obj;
	private GameObject add_obj;
	private HitCheck hit_scr;
	private MainGame main;
	/// <summary>
	/// Radius used by DrawDeadSpikeSan, set by the Initialize methods to the negated field_center
	/// minus 0.3; it is 0 until one of them runs.
	/// </summary>
	private float SPIKE_CENTER;
		
	/// <summary>
	/// Caches components and scene objects. touch_ui and hit_scr stay null if the named objects are
	/// absent, while EffectHit and EffectAdd must exist under the root object.
	/// </summary>
	void Awake() {
		parent=transform.root.gameObject;
		anim=GetComponent<Animator>();
		render=GetComponent<SpriteRenderer>();
		GameObject obj = GameObject.Find("TouchUI");
		touch_ui = (obj==null)?null: obj.transform.GetComponent<TouchUI>();

		hit_obj = parent.transform.FindChild("EffectHit").gameObject;
		add_obj = parent.transform.FindChild("EffectAdd").gameObject;

		obj = GameObject.Find("JudgeMarker");
		hit_scr = (obj==null)?null:obj.transform.GetComponent<HitCheck>();

		work.barrage_mode = false;
		main = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MainGame>();
	}
	
	/// <summary>
	/// Runs the update before rendering, so the position drawn this frame uses the angle just
	/// advanced.
	/// </summary>
	void Update () {
		ProgramUpdate();
		ProgramRender();
	}
	
	//****************************
	//初期化
	public void Initialize () {
		// Starting the angle at 0 makes the character walk in over 120 frames. bite_ok and
		// bite_check are cleared so that ProgramUpdate reopens biting only when base_angle is
		// reached.
		SystemControl.work.ds.distance = (int)SubRoutine.Angle2Distance(base_angle);
		work.state = STATE.WALK;
		work.size = 1.0f;
		SystemControl.work.ds.angle = 0.0f;	// 初期表示位置
		SubRoutine.PlayAnimation( anim , "DS_Move" , 1.0f );
		SPIKE_CENTER = -SystemControl.work.gw.field_center - 0.3f;

		// フラグ初期化
		work.bite_ok=work.bite_check=false;
		work.long_up = 0;

		// 連打モード初期化
		work.barrage_mode = false;
		work.barrage_result = false;
		work.barrage_enabled = false;
	}
	/// <summary>
	/// Same setup as Initialize, except that barrage_mode and barrage_result keep their current
	/// values.
	/// </summary>
	public void Initialize_Tutorial () {
		SystemControl.work.ds.distance = (int)SubRoutine.Angle2Distance(base_angle);
		work.state = STATE.WALK;
		work.size = 1.0f;
		// Starting at base_angle skips the walk-in, so ProgramUpdate opens biting on its first
		// frame.
		SystemControl.work.ds.angle = base_angle;
		SubRoutine.PlayAnimation( anim , "DS_Move" , 1.0f );
		SPIKE_CENTER = -SystemControl.work.gw.field_center - 0.3f;

		// フラグ初期化
		work.bite_ok = work.bite_check = false;
		work.long_up = 0;

		// 連打モード初期化
		work.barrage_enabled = false;
	}
	/// <summary>
	/// Puts the character back to walking with biting allowed at once; bite_check is left as it is.
	/// </summary>
	public void ChangeScene () {
		work.state = STATE.WALK;
		work.bite_ok = true;
		SubRoutine.PlayAnimation( anim , "DS_Move" , 1.0f );
	}

	//****************************
	//デッドスパイクの移動
  public float GetMoveSpeed() {
		// リザルト強制クリア演出
		if ( work.state == STATE.STATE_FINISH )
		{
			// Scrolling stops during the forced finish, which GameOverInitialize enters.
			return 0;
		}
		return SystemControl.work.gw.scrollspeed;
	}

	//****************************
	//更新情報
	void ProgramUpdate () {
		// The character's distance is the world scroll distance plus the distance of its own
		// angle. It is refreshed even when the stage is cleared, so the drawing stays in step with
		// the scroll.
		int distance = (int)SystemControl.work.gw.distance;

		SystemControl.work.ds.distance = (int)SubRoutine.Angle2Distance(SystemControl.work.ds.angle)+distance;

		if (main != null) {
			if (SystemControl.work.gw.mode == MainGame.MenuMode.CLEAR) {
				return;
			}
		}

		if (work.state != STATE.STANDBY && work.state != STATE.STATE_BITE && work.state != STATE.STATE_FINISH) {
			float add_speed = (base_angle)/120.0f;
			SystemControl.work.ds.angle += add_speed;

			// Clamped at base_angle. bite_check lets the clamp open biting only the first time, so
			// handlers that later clear bite_ok are not overridden every frame.
			if (SystemControl.work.ds.angle >= base_angle) {
				SystemControl.work.ds.angle = base_angle;
				if (!work.bite_check) {
					work.bite_ok=work.bite_check=true;
				}
			}
		}

		//****************************
		//判定更新処理
		if (Application.loadedLevelName != "InGame") {
			return;
		}
		if (SystemControl.work.gw.mode<MainGame.MenuMode.INGAME) {
			return;
		}
		if (SystemControl.work.gw.mode==MainGame.MenuMode.INGAME) {
			TouchIDMAIN();
		}
	}
	void ProgramRender() {
		//****************************
		//描画
		DrawDeadSpikeSan();
	}
	/// <summary>
	/// An XL item at judgement 3 switches into barrage mode unless it was already graded or
	/// excluded. In barrage mode only ProcessBarrage runs; otherwise ProcessNormal runs whenever
	/// ProcessLong returns false.
	/// </summary>
	void TouchIDMAIN() {
		//****************************
		//特殊状態確認
		if (hit_scr.state.itemtype == (int)ITEM_ID.ITEM_XL && !work.barrage_mode) {
			if (hit_scr.state.judgement == 3) {
				if (!work.barrage_result) {
					Item s_item = hit_scr.GetItemNumber(hit_scr.state.serialnumber);
					if (!s_item.exclusion) {
						s_item.Adjust();
						Marker s_marker = hit_scr.GetMarkerNumber(hit_scr.state.serialnumber);
						s_marker.Adjust();
						work.barrage_mode = true;
						BarrageInitialize();
					}
				}
			}
		}


		//****************************
		//判定処理
		if (work.barrage_mode) {
			ProcessBarrage();
		}
		else {
			//****************************
			//噛み切っている時
			if (ProcessLong()) {
				return;
			}

			//****************************
			//通常状態時
			ProcessNormal();
		}
	}
	/// <summary>
	/// In the two bite-effect states it counts effect_time down by one per call and returns false.
	/// On reaching exactly zero it reopens biting and returns to WALK. In any other state it
	/// returns true.
	/// </summary>
	bool ProcessEffect () {
		if (work.state == STATE.STATE_BITE_NORMAL || work.state == STATE.STATE_BITE_PERFECT) {
			if ( --work.effect_time == 0 ) {
				// フラグをはがす
				work.bite_ok = true;
				// 状態遷移
				work.state = STATE.WALK;
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// Reports whether biting is currently allowed.
	/// </summary>
	bool AnimWaitCheck () {
		if (!work.bite_ok) {
			return false;
		}
		return true;
	}
	// 通常時、噛んだあと待機
	void AnimBiteEnd () {
		work.state = (work.action==ACTION.LONG_L || work.action==ACTION.LONG_R) ? STATE.LONG : STATE.WALK;
		if (work.state == STATE.WALK) {
			work.bite_ok = true;
		}
	}
	/// <summary>
	/// Only id 4 has an effect: it clears barrage_enabled.
	/// </summary>
	public void LongJudge(int id) {
		if (id == 4) {
			work.barrage_enabled = false;
		}
	}
	void AnimLodgeEnd () {
	}

	/// <summary>
	/// Returns early when the same serial number has already been graded. Otherwise it lodges the
	/// item and its marker and sets the press target: a range of 40 gives barrage_count 10. The
	/// lodge sound is stored so ProcessBarrage can replay it on each press.
	/// </summary>
	void BarrageInitialize () {
		if (work.barrage_result && work.serialnumber == hit_scr.state.serialnumber) {
			return;
		}

		Item s_item = hit_scr.GetItemNumber(hit_scr.state.serialnumber);
		s_item.lodge = true;

		Marker s_marker = hit_scr.GetMarkerNumber(hit_scr.state.serialnumber);
		s_marker.lodge = true;

		work.barrage_mode = true;
		work.barrage_count = (int)(s_item.range * 0.25f);
		work.same_count = 0;
		work.barrage_result = false;
		work.serialnumber = hit_scr.state.serialnumber;
		work.barrage_enabled = true;

		work.hit_state.lodge_se = hit_scr.state.lodge_se;

		SubRoutine.PlayAnimation(anim,"DS_BiteXL" , 1);

		SystemControl.sound.PlaySE(hit_scr.state.lodge_se);
	}
	/// <summary>
	/// Each new press on either side counts toward same_count and extends the chain. Once the
	/// marker's end_time is reached by the item manager's total time, EatBarrage grades the
	/// barrage, barrage mode is left and biting reopens.
	/// </summary>
	void ProcessBarrage() {
		if (touch_ui.IsLeftDown() || touch_ui.IsRightDown()) {
			work.same_count++;
			SubRoutine.PlayAnimation(anim,"DS_BiteXL" , 1);
			SystemControl.sound.PlaySE(work.hit_state.lodge_se);
			// 派手なエフェクト出すよ
			GameObject effect = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject ("MarkerEffect/PerfectEffect");
			MarkerEffect judge_effect = effect.GetComponent<MarkerEffect>();
			judge_effect.Initialize((int)SubRoutine.JudgeType.PERFECT);

			MainGame.chain_script.SetChain(++SystemControl.work.gw.ChainCount);
		}

		//****************************
		//終了判定
		Marker s_marker = hit_scr.GetMarkerNumber(hit_scr.state.serialnumber);
		if (s_marker.end_time <= MainGame.item_mgr.control.total_time) {
			EatBarrage(hit_scr.state.hit_se);
			work.bite_ok = true;
			work.state = STATE.WALK;
			work.barrage_mode = work.barrage_enabled = false;
			work.barrage_count = 0;
		}
	}
	void EatBarrage(string se) {
		int itemtype = hit_scr.state.itemtype & 0x7f;
		int point = SystemControl.backup.setting.getInteger(score_name[itemtype]);

		// オーバードライブ取得
		ODDisplay ODscr = GameObject.Find("OverDrive").GetComponent<ODDisplay>();

		// Picks the highest grade whose threshold is met, falling to 0 (MISS) if none is. With
		// barrage_count 10, same_count 8 and settings of 100 and 80 percent for indices 4 and 3,
		// index 4 needs 10 and fails, and index 3 needs 8 and wins.
		int result;
		for (result = barrage_multiply.Length - 1; result > 0; result--) {
			float per = SystemControl.backup.setting.getFloat(barrage_multiply[result]) * 0.01f;
			int same = (int)((work.barrage_count * per));
			if (work.same_count >= same) {
				break;
			}
		}
		// The grade is computed first but discarded when this barrage was already graded.
		if (work.barrage_result) {
			//既に処理済み
			return;
		}
		MainGame.judge_script.StartJudgeAnimation(result);
		work.barrage_result = true;

		// A miss releases the lodge on the item and the marker, applies DOWN_MISS damage and
		// returns with barrage_result still set; ProcessBarrage then clears the mode flags.
		if (result == 0) {
			Item miss_item = hit_scr.GetItemNumber(hit_scr.state.serialnumber);
			if (miss_item != null) {
				miss_item.lodge = false;
			}

			Marker s_marker = hit_scr.GetMarkerNumber(hit_scr.state.serialnumber);
			if (s_marker != null) {
				s_marker.lodge = false;
			}
			
			work.open_result = JUDGE.MISS;
			work.state = STATE.OPEN;
			
			SubRoutine.PlayAnimation( anim , "DS_BiteL" , 1.0f );
			
			SetEffect("BiteLarge" , -1 , true);

			//デッドスパイクさんにダメージ与える
			MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_MISS"));

			return;
		}

		// Points scale with presses and then use the multiplier one index below the barrage grade.
		// With base 100, 8 presses and grade 3, EAT_GOOD is read; at 150 percent that gives 800 ×
		// 1.5 = 1200.
		point = point * work.same_count;
		float add_point = SystemControl.backup.setting.getFloat(score_multiply[(result-1)]) * 0.01f;
		point =  (int)(point * add_point);

		if (ODscr.IsOverDrive() == 2) {
			point = point * SystemControl.backup.setting.getInteger(score_bonus[(result-1)]);
		}

		// スコア加算
		MainGame.main.UpdateScoreCalorie(point);

		//回復判定
		int recover = ODscr.GetRecoverHP(result);
		if (recover > 0) {
			Recovery(recover);
		}


		Item s_item = hit_scr.GetItemNumber(hit_scr.state.serialnumber);

		if (s_item != null) {
			s_item.Destruct(result);
		}

		if (result == (int)SubRoutine.JudgeType.BAD) {
			MainGame.ChainReset();
		}
		else {
			MainGame.chain_script.SetChain(++SystemControl.work.gw.ChainCount);
		}

		//オーバードライブ加算
		ODscr.AddPoint((result-1) , SystemControl.work.gw.ChainCount ,true);

		SystemControl.sound.PlaySE(se);
		
		work.state = STATE.OPEN;
		SubRoutine.PlayAnimation( anim , "DS_BiteL" , 1.0f );

		SetEffect("BiteLarge" , result , true);

		// Barrage flags are reset here, barrage_result included, so a later barrage can be graded.
		work.barrage_enabled = false;
		work.barrage_count = 0;
		work.barrage_mode = false;
		work.barrage_result = false;

		if (result == (int)SubRoutine.JudgeType.BAD) {
			//デッドスパイクさんにダメージ与える
			MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_BAD"));
		}
		return;
	}
	/// <summary>
	/// Starts a hold when the pressed button matches the hold item: right for ITEM_RL, left for
	/// ITEM_LL. The head is scored at once through EatLong and the state becomes LONG. A wrong
	/// button plays a plain bite and ends the hold.
	/// </summary>
	bool CheckLongInitialize () {
		bool left = touch_ui.IsLeftDown();
		bool right = touch_ui.IsRightDown();
		
		//右を押した場合
		bool related = false;

		//判定結果数値化
		int res = hit_scr.state.judgement;
		// Maps the judgement onto res. -1 stays -1 (FAIL, nothing eaten), anything lower becomes 0
		// (MISS), and 0 or more is shifted up by one, so judgement 3 gives res 4 (PERFECT).
		res = res+1;	//まとめ
		
		if (res==0) {	//miss以上ならマイナスに
			res = -1;
		}
		else if (res<0) {
			res = 0;
		}
		work.button_sw = 0;

		if (right) {
			related = (hit_scr.state.itemtype==(int)ITEM_ID.ITEM_RL);	//フラグ取得
			
			if (!related) {
				//処理
				res = 0;
				work.open_result = (JUDGE)(res+1);
				work.state = STATE.OPEN;
				anim.speed=1.0f;
				anim.SetTrigger("BiteSmall");
				SetEffect("BiteSmall" , res , false);
			}
			else {
				work.button_sw = 1;
			}
		}
		else if (left) {
			related = (hit_scr.state.itemtype==(int)ITEM_ID.ITEM_LL);	//フラグ取得
			if (!related) {
				//処理
				if (res > 0) {
					res = 0;
				}
				
				work.open_result = (JUDGE)(res+1);
				work.state = STATE.OPEN;
				anim.speed=1.0f;
				anim.SetTrigger("BiteLarge");
				SetEffect("BiteLarge" , res , false);
			}
			else {
				work.button_sw = 2;
			}
		}
		
		//1フレーム猶予処理
		if (res==-1 || !related) {
			work.action=ACTION.NONE;
			EndLong();
			return false;
		}
		
		int touch_flag = hit_scr.state.itemid & 0xc0;		//タッチで除外、ノータッチで除外
		// Only items whose two high itemid bits equal 0x80 keep their timing grade; any other
		// pattern scores as res 1.
		if (touch_flag==0x80) {
			work.long_result = res;
		}
		else {
			work.long_result = 1;		//ノータッチはLately1にする ※GOOD以上
			res = 1;
		}
		
		work.long_up++;
		work.open_result = JUDGE.BAD;
		work.bite_ok = false;
		work.action = work.button_sw==1 ? ACTION.LONG_R : ACTION.LONG_L;

		EatLong();

		// The judgement animation and the damage happen only on the first hold start since the
		// last final tap.
		if (work.long_up == 1) {
			MainGame.judge_script.StartJudgeAnimation(res);
			if (res == -1) {
				MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_MISS"));
			}
			if (res == 0) {
				MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_BAD"));
			}
		}


		// EatLong leaves the state at OPEN; setting LONG afterwards is what hands the next frames
		// to ProcessLong.
		work.state=STATE.LONG;
		return true;
	}
	void EndLong() {
		work.long_count = 0;
		work.bite_ok = true;
		work.state=STATE.WALK;
	}
	/// <summary>
	/// Scores one hold segment with the grade in long_result, then destroys its item and marker and
	/// plays the hit sound and a fast bite. It serves both the hold start and each later tap.
	/// </summary>
	void EatLong() {
		//****************************
		int result = work.long_result;

		int itemtype = hit_scr.state.itemtype & 0x7f;
		int point = SystemControl.backup.setting.getInteger(score_name[itemtype]);

		// オーバードライブ取得
		ODDisplay ODscr = GameObject.Find("OverDrive").GetComponent<ODDisplay>();
		
		// Both high itemid bits set marks the final tap of a hold.
		bool lastnote = ((hit_scr.state.itemid & 0xc0) == 0xc0);


		if (result >= 0) {
			SongInformation info = SystemControl.sys.info[SystemControl.work.gw.song_no];
			//初フィーバー書かれざれば。初フィーバーを解除する
			//連打以外
			if ( info.stage_id == 0 && hit_scr.state.itemtype==(int)ITEM_ID.ITEM_RL && !SystemControl.work.gw.first_eat) {
				SystemControl.achievement.UnlockAchievementInGame( AchievementCtrl.EVENT_ID.FIRST_FEVER );
				SystemControl.work.gw.first_eat = true;
			}

			float add_point = SystemControl.backup.setting.getFloat(score_multiply[result]) * 0.01f;
			point = (int)(point * add_point);
			
			if (ODscr.IsOverDrive() == 2) {
				point = point * SystemControl.backup.setting.getInteger(score_bonus[result]);
			}

			// スコア加算
			MainGame.main.UpdateScoreCalorie(point);
		}

		//回復判定
		int recover = ODscr.GetRecoverHP(result);
		if (recover > 0) {
			Recovery(recover);
		}


		// Grades 2 and above extend the chain; 0 and 1 reset it.
		if (result >= 2) {
			MainGame.chain_script.SetChain(++SystemControl.work.gw.ChainCount);
		}
		else {
			MainGame.ChainReset();
		}

		//オーバードライブ加算
		bool masterupped = ((hit_scr.state.itemid & 0xc0) != 0);

		ODscr.AddPoint(result , SystemControl.work.gw.ChainCount ,masterupped);

		Item s_item = hit_scr.GetItemNumber(hit_scr.state.serialnumber);
		if (s_item != null) {
			s_item.Destruct(result);
		}
		Marker s_marker = hit_scr.GetMarkerNumber(hit_scr.state.serialnumber);
		if (s_marker != null) {
			s_marker.Destruct();
		}

		SystemControl.sound.PlaySE(hit_scr.state.hit_se);
		
		//アニメー処理
		if (work.button_sw == 1) {
			work.state = STATE.OPEN;
			// Animation speed 6 keeps up with repeated taps along the hold.
			anim.speed=6.0f;
			anim.SetTrigger("BiteSmall");
			SetEffect("BiteSmall" , result , false);

			work.long_count++;
		}
		else if (work.button_sw == 2) {
			work.state = STATE.OPEN;
			anim.speed=6.0f;
			anim.SetTrigger("BiteLarge");
			SetEffect("BiteLarge" , result , false);

			work.long_count++;
		}
		
		// Clearing the action makes the next AnimBiteEnd return to WALK instead of LONG.
		if (lastnote) {
			work.action = ACTION.NONE;
		}

		return;
	}

	//****************************
	//長押し時の判定
	bool ProcessLong () {
		//噛み切っていない
		if (work.state != STATE.LONG) {
			return false;
		}

		bool rel = false;
		bool last = false;

		//タップ終了確認
		if (hit_scr.state.judgement==3) {
			int touch_flag = hit_scr.state.itemid;
			last = ((touch_flag&0xc0) == 0xc0);
		}
		
		if (work.button_sw == 1) {
			if (!touch_ui.IsRight()) {
				rel = true;
			}
		}
		else if (work.button_sw == 2) {
			if (!touch_ui.IsLeft()) {
				rel = true;
			}
		}

		// Seeing the final tap resets long_up, so the next hold shows its judgement again.
		if (last) {
			work.long_up = 0;
		}

		//設定指定以外を押していた場合抜ける
		if (rel) {
			work.button_sw = 0;
			work.bite_ok = true;
			work.state = STATE.WALK;
			return false;
		}
		
		//****************************
		//タップ確認
		if (hit_scr.state.judgement==3) {
			int touch_flag = hit_scr.state.itemid;
			
			EatLong();

			//指離しで終了　最終タップ判定なら終わる
			if ((touch_flag&0xc0) == 0xc0) {
				work.button_sw = 0;
				work.bite_ok = true;
				work.state = STATE.WALK;
				EndLong();
				return false;
			}
		}

		return true;
	}

	//****************************
	//単発タッチで処理
	void CheckNormal () {
		bool left = touch_ui.IsLeftDown();
		bool right = touch_ui.IsRightDown();

		//右を押した場合
		bool res_flag = false;
		
		//判定結果数値化
		int res = hit_scr.state.judgement;
		// Same judgement-to-res mapping as in CheckLongInitialize.
		res = res+1;	//まとめ
		
		if (res==0) {	//miss以上ならマイナスに
			res = -1;
		}
		else if (res<0) {
			res = 0;
		}

		if (right) {
			res_flag = (hit_scr.state.itemtype==(int)ITEM_ID.ITEM_R);	//フラグ取得
			
			//シロモノではない
			if (!res_flag && res>0) {
				//シロモノではないので処理
				res=0;
			}

			//処理
			work.open_result = (JUDGE)(res+1);
			work.action = ACTION.NORMAL_R;

			work.state = STATE.OPEN;
			anim.speed=1.0f;
			anim.SetTrigger("BiteSmall");

			SetEffect("BiteSmall" , res , false);
		}
		else if (left) {
			res_flag = (hit_scr.state.itemtype==(int)ITEM_ID.ITEM_L);	//フラグ取得
			if (!res_flag && res>0) {
				//シロモノではないので処理
				res=0;
			}

			//処理
			work.open_result = (JUDGE)(res+1);
			work.action = ACTION.NORMAL_L;
			work.state = STATE.OPEN;
			anim.speed=1.0f;
			anim.SetTrigger("BiteLarge");

			SetEffect("BiteLarge" , res , false);
		}
		
		//1フレーム猶予処理
		if (res==-1 || !res_flag) {
			return;
		}
		
		//音処理
		if (res != 0) {
			SystemControl.sound.PlaySE(hit_scr.state.hit_se);
		}

		// Only the low six bits of the item type select the points key here.
		int itemtype = hit_scr.state.itemtype & 0x3f;
		int num = hit_scr.state.serialnumber;
		int point = SystemControl.backup.setting.getInteger(score_name[itemtype]);

		// オーバードライブ取得
		ODDisplay ODscr = GameObject.Find("OverDrive").GetComponent<ODDisplay>();
		int ODFlag = ODscr.IsOverDrive();

		// Example: base 100, res 3 and EAT_GREAT at 120 give 100 × 1.2 = 120 points, multiplied
		// again by OD_EAT_GREAT in overdrive state 2.
		float add_point = SystemControl.backup.setting.getFloat(score_multiply[res]) * 0.01f;
		point = (int)(point * add_point);

		if (ODFlag == 2) {
			point = point * SystemControl.backup.setting.getInteger(score_bonus[res]);
		}

		
		//判定のアニメを切り替える
		MainGame.judge_script.StartJudgeAnimation(res);
			
		// スコア加算
		MainGame.main.UpdateScoreCalorie(point);

		
		//回復判定
		int recover = ODscr.GetRecoverHP(res);
		if (recover > 0) {
			Recovery(recover);
		}
		
		//オーバードライブ加算
		ODscr.AddPoint(res , SystemControl.work.gw.ChainCount ,true);

		//食べたオブジェクトを消す
		
		Item s_item=hit_scr.GetItemNumber(num);
		Marker s_marker=hit_scr.GetMarkerNumber(num);
		
		//シロモノじゃないなら
		if (res != 0) {
			if (s_item != null) {
				s_item.Destruct(res);
			}
			
			if (s_marker != null) {
				s_marker.Destruct();
			}

			//チェイン数リセット
			if (res == (int)SubRoutine.JudgeType.BAD) {
				MainGame.ChainReset();
			}
			else {
				MainGame.chain_script.SetChain(++SystemControl.work.gw.ChainCount);
			}

			//BAD判定はペナルティだよ
			if (res == (int)SubRoutine.JudgeType.BAD) {
				MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_BAD"));
			}
		}
		else {
			// res 0 with the matching button: the item is excluded instead of destroyed, and
			// DOWN_MISS damage applies.
			SystemControl.sound.PlaySE("eat_Bruxism");

			//デッドスパイクさんにダメージ与える
			MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_MISS"));

			//除外
			s_item.ExclusionItem();
		}

		return;
	}
	/// <summary>
	/// Handles a press with nothing to eat by playing a FAIL bite on the pressed side and returning
	/// true. Returns false when neither button is newly down.
	/// </summary>
	bool CheckUnrelated () {
		bool left = touch_ui.IsLeftDown();
		bool right = touch_ui.IsRightDown();

		if (right) {
			SystemControl.sound.PlaySE("eat_Bruxism");
			
			//処理
			work.open_result = JUDGE.FAIL;
			work.action = ACTION.NORMAL_R;

			work.state = STATE.OPEN;
			anim.speed=1.0f;
			anim.SetTrigger("BiteSmall");

			SetEffect("BiteSmall" , -1 , false);

			return true;
		}
		else if (left) {
			SystemControl.sound.PlaySE("eat_Bruxism");
			
			//処理
			work.open_result = JUDGE.FAIL;
			work.action = ACTION.NORMAL_L;
			work.state = STATE.OPEN;
			anim.speed=1.0f;
			anim.SetTrigger("BiteLarge");

			SetEffect("BiteLarge" , -1 , false);
			return true;
		}

		return false;
	}

	//****************************
	//判定処理
	void ProcessNormal () {
		if (!work.bite_ok) {
			return;
		}


		//****************************
		//スパイクが反応した
		HitCheck.HitState hit_state = hit_scr.state;

		if (hit_state.serialnumber==-1 || hit_state.judgement==-1) {
			if (CheckUnrelated()) {
				return;
			}
		}
		
		//自分で読む為、オブジェクトを取得する
		Item s_item=hit_scr.GetItemNumber(hit_state.serialnumber);
		
		if (s_item==null) {
			if (CheckUnrelated()) {
				return;
			}
		}
		
		int itemtype = hit_state.itemtype;
		if (itemtype==(int)ITEM_ID.ITEM_R || itemtype==(int)ITEM_ID.ITEM_L) {
			CheckNormal();
		}
		else if (itemtype==(int)ITEM_ID.ITEM_RL || itemtype==(int)ITEM_ID.ITEM_LL) {
			CheckLongInitialize();
		}


		return;
	}
	//****************************
	//エフェクト設置
	void SetEffect (string name , int res , bool swing) {
		//エフェクト取得
		Animator effect = hit_obj.GetComponent<Animator>();
		Animator effect_add = add_obj.GetComponent<Animator>();

		//揺れの設定取得
		int swing_time = SystemControl.backup.setting.getInteger("SWING_TIME");
		int swing_range = SystemControl.backup.setting.getInteger("SWING_RANGE");

		//エフェクトの種類決め
		int res_num = 0;
		if (res==1 || res==2) {
			res_num = 1;
		}
		if (res==3 || res==4) {
			res_num = 2;
		}
		
		//パーフェクトであれば揺れる
		if (res==(int)SubRoutine.JudgeType.PERFECT && swing) {
			MainGame.cam_script.SetSwing(swing_time,false,0,true,swing_range);
		}
		
		//設定
		effect.SetInteger("Judge" , res_num);
		effect_add.SetInteger("Judge" , res_num);
		
		//エフェクトの再生
		effect.SetTrigger(name);
		effect_add.SetTrigger(name);

		//加算エフェクトの追加
		hit_scr.SetMarkerEffect(res);
	}
	
	//****************************
	//描画
	void DrawDeadSpikeSan () {
		float ang,rotation;
		Vector2 pos;
		
		float move_size = SPIKE_CENTER;	//半径
		
		ang = SubRoutine.Distance2Angle(SystemControl.work.ds.distance-SystemControl.work.gw.distance);
		rotation = (90 - ang) % 360;

		pos.x = SubRoutine.angcos(ang) * move_size;
		pos.y = SubRoutine.angsin(ang) * move_size + SystemControl.work.gw.field_center;
		
		parent.transform.position = new Vector3(pos.x , pos.y , parent.transform.position.z);
		parent.transform.rotation = Quaternion.Euler(0.0f , 0.0f , rotation);

		render.enabled = true;
	}



	// リザルト強制終了演出
	public void GameOverInitialize( int type ){
		// STATE_FINISH stops the walk-in and makes GetMoveSpeed return 0.
		SubRoutine.PlayAnimation(anim,"DS_Down" , 1);
		work.state = STATE.STATE_FINISH;
	}

	//****************************
	//ダメージ処理
	public void Damage( int val ) {
		ODDisplay ODscr = GameObject.Find("OverDrive").GetComponent<ODDisplay>();
		// オーバードライブ中はダメージを受けない
		if ( ODscr.IsOverDrive() != 0 ) {
			return;
		}
		SystemControl.work.ds.life -= val;
		if ( SystemControl.work.ds.life <= 0 ) {
			SystemControl.work.ds.life = 0;
		}

		if ( SystemControl.work.ds.life == 0 ) {
			SystemControl.work.gw.mode = MainGame.MenuMode.GAMEOVER;
			MainGame.main.GameOverInitialize();
		}
		MainGame.hp_script.SetNewLife( SystemControl.work.ds.life );
	}

	//**********************************
	//回復処理
	public void Recovery( int val ) {
		SystemControl.work.ds.life += val;
		if ( SystemControl.work.ds.life >= SystemControl.work.ds.maxlife ) {
			SystemControl.work.ds.life = SystemControl.work.ds.maxlife;
		}
		MainGame.hp_script.SetNewLife( SystemControl.work.ds.life );
	}
}
