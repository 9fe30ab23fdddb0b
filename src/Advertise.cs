/*
 * Shows an interstitial ad, then, once SystemControl.sys.cb.bEnded is set, moves to Demo if
 * gallery_sw is set, else Select.
 */
using UnityEngine;

public class Advertise : MonoBehaviour {

	void Awake() {
		SystemControl.sys.cb.bEnded = false;
		SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
		NendAdInterstitial.Instance.Show();
	}

	void Update () {
		if(SystemControl.sys.cb.bEnded){
			SystemControl.sys.cb.bEnded = false;
			SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene(SystemControl.work.gw.gallery_sw? "Demo" : "Select", 0.1f) ;
		}
    }


}
