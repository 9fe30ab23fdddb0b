/*
 * Runs the song and difficulty selection screen as a per-frame state machine. Update acts only
 * when the game is not paused and SceneManager reports a change in progress. It dispatches on
 * work.mode, with work.step ordering each mode's setup, input and exit. RESTART resets the field,
 * characters and game work. SELECT shows the Home UI with the chosen unlocked song's titles,
 * difficulty buttons and preview music. LASTSELECT confirms with rank and score, then turns the
 * character to 180 before loading. work.game_object[0] holds the current UI prefab and is
 * destroyed when a mode hands off. Each song's packed unlock bits are decoded in MakeSongList,
 * LoadStage and InitFinalDecision.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class StageSelect : MonoBehaviour
{
    /// <summary>
    /// Screen state; step is set back to 0 on each mode change, so the next mode begins at its
    /// setup case.
    /// </summary>
    struct LocalWork
    {
        public bool start_sw;             // スタート済みのスイッチ
        public int start_time;            // ゲーム開始時間
        public MenuMode mode;             // モード
        public int step;
        public int phase;                   // シーンのフェーズ
        /// <summary>
        /// 32 slots; the shown paths fill only slot 0, and the Escape cleanup walks all of them.
        /// </summary>
        public GameObject[] game_object;    // ゲームオブジェクト

        public float bomb_scale;            // 爆発エフェクト用スケール補完
        public float bomb_transparent;      // 爆発エフェクト用透過補完
        public string touch_name;
        public AudioClip audio;
        public GameObject touch_object;

        public int song_count;              //楽曲全体数
        public int song_step;               //読み込んでる楽曲状況
        public int song_idx;                //選択位置

        public int gallery_no;
        public bool gallery_loadend;
        public GameObject gallery_object;
    }

    /// <summary>
    /// Set in Awake to the current instance.
    /// </summary>
    public static StageSelect main;
    public enum MenuMode
    {
        RESTART,    // 再起動
        SELECT,     // 選択
        LASTSELECT,　// 最終選択
        OPTION,     //オプション
        GALLERY,    //ギャラリー
        SHOP,       //ショップ
        INGAME      // プレイ中
    }

	static public GameObject deadspike;
	static public GameObject[] foods;
	static public DeadSpikeSan ds_script;
	static public RagnaSan rg_script;
	static public CameraControl cam_script;
	static public CalorieDisplay cal_script;
	static public LifeDisplay hp_script;
	static public ChainDisplay chain_script;
	static public ODDisplay od_script;
	static public JudgeDisplay judge_script;
    static public ItemManager item_mgr;

    public static int FIELD_HALF = 1164;

    private ResourceRequest req;
    private LocalWork work;
    /// <summary>
    /// Indices of unlocked songs in ascending order; work.song_idx points into this list.
    /// </summary>
    List<int> song_list = new List<int>();

    //======================================================================
    // 初期化
    void Awake()
	{
		// Settings load first, before the prefab pool and work are set up.
		SystemControl.backup.setting.LoadSettingFile();
        SingletonMonoBehaviour<PrefabManager>.Instance.Initialize();
        work = new LocalWork();
        work.game_object = new GameObject[32];
        work.phase = work.step = 0;
        // Makes the first dispatched frame run InitializeSelect.
        work.mode = MenuMode.RESTART;
        main = this;
		Application.targetFrameRate = 60;
        SystemControl.work.gw.stage_bpm = 120.0f;
        SystemControl.work.gw.stage_beat = 4;
		SystemControl.work.gw.is_scroll = true;

        //オブジェクトをあらかじめ取得しておく
        ds_script = GameObject.Find("DeadSpikeSan/DS").GetComponent<DeadSpikeSan>();
		rg_script = GameObject.Find("Ragna").GetComponent<RagnaSan>();
        cam_script = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraControl>();
        cam_script.Initialize();
        SystemControl.proc_time = 0.0f;

        // Must follow the work reset above, or the song_idx it sets would be wiped by new
        // LocalWork.
        MakeSongList();
    }

    //======================================================================
    // メイン
    void Update()
    {
        //ポーズ処理
        if (SystemControl.sys.IsPaused())
        {
            // A pause freezes all menu steps and proc_time.
            return;
        }

        // 再起動
        if (SceneManager.Instance.IsChanging())
        {
            // proc_time grows only while scrolling.
            if (SystemControl.work.gw.is_scroll)
            {
                SystemControl.proc_time += Time.deltaTime;
            }

            // SHOP and INGAME fall to default and do nothing here.
            switch (work.mode)
            {
                case    MenuMode.RESTART:
                    InitializeSelect();
                    // InitializeSelect runs on one frame, and selection starts on the next.
                    work.mode = MenuMode.SELECT;
                    break;
                case MenuMode.SELECT:
                    SelectUpdate();
                    break;
                case MenuMode.LASTSELECT:
                    LastSelectUpdate();
                    break;
                case MenuMode.OPTION:
                    OptionUpdate();
                    break;
                case MenuMode.GALLERY:
                    GalleryUpdate();
                    break;
                default:
                    break;
            }
        }
    }

    //======================================================================
    // 選択前の初期化
    void InitializeSelect()
    {
        GameObject field = null;
        // The pool is cleared before the field is set up, so leftover pooled objects do not carry
        // into the new state.
        SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
        field = GameObject.FindGameObjectWithTag("Field").gameObject;
        field.GetComponent<FrontField>().Initialize();
        SystemControl.sound.StopBGM();
        SystemControl.sound.StopSE();

        ds_script.Initialize_Tutorial();

        //ラグナ
        rg_script.Initialize();

        //カメラ
        cam_script.Initialize();

        ds_script.work.state = DeadSpikeSan.STATE.STANDBY;

        //ワーク初期化
        SystemControl.work.gw.distance = 0.0f;
        SystemControl.work.gw.is_scroll = true;
        SystemControl.work.start_time = SubRoutine.CurrentTimeMillis();
        SystemControl.work.gw.start_sw = true;
        SystemControl.work.gw.step = 0;
        SystemControl.work.gw.is_restart = false;
        SystemControl.work.gw.scrollspeed = 2.0f;
    }

    //======================================================================
    // セレクト
    void SelectUpdate()
    {
        if (SystemControl.work.gw.is_scroll)
        {
            //床
            SystemControl.work.gw.distance += ds_script.GetMoveSpeed();
        }

        switch (work.step)
        {
            case 0:
                // Step 0 builds the Home UI once. Step 1 fills in song data. Step 2 waits for
                // input, and the arrows send it back to step 1 so the data reloads without
                // rebuilding the UI.
                GameObject obj = (GameObject)Resources.Load("Prefabs/UI/Home");
                work.game_object[0] = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
                work.step = 1;
                break;
            case 1:
                //　選択されている楽曲をロード
                LoadStage();
                work.step = 2;
                break;

            case 2:
                GameObject o;
                if (SystemControl.touch.GetTouchObject(out o))
                {
                    if (o == null) break;
					if (o.name == "ArrowL")
                    {
                        // Wraps around; with three songs, going left from index 0 lands on 2.
                        if (--work.song_idx < 0) work.song_idx = song_list.Count - 1;
                        SystemControl.work.gw.song_no = song_list[work.song_idx];
                        SystemControl.sound.PlaySE("slide");
                        work.step = 1;
                    }
					else if (o.name == "ArrowR")
                    {
                        // Going right from the last index returns to 0.
                        if (++work.song_idx >= song_list.Count) work.song_idx = 0;
                        SystemControl.work.gw.song_no = song_list[work.song_idx];
                        SystemControl.sound.PlaySE("slide");
                        work.step = 1;
                    }
					else if (o.name == "Back")
                    {
                        // Sets mode to RESTART so this screen reinitialises on a later visit, and
                        // fades to Title over 0.125.
                        SystemControl.work.gw.back_title = true;
						work.mode = MenuMode.RESTART;
                        work.step = 0;
                        SystemControl.sound.PlaySE("back");
                        SystemControl.sound.StopBGM();
                        SystemControl.work.gw.is_scroll = true;
                        SceneManager.Instance.ChangeScene("Title", 0.125f);
                        DestroyImmediate(work.game_object[0]);
                    }
					else if (o.name == "Options")
					{
						work.mode = MenuMode.OPTION;
						work.step = 0;
						SystemControl.sound.PlaySE("go");
						DestroyImmediate(work.game_object[0]);
					}
					else if (o.name == "Easy")            //難易度easy
                    {
                        // difficult 0, 1 or 2 is what InitFinalDecision and the leaderboard later
                        // read.
                        SystemControl.work.gw.difficult = 0;
                        work.mode = MenuMode.LASTSELECT;
                        work.step = 0;
                        SystemControl.sound.PlaySE("go");
                        DestroyImmediate(work.game_object[0]);
					}
					else if (o.name == "Normal")      //難易度normal
                    {
                        SystemControl.work.gw.difficult = 1;
                        work.mode = MenuMode.LASTSELECT;
                        work.step = 0;
                        DestroyImmediate(work.game_object[0]);
                        SystemControl.sound.PlaySE("go");
                    }
					else if (o.name == "Hard")        //難易度hard
                    {
                        SystemControl.work.gw.difficult = 2;
                        work.mode = MenuMode.LASTSELECT;
                        work.step = 0;
                        SystemControl.sound.PlaySE("go");
                        DestroyImmediate(work.game_object[0]);
                    }
                }
                else 
                {
                    // Uses GetKey, so a held key also triggers, unlike LastSelectUpdate's
                    // GetKeyDown; every filled slot is destroyed, not only slot 0.
                    if (Input.GetKey(KeyCode.Escape))
                    {
                        SystemControl.work.gw.back_title = true;
                        work.mode = MenuMode.RESTART;
                        work.step = 0;
                        SystemControl.sound.PlaySE("back");
                        SystemControl.sound.StopBGM();
                        SystemControl.work.gw.is_scroll = true;
                        SceneManager.Instance.ChangeScene("Title", 0.125f);
                        for (int i = 0; i < work.game_object.Length; i++)
                        {
                            if (work.game_object[i] != null)
                            {
                                DestroyImmediate(work.game_object[i]);
                            }
                        }
                     }
                }

                break;
        }
    }

    //======================================================================
    // 解放曲の取得
    void MakeSongList()
    {
        for (int i = 0; i < BackupControl.MAX_SONG; i++)
        {
            int un = SystemControl.backup.gamedata.song_unlock[i];
            // A song is listed only when bit 12 is set; LoadStage reads that bit as Easy's timing
            // bit, which also enables the Easy button.
            if ((un & 4096) != 4096) continue;
            song_list.Add(i);
            // Puts the cursor back on the current song_no; if that song is not listed, song_idx
            // keeps its default 0.
            if (i == SystemControl.work.gw.song_no) work.song_idx = song_list.Count - 1;
        }
    }

    //======================================================================
    // 選択している楽曲の情報をロードする
    void LoadStage()
    {
        //矢印
        GameObject obj;
        // The navigation buttons get their sprite and collider enabled each load.
        obj = work.game_object[0].transform.FindChild("Back").gameObject;
        obj.GetComponent<SpriteRenderer>().enabled = true;
        obj.GetComponent<BoxCollider2D>().enabled = true;
        obj = work.game_object[0].transform.FindChild("Options").gameObject;
        obj.GetComponent<SpriteRenderer>().enabled = true;
        obj.GetComponent<BoxCollider2D>().enabled = true;
        obj = work.game_object[0].transform.FindChild("ArrowL").gameObject;
        obj.GetComponent<SpriteRenderer>().enabled = true;
        obj.GetComponent<BoxCollider2D>().enabled = true;
        obj = work.game_object[0].transform.FindChild("ArrowR").gameObject;
        obj.GetComponent<SpriteRenderer>().enabled = true;
        obj.GetComponent<BoxCollider2D>().enabled = true;

        SystemControl.work.gw.song_no = song_list[work.song_idx];

        int un = SystemControl.backup.gamedata.song_unlock[SystemControl.work.gw.song_no];
        // The low 12 bits are three 4-bit fields for Easy, Normal and Hard. Bits 12 to 14 hold
        // timing flags and bits 16 to 18 hold sync flags, one per difficulty.
        int timing = (un >> 12) & 0x0f;
        int sync = (un >> 16) & 0x0f;

        int i;
        int[] st = new int[3];
        for (i = 0; i < 3; i++)
        {
            // Each entry packs the field with its timing bit as bit 4 and sync bit as bit 5. For
            // un 0x13023 this gives st[0]=0x33, st[1]=0x12 and st[2]=0.
            st[i] = (un & 0x0f) | ((timing & 0x01) << 4) | ((sync & 0x01) << 5);
            un >>= 4;
            timing >>= 1;
            sync >>= 1;
        }

        SetButtonAndStar("Easy", st[0]);
        SetButtonAndStar("Normal", st[1]);
        SetButtonAndStar("Hard", st[2]);

        GameObject cv = GameObject.Find("Canvas").gameObject;
        obj = cv.transform.FindChild("SongTitle1").gameObject;
        SongInformation si = SystemControl.sys.info[SystemControl.work.gw.song_no];
        Text txt = obj.GetComponent<Text>();
        txt.text = si.battle_name;
        obj = cv.transform.FindChild("SongTitle2").gameObject;
        txt = obj.GetComponent<Text>();
        txt.text = si.song_title;
        txt.fontSize = si.font_size;
        obj = cv.transform.FindChild("SongMin").gameObject;
        txt = obj.GetComponent<Text>();
        txt.text = "(" + si.time + ")";

        //サウンドの読み込み
        work.audio = null;
        StartCoroutine(LoadAudio());
    }

    IEnumerator LoadAudio()
    {
        SongInformation si = SystemControl.sys.info[SystemControl.work.gw.song_no];

        work.audio = null;
        // Loads the "_select" preview asynchronously, checks once per frame, then plays it looping
        // in BGM slot 0.
        string fnm = si.audio_path + "_select";
        ResourceRequest rr = Resources.LoadAsync<AudioClip>(fnm);
        while (!rr.isDone) yield return 0;
        work.audio = rr.asset as AudioClip;
        SystemControl.sound.BGM[0] = work.audio;
        SystemControl.sound.PlayBGM(0, true);
    }
    //======================================================================
    // ボタンと判定メダルの表示
    void SetButtonAndStar(string name, int st) ///true表示
    {
        int i;
        bool[] star = new bool[3];
        for (i = 0; i < 3; i++)
        {
            star[i] = false;
        }

        GameObject obj = work.game_object[0].transform.FindChild(name).gameObject;
        SpriteRenderer spr = obj.GetComponent<SpriteRenderer>();
        spr.enabled = true;
        spr.color = ((st & 0x10) != 0) ? Color.white : Color.gray;
        obj.GetComponent<BoxCollider2D>().enabled = ((st & 0x10) == 0) ? false : true;

        i = st & 0x07;
        if (i > 1)
        {
            star[i - 2] = true;
        }

        GameObject button = work.game_object[0].transform.FindChild(name).gameObject;
        SpriteRenderer[] sprs = button.transform.Find("Star" + name + "10").GetComponentsInChildren<SpriteRenderer>();
        for (i = 0; i < sprs.Length; i++)
        {
            sprs[i].enabled = star[0];
        }

        sprs = button.transform.Find("Star" + name + "20").GetComponentsInChildren<SpriteRenderer>();
        for (i = 0; i < sprs.Length; i++)
        {
            sprs[i].enabled = star[1];
        }

        sprs = button.transform.Find("Star" + name + "30").GetComponentsInChildren<SpriteRenderer>();
        for (i = 0; i < sprs.Length; i++)
        {
            sprs[i].enabled = star[2];
        }
    }

    //======================================================================
    // 最終判定
    void LastSelectUpdate()
    {
        if (SystemControl.work.gw.is_scroll)
        {
            //床
            SystemControl.work.gw.distance += ds_script.GetMoveSpeed();
        }

        switch (work.step)
        {
            // Step 0 builds the confirmation UI, step 1 waits for input, and step 2 turns the
            // character before changing scene.
            case 0:
                InitFinalDecision();
                work.step = 1;
                break;
            case 1:
                GameObject o;

                if (SystemControl.touch.GetTouchObject(out o))
                {
                    if (o == null) break;
					if (o.name == "Back")
                    {
                        SystemControl.sound.PlaySE("back");
                        SystemControl.sound.StopBGM();
                        DestroyImmediate(work.game_object[0]);
                        work.mode = MenuMode.SELECT;
                        work.step = 0;
                    }
					else if (o.name == "List")
					{
                        SystemControl.sound.PlaySE("go");
						// The leaderboard and achievements keep step at 1, so the confirmation UI
						// stays open after they close.
						LeadersBoard();
					}
					else if (o.name == "Award")
					{
                        SystemControl.sound.PlaySE("go");
						Achievement();
					}
					else if (o.name == "Play")
					{
                        SystemControl.sound.PlaySE("play");
                        SystemControl.sound.StopBGM();
                        work.step = 2;
                     }
                }
                else
                {
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        SystemControl.sound.PlaySE("back");
                        SystemControl.sound.StopBGM();
                        DestroyImmediate(work.game_object[0]);
                        work.mode = MenuMode.SELECT;
                        work.step = 0;
                    }
                }
                break;
            case 2:
                // Scrolling stops and the angle rises one degree per frame; from 0 that takes 180
                // frames, about three seconds at the 60 fps set in Awake.
                SystemControl.work.gw.is_scroll = false;
                SystemControl.work.ds.angle += 1;
                if (SystemControl.work.ds.angle >= 180.0f)
                {
                    DestroyImmediate(work.game_object[0]);
                    // If tutorial_sw is unset, the Tutorial scene plays first and BackScene sends
                    // it on to Loading.
                    if (!SystemControl.backup.gamedata.tutorial_sw)
                    {
                        SystemControl.work.gw.BackScene = "Loading";
                        SceneManager.Instance.ChangeScene("Tutorial", 0.5f);
                    }
                    else
                    {
                        SceneManager.Instance.ChangeScene("Loading", 0.5f);
                    }
                    
                    // Clamped so the angle stays at 180.
                    SystemControl.work.ds.angle = 180.0f;
                }
                break;
        }
    }

    //「やる」
    void InitFinalDecision()
    {
        GameObject obj = (GameObject)Resources.Load("Prefabs/UI/Select");
        work.game_object[0] = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);

        //難易度と個数に応じた星の色をつける
        SpriteRenderer mark = work.game_object[0].transform.FindChild("FrameLong").GetComponent<SpriteRenderer>();
        // The first three Texts under Canvas are the difficulty labels; only the one for difficult
        // is shown.
        Text[] NowDifficulty = work.game_object[0].transform.FindChild("Canvas").GetComponentsInChildren<Text>();

        for (int j = 0; j < 3; j++)
        {
            NowDifficulty[j].enabled = false;
        }

        // The frame is green for 0, yellow for 1, red for 2, and white for any other value.
        switch (SystemControl.work.gw.difficult)
        {
            case 0:
                mark.color = new Color(0.20f, 0.8588235f, 0.1960784f);
                NowDifficulty[0].enabled = true;
                break;
            case 1:
                mark.color = new Color(0.9921569f, 0.8980392f, 0.1529412f);
                NowDifficulty[1].enabled = true;
                break;
            case 2:
                mark.color = new Color(0.8901961f, 0.1098039f, 0.1098039f);
                NowDifficulty[2].enabled = true;
                break;
            default:
                mark.color = Color.white;
                break;

        }

        int un = SystemControl.backup.gamedata.song_unlock[SystemControl.work.gw.song_no];
        int timing = (un >> 12) & 0x0f;
        int difi = SystemControl.work.gw.difficult;
        int i;

        // Shifts to the chosen difficulty's 4-bit field and timing bit. timing is not masked after
        // the shift, so the test below also sees the higher difficulties' bits.
        for (i = 0; i < difi; i++)
        {
            un >>= 4;
            timing >>= 1;
        }

        int star = un & 0x0f;

        SpriteRenderer[] spr;
        spr = work.game_object[0].transform.FindChild("Rank").GetComponentsInChildren<SpriteRenderer>();

        for (i = 0; i < spr.Length; i++)
        {
            spr[i].enabled = false;
        }

        // Only Rank sprites whose sortingOrder equals num are shown: 101 when there is no timing
        // or the field is 0, otherwise 101 plus the field, so 3 gives 104.
        int num=0;
        if (timing == 0 || star == 0)
        {
            num = 101;
        }
        else
        {
            num = 101 + star;
        }


        for (i = 0; i < spr.Length; i++)
        {
            if (spr[i].sortingOrder == num)
                spr[i].enabled = true;

        }



        obj = work.game_object[0].transform.FindChild("Canvas/Calorie").gameObject;
        Text txt = obj.GetComponent<Text>();
        // Shows the saved score for this song and difficulty.
        txt.text = SystemControl.backup.gamedata.score[SystemControl.work.gw.song_no][SystemControl.work.gw.difficult].ToString();
    }

    void LeadersBoard()
    {
        try
        {
            // Tries to sign in when not signed in, and returns quietly if that fails. BGM is
            // paused around the platform UI, and exceptions are only logged.
            if (!SystemControl.achievement.IsSignIn() && !SystemControl.achievement.SignIn())
            {
                return;
            }
            SystemControl.sound.PauseBGM();
            SystemControl.achievement.ShowLeaderBoard(
                SystemControl.work.gw.song_no,
                SystemControl.work.gw.difficult
            );
            SystemControl.sound.ResumeBGM();
        }
        catch (System.Exception e) { Debug.Log(e); }
    }

    void Achievement()
    {
        try
        {
            // Signs in the same way as LeadersBoard before showing achievements.
            if (!SystemControl.achievement.IsSignIn() && !SystemControl.achievement.SignIn())
            {
                return;
            }
            SystemControl.sound.PauseBGM();
            SystemControl.achievement.ShowAchievement();
            SystemControl.sound.ResumeBGM();
       }
        catch (System.Exception e) { Debug.Log(e); }
    }

    void OptionUpdate()
    {
        if (SystemControl.work.gw.is_scroll)
        {
            //床
            SystemControl.work.gw.distance += ds_script.GetMoveSpeed();
        }

        switch (work.step)
        {
            case 0:
                GameObject obj = (GameObject)Resources.Load("Prefabs/UI/Option");
                work.game_object[0] = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
                // Update returns early while paused, so step 1 is reached only after the pause is
                // lifted elsewhere.
                SystemControl.sys.Pause();
                work.step = 1;
                break;
			case 1:
				OptionMenu opt = work.game_object[0].GetComponent<OptionMenu>();
				if (opt.IsEnded())
				{
                    SystemControl.sound.PlaySE("back");
					// Backup data is saved whenever the option menu closes.
					SystemControl.backup.Save();
					DestroyImmediate(work.game_object[0]);
					work.mode = MenuMode.SELECT;
					work.step = 0;
				}
                break;
        }
    }

    /// <summary>
    /// Shows gallery00 to gallery02 in turn. Step 1 starts the async load and the Android spinner.
    /// Step 2 waits for the flag, then sets the camera size (5.4, 3.6 or 2.7) and hides the Canvas.
    /// Step 3 advances on a touch.
    /// </summary>
    void GalleryUpdate()
    {
        // Unlike the other modes, the distance grows here whether or not scrolling is on.
        SystemControl.work.gw.distance += ds_script.GetMoveSpeed();
        switch (work.step)
        {
            case 0:
                work.gallery_no = 0;
                work.step = 1;
                break;
            case 1:
                string fn = string.Format("Gallery/gallery{0:D2}", work.gallery_no);
                work.gallery_loadend = false;
                StartCoroutine(LoadGallery(fn));
                Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
                Handheld.StartActivityIndicator();
                work.step = 2;
                break;
            case 2:
            if( work.gallery_loadend )
            {
                work.gallery_loadend = false;
                float sz = 5.4f;
                if (work.gallery_no == 1) sz = 3.6f;
                if (work.gallery_no == 2) sz = 2.7f;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize = sz;
                GameObject.Find("Canvas").transform.GetComponent<Canvas>().enabled = false;
                Handheld.StopActivityIndicator();
                work.step = 3;
            }
                break;
            case 3:
                GameObject o;
                // どこかをタッチしたとき
                if (SystemControl.touch.GetTouchObject(out o) && o == null)
                {
                    DestroyImmediate(work.gallery_object);
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize = 2.3f;
                    GameObject.Find("Canvas").transform.GetComponent<Canvas>().enabled = true;
                    // After gallery 2 it returns to SELECT; otherwise it loads the next image.
                    if (++work.gallery_no > 2)
                    {
                        work.gallery_object = null;
                        work.step = 0;
                        work.mode = MenuMode.SELECT;
                    }
                    else
                    {
                        work.step = 1;
                    }
                }
                break;
        }
    }

    IEnumerator LoadGallery(string filename)
    {
        ResourceRequest rr = Resources.LoadAsync<Sprite>(filename);

        //ロード終了待ち
        while (!rr.isDone) yield return 0;
        // The flag is set before the object is made, but the rest of the coroutine runs in the
        // same frame without yielding, so GalleryUpdate always finds gallery_object set.
        work.gallery_loadend = true;
        GameObject obj = Resources.Load<GameObject>("Gallery/Gallery");
        work.gallery_object = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
        SpriteRenderer spr = work.gallery_object.GetComponent<SpriteRenderer>();
        spr.sprite = rr.asset as Sprite;
    }
}
