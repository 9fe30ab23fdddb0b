/*
 * Two collection scopes with fixed values: global is 0 and friends is 1.
 */
using UnityEngine;


public enum GPCollectionType {
	GLOBAL = 0,
	FRIENDS = 1
}
