/*
 * Runs the overdrive gauge: judgement points fill a circular meter until they reach OD_INVOCATION,
 * then a timed overdrive mode plays before the gauge resets. AddPoint adds points scaled by combo
 * level and starts the mode. UpdateOverDriveMode then spins the back for 45 frames and fills
 * remaining_time one unit per frame up to OD_DURATION while IsOverDrive reports 1. It then
 * switches to stage 2, where Update drains remaining_time by frame time until ResetOverDriveGauge
 * returns to the meter. Every frame Update also tints the Field sprites and the BGItem and
 * Cablecar sprites of ReuseBox with od_color.
 */
using UnityEngine;

public class ODDisplay : MonoBehaviour {
	// 円ゲージ用オブジェクト
	private enum OBJID {
		LIGHT,
		MASK,
		BACK,
		CENTER,
		LIGHT_RIGHT,
		LIGHT_LEFT,
		MASK_MASK,
		MASK_FULL,
		BACK_RIGHT,
		BACK_LEFT,
		CENTER_RIGHT,
		CENTER_LEFT,
		METER,
		MAX,
	};

	private enum STATE {
		//CLOSE
		CLOSE,
		//OVERDRIVE
		OVERDRIVE,
		MAX,
	};

	/// <summary>
	/// CLOSE draws the point meter; OVERDRIVE runs the staged mode tracked by step.
	/// </summary>
	private STATE state;
	float remaining_time;
	private int point;
	int step;
	float fade_time;
	int max_point;
	int step_time;
	/// <summary>
	/// Frame counter for the meter sprite cycle in UpdateOverDriveTimer.
	/// </summary>
	int timer_time;
	/// <summary>
	/// When true the tint is held at 135/255 grey; when false it brightens while fade_time runs
	/// down.
	/// </summary>
	bool inout;
	int overdrive;
	/// <summary>
	/// Overdrive activations since the last Reset; Clear leaves it unchanged.
	/// </summary>
	int od_count;
	Vector4 rect;

	Color od_color;

	//オブジェクトリスト
	GameObject[] objs;

	//スプライトリソース
	Sprite[] sprites;

	//スプライト索引
	int[] indexs;

	//断定判定時の増減量コンボ判定レベル用
	string[] ChainLevel = new string[3]{"OD_CHLV1", "OD_CHLV2", "OD_CHLV3"};
	//コンボレベル1
	string[] ChainLV1 = new string[5]{"OD_CHLV1_MISS","OD_CHLV1_BAD","OD_CHLV1_GOOD","OD_CHLV1_GREAT","OD_CHLV1_PERFECT"};
	//コンボレベル2
	string[] ChainLV2 = new string[5]{"OD_CHLV2_MISS","OD_CHLV2_BAD","OD_CHLV2_GOOD","OD_CHLV2_GREAT","OD_CHLV2_PERFECT"};
	//コンボレベル3
	string[] ChainLV3 = new string[5]{"OD_CHLV3_MISS","OD_CHLV3_BAD","OD_CHLV3_GOOD","OD_CHLV3_GREAT","OD_CHLV3_PERFECT"};
	// OD中HP回復量
	string[] RecoverHP = new string[5]{"OD_RECOVER_MISS","OD_RECOVER_BAD","OD_RECOVER_GOOD","OD_RECOVER_GREAT","OD_RECOVER_PERFECT"};

	//配置物リスト
	string[] ObjectName = new string[(int)OBJID.MAX]{"Light","Mask","Back","Center","Light/Right","Light/Left","Mask/Mask","Mask/Full","Back/Right","Back/Left","Center/Right","Center/Left","Meter"};
	//クローン検索
	string[] SpriteList = new string[3]{"FeverGauge1","FeverGauge2","FeverGauge3"};

