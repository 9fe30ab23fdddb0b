/*
 * Drives the title scene as a step machine in Update. Steps 0–2 type out rows of an opening text
 * resource, up to two lines at a time. Step 3 builds the title prefab, step 4 fades in the
 * backdrop, step 5 waits on the blinking Start and the Credit button, and step 6 hosts the
 * TitleMenu list until it ends. Awake chooses the starting step from shared flags: returning from
 * the tutorial goes straight to the list, a back-to-title return skips the opening, and otherwise
 * the opening plays. BackKeyCheck runs first each frame and, before step 6, holds the rest of
 * Update while the exit dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Title : MonoBehaviour
{
    /***********************************************/
    //      構造体
    /***********************************************/
    struct LocalWork
    {
        public int start_time;
        public int step;
        public int creditstep;
        public int mainstep;
		public int	keystep;
        public float fade_in;

		public GameObject exit_object;
		public GameObject title_object;
		public GameObject credit_object;
		public GameObject gallery_object;
        public GameObject tutorial_object;
		public GameObject[] pass_object;
		public int phase;

		public bool	key_skip;
		/// <summary>
		/// line is the index of the next row of demo_text to load.
		/// </summary>
		public int	line;
		public string[] demo_string;
		/// <summary>
		/// For each of the two lines, the count is one less than the number of characters currently
		/// shown.
		/// </summary>
		public int[] demo_string_count;
		/// <summary>
		/// demo_string_line selects which of the two lines is being typed.
		/// </summary>
		public int	demo_string_line;
		/// <summary>
		/// demo_string_time counts frames; a character is added every 4th frame.
		/// </summary>
		public int	demo_string_time;

        public int  time;

        public NendAdBanner banner;
    }

	/***********************************************/
	//      変数
	/**********************************************/
	public static CameraControl cam_script;
	public static LifeDisplay hp_script;
	public static ODDisplay od_script;
	
	private LocalWork	work;
	
	private	string[]	demo_text;
	
	public void Awake()
	{
        SystemControl.backup.setting.LoadSettingFile();

        string file_name = "Title/TitleText_" + SystemControl.sys.GetLanguage();
		demo_text = SubRoutine.GetTextResource( file_name );

		work.demo_string = new string[2];
		work.demo_string_count = new int[2];
		work.demo_string_line = 0;
		work.demo_string_time = 0;
		work.line = 0;
        work.step = 0;
        work.keystep = 0;

        work.creditstep = 0;
        work.mainstep = 0;
		work.key_skip = false;

        // The flag is cleared so a later load of this scene does not jump to the list again.
        if (SystemControl.work.gw.tutorial_sw)
        {
            SystemControl.work.gw.tutorial_sw = false;
            SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
            // The backdrop is set fully visible here because this path skips FadeIn.
            GameObject.Find("TitleBack").GetComponent<SpriteRenderer>().color = Color.white;
            SystemControl.sound.PlayBGM("title", true);
            work.step = 6;
        }
        else if (SystemControl.work.gw.back_title)
        {
            SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
            SystemControl.sound.PlayBGM("title", true);
            work.step = 3;
        }
        else
        {
            SystemControl.sound.PlayBGM("opening", false);
        }

        GameObject nend = (GameObject)Resources.Load("Prefabs/Nend_BannerD");
        GameObject banner = (GameObject)Instantiate(nend);
        work.banner = banner.GetComponent<NendAdBanner>();
        work.banner.Callback = new NendAdBannerCallbackImpl();
        // The banner starts hidden and is shown only when the title finishes fading in.
        work.banner.Hide();
    }

	// Update is called once per frame
	public void Update ()
	{
		if (BackKeyCheck ()) return;
		
		switch (work.step) {
		case 0: Initialize (); break;
		case 1: MessageChange (); break;
		case 2: WaitTimer (); break;
		case 3: InitializeTitle (); break;
		case 4: FadeIn (); break;
		case 5: TitleUpdate (); break;
		case 6: MenuUpdate (); break;
		}
        // KeyStep runs only during the opening, where it turns a fresh touch into key_skip.
        if(work.step < 3) { KeyStep(); }
    }

    private void Initialize()
    {
		// Once every row has been shown, the backup achievement is unlocked and the title is
		// built.
		if (demo_text.Length <= work.line) {
            SystemControl.achievement.UnlockBackupAchievement();
            work.step = 3;
			return;
		}
		
		Text text = GameObject.Find ("Canvas/Text1").GetComponent<Text> ();
		text.text = string.Empty;

		text = GameObject.Find ("Canvas/Text2").GetComponent<Text> ();
		text.text = string.Empty;

		// A row with exactly one comma gives two lines; any other row gives a second line that is
		// empty, so MessageChange stops after the first line.
		string[] texts = demo_text [work.line].Split (',');
		work.demo_string[0] = texts[0].Replace ("\"", string.Empty);
		if (texts.Length == 2) {
			work.demo_string[1] = texts[1].Replace ("\"", string.Empty);
		}else{
			work.demo_string[1] = string.Empty;
		}
		work.demo_string_count[0] = work.demo_string_count [1] = 0;
		work.demo_string_line = work.demo_string_time = 0;
		
        work.step = 1;
		work.line ++;
    }

    private void MessageChange()
    {
		int		sw = work.demo_string_line;
		// This shows count+1 characters and pads the remainder with full-width spaces, so the line
		// keeps its final width while typing. For example, "ABCD" with a count of 1 shows "AB"
		// followed by two pads.
		string	sub = work.demo_string[sw].Substring( 0, work.demo_string_count[sw]+1 );
		for( int i=0 ; i<work.demo_string[sw].Length - work.demo_string_count[sw] - 1 ; ++i ){ sub += "　"; }
		if( sw==0 ){ GameObject.Find ("Canvas/Text1").GetComponent<Text> ().text = sub; }
		if( sw==1 ){ GameObject.Find ("Canvas/Text2").GetComponent<Text> ().text = sub; }
		sub = null;
		
		bool sw_itr = false;
		bool sw_rsl = false;
		if( ++work.demo_string_time >= 4 ){ sw_itr = true; }
		// A pending skip completes the current line at once, instead of adding one character.
		if( work.key_skip == true ){ sw_itr = true; sw_rsl = true; }
		if( sw_itr == true ){
			work.demo_string_time = 0;
			work.demo_string_count[ sw ] ++;
			
			if( sw_rsl == true ){
				// The count is set to Length-1 so the whole line is drawn, then to Length so the
				// check below treats the line as complete.
				work.demo_string_count[sw] = work.demo_string[sw].Length - 1;
				sub = work.demo_string[sw].Substring( 0, work.demo_string_count[sw]+1 );
				for( int i=0 ; i<work.demo_string[sw].Length - work.demo_string_count[sw] - 1 ; ++i ){ sub += "　"; }
				if( sw==0 ){ GameObject.Find ("Canvas/Text1").GetComponent<Text> ().text = sub; }
				if( sw==1 ){ GameObject.Find ("Canvas/Text2").GetComponent<Text> ().text = sub; }
				work.demo_string_count[sw] = work.demo_string[sw].Length;
			}
			
			if( work.demo_string[sw].Length <= work.demo_string_count[sw] ){
				// After the second line, or when the second line is empty, the time is stamped and
				// the pause in step 2 begins. key_skip is cleared so the same touch does not also
				// cut the pause.
				if( ++work.demo_string_line == 2 ){
					work.time = SubRoutine.CurrentTimeMillis();
					work.key_skip = false;
					work.step = 2;
				}else if( work.demo_string[ work.demo_string_line ] == string.Empty ){
					work.time = SubRoutine.CurrentTimeMillis();
					work.key_skip = false;
					work.step = 2;
				}
			}
		}
    }
	
	private void WaitTimer()
	{
		int	sw = SubRoutine.CurrentTimeMillis ();
		// The next row loads after 3000 ms or on a new skip touch.
		if (sw - work.time >= 3000) {
			work.step = 0;
		}
		if( work.key_skip == true ){
			work.step = 0;
			work.key_skip = false;
		}
	}
	
	/// <summary>
	/// A touch-down sets key_skip and arms a wait for release. The release clears key_skip and
	/// re-arms, so each press gives at most one skip.
	/// </summary>
	private void KeyStep()
	{
		if( work.keystep == 0 ){
			int[]	keys = SystemControl.touch.IsStateArray( TouchManager.touch_type.DOWN );
			if( keys.Length != 0 ){
				work.key_skip = true;
				work.keystep = 1;
			}
		}else if( work.keystep == 1 ){
			int[]	keys = SystemControl.touch.IsStateArray( TouchManager.touch_type.UPCNT );
			if( keys.Length != 0 ){
				work.key_skip = false;
				work.keystep = 0;
			}
		}
	}
	
	private void InitializeTitle()
	{
		GameObject obj = (GameObject)Resources.Load ("Prefabs/UI/Title");
		work.title_object = (GameObject)Instantiate (obj);
		// The title prefab stays inactive until the fade finishes.
		work.title_object.SetActive(false);

		work.time = SubRoutine.CurrentTimeMillis ();
		GameObject.Find ("Canvas/Text1").GetComponent<Text> ().enabled = false;
		GameObject.Find ("Canvas/Text2").GetComponent<Text> ().enabled = false;
		work.fade_in = 0.0f;

        SystemControl.achievement.UnlockAchievement( 0 );
		SystemControl.sound.PlayBGM ("title",true);
		work.step = 4;
	}
	
	private void FadeIn()
	{
		SpriteRenderer sp = GameObject.Find("TitleBack").GetComponent<SpriteRenderer>();
		// Adding 0.05/3 per frame reaches 1 after about 60 frames. The value is clamped to exactly
		// 1 so the equality test below can fire.
		if( (work.fade_in += 0.05f/3.0f) >= 1.0f ){ work.fade_in = 1.0f; }
		sp.color = new Color( work.fade_in, work.fade_in, work.fade_in, work.fade_in );
        if (work.fade_in == 1.0f)
        {
            work.banner.Show();
            work.title_object.SetActive(true);
            work.step = 5;
        }
	}
	
	private void TitleUpdate()
	{
		switch (work.mainstep)
		{
			// mainstep 0 shows Start and stamps the time; mainstep 1 toggles Start every 1000 ms
			// and handles touches.
			case 0:
				work.start_time = SubRoutine.CurrentTimeMillis();
				SpriteRenderer spm = work.title_object.transform.Find ("Start").GetComponent<SpriteRenderer>();
				spm.enabled = true;
				work.mainstep = 1;
				break;
			case 1:
				// 一秒
				int time = SubRoutine.CurrentTimeMillis();
				if (time - work.start_time >= 1000)
				{
					work.start_time = time;
					SpriteRenderer spm2 = work.title_object.transform.Find ("Start").GetComponent<SpriteRenderer>();
					spm2.enabled = (spm2.enabled)?false:true;
				}
				GameObject gameObject;
				if (SystemControl.touch.GetTouchObject (out gameObject))
				{	// タッチしたら
					if (gameObject == null) return;

					if (gameObject.name == "Start")
					{
						SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene("Select",1.0f);
						SystemControl.sound.PlaySE("start");
                        work.banner.Hide();
                        // mainstep 2 does nothing while the scene change to Select proceeds.
                        work.mainstep = 2;
					}
					else if( gameObject.name == "Credit" )
					{
						// Credit removes the title prefab and hands control to the list in step 6.
						// mainstep is reset so Start blinks again on return.
						DestroyImmediate (work.title_object);
                        work.step = 6;
						work.mainstep = 0;
						SystemControl.sound.PlaySE ("go");
					}
				}
				break;
			case 2:
				break;
		}
	}
	
	private void MenuUpdate()
	{
		switch (work.creditstep)
		{
			case 0:
				GameObject obj2 = (GameObject)Resources.Load ("Prefabs/UI/List");
				work.credit_object = (GameObject)Instantiate (obj2, Vector3.zero, Quaternion.identity);
                work.credit_object.GetComponent<TitleMenu>().ChangeSignInMark();
                work.creditstep = 1;
				break;
			case 1:
				TitleMenu list = work.credit_object.GetComponent<TitleMenu>();
				if (list.IsEnded())
				{
					SystemControl.sound.PlaySE("back");
					work.banner.Show();
					DestroyImmediate(work.credit_object);
					// When the list ends, the title prefab is rebuilt active and step 5 resumes
					// from mainstep 0.
					GameObject obj = (GameObject)Resources.Load ("Prefabs/UI/Title");
					work.title_object = (GameObject)Instantiate (obj);
					work.step = 5;
					work.creditstep = 0;
				}
				break;
		}
	}

	public bool BackKeyCheck()
	{
        // From step 6 onward, Escape is left to the list, which handles it itself.
        if(work.step > 5) { return (false); }

		// バックキー
		if (SystemControl.sys.IsPaused () == false)
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				GameObject obj = (GameObject)Resources.Load ("Prefabs/UI/Exit");
				work.exit_object = (GameObject)Instantiate (obj);
				ExitUI ui_script = work.exit_object.GetComponent<ExitUI>();
				ui_script.Open();
				return (true);
			}
		}
		else
		{
			ExitUI ui_script = work.exit_object.GetComponent<ExitUI>();
			if (ui_script.work.end == true)
			{
				bool sw = ui_script.work.yesno;
                ui_script.Close();
                DestroyImmediate (work.exit_object);
                work.exit_object = null;
				// A yes answer quits. Otherwise the dialog is already destroyed and false lets
				// Update continue in the same frame.
				if (sw == true) Application.Quit ();
				return (false);
			}
			return (true);
		}
		return (false);
	}
}
