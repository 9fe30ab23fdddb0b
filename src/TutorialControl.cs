/*
 * Runs the tutorial scene. Awake initialises the FrontField, loads one text line per page for the
 * current language, and maps MarkerIcon names to sprites. Each page line is comma-separated: field
 * 1 names an icon sprite or "null", fields from index 4 hold quoted message text, and any later
 * fields name arrows to show. Both the right arrow on the last page and Escape mark the tutorial
 * as seen, unlock achievement 1 and return to BackScene.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// Paged tutorial scene. Update runs a small state machine on work.step: 0 rebuilds the current
/// page, 1 types out its text and waits for a page arrow or Escape, 2 waits out the scene change
/// after the end.
/// </summary>
public class TutorialControl : MonoBehaviour {
	private LocalWork work;
	public static MainGame main;

	public static GameObject deadspike;
	public static DeadSpikeSan ds_script;
	public static RagnaSan rg_script;
	public static CameraControl cam_script;
	public static LifeDisplay hp_script;
	public static ODDisplay od_script;
	public static ItemManager item_mgr;
	Sprite[] sprites;
	Sprite[] tables;

	string[] tutorial_text;

	/// <summary>
	/// MakeMarkList refers to these names by index, and tables holds the matching sprites in the
	/// same order.
	/// </summary>
	string[] MarkerIcon = {
		"PatEatR", "PatEatL", "PatEatLR", "MarkEatR", "MarkEatL",
		"MarkEatR_L", "MarkEatR_C", "MarkEatR_R",
		"MarkEatL_L", "MarkEatL_C", "MarkEatL_R", "MarkEatXL", 
		"MarkEatLR_C", "MarkEatLR_R",
	};

	/// <summary>
	/// One row per pair of pages (row = page / 2): the first entry is the JudgeMarker icon, the
	/// rest become TargetMarker copies 3 degrees apart; a leading -1 clears JudgeMarker and places
	/// nothing.
	/// </summary>
	int[][] MakeMarkList = {
		new int[] { 0, 3 },
		new int[] { 1, 4 },
		new int[] { 0, 5, 6, 6, 6, 7 },
		new int[] { 1, 8, 9, 9, 9, 10 },
		new int[] { 2, 11, 12, 12, 12, 13 },
		new int[] { -1 },
	}	;

	void Awake() {
		SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
		SystemControl.backup.setting.LoadSettingFile();
		SingletonMonoBehaviour<PrefabManager>.Instance.Initialize() ;

		GameObject go = GameObject.FindGameObjectWithTag("Field").gameObject;
		FrontField ff = go.GetComponent<FrontField>();
		ff.Initialize();

		// Slot 0 holds the scene's JudgeMarker, slot 1 the TargetMarker prefab that MakeMarker
		// instantiates.
		work.game_object = new GameObject[32];
		work.game_object[0] = GameObject.Find("JudgeMarker");
		work.game_object[1] = (GameObject)Resources.Load("Tutorial/TargetMarker");

		SystemControl.work.gw.is_scroll = false	;

		// ロード
		string filePath = "Tutorial/Tutorial_" + SystemControl.sys.GetLanguage();
		tutorial_text = SubRoutine.GetTextResource(filePath);

		// page_max counts text lines, so pages run 0 to page_max - 1.
		work.page_max = tutorial_text.Length;

		sprites = Resources.LoadAll<Sprite>("Texture/item");
		tables = new Sprite[MarkerIcon.Length];
		for(int i=0; i<tables.Length; i++) {
			// Array.Find yields null for a name missing from Texture/item, leaving that entry
			// without a sprite.
			tables[i] = Array.Find(sprites, (Sprite sprite) => sprite.name.Equals(MarkerIcon[i])) ;
		}

		work.step = 0;

		SystemControl.sound.PlayBGM("title", true);

		Animator animator = GameObject.Find("PageArrow").GetComponent<Animator>();
		SubRoutine.PlayAnimation(animator, "ArrowL", 1.0f);

		DrawPageMarker() ;

	}


	void Update() {
		switch(work.step){
			case 0: Initialize(); break ;
			case 1: UpdateTutorial1(); break ;
			case 2: UpdateTutorial2(); break ;
		}
	}

	void Initialize() {
		// The icon, text and arrows are cleared first, so a page shows only what its own line asks
		// for.
		GameObject.Find("MsgMark").GetComponent<SpriteRenderer>().sprite = null;

		UnityEngine.UI.Text text = GameObject.Find("Message/Descript").GetComponent<UnityEngine.UI.Text>();
		text.text = string.Empty ;

		GameObject.Find("Arrows/LArrow").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("Arrows/RArrow").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("Arrows/LifeArrow").GetComponent<SpriteRenderer>().enabled = false;

		string[] line = tutorial_text[work.page].Split(',');
		Sprite[] sprites = Resources.LoadAll<Sprite>("Texture/item");
		int id;

		// Linear search by name; if nothing matches, id ends at sprites.Length and MsgMark stays
		// empty.
		if (line[1] != "null") {
			for (id = 0; id < sprites.Length; id++) {
				if (line[1] == sprites[id].name) {
					break;
				}
			}
			if (id != sprites.Length) {
				GameObject.Find("MsgMark").GetComponent<SpriteRenderer>().sprite = sprites[id];
			}
		}

		MakeMarker();

		string message = string.Empty;
		// Fields are joined with newlines while each contains a quote, with the quotes removed, so
		// two quoted fields become two lines; the first field without a quote ends the text.
		int i = 4;
		while (true) {
			if(line[i].IndexOf("\"") == -1) break ;
			message += line[i].Replace("\"", string.Empty);
			i++;
			if(line.Length <= i) break ;
			message += '\n';
		}

		work.tutorial_string = message;
		work.tutorial_string_count = 0;

		// If the text used every field there are no arrow names, so the arrows stay hidden.
		if (line.Length == i) {
			work.step = 1;
			return;
		}

		for (id = i; id < line.Length; id++) {
			if (line[id] == "RArrow") {
				GameObject.Find("Arrows/RArrow").GetComponent<SpriteRenderer>().enabled = true;
			}
			if (line[id] == "LArrow") {
				GameObject.Find("Arrows/LArrow").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("Message/TapBack").GetComponent<UnityEngine.UI.Text>().enabled = true ;
			}
			if (line[id] == "LifeArrow") {
				GameObject.Find("Arrows/LifeArrow").GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		work.step = 1;
	}


	void UpdateTutorial1() {
		GameObject gameObject;
		// A touch on nothing returns early, which also skips this frame's typing step.
		if (SystemControl.touch.GetTouchObject(out gameObject)) {
			if (gameObject == null) {
				return;
			}
			if (gameObject.name == "ArrowL") {
				work.page--;
				SystemControl.sound.PlaySE("go");
				DrawPageMarker();
				work.step = 0;
			}
			else if (gameObject.name == "ArrowR") {
				if(++work.page >= work.page_max) {
					SystemControl.backup.gamedata.tutorial_sw = true;
					SystemControl.achievement.UnlockAchievement(1);
					SystemControl.backup.Save();
					// tutorial_sw is set only when returning to Title.
					SystemControl.work.gw.tutorial_sw = SystemControl.work.gw.BackScene == "Title";
					SystemControl.sound.StopBGM();
					SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene(SystemControl.work.gw.BackScene, 0.5f);
					SystemControl.sound.PlaySE("back");
					// Step 2 does nothing, so input is ignored while the scene change runs.
					work.step = 2;
					return;
				}
				else {
					SystemControl.sound.PlaySE("go");
					DrawPageMarker();
					work.step = 0;
				}
			}
		}
		else if(Input.GetKeyDown(KeyCode.Escape)) {
			SystemControl.backup.gamedata.tutorial_sw = true;
			SystemControl.achievement.UnlockAchievement(1);
			SystemControl.backup.Save();
			SystemControl.work.gw.tutorial_sw = SystemControl.work.gw.BackScene == "Title";
			SystemControl.sound.StopBGM();
			SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene(SystemControl.work.gw.BackScene, 0.5f);
			SystemControl.sound.PlaySE("back");
			work.step = 2;
			return;
		}
		MessageChange() ;
	}


	void UpdateTutorial2() {

	}

	/// <summary>
	/// Shows one more character each frame; the count is clamped at Length - 1, so for "Hi" the
	/// frames show H, Hi, Hi and so on.
	/// </summary>
	void MessageChange() {
		string temp = work.tutorial_string.Substring(0, work.tutorial_string_count + 1);
		GameObject.Find("Message/Descript").GetComponent<UnityEngine.UI.Text>().text = temp ;

		work.tutorial_string_count += 1;
		if (work.tutorial_string.Length <= work.tutorial_string_count) {
			work.tutorial_string_count = work.tutorial_string.Length - 1;
		}
	}


	void MakeMarker() {
		GameObject[] go;

		// Two pages share one marker row; the odd page draws at MarkerAngle, the even page
		// mirrored at 180 - MarkerAngle.
		int page = work.page / 2;
		int curve = work.page % 2;

		// A negative distance puts markers 0.60 beyond field_center on the far side of (0,
		// field_center).
		float distance = -SystemControl.work.gw.field_center - 0.60f;

		// The previous page's markers are destroyed at once, before the new ones are created.
		go = GameObject.FindGameObjectsWithTag("Marker");
		for(int i=0; i<go.Length; i++) {
			GameObject.DestroyImmediate(go[i]) ;
		}

		int id = MakeMarkList[page][0];
		work.game_object[0].GetComponent<SpriteRenderer>().sprite = (id == -1) ? null : tables[id];
		if(id == -1) return ;

		float angle = (curve == 1) ? HitCheck.MarkerAngle : (180 - HitCheck.MarkerAngle);


		for (int i = 1; i < MakeMarkList[page].Length; i++) {
			float rot = 90 - angle;
			Vector3 pos = new Vector3();

			pos.x = SubRoutine.angcos(angle) * distance;
			pos.y = SubRoutine.angsin(angle) * distance + SystemControl.work.gw.field_center;
			Quaternion rotation = Quaternion.Euler(0, 0, rot);
			GameObject marker = (GameObject)GameObject.Instantiate(work.game_object[1], new Vector3(pos.x, pos.y, 0), rotation);

			id = MakeMarkList[page][i];
			marker.GetComponent<SpriteRenderer>().sprite = (id == -1) ? null : tables[id];
			angle += 3.0f;
		}
	}

	private void DrawPageMarker() {
		bool sw ;
		GameObject obj ;

		// ArrowL and its collider are on only after the first page; the label reads 3 / 12 for
		// work.page 2 of 12.
		sw = (work.page > 0)? true : false ;
		obj = GameObject.Find("PageArrow/ArrowL");
		obj.GetComponent<SpriteRenderer>().enabled = sw ;
		obj.GetComponent<BoxCollider2D>().enabled = sw ;

		obj = GameObject.Find("Message/TapBack");
		obj.GetComponent<UnityEngine.UI.Text>().enabled = sw ;

		obj = GameObject.Find("PageArrow/ArrowR");
		sw = (work.page < work.page_max)? true : false ;
		obj.GetComponent<SpriteRenderer>().enabled = sw ;
		obj.GetComponent<BoxCollider2D>().enabled = sw ;

		obj = GameObject.Find("Message/Page");
		obj.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0} / {1}", (work.page + 1), work.page_max) ;
	}


	private struct LocalWork {
		public bool start_sw;
		public int start_time;
		public int step;
		public int phase;
		public GameObject[] game_object ;

		public int page ;
		public int page_max ;
		public string touch_name ;
		public string tutorial_string ;
		public int tutorial_string_count ;
	}


}
