using UnityEngine;

/// <summary>
/// Layer 1 scenery item of stage 01: it behaves as Stage00Item2 and queues again on Set01Item.
/// </summary>
public class Stage01Item2 : Stage00Item2 {

	protected override void SetItem(FrontField ff, float time, int layer) {
		ff.Set01Item(time, layer);
	}
}
