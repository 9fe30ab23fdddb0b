/*
 * Runs a gallery demo scene as a per-frame state machine. Update dispatches on work.step to fade
 * in a gallery image, load one line of demo text, type it out one character at a time, wait for a
 * touch, and finally leave for the "Select" scene. Awake loads a language-specific text resource
 * and picks the first line from StartLine by gallery level. Steps 1 to 3 repeat until a line
 * holding only two quote characters switches to step 4. KeyStep runs alongside and sets key_skip
 * between a DOWN and an UPCNT touch state, so MessageChange shows a whole row at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoControl : MonoBehaviour
{
	private LocalWork work;

	string[] demo_text;
	int[] StartLine = { 0, 3, 6 };

	// Use this for initialization
	void Awake ()
	{
		SystemControl.backup.setting.LoadSettingFile ();
		SingletonMonoBehaviour<PrefabManager>.Instance.Clear ();

		string TextResourcePath = "Demo/DemoText_" + SystemControl.sys.GetLanguage ();
		demo_text = SubRoutine.GetTextResource (TextResourcePath);

		work.demo_string = new string[2];
		work.demo_string_count = new int[2];
		work.demo_string_line = 0;
		work.demo_string_time = 0;
		work.line = StartLine [SystemControl.work.gw.gallery_level];	
		work.step = 0;
		work.phase = 0;
		work.keystep = 0;
		work.creditstep = 0;
		work.mainstep = 0;
		work.key_skip = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (work.step) {
		case 0:
			FadeIn ();
			break;
			
		case 1:
			Initialize ();
			break;
			
		case 2:
			MessageChange ();
			break;

		case 3:
			WaitTimer ();
			break;

		case 4:
			FadeOut ();
			break;
			
		default:
			break;
		}
		// Touch state for skipping is tracked during text loading, typing and fade-out, but not
		// during fade-in or the touch wait.
		if ((work.step > 0 && work.step < 3) || work.step == 4) {
			KeyStep ();
		}
	}

	void FadeIn ()
	{
		GameObject cobj = GameObject.Find ("Gallery");
		var sprite = cobj.GetComponent<SpriteRenderer> ();
		switch (work.phase) {
		// Phase 0 unlocks achievement 9, 10 or 11 for gallery levels 0 to 2, and also 12 once all
		// three gallery flags are set. It then loads the matching image, such as
		// "Gallery/gallery01", fully transparent.
		case 0:
			if (SystemControl.work.gw.gallery_level == 0) {
				SystemControl.achievement.UnlockAchievement (9);
			}
			if (SystemControl.work.gw.gallery_level == 1) {
				SystemControl.achievement.UnlockAchievement (10);
			}
			if (SystemControl.work.gw.gallery_level == 2) {
				SystemControl.achievement.UnlockAchievement (11);
			}
			var gallery = SystemControl.backup.gamedata.gallery;
			if (gallery [0] && gallery [1] && gallery [2]) {
				SystemControl.achievement.UnlockAchievement (12);
			}
			string str = string.Format ("Gallery/gallery{0:D2}", SystemControl.work.gw.gallery_level);
			sprite.sprite = Resources.Load<Sprite> (str);
			sprite.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
			work.phase = 1;
			break;
				
		case 1:
			float a = sprite.color.a;
			// Alpha rises by 0.05 per frame, so the fade takes roughly 20 frames; the RGB values
			// follow alpha, so the image fades up from black.
			a += 0.05f;
			if (a > 1.0f) {
				a = 1.0f;
				work.start_time = SubRoutine.CurrentTimeMillis ();
				work.phase++;
			}
			sprite.color = new Color (a, a, a, a);
			break;
				
		case 2:
			// Holds the full image for one second, then shows the text frame and moves to step 1.
			if (SubRoutine.CurrentTimeMillis () - work.start_time >= 1000) {
				GameObject.Find ("Demo/FrameLL").GetComponent<SpriteRenderer> ().enabled = true;
				work.phase = 0;
				work.step++;
			}
			break;
		}
	}
	
	void Initialize ()
	{
		Text text = GameObject.Find ("Demo/Canvas/Text1").GetComponent<Text> ();
		text.text = string.Empty;
		text = GameObject.Find ("Demo/Canvas/Text2").GetComponent<Text> ();
		text.text = string.Empty;
		// A line consisting only of two double quotes marks the end of the text; the frame is
		// hidden and control jumps to the fade-out step.
		if (demo_text [work.line] == "\"\"") {
			GameObject.Find ("Demo/FrameLL").SetActive (false);
			work.start_time = SubRoutine.CurrentTimeMillis ();
			work.step = 4;
			return;
		}
		// Commas split a line into display rows, e.g. "Hello","World" gives rows Hello and World;
		// with one field, row two stays empty.
		string[] vs = demo_text [work.line].Split (','); 
		text = GameObject.Find ("Demo/Canvas/Text1").GetComponent<Text> ();
		RectTransform rt = text.rectTransform;
		// A single-row line is placed lower (-1.61) than a two-row line (-1.44).
		rt.position = new Vector3 (rt.position.x, (vs.Length == 1) ? -1.61f : -1.44f, rt.position.z);
		work.demo_string [0] = vs [0].Replace ("\"", "");
		work.demo_string [1] = (vs.Length == 2) ? vs [1].Replace ("\"", "") : string.Empty;
		work.demo_string_count [0] = work.demo_string_count [1] = 0;
		work.demo_string_line = work.demo_string_time = 0;
		work.step++;
		work.line++;
	}

	void MessageChange ()
	{
		int sl = work.demo_string_line;
		// Shows count+1 characters of the current row, padded with full-width spaces to the row's
		// full length. For example, "Hello" at count 1 shows "He" plus three spaces.
		var dispStr = work.demo_string [sl].Substring (0, work.demo_string_count [sl] + 1);
		for (int i = 0; i < work.demo_string [sl].Length - work.demo_string_count [sl] - 1; i++) {
			dispStr += "　";
		}
		if (sl == 0) {
			GameObject.Find ("Demo/Canvas/Text1").GetComponent<Text> ().text = dispStr;
		}
		if (sl == 1) {
			GameObject.Find ("Demo/Canvas/Text2").GetComponent<Text> ().text = dispStr;
		}
		dispStr = null;
		bool nextflag = false;
		bool addflag = false;
		// Without a skip, one more character appears every 4 frames.
		if (++work.demo_string_time >= 4) {
			nextflag = true;
		}
		if (work.key_skip) {
			nextflag = true;
			addflag = true;
		}
		if (nextflag) {
			work.demo_string_time = 0;
			work.demo_string_count [sl]++;
			// A skip shows the whole row and sets the count to its length, so the row counts as
			// finished this frame.
			if (addflag) {
				work.demo_string_count [sl] = work.demo_string [sl].Length - 1;
				dispStr = work.demo_string [sl].Substring (0, work.demo_string_count [sl] + 1);
				for (int i = 0; i < work.demo_string [sl].Length - work.demo_string_count [sl] - 1; i++) {
					dispStr += "　";
				}
				if (sl == 0) {
					GameObject.Find ("Demo/Canvas/Text1").GetComponent<Text> ().text = dispStr;
				}
				if (sl == 1) {
					GameObject.Find ("Demo/Canvas/Text2").GetComponent<Text> ().text = dispStr;
				}
				work.demo_string_count [sl] = work.demo_string [sl].Length;
			}
			// After row 0 finishes, typing continues on row 1 unless it is empty. After row 1
			// finishes, the time is stored and the touch wait begins.
			if (work.demo_string [sl].Length <= work.demo_string_count [sl]) {
				if (++work.demo_string_line == 2) {
					work.time = SubRoutine.CurrentTimeMillis ();
					work.step = 3;
				} else {
					if (work.demo_string [work.demo_string_line] == string.Empty) {
						work.time = SubRoutine.CurrentTimeMillis ();
						work.step = 3;
					}
				}
			}
		}
	}

	void WaitTimer ()
	{
		GameObject hitobj;
		// Any touched object sends control back to step 1 to load the next line.
		if (SystemControl.touch.GetTouchObject (out hitobj)) {
			work.step = 1;
		}
	}

	void KeyStep ()
	{
		// Two-state latch: keystep 0 waits for a DOWN touch and turns skipping on; keystep 1 waits
		// for UPCNT and turns it off.
		if (work.keystep == 0) {
			var vs = SystemControl.touch.IsStateArray (TouchManager.touch_type.DOWN);
			if (vs.Length != 0) {
				work.key_skip = true;		
				work.keystep++;
			}
		} else if (work.keystep == 1) {
			var vs = SystemControl.touch.IsStateArray (TouchManager.touch_type.UPCNT);
			if (vs.Length != 0) {
				work.key_skip = false;
				work.keystep = 0;
			}
		}
	}

	void FadeOut ()
	{
		switch (work.phase) {
		case 0:
			work.start_time = SubRoutine.CurrentTimeMillis ();
			work.phase++;
			break;

		case 1:
			GameObject hitobj;
			// Leaves on a touch or after 3 seconds. Phase 2 then matches no case, so ChangeScene
			// is called only once.
			if (SystemControl.touch.GetTouchObject (out hitobj)
				|| SubRoutine.CurrentTimeMillis () - work.start_time >= 3000) {
				SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene ("Select", 0.5f);
				work.phase++;
			}
			break;
		}
	}

	/// <summary>
	/// Per-scene mutable state, kept as a struct field so its members are changed in place through
	/// work.
	/// </summary>
	private struct LocalWork
	{
		public int start_time;
		public int step;
		public int phase;
		public int creditstep;
		public int mainstep;
		public int keystep;
		public float fade_in;
		public GameObject exit_object;
		public GameObject title_object;
		public GameObject credit_object;
		public GameObject[] pass_object;
		public bool key_skip;
		public int line;
		public string[] demo_string;
		public int[] demo_string_count;
		public int demo_string_line;
		public int demo_string_time;
		public int time;
	}
}
