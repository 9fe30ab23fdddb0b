using UnityEngine;

/// <summary>
/// Layer 2 scenery item of stage 03: it behaves as Stage00Item3 with the sprite FrontField
/// names, and queues again on Set03Item.
/// </summary>
public class Stage03Item3 : Stage00Item3 {

	public string usesprite_filename ;
	public string filename ;

	new public void Initialize() {
		SpriteRenderer render = GetComponent<SpriteRenderer>();
		render.sprite = Resources.Load<Sprite>(usesprite_filename + "/Texture/" + filename);
		render.sortingOrder = 4 - Layer ;

		base.Initialize();
	}

	protected override void SetItem(FrontField ff, float time, int layer) {
		ff.Set03Item(time, layer);
	}
}
