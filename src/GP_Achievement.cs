/*
 * Achievement type (standard or incremental) and visibility state (unlocked, revealed, hidden),
 * each with explicit values.
 */
using UnityEngine;



public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}

public enum GPAchievementState {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}