	// Use this for initialization
	void Start () {
		//オブジェクト取得
		sprites = Resources.LoadAll<Sprite>(string.Format("Texture/item"));

		//表示無し
		state = STATE.CLOSE;

		//残り時間
		remaining_time = 0.0f;

		//現在のゲージ
		point = 0;

		//経過
		step = 0;

		//CLOSE
		overdrive = 0;

		//最大加算量
		max_point = SystemControl.backup.setting.getInteger("OD_INVOCATION");

		//オブジェクト作る
		objs = new GameObject[ObjectName.Length ];

		for (int i=0;i<ObjectName.Length;i++){
			//オブジェクトを持つオブジェクト
			objs[i] = transform.FindChild(ObjectName[i]).gameObject;
		}

		//索引保存
		indexs = new int[SpriteList.Length];

		// Stores the position in sprites of each FeverGauge sprite, so the meter can swap frames
		// without searching.
		for (int i=0;i<SpriteList.Length;i++){
			int j;
			for (j=0;j<sprites.Length;j++){
				if (sprites[j].name == SpriteList[i]) break;
			}
			//ID取れなかった場合仮ID
			if (j == sprites.Length) j = 0;
			//Index
			indexs[i] = j;
		}


		// The gauge starts in meter mode with the light and time meter hidden.
		objs[(int)OBJID.LIGHT].SetActive(false);
		objs[(int)OBJID.METER].SetActive(false);
		od_color = new Color(1.0f,1.0f,1.0f);
	}

	public void Displayed(bool sw) {
		SpriteRenderer[] rens = GetComponentsInChildren<SpriteRenderer>();
		for (int i=0;i<rens.Length;i++){
			rens[i].enabled = sw;
		}
	}

	public void Reset() {

		state = STATE.CLOSE;
		remaining_time = 0.0f;
		point = 0;
		step = 0;
		fade_time = 0.0f;
		overdrive = 0;
		od_color = new Color(1.0f,1.0f,1.0f);
		//ゲーム外リセットの為リズムバーは個別にリセットを用意
		GameObject field = GameObject.FindGameObjectWithTag("Field"); 

		if (field != null) {
			SpriteRenderer[] rens = field.GetComponentsInChildren<SpriteRenderer>();
			for(int i=0;i<rens.Length;i++){
				rens[i].color = new Color(1.0f,1.0f,1.0f);
			}
		}
		field = GameObject.FindGameObjectWithTag("ReuseBox");
		if (field != null) {
			SpriteRenderer[] rens = field.GetComponentsInChildren<SpriteRenderer>();
			for (int i=0;i<rens.Length;i++){
				if (rens[i].tag == "BGItem")rens[i].color = new Color(1.0f,1.0f,1.0f);
				if (rens[i].tag == "Cablecar")rens[i].color = new Color(1.0f,1.0f,1.0f);
			}

		}
		od_count = 0;
		ResetOverDriveGauge();
	}

	// Update is called once per frame
	void Update () {
		// remaining_time is counted down only in stage 2; stage 1 fills it in UpdateOverDriveMode.
		if (overdrive == 2) {
			if (remaining_time > 0.0f) {
				remaining_time-=Time.deltaTime;
				if (remaining_time <= 0.0f){
					remaining_time = 0.0f;
					//最終フェーダー制御
					fade_time = 60.0f;
				}
			}
		}
		UpdateOverDriveGauge();
		//戻りのフェードイン
		if (fade_time > 0.0f) {
			// After ResetOverDriveGauge sets fade_time to 30 with inout false, the tint starts at
			// 135/255 and rises 4/255 per frame to 251/255 at fade_time 1, then stays there.
			// Entering stage 2 sets fade_time to 1 with inout true, so the tint drops to 135/255
			// and holds for the whole stage.
			float col;
			if (inout) col = 135.0f/255.0f;
			else col = (135.0f + (30.0f - fade_time)*4)/255.0f;

			od_color.r = od_color.g = od_color.b = col;
			fade_time-=1.0f;
		}
		//ゲーム外リセットの為リズムバーは個別にリセットを用意
		GameObject field = GameObject.FindGameObjectWithTag("Field");
		// The objects are looked up by tag every frame, so the tint also reaches objects spawned
		// later.
		if (field != null) {
			SpriteRenderer[] rens = field.GetComponentsInChildren<SpriteRenderer>();
			for(int i=0;i<rens.Length;i++){
				rens[i].color = od_color;
			}
		}
		field = GameObject.FindGameObjectWithTag("ReuseBox");
		if (field != null) {
			SpriteRenderer[] rens = field.GetComponentsInChildren<SpriteRenderer>();
			for (int i=0;i<rens.Length;i++){
				if (rens[i].tag == "BGItem")rens[i].color = od_color;
				if (rens[i].tag == "Cablecar")rens[i].color = od_color;
			}
		}
	}

