using UnityEngine;

/// <summary>
/// Layer 0 scenery item of stage 01: it behaves as Stage00Item1 and queues again on Set01Item.
/// </summary>
public class Stage01Item1 : Stage00Item1 {

	protected override void SetItem(FrontField ff, float time, int layer) {
		ff.Set01Item(time, layer);
	}
}
