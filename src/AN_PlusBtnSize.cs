/*
 * Four size options for a plus button, with implicit values 0 through 3.
 */
using UnityEngine;
using LormeVel.FLE;

public enum AN_PlusBtnSize {
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