	// 状態の更新
	private void UpdateOverDriveGauge() {
		switch (state){
		case STATE.CLOSE:
			//ゲージモード更新
			UpdateOverDriveMeter();
			break;
		case STATE.OVERDRIVE:
			//オーバードライブ更新
			UpdateOverDriveMode();
			break;
		}
	}

	//取得 0=非発動　1=前段階　2=最終段階
	public int IsOverDrive() {
		return overdrive;
	}
	//残り時間
	public float GetRemainingTime(){
		return remaining_time;
	}
	//ゲーム終了時に呼ばれる
	public void Clear() {
		point = 0;
		step = 0;
		state = STATE.CLOSE;

		//オーラOff
		GameObject obj = GameObject.FindGameObjectWithTag("DeadSpikeSan");
		obj = obj.transform.FindChild("Aura").gameObject;
		obj.SetActive(false);
		overdrive = 0;

		// With state set to CLOSE, this redraws the meter from the zeroed point, and
		// UpdateOverDriveTimer then draws the time meter at its minimum width.
		UpdateOverDriveGauge();
		remaining_time = 0.0f;
		UpdateOverDriveTimer();
	}
	// OD中回復量
	public int GetRecoverHP(int judge) {
		// judge indexes RecoverHP from 0 for Miss to 4 for Perfect; outside stage 2 no HP is
		// recovered.
		if (overdrive != 2) return 0;
		return SystemControl.backup.setting.getInteger(RecoverHP[judge]);
	}

	//判定時のメソッド
	public void AddPoint(int judge,int chain,bool sw) {
		//オーバードライブ中は不発
		if (overdrive != 0) return;

		int rating = judge; 

		//判定時にコンボ数で増加量を変化をさせる
		//Index0を最低値して最高値まで回して判定する
		int i;
		// Picks the first threshold greater than chain, capped at the third. With thresholds 10,
		// 30 and 50, a chain of 5 uses level one, 20 uses level two, and both 40 and 60 use level
		// three.
		for (i=0;i<ChainLevel.Length;i++){
			//設定置き場から値を持って来る
			int threshold = SystemControl.backup.setting.getInteger(ChainLevel[i]);
			//コンボ数と比較して超えているか
			if (threshold > chain) break;
		}
		//端数は最大値を丸める
		if (i == ChainLevel.Length) i--;
		//超えなかった場合、有効なインデックスが記録されている
		int lv = i;

		//加算量をvalに設定する
		int val = 0;
		if (lv == 0) {
			val = SystemControl.backup.setting.getInteger(ChainLV1[rating]);
		} else if (lv==1) {
			val = SystemControl.backup.setting.getInteger(ChainLV2[rating]);
		} else {
			val = SystemControl.backup.setting.getInteger(ChainLV3[rating]);
		}
		// sw false limits a gain to 1 but leaves zero or negative values as they are.
		if (sw == false) {
			//MISS時1に固定
			if (val > 1) val = 1;
		}
		//設定分値を加算する
		point += val;
		//ゲージ反映
		UpdateOverDriveGauge();
		//ポイントが満たされているか確認
		if (point >= SystemControl.backup.setting.getInteger("OD_INVOCATION")) {
			//処理をODに移動
			point = SystemControl.backup.setting.getInteger("OD_INVOCATION");
			// point is clamped so the meter shows exactly full during the mode; AddPoint ignores
			// further calls until overdrive is 0 again.
			step = 0;
			overdrive = 1;
			inout = false;
			state = STATE.OVERDRIVE;
			if (++od_count == 3) {
				//3回発動
				SystemControl.achievement.UnlockAchievementInGame(8);
			}
		}
	}



