/*
 * Shows a multiplier, such as x3, for 30 frames after Initialize, then hides its Text components;
 * Update must run each frame for the display to expire.
 */
using UnityEngine;

public class ODMultiply : MonoBehaviour {

	public Vector3 pos;

	public int calorie;
	public int level;
	public int multiple;
	private int timer;

	// Use this for initialization
	public void Awake () {

	}
	
	public void Initialize(int mul){
		GameObject obj;

		GameObject xmark = transform.FindChild("xmark").gameObject;
		obj = transform.FindChild("Value").gameObject;

		//1倍はいったん表記しない
		if (mul == 1) {
			// A multiplier of 1 hides the mark and number objects, though Displayed(true) below
			// still enables any remaining Text children.
			xmark.SetActive(false);
			obj.SetActive(false);

		} else {
			UnityEngine.UI.Text ui = obj.GetComponent<UnityEngine.UI.Text>();
			xmark.SetActive(true);
			obj.SetActive(true);
			ui.text = (mul == 1)? string.Empty:string.Format("{0}",mul);
			// The text grows with the multiplier: 2 gives size 30 and 3 gives size 35.
			ui.fontSize = (int)(20.0f + 5.0f*mul);
		}
		timer = 30;
		Displayed(true);	
	}

	public void Displayed(bool sw) {
		UnityEngine.UI.Text[] uis = transform.GetComponentsInChildren<UnityEngine.UI.Text>();
		for(int i=0;i<uis.Length;i++){
			uis[i].enabled = sw;
		}	
	}
	
	// Update is called once per frame
	public void Update () {
		if (timer == 0) return;
		if (--timer <= 0) {
			Displayed(false);
		}
	}
}
