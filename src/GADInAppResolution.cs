/*
 * Four in-app resolution outcomes, numbered implicitly from 0 to 3.
 */
using UnityEngine;


public enum GADInAppResolution {
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED,
}
