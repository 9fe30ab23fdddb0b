using UnityEngine;

/// <summary>
/// Item types, in the order of DeadSpikeSan.score_name.
/// </summary>
public enum ITEM_ID
{
	ITEM_R = 0,		// 単発右
	ITEM_L,			// 単発左
	ITEM_RL,		// 長押し右
	ITEM_LL,		// 長押し左
	ITEM_XL,		// 連打
}
