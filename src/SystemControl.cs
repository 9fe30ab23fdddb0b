/*
 * Bootstraps the game and stays alive across scene loads. Start sets up platform services, stores
 * sibling components in static fields and seeds the shared `work` area. The first Update then
 * starts LoadData, which waits until a language is saved. LoadData then reads one song record per
 * frame into `info`, loads the common text and finally raises `songlist_isend`, which IsEnd
 * reports. The class also pauses the game through Time.timeScale, and its purchase helpers address
 * a flat item list as pages of six.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SystemControl : MonoBehaviour {
	public static SystemControl sys;

	/// <summary>
	/// Resource paths picked by position; the trailing numbers are the indexes, so inserting an
	/// entry shifts every later index.
	/// </summary>
	public static string[] prefab_fileno = new string[]{
		"MarkerEffect/GoodEffect",		//	0
		"MarkerEffect/GreatEffect",	//	1
		"MarkerEffect/PerfectEffect",	//	2
		"StageData/Stage00/Prefab/Stg00_01",	//	3
		"StageData/Stage00/Prefab/Stg00_02",	//	4
		"StageData/Stage00/Prefab/Stg00_03",	//	5
		"StageData/Stage01/Prefab/Stg01_01",	//	6
		"StageData/Stage01/Prefab/Stg01_02",	//	7
		"StageData/Stage01/Prefab/Stg01_02a",	//	8
		"StageData/Stage01/Prefab/Stg01_02b",	//	9
		"StageData/Stage01/Prefab/Stg01_02c",	//	10
		"StageData/Stage02/Prefab/Stg02_01",	//	11
		"StageData/Stage02/Prefab/Stg02_02",	//	12
		"StageData/Stage03/Prefab/Stg03_01",	//	13
		"StageData/Stage03/Prefab/Stg03_02",	//	14
		"StageData/Stage03/Prefab/Stg03_03",	//	15
		"Kcal/CalBall",	//	16	Reward
		"Prefabs/Item",	//	17
		"Prefabs/Item2",  //  18
    	"Prefabs/Marker",		//	19
		"Prefabs/UI/Start",		//	20
		"Prefabs/ODMultiply",		//	21
    };

    public static BackupControl backup;					//	データ保存
    public static SoundControl sound;						//	効果音
    public static TouchManager touch;						//	タッチ情報
    public static GPGS achievement;

	private static PrefabManager prefab_mgr;

	public static WorkArea work;

	public static float proc_time = 0;

	//	Concerning announcement
	public NendAdInterstitialCallbackImpl cb;

	//	楽曲情報
	public List<SongInformation> info = new List<SongInformation>();

	///	共通テキスト
	public Dictionary<int,string> common_text = new Dictionary<int,string>();

	// Use this for initialization
	void Start () {
		NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
		AndroidNative.SetLogLevel(3);
		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
        Application.targetFrameRate = 60;
		// A leftover screen.png in persistent storage is removed at every launch; the loop repeats
		// until the file is gone.
		string tmp = Application.persistentDataPath + "/screen.png";
		while(File.Exists(tmp))
			File.Delete(tmp);
		cb = new NendAdInterstitialCallbackImpl();
		NendAdInterstitial.Instance.Callback = cb;
		//	サブルーチンの生成
		SubRoutine.Initialize();

		backup = GetComponent<BackupControl>();
		sound = GetComponent<SoundControl>();
		touch = GetComponent<TouchManager>();
		achievement = new GPGS();

		// `sys` is set after the static component fields, so code reaching them through this class
		// finds them filled.
		sys = this;

		//	ゲームワーク
		work.gw.song_no = 0;
		work.gw.difficult = 0;
		// Start time in milliseconds, as SubRoutine.CurrentTimeMillis returns it.
		work.start_time = SubRoutine.CurrentTimeMillis();
		work.gw.is_restart = true;
		work.gw.back_title = false;
		work.gw.stage_bpm = 120.0f;
		work.gw.stage_beat = 4;
		work.gw.field_center = -10.25f;
		work.gw.songlist_step = 0;
		work.gw.songlist_count = 0;
		work.gw.songlist_isend = false;
		info.Clear();

        work.gw.ChainCount = 0;

		// Keeps this object, and with it `info` and `common_text`, through scene loads.
		DontDestroyOnLoad(this.gameObject);
		// A false flag makes the first Update start LoadData; Update sets it true before starting,
		// so the coroutine starts once.
		work.gw.bInitialize = false;
		work.gw.system_pause = false;
	}

	//	Update is called once per frame
	void Update () {
		if ( work.gw.bInitialize == false ) {
			work.gw.bInitialize = true;
			StartCoroutine(LoadData());
		}
	}

	void OnApplicationPause ( bool pauseStatus ) {
		if (pauseStatus) { Debug.Log("!!!!! Suspend !!!!!"); }
		else { Debug.Log("iiiii Resume iiiii");}

		// Only in the scene named "InGame". During play the game freezes through Pause. Otherwise
		// only `system_pause` is flagged and the BGM paused, and timeScale is left unchanged.
		if ( pauseStatus && Application.loadedLevelName == "InGame" ) {
			//	プレイ中ならポーズ
			if ( work.gw.mode == MainGame.MenuMode.INGAME ) {
				work.gw.pause_sw = true;
				Pause();
			}
			else {
				//	演出中のポーズ BGMは止める　ポーズがかからない場合アプリ側でポーズする
				work.gw.system_pause = true;
                sound.PauseBGM();
			}
		}

	}

	//	ゲームは一時停止
	public void Pause() {
		// Stops all scaled time; IsPaused tests for exactly 0.
		Time.timeScale = 0;
	}

	//	ゲーム一時停止を解除
	public void Resume() {
		Time.timeScale = 1;
	}

	//	ゲームの状態を取得
	public bool IsPaused() {
		return ( Time.timeScale == 0 );
	}

	//	通知バー及びナビゲーションバー表示・非表示
	public void NavigationBar( bool sw ) {
	}

	//	ロケール情報から言語設定を取得
	public string GetLanguage() {
		// The language lives in `song_unlock` at index LANGUAGE. -1 means not chosen yet and gives
		// null; 0 gives "JPN" and any other value "ENG". The result is used as the suffix of the
		// common text path.
		int lang = backup.gamedata.song_unlock[BackupControl.LANGUAGE];

		//	初期設定時は取得できないので取得するまでループする。
		if ( lang == -1 ) {
			return null;
		}
		string localename = "ENG";
		if ( lang == 0 ) { localename = "JPN"; }
		return localename;
	}

	//	楽曲情報の読み込み
	public IEnumerator LoadData() {
		// Polls once per frame until a language has been saved.
		while ( GetLanguage() == null ) {
			yield return 1;
		}
		int no,n1,n2;
		Int32 o;
		SongInformation song;

		while(true) {
			no = work.gw.songlist_count;
			// Counts 0 to 5 are story songs, 6 is one more song, and 7 ends the loop. For example,
			// count 3 gives n1=1 and n2=1, so the path is "StageData/Stage02/Data/Sound2/".
			if ( no >= 0 && no <= 5 ) {
				//	ストーリーモード
				song = new SongInformation();
				//	Song00,01 -> Stage01
				//	Song02,03 -> Stage02
				//	Song04,05 -> Stage03
				n1 = work.gw.songlist_count / 2;
				n2 = work.gw.songlist_count % 2;
				song.path        = string.Format( "StageData/Stage{0:D2}/Data/Sound{1}/", n1+1, n2+1 );
				string[] texts = SubRoutine.GetTextResource( song.path+"Info" );
				// The first line is split on commas into id, audio file name, battle name, title,
				// time and font size. Fewer than six fields throws. An unparsable id becomes 0 and
				// an unparsable font size becomes 50.
				var strs         = texts[0].Split( ',' );
				if( !Int32.TryParse( strs[0], out song.stage_id ) ) {
					song.stage_id = 0;
				}
				song.audio_path  = song.path+strs[1];
				song.battle_name = strs[2];
				song.song_title  = strs[3];
				song.time        = strs[4];
				if( !Int32.TryParse( strs[5], out o ) ) {
					o = 50;
				}
				song.font_size = o;
				info.Add( song );
				work.gw.songlist_count++;
			}
			else if ( no == 6 ) {
				//	コンテニューモード
				song = new SongInformation();
				// Count 6 gives "SongData/Song007/".
				song.path        = string.Format( "SongData/Song{0:D3}/", work.gw.songlist_count+1 );
				string[] texts = SubRoutine.GetTextResource( song.path+"Info" );
				var strs         = texts[0].Split( ',' );
				if( !Int32.TryParse( strs[0], out song.stage_id ) ) {
					song.stage_id = 0;
				}
				song.audio_path  = song.path+strs[1];
				song.battle_name = strs[2];
				song.song_title  = strs[3];
				song.time        = strs[4];
				if( !Int32.TryParse( strs[5], out o ) ) {
					o = 50;
				}
				song.font_size = o;
				info.Add( song );
				work.gw.songlist_count++;
			}
			else {
				break;
			}
			// Yields after each song, so loading is spread over frames.
			yield return 1;
		}

		// 共通テキスト読み込み
		common_text.Clear();
		string[] data = SubRoutine.GetTextResource( "CommText/CommText_"+GetLanguage() );
		var max = data.Length;

		for( var i=0; i<max; ++i ) {
			// Each line is keyed by its zero-based line number, with double quotes removed.
			common_text.Add(i, data[i].Replace("\"", string.Empty) );
		}
		// Raised only after both the song list and the text are loaded.
		work.gw.songlist_isend = true;
		yield return 1;
	}

	public bool IsEnd() {
		return work.gw.songlist_isend;
	}

	//	ショップの商品一覧　ストアに商品があればタイトルと価格はストアのもの
	public void InitializeStore( List<IAPItem> items, List<GoogleProductTemplate> products ) {
		// Items are appended in IAPItemList order with their position as the last argument. A
		// store product with a matching SKU replaces the title and price text.
		IAPItem[] list = new IAPItemList().GetIAPItems();
		for ( int i = 0 ; i < list.Length ; i++ ) {
			IAPItem item = new IAPItem( list[i].product_id, list[i].title, list[i].description, list[i].price_text, list[i].price, i );
			foreach ( GoogleProductTemplate p in products ) {
				if ( p.SKU == item.product_id ) {
					item.title = p.title;
					item.price_text = p.localizedPrice;
				}
			}
			items.Add( item );
		}
	}

	//	商品はページ6個ずつ
	public IAPItem GetPurchaseItem( List<IAPItem> items, int page, int index ) {
		// Six items per page; for example, page 1, index 2 gives item 8. Out-of-range values
		// throw.
		return items[ page * 6 + index ];
	}

	public bool IsPurchased( List<IAPItem> items, int page, int index ) {
		return backup.gamedata.purchased.Contains( GetPurchaseItem( items, page, index ).product_id );
	}

	public void BuyItem( List<IAPItem> items, int page, int index ) {
		// Starts the store purchase only; nothing is recorded here.
		AndroidIAPurchase.Purchase( GetPurchaseItem( items, page, index ).product_id );
	}

	//	購入済みを記録（保存は呼び出し側）
	public void RestoreFlag( List<IAPItem> items, int page, int index ) {
		string id = GetPurchaseItem( items, page, index ).product_id;
		// The check keeps `purchased` free of duplicates.
		if ( !backup.gamedata.purchased.Contains( id ) ) {
			backup.gamedata.purchased.Add( id );
		}
	}

	//	ストアの購入履歴から復元して保存
	public void RestoreFlags( List<IAPItem> items ) {
		AndroidInventory inventory = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory;
		for ( int i = 0 ; i < items.Count ; i++ ) {
			if ( inventory.IsProductPurchased( items[i].product_id ) ) {
				// Turns the flat index back into page and slot; i=8 gives page 1, slot 2, which
				// GetPurchaseItem maps back to 8.
				RestoreFlag( items, i / 6, i % 6 );
			}
		}
		// Saves once, after every item has been checked.
		backup.Save();
	}

	//	画面サイズに合わせて文字の大きさを変える
	public static void SetWorldFont( Text text ) {
		// Rescales from the text's current font size.
		SubRoutine.FontResize( text, text.fontSize );
	}

}

/// <summary>
/// Ad callback object; `bLoaded` and `bEnded` are only ever set to true here.
/// </summary>
public class NendAdInterstitialCallbackImpl : NendAdInterstitialCallback {
	public bool bLoaded;
	public bool bEnded;

	public void OnFinishLoadInterstitialAd(NendAdInterstitialStatusCode statusCode) {
		Debug.Log ("-------------------- OnFinishLoadInterstitialAd --------------------");
		if(NendAdInterstitialStatusCode.LOAD_SUCCESS != statusCode) {
			bLoaded = true;
		}
	}

	public void OnClickInterstitialAd(NendAdInterstitialClickType clickType) {
		Debug.Log ("+++++ OnClickInterstitialAd");
		Debug.Log ("Click");
		// A click on the ad marks it ended.
		bEnded = true;
	}

	public void OnShowInterstitialAd(NendAdInterstitialShowResult showResult) {
		Debug.Log ("+++++ OnShowInterstitialAd");
		Debug.Log ("Show");

		// A show that fails also marks the ad ended; a successful show leaves the flag alone.
		if ( showResult != NendAdInterstitialShowResult.AD_SHOW_SUCCESS ) {
			bEnded = true;
		}
	}
}
