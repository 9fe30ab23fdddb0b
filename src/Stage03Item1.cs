using UnityEngine;

/// <summary>
/// Layer 0 scenery item of stage 03: it behaves as Stage00Item1 and queues again on Set03Item.
/// </summary>
public class Stage03Item1 : Stage00Item1 {

	protected override void SetItem(FrontField ff, float time, int layer) {
		ff.Set03Item(time, layer);
	}
}
