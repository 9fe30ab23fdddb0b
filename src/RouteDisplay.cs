/*
 * Shows progress along a route by moving a child named Marker leftward as progress grows; progress
 * only rises, except that -1 resets it to 0.
 */
using UnityEngine;

public class RouteDisplay : MonoBehaviour
{
	float progress;
	public void Start ()
	{
		this.progress = 0;
		enabled = false;
	}

	public void UpdateRoute (){
	}

	public void Displayed(bool sw){
		SpriteRenderer[] rends = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer rend in rends) {
			rend.enabled = sw;
		}
	}

	public void SetRoute(float val){
		if (val == -1.0f) {
			progress = 0;
		} else if (val > progress) {
			progress = val;
		}
		float pg = progress * 100;
		GameObject Marker = this.transform.FindChild ("Marker").gameObject;
		// Maps progress to x as 1.95 - 3.85 * progress: 0.5 gives pg 50, w 1.925, x 0.025; 1 gives
		// x -1.9.
		float w = 0.0385f * pg;
		w = 1.95f - w;
		float size = 1.0f;
		Marker.transform.localPosition = new Vector3 (w, Marker.transform.localPosition.y, Marker.transform.localPosition.z);
		Marker.transform.localScale = new Vector3 (size, 1f, 1.0f);
	}
}
