/*
 * Places the scrolling background items for the current scene's stage. Initialize chooses one
 * stage setup from the loaded scene name or, in other scenes, from the song's stage_id. Each setup
 * resets its work counters and makes a first batch of items through the matching SetNNItem. Each
 * SetNNItem takes a pooled object from PrefabManager, fills in its component and calls its
 * Initialize, while rotating a per-layer index through that stage's sprite names. The Stage00
 * items call Set00Item again when they pass their end angle, so those layers keep cycling for as
 * long as the scene runs.
 */
using UnityEngine;
using System.Xml.Serialization;

public class FrontField : MonoBehaviour {
	public ControlData control ;

	float speed;

	/// <summary>
	/// Per-stage cycle state: itemN is the next sprite or altitude index for layer N, and time0 is
	/// the running time that layer-0 spawns accumulate onto; the stage's Initialize resets all of
	/// them.
	/// </summary>
	struct StageWork00 {
		public int item0 ;
		public float time0 ;
		public int item1 ;
		public float time1 ;
		public int item2 ;
		public float time2 ;
	}
	struct StageWork01 {
		public int item0 ;
		public float time0 ;
		public int item1 ;
		public float time1 ;
		public int item2 ;
		public float time2 ;
	}
	struct StageWork02 {
		public int item0 ;
		public float time0 ;
		public int item1 ;
		public float time1 ;
	}
	struct StageWork03 {
		public int item0 ;
		public float time0 ;
		public int item1 ;
		public float time1 ;
		public int item2 ;
		public float time2 ;
	}

	StageWork00 work00;
	StageWork01 work01;
	StageWork02 work02;
	StageWork03 work03;

	/// <summary>
	/// Layer 0 reads this with item0, which runs 0, 1, 2 and wraps.
	/// </summary>
	string[] Stage00Items = new string[] { "st00_obj_10", "st00_obj_11", "st00_obj_12", "st00_obj_20", "st00_obj_30" };
	/// <summary>
	/// Height steps for layer-2 items, read in order by item2, which wraps after all seven entries;
	/// Stage00Item3 turns each into a y offset of (altitude + 1) * 0.75.
	/// </summary>
	int[] Stage00ItemAltitude = new int[] { 1, 0, 2, 0, 1, 0, 2 };

	string[] Stage01Items = new string[] { "st01_obj_10", "st01_obj_11", "st01_obj_12", "st01_obj_20", "st01_obj_21", "st01_obj_22", "st01_obj_23", "st01_obj_24", "st01_obj_25", "st01_obj_30" };
	string[] Stage02Items = new string[] { "st02_obj_10", "st02_obj_11", "st02_obj_12", "st02_obj_20", "st02_obj_21", "st02_obj_22" };
	string[] Stage03Items = new string[] { "st03_obj_10", "st03_obj_11", "st03_obj_20", "st03_obj_21", "st03_obj_30", "st03_obj_31" };


	public struct ControlData {
		public float sec1_distance;
		public float beat_delta_time;
		public float make_time;
		public float scroll_speed;

		public float total_time;
		public int ptr;
		public int make_id;

		public int total_num;
		public bool long_flag;
		public int item_count;
		public int mark_count;
		public int long_type;

		public int order;
		public int long_range;

		public bool barrage_flag;					// 弾幕フラグ

		public int eat_success_num;                 // 成功した数
		public float deltaTime;						// 1フレーム処理時間

		public int[] help;		}


	public void Awake() {
	}

	/// <summary>
	/// Select and Tutorial both use the Stage00 set and return before the song lookup; elsewhere
	/// stage_id 0 gives Stage01, 1 gives Stage02, 2 gives Stage03, and any other value places
	/// nothing.
	/// </summary>
	public void Initialize() {
		if(Application.loadedLevelName == "Select") { InitializeStage00(); return ; }
		if(Application.loadedLevelName == "Tutorial") { InitializeStage00Tutorial(); return ; }

		SongInformation info = SystemControl.sys.info[SystemControl.work.gw.song_no];
		int kind = info.stage_id;

		if(kind == 0) InitializeStage01();
		if(kind == 1) InitializeStage02();
		if(kind == 2) InitializeStage03();

	}

	public void Update () {
    }

	void InitializeStage00() {
		work00.item0 = 0 ;
		work00.time0 = SystemControl.proc_time ;
		work00.item1 = 0;
		work00.time1 = SystemControl.proc_time;
		work00.item2 = 0;
		work00.time2 = SystemControl.proc_time;

		// Each step adds 0.25 s plus nextInt(3) sixtieths of a second to time0, so a value of 2
		// gives a step of about 0.283 s.
		for(int i=0; i<6; i++) {
			float time = ((SubRoutine.nextInt(3) * 1.0f/60.0f) + 0.25f);
			Set00Item(work00.time0 += time, 0);
		}

		// Here the value is an angle, not a time: three items at 60, 80 and 100 degrees, the same
		// spacing used again for layer 2.
		for(int i=0; i<3; i++) {
			float time = ((i * 20) + 60);
			Set00Item(time, 1);
		}

		for(int i=0; i<3; i++) {
			float time = ((i * 20) + 60);
			Set00Item(time, 2);
		}

	}


