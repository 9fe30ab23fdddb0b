/*
 * Six dialog outcome codes from 0 to 5, stored explicitly as int values.
 */
using UnityEngine;

public enum AndroidDialogResult : int {
					YES = 0,
					NO = 1,
					RATED = 2,
					REMIND = 3,
					DECLINED = 4,
					CLOSED = 5
}