	// 円ゲージのオブジェクトを更新
	private void UpdateOverDriveMeter() {
		Material mat;
		// radius runs from 1 when empty to 0 when full; max_point is read once in Start, while
		// AddPoint rereads OD_INVOCATION.
		float radius = 1.0f - (float)point / max_point;

		if (objs.Length == 0) return;
		GameObject obj = objs[(int)OBJID.MASK_MASK];

		if (obj == null) return;

		mat = obj.GetComponent<SpriteRenderer>().material;

		mat.SetFloat("_Radius",radius);
	}

	// OD中の時間表示ゲージのオブジェクトを更新
	private void UpdateOverDriveTimer(){
		Material mat;

		//時間（ミリ秒）
		float od_time = SystemControl.backup.setting.getFloat("OD_DURATION");
		//オーバードライブ中の残時間（ミリ秒）
		float remain_time = remaining_time/od_time*100.0f + 28.0f;
		// index cycles 1, 2, 3, changing every 8 calls, and selects both the FeverGauge sprite and
		// its row in the texture.
		int index=(++timer_time/8)%3 + 1;

		//Spriteの更新
		objs[(int)OBJID.METER].GetComponent<SpriteRenderer>().sprite = sprites[indexs[index-1]];

		if (remain_time < 32.0f ) remain_time = 32.0f;

		// The width is a half-span in texels around column 896 of a 1024-wide texture. A full
		// timer gives 128, so the left edge is 768/1024 and the right edge 1024/1024; near zero
		// the span is held at 32.
		rect.x = (896-remain_time)/1024.0f;
		rect.z = (896+remain_time)/1024.0f;
		// Rows are 43 texels tall, counted up from the bottom: index 1 spans 383/512 to 426/512,
		// and index 3 spans 469/512 to 1.
		rect.y = (512-(4-index)*43)/512.0f;
		rect.w = ((512-(4-index)*43))/512.0f + 43/512.0f;

		//オーバードライブ中の残時間を下限を決めて更新
		mat = objs[(int)OBJID.METER].GetComponent<SpriteRenderer>().material;
		mat.SetFloat("_Left",rect.x);
		mat.SetFloat("_Top",rect.y);
		mat.SetFloat("_Right",rect.z);
		mat.SetFloat("_Bottom",rect.w);

	}