	void InitializeStage00Tutorial() {
		work00.item0 = 0 ;
		// time0 starts eight steps of 0.33333 s in the past, so of the ten evenly spaced items the
		// eighth lands on proc_time, seven are earlier and two come later.
		work00.time0 = SystemControl.proc_time - 2.66664f;
		work00.item1 = 0;
		work00.time1 = SystemControl.proc_time;
		work00.item2 = 0;
		work00.time2 = SystemControl.proc_time;

		for(int i=0; i<10; i++) {
			float time = 0.33333f;
			Set00Item(work00.time0 += time, 0);
		}

		// Six items per layer at 40 to 140 degrees in 20-degree steps; those past 120 are released
		// on their first draw and requeued at 60.
		for(int i=0; i<6; i++) {
			float time = ((i * 20) + 40);
			Set00Item(time, 1);
		}

		for(int i=0; i<6; i++) {
			float time = ((i * 20) + 40);
			Set00Item(time, 2);
		}
	}


	/// <summary>
	/// time is a spawn time for layer 0 but an angle for layers 1 and 2; any other layer value does
	/// nothing.
	/// </summary>
	public void Set00Item(float time, int layer) {
		if (layer == 0) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage00/Prefab/Stg00_01");
			Stage00Item1 Item1 = obj.GetComponent<Stage00Item1>();

			Item1.time = time;
			Item1.usesprite_filename = "StageData/Stage00";
			Item1.filename = Stage00Items[work00.item0];
			Item1.Layer = 0;
			Item1.reverse = false;
			Item1.Initialize();
			work00.item0 = (work00.item0 + 1) % 3;
				
		}

		else if (layer == 1) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage00/Prefab/Stg00_02");
			Stage00Item2 Item2 = obj.GetComponent<Stage00Item2>();

