/*
 * Options screen that maps touched sprites to BGM volume, sound effect volume and judge position,
 * saves each choice into backup game data and highlights the selected entries. Back or Escape sets
 * the ended flag that callers poll with IsEnded, and resumes system control only when the current
 * scene is Select.
 */
using UnityEngine;

public class OptionMenu : MonoBehaviour {
	private bool bGUI;
	private bool bEnded;
	
	void Awake () {
		bGUI = bEnded = false;
		UpdateOption();
	}
	
	void Update () {
		if (bEnded) return;
		GameObject obj;
		if(SystemControl.touch.GetTouchObject(out obj))
		{ 
			if (obj == null) return;
			//戻り
			if (obj.name == "Back") {

				if (Application.loadedLevelName == "Select") {
					SystemControl.sys.Resume();
				}
	
				bEnded = true;
				return;
			}

			//その他
			SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
			// The touched sprite's sortingOrder encodes the option: 31000 to 31004 set BGM volume
			// 0 to 4, 31005 to 31009 set SE volume, and 31010 to 31014 set judge position.
			int index = sr.sortingOrder;
			if (index >= 31000 && index <= 31004) {
				SystemControl.backup.gamedata.bgm_volume = (byte)(index - 31000);
				SystemControl.sound.PlaySE("go");
				SystemControl.sound.SetBGMVolume(SystemControl.backup.gamedata.bgm_volume);
			}
			if (index >= 31005 && index <= 31009) {
				SystemControl.backup.gamedata.se_volume = (byte)(index - 31005);
				SystemControl.sound.SetSEVolume(SystemControl.backup.gamedata.se_volume);
				SystemControl.sound.PlaySE("go");
			}
			if (index >= 31010 && index <= 31014) {
				SystemControl.backup.gamedata.judge_pos = (byte)(index - 31010);
				SystemControl.sound.PlaySE("go");
			}
			UpdateOption();
		}else if (Input.GetKeyDown(KeyCode.Escape))
		{

			if (Application.loadedLevelName == "Select") {
				SystemControl.sys.Resume();
			}

			//戻る
			bEnded = true;
			return;
		}
	}
	
	void OnGUI () {
		if (bGUI == false) return;
	}

	private void UpdateOption() {
		int i;
		SpriteRenderer[] sprs = GameObject.Find("Selection").GetComponentsInChildren<SpriteRenderer>();

		// All entries are reset to white first, so only the current choices stay red.
		for (i=0;i<sprs.Length;i++){
			sprs[i].color = Color.white;
		}

		// Setting values are zero-based while sprite names count from 01, so a BGM volume of 2
		// highlights BGM_Off03. Each such name must exist under Selection, since Array.Find
		// returns null when nothing matches.
		string tmp = string.Format("BGM_Off{0:D2}",SystemControl.backup.gamedata.bgm_volume+1);
		SpriteRenderer sp = System.Array.Find(sprs,sr1 => sr1.name.Equals(tmp));
		sp.color = Color.red;
		tmp = string.Format("SE_Off{0:D2}",SystemControl.backup.gamedata.se_volume+1);
		sp = System.Array.Find(sprs,sr1 => sr1.name.Equals(tmp));
		sp.color = Color.red;
		tmp = string.Format("Target_Off{0:D2}",SystemControl.backup.gamedata.judge_pos+1);
		sp = System.Array.Find(sprs,sr1 => sr1.name.Equals(tmp));
		sp.color = Color.red;
	}

	public bool IsEnded() {
		return bEnded;
	}
}
