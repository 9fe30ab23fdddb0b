/*
 * Confirmation window that pauses music and game control when created, scales its window up after
 * Open, waits for OK, Cancel or Escape, then scales back down. work is public, so callers can read
 * yesno for the answer and end once the close animation finishes. Close resumes play and the
 * rhythm gauge scroll.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour {


	public struct LocalWork {
		public int step;
		public float scale;
		public bool start;
		public bool yesno;
		public bool end;
		public GameObject window;
	};
	public LocalWork work;

	// Use this for initialization
	public void Awake () {
		work.scale = 0.1f;
		work.step = 0;
		work.start = work.end = false;
		work.yesno = false;

		//サウンド停止
		SystemControl.sound.PauseBGM();

		//制御停止
		SystemControl.sys.Pause();

		//効果音
		SystemControl.sound.PlaySE("go");
		work.window = transform.FindChild("Window").gameObject;
		work.window.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
	}
	
	// Update is called once per frame
	public void Update () {
		GameObject obj;
		float scale;
		switch (work.step) {
		case 0:
			if (work.start == false) break;
			// Grows by 0.1 per frame from 0.1, reaching full size in about nine frames before
			// input is accepted.
			if ((work.scale += 0.1f) >= 1.0f) {
				work.scale = 1.0f;
				work.step = 1;
			}
			scale = work.scale;
			work.window.transform.localScale = new Vector3(scale,scale,1.0f);
			break;
		case 1:
			if (SystemControl.touch.GetTouchObject(out obj)){
				if (obj == null) break;
				if (obj.name == "OK") {
					SystemControl.sound.PlaySE("go");
					work.yesno = true;
					work.step = 2;
				}
				if (obj.name == "Cancel") {
					SystemControl.sound.PlaySE("back");
					work.yesno = false;
					work.step = 2;
				}
			}
            // Escape answers the same as Cancel.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
				SystemControl.sound.PlaySE("back");
				work.yesno = false;
				work.step = 2;

			}
			break;
		case 2:
			// Step 3 has no case, so after shrinking the window stays idle until Close or Open is
			// called.
			if ((work.scale -= 0.1f) <= 0.1f) {
				work.scale = 0.1f;
				work.step = 3;
				work.end = true;
			}
			scale = work.scale;
			work.window.transform.localScale = new Vector3(scale,scale,1.0f);
			break;
		}
	}

	public void Open() {
		work.start = true;
		work.step = 0;
		SystemControl.sys.Pause();

		//リズムゲージから移行
		SystemControl.work.gw.is_scroll = false;
	}

	public void Close() {
		work.start = work.end = false;
		SystemControl.sys.Resume();

		//リズムゲージに戻る
		SystemControl.work.gw.is_scroll = true;
	}
}
