/*
 * A language picker that highlights the language stored in save data, and on a tap stores the
 * chosen ID, redraws the highlight and saves. Update runs a two-step machine: step 0 waits for a
 * tap on a FrameNN object or Back, step 1 sets bEnded one frame after a choice. Back and Escape
 * end without changing anything. The owner polls IsEnded.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageMenu : MonoBehaviour
{
	public struct LocalWork
	{
		public bool bEnded;
		public int step;
		public int phase;
		public GameObject list_object;
		public GameObject credit_object;
	};
	public LocalWork work;
	private bool chksw;
	/// <summary>
	/// Frame01 stands for ID 4 and Frame02 for ID 0; the labels are found by ID as LANG04 and
	/// LANG00.
	/// </summary>
	private int[] LanguageIDList = { 4, 0 };
	private int[] LanguageNumList = new int [9] {
		0, 4, 4, 4, 4, 4, 4, 4, 4
	};

	void Awake()
	{
		work.bEnded = false;
		work.step = 0;
		work.phase = 0;
		work.list_object = this.gameObject;
		ChangeButton ();
	}

	// Update is called once per frame
	void Update ()
	{
		switch (work.step) {
		case 0:
			{
				GameObject target;
				if ( SystemControl.touch.GetTouchObject( out target ) ) {
					if ( target == null ) break;
					if ( target.name == "Back" ) {
						SystemControl.sound.PlaySE ("back");
						work.bEnded = true;
						break;
					}
					int i;
					for ( i = 0 ; i < LanguageIDList.Length ; i++ ) {
						string name = string.Format("Frame{0:D2}",(i+1));
						if (target.name.Equals (name) ) break;
					}
					// i equals Length only when no frame name matched, so the tap is ignored.
					if ( i == LanguageIDList.Length ) break;
					SystemControl.sound.PlaySE ("go");
					// The menu ends on the next frame, after the new highlight and the save.
					work.step++;
					SystemControl.backup.gamedata.song_unlock[BackupControl.LANGUAGE] = LanguageIDList[i];
					ChangeButton ();
					SystemControl.backup.Save();
				}
			}
			break;
		case 1:
			{
				work.bEnded = true;
			}
			break;
		}
		// Escape is checked every frame, in either step, unless an earlier branch returned.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SystemControl.sound.PlaySE ("back");
			work.bEnded = true;
			return;
		}
	}

	/// <summary>
	/// Shows or hides every sprite, collider and text under this object together.
	/// </summary>
	void Displayed( bool sw )
	{
		SpriteRenderer [] sr = GetComponentsInChildren<SpriteRenderer>();
		BoxCollider2D [] cols = GetComponentsInChildren<BoxCollider2D>();
		Text [] texts = GetComponentsInChildren<Text>();
		int i;
		for ( i = 0 ; i < sr.Length ; i++ ) {
			sr[i].enabled = sw;
		}
		for ( i = 0 ; i < cols.Length ; i++ ) {
			cols[i].enabled = sw;
		}
		for ( i = 0 ; i < texts.Length ; i++ ) {
			texts[i].enabled = sw;
		}
	}

	void ChangeButton()
	{
		int sw = SystemControl.backup.gamedata.song_unlock [ BackupControl.LANGUAGE ] ;
		for (int i = 0; i<LanguageIDList.Length; i++) {
			string name = string.Format ("Frame{0:D2}", (i + 1));
			GameObject obj = transform.Find (name).gameObject;
			SpriteRenderer sr = obj.GetComponent<SpriteRenderer> ();
			// The stored ID gets a red frame with white text; every other entry gets a white frame
			// with black text.
			if (LanguageIDList [i] != sw) {
				sr.color = Color.white;
			} else {
				sr.color = new Color(1.0f, 0.2353f, 0.2353f, 1f);
			}

			name = string.Format ("Canvas/LANG{0:D2}", LanguageIDList [i]);
			obj = transform.Find (name).gameObject;
			UnityEngine.UI.Text text = obj.GetComponent<UnityEngine.UI.Text> ();
			Color textColor = (LanguageIDList [i] != sw) ? Color.black : Color.white;
			text.color = textColor;
		}
	}

	public bool IsEnded()
	{
		return work.bEnded;
	}
}
