/*
 * Board time spans: today is 0, week is 1, and all time is 2.
 */
using UnityEngine;

public enum GPBoardTimeSpan  {
	TODAY = 0,
	WEEK = 1,
	ALL_TIME = 2
}