			Item2.angle = time;
			Item2.Layer = 1;
			Item2.Initialize();
		}

		else if (layer == 2) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage00/Prefab/Stg00_03");
			Stage00Item3 Item3 = obj.GetComponent<Stage00Item3>();

			Item3.angle = time;
			Item3.altitude = Stage00ItemAltitude[work00.item2];
			Item3.Layer = 1;
			Item3.Initialize();
			work00.item2 = (work00.item2 + 1) % 7;
		}
	}


	void InitializeStage01() {
		work01.item0 = 0 ;
		work01.time0 = SystemControl.proc_time ;
		work01.item1 = 0;
		work01.time1 = SystemControl.proc_time;
		work01.item2 = 0;
		work01.time2 = SystemControl.proc_time;

		// Stg01_02b is enabled and placed directly at (0, 1.9) instead of going through Set01Item.
		GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage01/Prefab/Stg01_02b");
		SingletonMonoBehaviour<PrefabManager>.Instance.EnableComponent(obj, true);
		obj.transform.position = new Vector3(0.0f, 1.9f, 0.0f) ;

		for(int i=0; i<3; i++) {
			// Steps are four times coarser than Stage00's: 0.25 s plus nextInt(3) * 4/60 s, so a
			// value of 2 gives about 0.383 s.
			float time = (SubRoutine.nextInt(3) * 1.0f/60.0f * 4.0f) + 0.25f;
			Set01Item(work01.time0 += time, 0);
		}

		for(int i=0; i<3; i++) {
			float time = ((i * 20) + 60);
			Set01Item(time, 1);
		}

		// Layers 2 and 3 are single objects whose Initialize gets no time or angle, so the 30 and
		// 0 passed here go unused.
		Set01Item(30, 2);
		Set01Item(0, 3);

	}

	/// <summary>
	/// layer passes straight into each component's Layer; layer 0 cycles Stage01Items indices 0 to
	/// 2.
	/// </summary>
	public void Set01Item(float time, int layer) {
		if (layer == 0) {

			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage01/Prefab/Stg01_01");
			Stage01Item1 Item1 = obj.GetComponent<Stage01Item1>();

			Item1.time = time;
			Item1.usesprite_filename = "StageData/Stage01";
			Item1.filename = Stage01Items[work01.item0];
			Item1.Layer = layer;
			Item1.reverse = false;
			Item1.Initialize();
			work01.item0 = (work01.item0 + 1) % 3;
		}

		else if (layer == 1) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage01/Prefab/Stg01_02");
			Stage01Item2 Item2 = obj.GetComponent<Stage01Item2>();

			Item2.angle = time;
			Item2.Layer = layer;
			Item2.Initialize();
		}

		else if (layer == 2) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage01/Prefab/Stg01_02a");
			Stage01Item2a Item2 = obj.GetComponent<Stage01Item2a>();

			Item2.Initialize();
		}

		else if (layer == 3) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage01/Prefab/Stg01_02c");
			Stage01Item2b Item2 = obj.GetComponent<Stage01Item2b>();

			Item2.Initialize();
		}
	}


	void InitializeStage02() {
		work02.item0 = 0 ;
		work02.time0 = SystemControl.proc_time ;
		work02.item1 = 0;
		work02.time1 = SystemControl.proc_time;

		// Four layer-0 items with the same randomised spacing as Stage01, then three layer-1 items
		// at 60, 80 and 100 degrees.
		for(int i=0; i<4; i++) {
			float time = (SubRoutine.nextInt(3) * 1.0f/60.0f * 4.0f) + 0.25f;
			Set02Item(work02.time0 += time, 0);
		}

		for(int i=0; i<3; i++) {
			float time = ((i * 20) + 60);
			Set02Item(time, 1);
		}
	}

	/// <summary>
	/// Stage02Items is split by layer: layer 0 uses indices 0 to 2 via item0, layer 1 uses 3 to 5
	/// via item1 + 3; both counters wrap at 3.
	/// </summary>
	public void Set02Item(float time, int layer) {
		if (layer == 0) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage02/Prefab/Stg02_01");
			Stage02Item1 Item1 = obj.GetComponent<Stage02Item1>();

			Item1.time = time;
			Item1.usesprite_filename = "StageData/Stage02";
			Item1.filename = Stage02Items[work02.item0];
			Item1.Layer = layer;
			Item1.reverse = false;
			Item1.Initialize();
			work02.item0 = (work02.item0 + 1) % 3;

		}

		else if (layer == 1) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage02/Prefab/Stg02_02");
			Stage02Item2 Item2 = obj.GetComponent<Stage02Item2>();

			Item2.angle = time;
			Item2.usesprite_filename = "StageData/Stage02";
			Item2.filename = Stage02Items[work02.item1 + 3];
			Item2.Layer = layer;
			Item2.Initialize();
			work02.item1 = (work02.item1 + 1) % 3;

		}
	}

	void InitializeStage03() {
		work03.item0 = 0 ;
		work03.time0 = SystemControl.proc_time ;
		work03.item1 = 0;
		work03.time1 = SystemControl.proc_time;
		work03.item2 = 0;
		work03.time2 = SystemControl.proc_time;

		for(int i=0; i<4; i++) {
			// The step grows each time: increments of 0.10615, 0.53075, 0.95535 and 1.37995 s put
			// the four items about 0.106, 0.637, 1.592 and 2.972 s after proc_time.
			float time = (i * 0.4246f) + 0.10615f;
			Set03Item(work03.time0 += time, 0);
		}

		// Layer 1 gets five items 12 degrees apart (60 to 108); layer 2 gets three items 20
		// degrees apart.
		for(int i=0; i<5; i++) {
			float time = ((i * 12) + 60);
			Set03Item(time, 1);
		}

		for(int i=0; i<3; i++) {
			float time = ((i * 20) + 60);
			Set03Item(time, 2);
		}
	}

	/// <summary>
	/// Stage03Items holds two names per layer: layer 0 uses indices 0 and 1, layer 1 uses 2 and 3,
	/// layer 2 uses 4 and 5, each counter wrapping at 2.
	/// </summary>
	public void Set03Item(float time, int layer) {
		if (layer == 0) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage03/Prefab/Stg03_01");
			Stage03Item1 Item1 = obj.GetComponent<Stage03Item1>();

			Item1.time = time;
			Item1.usesprite_filename = "StageData/Stage03";
			Item1.filename = Stage03Items[work03.item0];
			Item1.Layer = layer;
			Item1.reverse = false;
			Item1.Initialize();
			work03.item0 = (work03.item0 + 1) % 2;
		}

		else if (layer == 1) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage03/Prefab/Stg03_02");
			Stage03Item2 Item2 = obj.GetComponent<Stage03Item2>();

			Item2.usesprite_filename = "StageData/Stage03";
			Item2.filename = Stage03Items[work03.item1 + 2];
			Item2.angle = time;
			Item2.Layer = layer;
			Item2.Initialize();
			work03.item1 = (work03.item1 + 1) % 2;

		}

		else if (layer == 2) {
			GameObject obj = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("StageData/Stage03/Prefab/Stg03_03");
			Stage03Item3 Item3 = obj.GetComponent<Stage03Item3>();

			Item3.usesprite_filename = "StageData/Stage03";
			Item3.filename = Stage03Items[work03.item2 + 4];
			Item3.angle = time;
			Item3.Layer = layer;
			Item3.Initialize();
			work03.item2 = (work03.item2 + 1) % 2;

		}


	}


}
