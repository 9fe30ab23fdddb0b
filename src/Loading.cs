/*
 * Shows a loading screen: twelve spinner sprites move along an arc each frame, a random tip from a
 * language-specific text resource is displayed, and the current song's audio clip loads
 * asynchronously into the first BGM slot. Update changes to the InGame scene only once the clip is
 * stored and at least 2500 ms have passed since Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	
	bool load_end = false;
	int time;
	float[] angle = new float[12];
	GameObject[] objects = new GameObject[12];

	void Awake(){

		PrefabManager.Instance.Clear ();
		load_end = false;

		for (int i = 0; i < 12; i++) {
			// Starting angles run from 30 to 140 in 10-degree steps, spacing the sprites along the
			// arc.
			angle[i] = 30f + i * 10;
			objects[i] = new GameObject();
			objects[i].AddComponent<SpriteRenderer>();
			objects[i].tag = "Marker";
			objects[i].name = "Loading";
			SpriteRenderer sr = objects[i].GetComponent<SpriteRenderer>();
			Sprite[] sprite = Resources.LoadAll<Sprite>("Texture/icon/loading");
			sr.sprite = sprite[0];
			DrawItem(i);
		}

		string fn = "Loading/Loading_" + SystemControl.sys.GetLanguage();
		string[] lines = SubRoutine.GetTextResource (fn);
		int index = SubRoutine.nextInt(lines.Length);
		string[] cols = lines[index].Split(','); 
		string output = cols[0].Replace ("\"", string.Empty);
		// Only a second comma field becomes a second line; any further fields are dropped.
		if(cols.Length == 2){
			output += '\n' + cols[1].Replace ("\"", string.Empty);
		}

		Text Descript = GameObject.Find("Canvas/Descript").GetComponent<Text>();
		Descript.text = output;

		time = SubRoutine.CurrentTimeMillis ();

		StartCoroutine(LoadAudio());		
	}


	void Update () {

		for (int i = 0; i < 12; i++) {
			DrawItem(i);
		}

		if (SubRoutine.CurrentTimeMillis () - time >= 2500 && load_end) {
			SceneManager.Instance.ChangeScene ("InGame", 0.5f);
		}


	}

	private IEnumerator LoadAudio() {

		Resources.UnloadUnusedAssets ();


		SongInformation si = SystemControl.sys.info [SystemControl.work.gw.song_no];

		String fnm = si.audio_path;

		ResourceRequest rr = Resources.LoadAsync<AudioClip>(fnm);
		while (!rr.isDone) {
			yield return 0;
		}
		AudioClip ac = rr.asset as AudioClip;
		SystemControl.sound.BGM [0] = ac;
		load_end = true;
	}

	void DrawItem(int idx){

		float r = -SystemControl.work.gw.field_center - 0.6f;
		// Each call moves the sprite 0.5 degrees; once the angle reaches 30 or less, the next call
		// continues from 150.
		float ang = angle[idx] -= 0.5f;
		// Wrapped into 0..360, so an angle of 120 gives -30, stored as 330.
		float refang = 90 - ang;
		if(refang < 0){
			refang += 360;
		}
		if(ang <= 30){
			angle[idx] = 150;
		}

		Vector2 TP;
		TP.x = SubRoutine.angcos (ang) * r;
		TP.y = SubRoutine.angsin (ang) * r + SystemControl.work.gw.field_center;

		objects[idx].transform.position = new Vector3(TP.x, TP.y, 0);
		objects[idx].transform.rotation = Quaternion.Euler(0, 0, refang);
	}


}