	// オーバードライブ状態に変更
	private void UpdateOverDriveMode() {
		switch (step) {
		case 0:
			objs[(int)OBJID.BACK].transform.Rotate(0,0,3);
			// The back rotates 3 degrees per frame for 45 frames, 135 degrees in all, before the
			// lights and time meter replace it.
			if (++step_time >= 45) {
				step_time = 0;
				//ゲージ差し替え
				objs[(int)OBJID.BACK].SetActive(false);
				objs[(int)OBJID.LIGHT].SetActive(true);
				objs[(int)OBJID.LIGHT_RIGHT].GetComponent<SpriteRenderer>().enabled = true; 
				objs[(int)OBJID.LIGHT_LEFT].GetComponent<SpriteRenderer>().enabled = true;
				objs[(int)OBJID.MASK].SetActive(false);
				objs[(int)OBJID.CENTER].SetActive(false);
				objs[(int)OBJID.METER].SetActive(true);

                //時間ゲージ差し替え
                objs[(int)OBJID.METER].GetComponent<SpriteRenderer>().enabled = true;
				SystemControl.sound.PlaySE("od_on");
				step = 1;
			}
			break;
		case 1:
			{
				//持続時間（ミリ秒）
				int duration = SystemControl.backup.setting.getInteger("OD_DURATION");
				//計算用
				Transform pos;
				float rect;
				pos = objs[(int)OBJID.LIGHT_LEFT].transform;
				rect = remaining_time/(float)duration;

				// The two lights move out symmetrically to an x equal to the remaining fraction,
				// so they spread while the timer fills and close in as it drains. Stage 1 adds one
				// to remaining_time per frame, so reaching OD_DURATION takes that many frames
				// whatever the frame time.
				pos.position = new Vector3(-rect,pos.position.y,pos.position.z);
				pos = objs[(int)OBJID.LIGHT_RIGHT].transform;
				pos.position = new Vector3(rect,pos.position.y,pos.position.z);

				// オーバードライブ持続時間更新
				if (++remaining_time >= (float)duration) {
					remaining_time = (float)duration;
					GameObject obj = GameObject.FindGameObjectWithTag("DeadSpikeSan");
					obj = obj.transform.FindChild("Aura").gameObject;
					obj.SetActive(true);

					point = 0;//ゲージのポイントをリセット
					// With inout true and fade_time 1, the next Update locks the tint at 135/255
					// for the final stage.
					inout = true;
					fade_time = 1.0f;

					//最終段階へ
					overdrive = 2;

					step = 2;
				}
				}
				break;
		case 2:
			{
				//持続時間（ミリ秒）
				int duration = SystemControl.backup.setting.getInteger("OD_DURATION");
				//計算用
				Transform pos;
				float rect;
				pos = objs[(int)OBJID.LIGHT_LEFT].transform;
				rect = remaining_time/(float)duration;
				
				pos.position = new Vector3(-rect,pos.position.y,pos.position.z);
				pos = objs[(int)OBJID.LIGHT_RIGHT].transform;
				pos.position = new Vector3(rect,pos.position.y,pos.position.z);
				
			}
			// オーバードライブ終了
			if (remaining_time <= 0) {
				// Reached once Update has drained remaining_time; resetting sets overdrive back to
				// 0, so AddPoint accepts points again.
				ResetOverDriveGauge();
				SystemControl.sound.PlaySE("od_Off");
				state = STATE.CLOSE;
			}

			break;
		}
		UpdateOverDriveTimer();
	}

	// オーバードライブ可能なポイントにリセット
	private void ResetOverDriveGauge() {
		// Restores the meter look, turns off the aura and sets fade_time to 30 with inout false,
		// so Update brightens the tint back up. point is left alone because both callers have
		// already zeroed it.
		remaining_time = 0.0f;

		inout = false;
		fade_time = 30.0f;

		//通常プレイ
		overdrive = 0;

		//オーラOff
		GameObject obj = GameObject.FindGameObjectWithTag("DeadSpikeSan");
		obj = obj.transform.FindChild("Aura").gameObject;
		obj.SetActive(false);

		// ゲージを差し替え
		objs[(int)OBJID.BACK].transform.rotation = Quaternion.Euler(0,0,0);
		objs[(int)OBJID.BACK].SetActive(true);
		objs[(int)OBJID.LIGHT].SetActive(false);
		objs[(int)OBJID.LIGHT_RIGHT].GetComponent<SpriteRenderer>().enabled = true;
		objs[(int)OBJID.LIGHT_LEFT].GetComponent<SpriteRenderer>().enabled = true;
		objs[(int)OBJID.MASK].SetActive(true);
		objs[(int)OBJID.CENTER].SetActive(true);
		objs[(int)OBJID.METER].SetActive(false);
		//オーバードライブ中の時間ゲージ差し替え
		objs[(int)OBJID.METER].GetComponent<SpriteRenderer>().enabled = true;	
		step = 0;
	}
}
