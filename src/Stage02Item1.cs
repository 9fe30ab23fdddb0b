using UnityEngine;

/// <summary>
/// Layer 0 scenery item of stage 02: it behaves as Stage00Item1 and queues again on Set02Item.
/// </summary>
public class Stage02Item1 : Stage00Item1 {

	protected override void SetItem(FrontField ff, float time, int layer) {
		ff.Set02Item(time, layer);
	}
}
