/*
 * Runs one play session of the rhythm scene as a state machine keyed on
 * SystemControl.work.gw.mode. Awake loads settings, spawns the stage field and a hidden ad banner,
 * and each Update then dispatches to the title fade, play, game-over or clear handling. Initialize
 * stores scene components in the static fields, shows the song title and hands off to
 * DispSongUpdate, which after three seconds loads stage data, starts the BGM and enters INGAME.
 * GameOverInitialize and GameClearInitialize switch the mode out of INGAME. The clear path then
 * animates the result screen, ranks the run and saves unlock bits, while pausing uses its own
 * pause_step counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class MainGame : MonoBehaviour
{
    /// <summary>
    /// Per-scene state. The struct lives in the field `work` and is changed in place through that
    /// field, so its members act as ordinary mutable state across frames.
    /// </summary>
    public struct MainWork
    {
        /// <summary>
        /// Millisecond stamp from SubRoutine.CurrentTimeMillis, set when the title display begins;
        /// DispSongUpdate subtracts it to get elapsed time.
        /// </summary>
        public int time;
        public MenuMode mode;
        /// <summary>
        /// Sub-state for GameOverUpdate and GameClearUpdate; GameOverInitialize and
        /// GameClearInitialize reset it to 0 so each screen starts from its setup step.
        /// </summary>
        public int step;
        /// <summary>
        /// Awake allocates 32 slots; in this class only slot 0 is used, holding the GameOver or
        /// Result prefab instance until it is destroyed before leaving that screen.
        /// </summary>
        public GameObject[] game_object;
        public int stage_no;
        public string touch_name;
        public AudioClip audio;
        public GameObject touch_object;
        public int song_count;
        public int song_step;

        // result
        public int result_counter;
        /// <summary>
        /// Rank 1 to 4 from CalcRank; CheckLocal compares it with the stored rank nibble and packs
        /// it into song_unlock.
        /// </summary>
        public int result_rank;

        // stop
        public int pause_step;
        /// <summary>
        /// Holds either the Stop menu or the Option menu instance; opening Option replaces the Stop
        /// reference after that menu is destroyed.
        /// </summary>
        public GameObject pause_object;

        // nend
        public GameObject nend_object;
        public NendAdBanner nend_banner;

        // social
        public int social_no;
        public int social_step;
    }
    //プレイ中やポーズ中など、現在のゲームの状態を示す
    public enum MenuMode
    {
        /// <summary>
        /// Set by Awake, by "Play" on the game-over screen and by restart in the pause menu; the
        /// next Update then reruns Initialize for a fresh attempt.
        /// </summary>
        INITIALIZE,
        DISPSONG,       //曲の情報を見る（それまでは空腹状態でデッドスパイクくんが曲の情報が書かれたテキストのところをこっちにチラチラ見ながら先導する部分）
        INGAME,         //ゲーム中
        GAMEOVER,
        CLEAR,
        /// <summary>
        /// PauseMenuUpdate does not switch to this mode: it keeps INGAME and tracks pausing through
        /// SystemControl.sys.Pause/Resume and pause_step.
        /// </summary>
        PAUSE,
    }

    /// <summary>
    /// Assigned in Awake so other components can reach this instance statically.
    /// </summary>
    public static MainGame main = null;
    public static GameObject deadspike;
    public static GameObject[] foods;

    /// <summary>
    /// These statics are filled by Initialize and reassigned on every restart; reading them before
    /// the first Initialize gives null.
    /// </summary>
    public static DeadSpikeSan ds_script;
    public static RagnaSan rg_script;

    public static CameraControl cam_script;
    public static CalorieDisplay cal_script;
    public static LifeDisplay hp_script;
    public static ChainDisplay chain_script;
    public static ODDisplay od_script;
    public static JudgeDisplay judge_script;
    public static TouchUI touch_script;
    public static ItemManager item_mgr;
    /// <summary>
    /// JudgeMarkerEnable uses FIELD_HALF - 40 = 1124 as the distance argument for placing the judge
    /// marker.
    /// </summary>
    public static int FIELD_HALF = 1164;      //フィールドの長さの半分

    ResourceRequest req = null;
    public MainWork work = new MainWork();
    /// <summary>
    /// Reveal order for Res_ResultOpen: one entry per 16 frames, so the 8 entries take 128 frames.
    /// The names "SongTitle" and "MAXchain" are also matched there to show extra parts.
    /// </summary>
    private string[] ScObjList = new string[]{
        "Canvas/SongTitle", "Canvas/Judge/PERFECT", "Canvas/Judge/GREAT",
        "Canvas/Judge/GOOD", "Canvas/Judge/BAD", "Canvas/Judge/MISS", "Canvas/MAXchain", "Canvas/MAXCalorie"
    };

    void Awake()
    {
    	// Loaded first because SetStartLife, CalcRank and the pause option flow read values from
    	// this setting data.
    	SystemControl.backup.setting.LoadSettingFile();

        SingletonMonoBehaviour<PrefabManager>.Instance.Initialize();
        this.work = new MainWork();
        this.work.game_object = new GameObject[32];
        this.work.step = 0;

        SystemControl.work.gw.mode = MenuMode.INITIALIZE;
        MainGame.main = this;
        // Many animations here step a fixed amount per frame (alpha 0.1, x 1.3, angle 1), so their
        // real duration depends on this frame rate.
        Application.targetFrameRate = 60;           //FPSを60に設定
        // Default tempo and beat count; Initialize and DispSongUpdate pass them to GetScrollSpeed.
        SystemControl.work.gw.stage_bpm = 120f;
        SystemControl.work.gw.stage_beat = 4;
        SystemControl.proc_time = 0;
        SongInformation si = SystemControl.sys.info[SystemControl.work.gw.song_no];
        // stage_id is zero-based and the folder number is one-based and two digits: stage_id 0
        // loads "StageData/Stage01/Prefab/Field".
        string path = string.Format("StageData/Stage{0:D2}/Prefab/Field", si.stage_id+1);
        GameObject go = (GameObject)Resources.Load(path);
        Object.Instantiate(go, Vector3.zero, Quaternion.identity);

        // nend
        path = "Prefabs/Nend_BannerU";
        go = (GameObject)Resources.Load(path);
        this.work.nend_object = (GameObject)Instantiate(go);
        this.work.nend_banner = this.work.nend_object.GetComponent<NendAdBanner>();
        // The banner starts paused and hidden; PauseMenuUpdate shows it only while the pause menus
        // are open.
        this.work.nend_banner.Pause();
        this.work.nend_banner.Hide();
    }

    void Update()
    {
        if(!SingletonMonoBehaviour<SceneManager>.Instance.IsChanging())return;

        // 特殊スクロール時間加算
        if(SystemControl.work.gw.is_scroll)SystemControl.proc_time += Time.deltaTime;

        // Items and chain update before the mode dispatch, and this method does not check
        // SystemControl.sys.IsPaused, so they run while paused too.
        if(SystemControl.work.gw.mode == MenuMode.INGAME)
        {
            item_mgr.UpdateManager();	//←アイテムの更新
            chain_script.UpdateChain();
        }

        switch(SystemControl.work.gw.mode)
        {
        case MenuMode.INITIALIZE:
            Initialize();
            break;

        case MenuMode.DISPSONG:
            DispSongUpdate();
            break;

        case MenuMode.INGAME:
            InGameUpdate();
            break;

        case MenuMode.GAMEOVER:
            GameOverUpdate();
            break;

        case MenuMode.CLEAR:
            GameClearUpdate();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Runs once per attempt: on scene start and again whenever mode is set back to INITIALIZE.
    /// GameObject.Find and tag lookups here expect these objects to exist and be active; a missing
    /// one yields a null reference on the next GetComponent call.
    /// </summary>
    private void Initialize()
    {
        GameObject  go = null;

        ds_script = GameObject.Find("DeadSpikeSan/DS").GetComponent<DeadSpikeSan>();     //デッドスパイクくんのスクリプトをds_scriptに格納
        rg_script = GameObject.Find("Ragna").GetComponent<RagnaSan>();                  //ラグナスのスクリプトをrg_scriptに格納
        cam_script = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraControl>(); //カメラのスクリプトをcam_scriptに格納

        // 初期位置をセット
        cam_script.Initialize();

        //ゲーム画面の画面（消費カロリー）
        cal_script = GameObject.FindGameObjectWithTag("UIScore").GetComponent<CalorieDisplay>();
        //ゲーム画面のハートのところ
        hp_script = GameObject.FindGameObjectWithTag("UILife").GetComponent<LifeDisplay>();
        //ゲーム画面の連続で食べば食べるだけ加算されていくコンボの数
        chain_script = GameObject.FindGameObjectWithTag("UIChain").GetComponent<ChainDisplay>();
        chain_script.Clear();
        //ゲーム画面にある判定（perfectとかgreatとか）
        judge_script = GameObject.FindGameObjectWithTag("UIJudge").GetComponent<JudgeDisplay>();
        //ゲーム画面にあるオーバードライブゲージ
        od_script = GameObject.Find("OverDrive").GetComponent<ODDisplay>();
        //ゲーム画面の半音下がるや半音上がる、食べるなどのボタン部分
        touch_script = GameObject.FindGameObjectWithTag("UITouch").GetComponent<TouchUI>();

        //アイテムの管理
        item_mgr = new ItemManager(false);

        //プレハブの管理だそうだ
        SingletonMonoBehaviour<PrefabManager>.Instance.Clear();

        // 写り込み防止
        od_script.Clear();
        go = GameObject.FindGameObjectWithTag("Field").gameObject;      //手前にあるフィールドをgo格納
        go.GetComponent<FrontField>().Initialize();         //そのフィールドを初期化
        go = GameObject.FindGameObjectWithTag("JudgeMarker");
        go.GetComponentInChildren<HitCheck>().Clear();

        // 前のスタートだと一緒に始まる可能性があった
        SystemControl.sound.StopBGM();
        SystemControl.sound.StopSE();

        // 変数初期化
        ds_script.Initialize();     //デッドスパイクくんのスクリプト初期化
        rg_script.Initialize();     //ラグナスのスクリプト初期化
        item_mgr.Initialize();      //アイテムの管理系統を初期化
        cam_script.Initialize();    //カメラの初期化

        //ゲームスクリーンの初期化（カロリーのカウント、コンボ数、判定）
        cal_script.Reset();
        chain_script.Clear();
        //コンボ数のリセット
        chain_script.SetChain(SystemControl.work.gw.ChainCount = 0);
        od_script.Reset();
        judge_script.Reset();
        // HUD and judge marker stay hidden during the title display; DispSongUpdate turns them
        // back on when play begins.
        DisplayStatus(false);
        JudgeMarkerEnable(false);

        ds_script.work.state = DeadSpikeSan.STATE.WALK;
        SystemControl.work.gw.distance = 0;
        // With is_scroll true, Update keeps adding to proc_time during the title display.
        SystemControl.work.gw.is_scroll = true;

        SystemControl.work.start_time = SubRoutine.CurrentTimeMillis();
        SystemControl.work.gw.start_sw = true;
        SystemControl.work.gw.step = 0;
        SystemControl.work.gw.is_restart = false;
        SystemControl.work.gw.first_eat = false;

        // Uses the default 120 bpm and 4 beats; DispSongUpdate recomputes it after LoadStageData.
        SystemControl.work.gw.scrollspeed = item_mgr.GetScrollSpeed(SystemControl.work.gw.stage_bpm, SystemControl.work.gw.stage_beat);

        // テキストを出す
        go = GameObject.Find("SongTitle/Canvas").gameObject;
        Text text_object;
        GameObject titleName = go.transform.FindChild("SongTitle1").gameObject;
        GameObject songName = go.transform.FindChild("SongTitle2").gameObject;
        GameObject songTime = go.transform.FindChild("SongMin").gameObject;
        SongInformation song = SystemControl.sys.info[SystemControl.work.gw.song_no];
        
        text_object = titleName.GetComponent<Text>();
        text_object.enabled = true;
        text_object.text = song.battle_name;
        // Alpha 0 hides the text; DispSongUpdate raises all four channels together, so it fades
        // from transparent black to opaque white.
        text_object.color = new Color(0, 0, 0, 0);

        text_object = songName.GetComponent<Text>();
        text_object.enabled = true;
        text_object.text = song.song_title;
        text_object.color = new Color(0, 0, 0, 0);

        text_object = songTime.GetComponent<Text>();
        text_object.enabled = true;
        // Shown in parentheses, for example a time of 3:20 becomes "(3:20)".
        text_object.text = "(" + song.time + ")";
        text_object.color = new Color(0, 0, 0, 0);

        // 背景を真っ黒にする
        GameObject.Find("SongTitle/Black").GetComponent<SpriteRenderer>().color = Color.white;

        // Start of the title timer read by DispSongUpdate.
        work.time = SubRoutine.CurrentTimeMillis();
        SystemControl.work.gw.mode = MenuMode.DISPSONG;

        //ゲーム中に出てくるメニューボタンは無効化
        go = GameObject.Find("MenuBtn");
        // Both the sprite and its collider are turned off so the menu button cannot be touched
        // until DispSongUpdate restores it.
        go.GetComponent<SpriteRenderer>().enabled = false;
        go.GetComponent<BoxCollider2D>().enabled = false;

        work.stage_no = song.stage_id;
    }

    // 曲の情報を見る
    private void DispSongUpdate()
    {
        // Elapsed time drives three phases: texts fade in from 0 ms, the black cover fades from
        // 1000 ms, and play starts at 3000 ms.
        Text[] texts = GameObject.Find("SongTitle/Canvas").GetComponentsInChildren<Text>();
        int i, time = SubRoutine.CurrentTimeMillis() - work.time;

        for(i = 0 ; i < texts.Length ; i++)
        {
            // All texts start at alpha 0 and rise together, so they reach 1 in the same frame
            // (about 10 frames, with the clamp absorbing float drift); after that the first text
            // stops the loop at once.
            if(texts[i].color.a == 1)break;
            float val = texts[i].color.a;
            if((val += 10 / 100f) >= 1f)val = 1f;
            texts[i].color = new Color(val, val, val, val);
        }
        if(1000 <= time)
        {
            SpriteRenderer black = GameObject.Find("SongTitle/Black").GetComponent<SpriteRenderer>();
            if(black.color.a != 0)
            {
                float val = black.color.a;
                // Steps of 0.1 per frame snap to 0 once the value is at or below 0.1: 1.0, 0.9,
                // ..., about 0.1, then 0.
                if((val -= 10 / 100f) <= 100 / 1000f)val = 0f;
                black.color = new Color(val, val, val, val);
            }
        }

        // Until 3000 ms have passed this method only animates; the setup below runs exactly once,
        // because the mode change ends DISPSONG.
        if(time < 3000)return;

        for(i = 0 ; i < texts.Length ; i++)texts[i].enabled = false;
        ds_script.work.state = DeadSpikeSan.STATE.WALK;
        ds_script.work.bite_ok = true;
   		SystemControl.work.gw.is_scroll = true;
        item_mgr.Initialize();
        od_script.Clear();
        DisplayStatus(true);
        work.step = 0;
        SetStartLife();
        cal_script.Reset();
        chain_script.SetChain(SystemControl.work.gw.ChainCount = 0);
        // Stage and item data load here, before the scroll speed is recomputed, so GetScrollSpeed
        // sees the loaded stage.
        item_mgr.LoadStageData(SystemControl.work.gw.song_no, SystemControl.work.gw.difficult);
        item_mgr.LoadItemData(SystemControl.work.gw.song_no);
        SystemControl.work.gw.step = 0;
        // Game time is stamped right before the BGM starts, keeping both at the same moment.
        SystemControl.work.game_time = SubRoutine.CurrentTimeMillis();
        SystemControl.work.gw.scrollspeed = item_mgr.GetScrollSpeed(SystemControl.work.gw.stage_bpm, SystemControl.work.gw.stage_beat);
        GameObject.Find("TouchUI").GetComponent<TouchUI>().Enabled(true);
        JudgeMarkerEnable(true);
        // Distance at play start is kept and TotalDistance restarts from 0, so the two measure the
        // run from this point.
        SystemControl.work.gw.start_distance = SystemControl.work.gw.distance;
        SystemControl.work.gw.TotalDistance = 0;
        SystemControl.sound.PlayBGM(0, true);

        // The mode switches to INGAME before ds_script.ChangeScene is called.
        SystemControl.work.gw.mode = MenuMode.INGAME;
        ds_script.ChangeScene();

        GameObject go = GameObject.Find("MenuBtn").gameObject;
        go.GetComponent<SpriteRenderer>().enabled = true;
        go.GetComponent<BoxCollider2D>().enabled = true;
    }
    
    // ゲーム画面中
    private void InGameUpdate()
    {
        // スクロール中はスピード
        if(!SystemControl.sys.IsPaused() && SystemControl.work.gw.is_scroll)
        {
            // Distance advances by the character's move speed each unpaused frame; TotalDistance
            // gets the same amount while still in INGAME.
            SystemControl.work.gw.distance += ds_script.GetMoveSpeed();
            if(SystemControl.work.gw.mode == MenuMode.INGAME)SystemControl.work.gw.TotalDistance += ds_script.GetMoveSpeed();
        }

        // ゲーム中状態変更
        if(SystemControl.work.gw.mode != MenuMode.INGAME)
        {
            return;
        }
        if(!SystemControl.sys.IsPaused())
        {
            GameObject obj;

            // メニューボタン
            if(SystemControl.touch.GetTouchObject(out obj))
            {
                if(obj != null)
                {
                    if(obj.name == "MenuBtn")
                    {
                        SystemControl.sound.PlaySE("gp");
                        // With pause_step 0 this call pauses the system; from then on IsPaused is
                        // true and the else branch keeps driving PauseMenuUpdate every frame.
                        PauseMenuUpdate();
                    }
                }
            }
            else if(Input.GetKeyDown(KeyCode.Escape))
            {
                SystemControl.sound.PlaySE("go");
                PauseMenuUpdate();
            }
        }
        else
        {
            PauseMenuUpdate();
        }
    }
    
    // Game Over
    public void GameOverInitialize()
    {
    	// Scrolling stops and the mode leaves INGAME, so InGameUpdate no longer runs;
    	// GameOverUpdate builds its screen on the next frame.
    	SystemControl.work.gw.is_scroll = false;
        SystemControl.work.gw.mode = MenuMode.GAMEOVER;
        work.step = 0;
        ds_script.GameOverInitialize(1);
        rg_script.GameOverInitialize(1);
        SystemControl.sound.StopBGM();
    }

    // ゲームオーバー画面
    private void GameOverUpdate()
    {
        switch(work.step)
        {
        // Setup step: spawns the game-over UI, disables touch input and the judge marker, and
        // plays the one-shot jingle.
        case 0:
            GameObject go = (GameObject)Resources.Load("Prefabs/UI/GameOver");
            work.game_object[0] = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
            GameObject.Find("TouchUI").GetComponent<TouchUI>().Enabled(false);
            JudgeMarkerEnable(false);
            SystemControl.sound.PlayBGM("g_over", false);
            SystemControl.achievement.UnlockBackupAchievement();
            work.step = 1;
            break;

        case 1:
            GameObject obj;
            if(SystemControl.touch.GetTouchObject(out obj))
            {
                // A touch that hit nothing ends this frame's handling without checking Escape.
                if(obj==null)
                {
                    break;
                }
                if(obj.name == "Play")
                {
                    SystemControl.sound.PlaySE("go");
                    // Prefabs are cleared and the UI destroyed before mode returns to INITIALIZE,
                    // so the next Update builds a fresh attempt. work.step is not reset here;
                    // GameOverInitialize resets it.
                    SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
                    DestroyImmediate(work.game_object[0]);
                    SystemControl.work.gw.mode = MenuMode.INITIALIZE;
                }
                else if(obj.name == "Home")
                {
                    SystemControl.sound.PlaySE("back");
                    DestroyImmediate(work.game_object[0]);
                    SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene("Select", 0.5f);
                }
            }
            else if(Input.GetKeyDown(KeyCode.Escape))
            {
                SystemControl.sound.PlaySE("back");
                DestroyImmediate(work.game_object[0]);
                SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene("Select", 0.5f);
            }
            break;
        }
    }
    
    // ゲームクリア初期化
    public void GameClearInitialize()
    {
        // Stops scrolling and freezes the character in its finish state; SetActive(false) on the
        // menu button removes it for the rest of the scene.
        SystemControl.work.gw.is_scroll = false;
        ds_script.work.state = DeadSpikeSan.STATE.STATE_FINISH;
        SystemControl.work.gw.mode = MenuMode.CLEAR;
        work.step = 0;
        SystemControl.sound.StopBGM();
        GameObject.Find("MenuBtn").SetActive(false);
    }

    // ゲームクリア画面
    private void GameClearUpdate()
    {
        switch(work.step)
        {
        case 0:
            // Builds the result screen with every part hidden; later steps reveal it piece by
            // piece.
            ResetResult();
            ds_script.work.state = DeadSpikeSan.STATE.STATE_FINISH;
            GameObject.Find("TouchUI").GetComponent<TouchUI>().Enabled(false);
            JudgeMarkerEnable(false);
            SystemControl.sound.PlayBGM("g_clear", false);
            work.step = 1;
            break;
        // 立ち食いからずるずる
        case 1:
            ds_script.work.state = DeadSpikeSan.STATE.STATE_FINISH;
            // ds.angle rises by 1 per frame until it reaches 140, then the HUD is hidden and the
            // slide-in begins.
            SystemControl.work.ds.angle ++;
            if(SystemControl.work.ds.angle >= 140)
            {
                DisplayStatus(false);
                Res_InitMoveChara();
                work.step = 2;
            }
            break;
        // 左に移動して結果を出す
        case 2:
            // Res_MoveChara returns true once the frame has slid into place; then the OverDrive
            // gauge is hidden and the reveal starts.
            if(Res_MoveChara())
            {
                Res_InitResultOpen();
                GameObject.Find("OverDrive").SetActive(false);
                work.step = 3;
            }
            break;
        // 結果を出す
        case 3:
            if(Res_ResultOpen())
            {
                // After the reveal: rank and unlock bits are computed and saved. bEnded is cleared
                // so an old ad-close flag cannot end step 5 early.
                Res_OpenStatus();
                SystemControl.achievement.UnlockBackupAchievement();
                SystemControl.backup.Save();
    			SystemControl.sys.cb.bEnded = false;
                work.step = 4;
            }
            break;
        // タッチ待ち
        case 4:
            GameObject obj;
            if(SystemControl.touch.GetTouchObject(out obj))
            {
                if(obj == null)
                {
                    break;
                }
                if(obj.name == "Home")
                {
                    SystemControl.sound.PlaySE("go");
    				SystemControl.sys.cb.bEnded = false;
                    // The interstitial is shown and step 5 waits for SystemControl.sys.cb.bEnded,
                    // which is cleared just before, to report its end.
                    NendAdInterstitial.Instance.Show();
                    work.step = 5;
                    break;
                }
                if(obj.name == "Facebook")
                {
                    bool sel = true;
                    if(sel)
                    {
                        SystemControl.sound.PlaySE("go");
                        // Step 6 is a wait state; SharePicture sets step back to 4 when sharing
                        // finishes.
                        work.social_no = 0;
                        work.social_step = 0;
                        work.step = 6;
                        Tweet();
                    }
                    else
                    {
                        SystemControl.sound.PlaySE("lankC");
                    }
                    break;
                }
                if(obj.name == "Twitter")
                {
                    bool sel = true;
                    if(sel)
                    {
                        SystemControl.sound.PlaySE("go");
                        work.social_no = 1;
                        work.social_step = 0;
                        work.step = 6;
                        Tweet();
                    }
                    else
                    {
                        SystemControl.sound.PlaySE("lankC");
                    }
                    break;
                }
            }
            break;
        // リザルトからstageへ
        case 5:
    		if(SystemControl.sys.cb.bEnded)
    		{
                SystemControl.sys.cb.bEnded = false;
                // The interstitial is dismissed only when the network is reachable.
                if(Application.internetReachability!=NetworkReachability.NotReachable)
                {
                	NendAdInterstitial.Instance.Dismiss();
				}
                // gallery_sw was set by UnlockGallery during Res_OpenStatus; when a gallery level
                // was unlocked on this run the Demo scene loads, otherwise the select scene.
                SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene(SystemControl.work.gw.gallery_sw ? "Demo" : "Select", 0.1f);
                DestroyImmediate(work.game_object[0]);
                // Step 8 matches no case, so the switch idles until the scene change completes.
                work.step = 8;
    		}
            break;
        case 6:
            break;
        case 7:
            work.step = 4;
            break;
        }
    }

    private float GetiOSVersion()
    {
        return -1f;
    }

    private void Tweet()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        string root = Application.persistentDataPath;
        int android_index = root.IndexOf("Android");
        // Precondition: the path must contain "Android". The folder before it, minus the slash,
        // becomes the root, e.g. "/root/Android/data/app/files" gives "/root", then
        // "/root/DCIM/Camera". Without "Android" the length is negative and Substring throws.
        root = root.Substring(0, android_index - 1);
        root += "/DCIM/Camera";
        if(!Directory.Exists(root))Directory.CreateDirectory(root);
        StartCoroutine(SharePicture(root));
    }

    private System.Collections.IEnumerator SharePicture(string root)
    {
        // The loop below polls persistentDataPath/screen.png: it waits 2 seconds, then checks once
        // a second until the file exists.
        Application.CaptureScreenshot("screen.png");
        yield return new WaitForSeconds(2f);

        string path = Application.persistentDataPath + "/screen.png";
        while(!File.Exists(path))
        {
            Debug.Log("Wait ScreenShot");
            yield return new WaitForSeconds(1f);
        }
        Debug.Log("CAPTURE END");

        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        byte[] bytes = new byte[fs.Length];
        fs.Read(bytes, 0, (int)fs.Length);
        fs.Close();
        // The whole screenshot is sent to the share intent as Base64 text.
        string imgtxt = System.Convert.ToBase64String(bytes);
        int dif = SystemControl.work.gw.difficult;
        // Difficulty 1 gives NORMAL, 2 gives HARD; any other value keeps EASY.
        string lv = "EASY";
        if(dif==1)lv = "NORMAL";
        if(dif==2)lv = "HARD";
        SongInformation song = SystemControl.sys.info[SystemControl.work.gw.song_no];
        string str = string.Format("イートビート デッドスパイクさん「 {0} {1} 」のスコア#DSsan", song.song_title, lv);

        System.DateTime ti1 = System.DateTime.UtcNow ;     
        System.DateTime UNIX_EPOCH = new System.DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , System.DateTimeKind.Utc );
        System.TimeSpan ts = ti1.ToUniversalTime() - UNIX_EPOCH ;
        // Whole seconds since the Unix epoch at this moment, later scaled to milliseconds to match
        // saved file names.
        long now_ticks = (long)( ts.TotalSeconds );

        File.Delete(path);
        // The flag is cleared before the share intent starts, and the loop below waits for it to
        // become true again.
        SystemControl.work.gw.system_pause = false;
        if(work.social_no == 0)
        {
            AndroidNative.StartShareIntent(str, string.Empty, str, imgtxt, "facebook.katana");
        }
        if(work.social_no == 1)
        {
            AndroidNative.StartShareIntent("EatBeatDeadSpikeSan", str, "EatBeatDeadSpikeSan", imgtxt, "twi");
        }
        int count = 0;
        while(SystemControl.work.gw.system_pause == false)
        {
            yield return new WaitForSeconds(0.5f);
            // Gives up after 30 waits of 0.5 s, so this stage lasts at most 15 seconds.
            if(++count >= 30)break;
        }
        Debug.Log("[[[[[SKIP]]]]]");
        Handheld.StopActivityIndicator();

        long nt = now_ticks * 1000;
        // Deletes JPG files in the camera folder whose names parse as a millisecond stamp within
        // 5000 ms of the capture time. A name 4000 ms away is deleted, one exactly 5000 ms away is
        // kept, and non-numeric names are skipped.
        string[] files = Directory.GetFiles(root, @"*.jpg", SearchOption.TopDirectoryOnly);
        for(int i=0;i<files.Length;++i)
        {
            long file_time;
            if(!long.TryParse(Path.GetFileNameWithoutExtension(files[i]), out file_time))
            {
                continue;
            }
            if(System.Math.Abs(file_time - nt) >= 5000)
            {
                continue;
            }

            File.Delete(files[i]);
        }
        // Returns GameClearUpdate from its wait step 6 to the touch-wait step 4.
        work.step = 4;
        Debug.Log("TWEET END");
    }
    
    private void ResetResult()
    {
        GameObject go = (GameObject)Resources.Load("Prefabs/UI/Result");
        // The instance goes in slot 0, which later steps and scene exits read and destroy.
        work.game_object[0] = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);

        go = work.game_object[0];
        // child

        SpriteRenderer[] render = go.transform.GetComponentsInChildren<SpriteRenderer>();
        // Every renderer, text and collider starts disabled; the reveal steps turn on only the
        // parts they need.
        for(int i = 0; i < render.Length; i++)render[i].enabled = false;
        Text[] texts = go.transform.GetComponentsInChildren<Text>();
        for(int i = 0; i < texts.Length; i++)texts[i].enabled = false;
        BoxCollider2D[] boxs = go.transform.GetComponentsInChildren<BoxCollider2D>();
        for(int i = 0; i < boxs.Length; i++)boxs[i].enabled = false;

        GameObject child = go.transform.Find("ds_zoom").gameObject;
        // Start positions for the slide-in: the character image off to the left, the frame off to
        // the right; Res_InitMoveChara sets the same values again.
        child.transform.position = new Vector3(-7.48f, child.transform.position.y, child.transform.position.z);
        child = go.transform.Find("Frame").gameObject;
        child.transform.position = new Vector3(8.8f, child.transform.position.y, child.transform.position.z);

        Text text;
        text = go.transform.Find("Canvas/MAXCalorie").GetComponent<Text>();
        // Values are copied now from the HUD and judge scripts, before the HUD is hidden.
        text.text = cal_script.Get().ToString();
        text = go.transform.Find("Canvas/MAXchain/chain").GetComponent<Text>();
        text.text = chain_script.max_chain.ToString();
        text = go.transform.Find("Canvas/Judge/PERFECT/value").GetComponent<Text>();
        text.text = judge_script.score.perfect.ToString();
        text = go.transform.Find("Canvas/Judge/GREAT/value").GetComponent<Text>();
        text.text = judge_script.score.great.ToString();
        text = go.transform.Find("Canvas/Judge/GOOD/value").GetComponent<Text>();
        text.text = judge_script.score.good.ToString();
        text = go.transform.Find("Canvas/Judge/BAD/value").GetComponent<Text>();
        text.text = judge_script.score.bad.ToString();
        text = go.transform.Find("Canvas/Judge/MISS/value").GetComponent<Text>();
        text.text = judge_script.score.miss.ToString();
        text = go.transform.Find("Canvas/SongTitle").GetComponent<Text>();
        text.text = SystemControl.sys.info[SystemControl.work.gw.song_no].song_title;
        text.fontSize = SystemControl.sys.info[SystemControl.work.gw.song_no].font_size;

        text = go.transform.Find("Canvas/StageClear").GetComponent<Text>();
        // Only the stage-clear text is visible during the finish animation; Res_InitMoveChara
        // hides it again.
        text.enabled = true;
    }

    private void Res_InitMoveChara()
    {
        GameObject go = work.game_object[0];
        Text text = go.transform.Find("Canvas/StageClear").GetComponent<Text>();
        text.enabled = false;
        GameObject child = go.transform.Find("ds_zoom").gameObject;
        child.transform.position = new Vector3(-7.48f, child.transform.position.y, child.transform.position.z);
        child.GetComponent<SpriteRenderer>().enabled = true;
        child = go.transform.Find("Frame").gameObject;
        child.transform.position = new Vector3(8.8f, child.transform.position.y, child.transform.position.z);
        child.GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Moves the character 1.3 right and the frame 1.3 left each frame. The frame goes 8.8, 7.5,
    /// 6.2, 4.9, 3.6, 2.3, finishing in about 5 frames; float drift can add one more.
    /// </summary>
    private bool Res_MoveChara()
    {
        GameObject go = work.game_object[0];
        GameObject child = go.transform.Find("ds_zoom").gameObject;
        Vector3 position_ds_sub = new Vector3(1.3f, 0, 0);
        Vector3 position_ds = child.transform.position + position_ds_sub;
        child.transform.position = position_ds;
        //g_f's position
        child = go.transform.Find("Frame").gameObject;
        Vector3 position_f_sub = new Vector3(1.3f, 0, 0);
        Vector3 position_f = child.transform.position - position_f_sub;
        child.transform.position = position_f;

        return position_f.x <= 2.3f;
    }

    private void Res_InitResultOpen()
    {
        work.result_counter = 0;
    }

    private bool Res_ResultOpen()
    {
        // The same entry is enabled on 16 consecutive calls before the counter reaches the next
        // one.
        int result_index = work.result_counter / 16;
        int i;
        GameObject go = work.game_object[0].transform.Find(ScObjList[result_index]).gameObject;
        SpriteRenderer[] sr_array = go.transform.GetComponentsInChildren<SpriteRenderer>();
        for(i = 0 ; i < sr_array.Length ; i ++)sr_array[i].enabled = true;
        Text[] text_array = go.transform.GetComponentsInChildren<Text>();
        for(i = 0 ; i < text_array.Length ; i ++)text_array[i].enabled = true;

        if(go.name == "SongTitle")
        {
            Transform parent = work.game_object[0].transform;
            Transform child = null;
            // The difficulty plate matching 0, 1 or 2 is shown with the song title.
            if(SystemControl.work.gw.difficult==0)child = parent.Find("PlayRank/EASY").transform;
            if(SystemControl.work.gw.difficult==1)child = parent.Find("PlayRank/NORMAL").transform;
            if(SystemControl.work.gw.difficult==2)child = parent.Find("PlayRank/HARD").transform;
            child.GetComponent<SpriteRenderer>().enabled = true;
        }
        if(go.name == "MAXchain")
        {
        	// A full clear means every item was eaten: the "Complete diet" text shows and
        	// achievement 7 is unlocked.
        	bool is_full_eat = item_mgr.control.item_total == item_mgr.control.eat_success_num;
            Text complete_text = work.game_object[0].transform.Find("Canvas/Complete diet").GetComponent<Text>();
            complete_text.enabled = is_full_eat;
            if(is_full_eat)SystemControl.achievement.UnlockAchievementInGame(7);
        }

        BoxCollider2D[] box_array = go.transform.GetComponentsInChildren<BoxCollider2D>();
        for(i = 0 ; i < box_array.Length ; i ++)box_array[i].enabled = true;

        work.result_counter ++;
        // Becomes true after 8 × 16 = 128 calls, once the counter passes the last ScObjList entry.
        return work.result_counter / 16 >= ScObjList.Length;
    }

    private void Res_OpenStatus()
    {
        DisplayStatus(false);

        Transform parent = work.game_object[0].transform;
        Transform child;

        child = parent.Find("Home").transform;
        child.GetComponent<SpriteRenderer>().enabled = true;
        child.GetComponent<BoxCollider2D>().enabled = true;

        child = parent.Find("Facebook").transform;
        child.GetComponent<SpriteRenderer>().enabled = true;
        child.GetComponent<BoxCollider2D>().enabled = true;

        child = parent.Find("Twitter").transform;
        child.GetComponent<SpriteRenderer>().enabled = true;
        child.GetComponent<BoxCollider2D>().enabled = true;

        child = parent.Find("Canvas/HOME").transform;
        child.GetComponent<Text>().enabled = true;

        // CalcRank returns 1 to 4; the matching Rank child's sprites are shown and its sound
        // plays.
        int result_rank = CalcRank();
        work.result_rank = result_rank;


        child = parent.Find("Canvas/RANK").transform;
        child.GetComponent<Text>().enabled = true;

        if(result_rank == 4)
        {
            child = parent.Find("Rank/S");
            SystemControl.sound.PlaySE("lankS");
        }
        else if(result_rank == 3)
        {
            child = parent.Find("Rank/A");
            SystemControl.sound.PlaySE("lankA");
        }
        else if(result_rank == 2)
        {
            child = parent.Find("Rank/B");
            SystemControl.sound.PlaySE("lankB");
        }
        else if(result_rank == 1)
        {
            child = parent.Find("Rank/C");
            SystemControl.sound.PlaySE("lankC");
        }

        SpriteRenderer[] render_array = child.GetComponentsInChildren<SpriteRenderer>();
        for(int i = 0; i < render_array.Length; i++)render_array[i].enabled = true;
        // CheckLocal must run before UnlockGallery, because UnlockGallery reads the song_unlock
        // bits that CheckLocal writes.
        CheckLocal();
        UnlockGallery();
        SystemControl.backup.Save();
    }

    /// <summary>
    /// Weighted judge counts as a truncated percentage of an all-PERFECT score, compared with
    /// setting thresholds. Example: total_num 100 and PERFECT weight 10 give max 1000; 80 PERFECT,
    /// 10 GREAT at 5 and 10 MISS at -5 give 800 + 50 - 50 = 800, which is 80%.
    /// </summary>
    private int CalcRank()
    {
        int score, max_score;
        SettingData backup = SystemControl.backup.setting;
        int val = backup.getInteger("RANK_JUDGE_PERFECT");
        max_score = item_mgr.control.total_num * val;
        score = judge_script.score.perfect * val;
        val = backup.getInteger("RANK_JUDGE_GREAT");
        score += judge_script.score.great * val;
        val = backup.getInteger("RANK_JUDGE_GOOD");
        score += judge_script.score.good * val;
        val = backup.getInteger("RANK_JUDGE_BAD");
        score += judge_script.score.bad * val;
        val = backup.getInteger("RANK_JUDGE_MISS");
        score += judge_script.score.miss * val;
        // A negative total is clamped to 0, so the percentage never falls below 0.
        if(score < 0)score = 0;
        int per = (int)((float)score / (float)max_score * 100);

        // Thresholds are checked from highest rank down; the first one met wins, and falling below
        // FEEL_RANK_C gives rank 1.
        if(backup.getInteger("FEEL_RANK_A") <= per)return 4;
        if(backup.getInteger("FEEL_RANK_B") <= per)return 3;
        if(backup.getInteger("FEEL_RANK_C") <= per)return 2;

        return 1;
    }
    
    private void CheckLocal()
    {
    	GameData backup = SystemControl.backup.gamedata;
        // Each song's entry packs one 4-bit rank per difficulty in bits 0 to 11, a per-difficulty
        // flag from bit 12, and a bit from 16 set when signed in.
        int data = backup.song_unlock[SystemControl.work.gw.song_no];
        int flags = (data >> 12) & 15;
        int i;
        int diff = SystemControl.work.gw.difficult;
        int[] all = new int[3];
        for(i = 0 ; i < 3 ; i ++)
        {
            // all[i] gets the difficulty's rank in bits 0 to 3 and its flag in bit 4. Only the
            // rank part is compared below.
            all[i] = (data & 15) | ((flags & 1) << 4);
            data >>= 4;
            flags >>= 1;
        }
        int old_rank = all[diff] & 15;
        int song_no = SystemControl.work.gw.song_no;
        int mask;
        bool high_score = false;
        mask = 69647;
        if(diff == 1)mask = 139504;
        if(diff == 2)mask = 282368;

        // A new best is a higher rank, or the same rank with more calories than the stored score
        // for this difficulty.
        if(old_rank < work.result_rank)
        {
            high_score = true;
        }
        if(!high_score && (old_rank == work.result_rank) && cal_script.Get() > backup.score[SystemControl.work.gw.song_no][diff])
        {
            high_score = true;
        }
        if(high_score)
        {
            backup.score[song_no][diff] = cal_script.Get();
        }
   		// `1 << 12 + diff` parses as 1 << (12 + diff), because + binds tighter than <<. For diff 1
   		// and rank 3: 3 << 4 = 48 and 1 << 13 = 8192, giving 8240.
   		int new_bits = (work.result_rank << (4 * diff)) | (1 << 12 + diff);
   		if(SystemControl.achievement.IsSignIn())
   		{
   			new_bits |= (1 << 16 + diff);
   			SystemControl.achievement.RegistLeaderBoard(song_no, diff, cal_script.Get());
   		}
   		else
   		{
   			// When not signed in, the latest score, difficulty and song are kept in backup instead
   			// of being sent to the leaderboard.
   			backup.lead_score = cal_script.Get();
   			backup.lead_diff = (byte)diff;
   			backup.lead_song = (byte)song_no;
   		}
        // song_unlock changes only on a new best: the bits in mask are cleared, then new_bits are
        // ORed in. A best on difficulty 0 or 1 also sets the next difficulty's flag.
        if(high_score)
        {
            if(diff != 2)new_bits |= (1 << 12 + ((diff + 1) & 0x1f));
            backup.song_unlock[song_no] &= ~mask;
            backup.song_unlock[song_no] |= new_bits;
        }
        SystemControl.backup.Save();
    }

    /// <summary>
    /// Checks each difficulty whose gallery is still locked and unlocks the first one with at least
    /// 6 qualifying songs. gallery_sw is cleared first, so it is true only on the run that unlocks
    /// something.
    /// </summary>
    private void UnlockGallery()
    {
    	int diff, song;
        int all_song_open = (1 << 12) | 15;     //4111（マスター出現済みフラグ or 完全クリアフラグ）
        int open_flag, rank;
        int[] count = new int[3];
        SystemControl.work.gw.gallery_sw = false;
        for(diff = 0 ; diff < 3 ; diff ++)
        {
            count[diff] = 0;
            if(SystemControl.backup.gamedata.gallery[diff])continue;
            // The starting value of all_song_open is replaced here for each difficulty 0 to 2.
            if(diff == 0)all_song_open = 4111;
            if(diff == 1)all_song_open = 8432;
            if(diff == 2)all_song_open = 20224;
            for(song = 0 ; song < BackupControl.MAX_SONG ; song ++)
            {
                // A song counts for gallery level diff only when its flag bit (12 + diff) is set
                // and its rank nibble for that difficulty is exactly 4.
                open_flag = (SystemControl.backup.gamedata.song_unlock[song] & all_song_open & 28672) >> (12 + diff);
                rank = (SystemControl.backup.gamedata.song_unlock[song] & all_song_open & 4095) >> (4 * diff);
                open_flag &= 1;
                rank &= 15;
                // 完全クリアフラグ
                if((open_flag == 1) && (rank == 4))count[diff] ++;
            }
            // Stopping at the first unlock means at most one gallery level opens per result
            // screen.
            if(count[diff] >= 6)
            {
                SystemControl.work.gw.gallery_sw = true;
                SystemControl.work.gw.gallery_level = diff;
                SystemControl.backup.gamedata.gallery[diff] = true;
                break;
            }
        }
    }
    
    private void Resume()
    {
        // The pause length is added to start_time. Paused at 5000 and resumed at 8000 gives
        // start_time + 3000.
        int sub = SubRoutine.CurrentTimeMillis() - SystemControl.work.pause_time;
        SystemControl.work.start_time += sub;
    }
    
    private void SetStartLife()
    {
        // Difficulty 1 reads HP_NORMAL, 2 reads HP_HARD, and any other value reads HP_EASY; life
        // and max life both start at that value.
        string name = "HP_EASY";
        if(SystemControl.work.gw.difficult==1)name = "HP_NORMAL";
        if(SystemControl.work.gw.difficult==2)name = "HP_HARD";
        int val = SystemControl.backup.setting.getInteger(name);
        SystemControl.work.ds.life = SystemControl.work.ds.maxlife = val;
        hp_script.SetLife(val, val);
    }
    
    /// <summary>
    /// Shows or hides the five HUD parts together.
    /// </summary>
    public void DisplayStatus(bool sw)
    {
        cal_script.Enabled(sw);
        hp_script.Displayed(sw);
        touch_script.Enabled(sw);
        od_script.Displayed(sw);
        chain_script.Displayed(sw);
    }

    public void JudgeMarkerEnable(bool sw)
    {
        GameObject go = GameObject.Find("JudgeMarker");
        go.GetComponent<SpriteRenderer>().enabled = sw;
        // Hiding only turns off the sprite. Showing also places the marker at angle 100 and
        // distance FIELD_HALF - 40 = 1124 through SubRoutine.Angle2XY, rotated by 100 - 90 = 10
        // degrees.
        if(!sw)return;

        float angle = 100;
        float rot = angle - 90;
        Vector2 pos = SubRoutine.Angle2XY(angle, FIELD_HALF - 40);
        go.transform.position = new Vector3(pos.x, pos.y, go.transform.position.z);
        go.transform.rotation = Quaternion.Euler(0, 0, rot);
    }

    public void UpdateScoreCalorie(int cal)
    {
        cal_script.Add(cal);
    }

    /// <summary>
    /// Static, so other scripts can reset the chain without an instance; it needs chain_script set
    /// by Initialize.
    /// </summary>
    public static void ChainReset()
    {
        SystemControl.work.gw.ChainCount = 0;
        chain_script.SetChain(0);
    }

    /// <summary>
    /// Driven every frame while paused. Step 0 pauses BGM and the system and shows the banner; then
    /// IsPaused makes InGameUpdate call back in on later frames. Step 1 spawns the Stop menu.
    /// </summary>
    private void PauseMenuUpdate()
    {
        switch(work.pause_step)
        {
        case 0:
            SystemControl.sound.PauseBGM();
            work.nend_banner.Resume();
            work.nend_banner.Show();
            DisplayStatus(false);
            SystemControl.sys.Pause();
            work.pause_step = 1;
            break;
        case 1:
            GameObject go = (GameObject)Resources.Load("Prefabs/UI/Stop");
            work.pause_object = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
            go = GameObject.Find("MenuBtn");
            go.GetComponent<SpriteRenderer>().enabled = false;
            go.GetComponent<BoxCollider2D>().enabled = false;
            work.pause_step = 2;
            break;
        case 2:
            PauseMenu controller = work.pause_object.GetComponent<PauseMenu>();
            // Choice 0 resumes play, 1 exits to the select scene, 2 opens Option and 3 restarts
            // through INITIALIZE. The banner is hidden first in every case.
            if(controller.IsEnded())
            {
                int val = controller.GetSelectItem();
                DestroyImmediate(work.pause_object);      //pause_objectを削除
                work.nend_banner.Pause();
                work.nend_banner.Hide();
                if(val == 0) //つづける
                {
                    DisplayStatus(true);
                    SystemControl.sound.ResumeBGM();
                    SystemControl.sys.Resume();
                    work.pause_step = 0;
                }
                if(val == 1)
                {
                    SystemControl.achievement.UnlockBackupAchievement();
                    SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene("Select", 0.5f);
                    work.pause_step = 0;
                    SystemControl.sys.Resume();
                }
                if(val == 2)
                {
                    go = (GameObject)Resources.Load("Prefabs/UI/Option");
                    work.pause_object = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
                    work.pause_step = 3;
                }
                if(val == 3)
                {
                	// restart
                    SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
                    // Restart resets both step counters and resumes the system, so the next Update
                    // runs Initialize unpaused.
                    SystemControl.work.gw.mode = MenuMode.INITIALIZE;
                    work.pause_step = 0;
                    work.step = 0;
                    SystemControl.sys.Resume();
                }
                // The menu button comes back for every choice but Option, which keeps the pause
                // screen open.
                if(val != 2)
                {
                    go = GameObject.Find("MenuBtn");
                    go.GetComponent<SpriteRenderer>().enabled = true;
                    go.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            break;
        case 3:
            OptionMenu option = work.pause_object.GetComponent<OptionMenu>();
            if(option.IsEnded())
            {
                SystemControl.sound.PlaySE("back");
                // Closing Option saves the settings and returns to step 1, which spawns a new Stop
                // menu with the banner shown again.
                SystemControl.backup.Save();
                DestroyImmediate(work.pause_object);
                work.nend_banner.Resume();
                work.nend_banner.Show();
                work.pause_step = 1;
            }
            break;
        }
    }
}
