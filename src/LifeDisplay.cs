/*
 * Draws a life gauge by moving a shader's _Top edge on the Mask child, easing the shown life one
 * unit per frame toward its target. SetLife jumps straight to a value and sets the maximum;
 * SetNewLife only sets the target.
 */
using UnityEngine;

public class LifeDisplay : MonoBehaviour {
	private int new_life,max_life;
	private int life;
	private GameObject gauge;
	private SpriteRenderer render;
	private Material material;
	private Rect mask_rect;

	// Use this for initialization
	void Awake () {

		gauge = transform.FindChild("Mask").gameObject;
		// Update stays off until Displayed(true), so the easing only runs while the gauge is
		// visible.
		enabled = false;
		render = gauge.GetComponent<SpriteRenderer>();
		material = render.material;
		mask_rect = new Rect();
		mask_rect.x = 224.0f/1024;
		mask_rect.y = 256.0f/512;
		mask_rect.width = 318.0f/1024;
		mask_rect.height = (211.0f+139)/512;
		
	}
	
	public void Displayed(bool sw) {
		SpriteRenderer[] rens = GetComponentsInChildren<SpriteRenderer>();
		for (int i=0;i<rens.Length;i++){
			rens[i].enabled = sw;
		}
		enabled = sw;
	}

	// Update is called once per frame
	void Update () {
		int d = new_life - life;
		if (d == 0) return;
		if (d < 0) life--;
		if (d > 0) life++;
		SetMask();
	}

	public void SetLife(int life,int maxlife) {
		this.life = new_life = life;
		max_life = maxlife;
		SetMask();
	}

	public void SetNewLife(int life) {
		new_life = life;
		SetMask();
	}

	private void SetMask() {
		// Maps life onto 80 texels above row 266 of a 512-texel texture; life 50 of 100 gives
		// (266+40)/512, about 0.598.
		float top = (266+(int)((float)life/(float)max_life*80.0f))/512.0f;
		material.SetFloat("_Top",top);
	}

}
