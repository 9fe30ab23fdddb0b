using UnityEngine;

/// <summary>
/// Achievement numbers for in-game events, passed as int to GPGS.UnlockAchievementInGame.
/// </summary>
public class AchievementCtrl
{
	public static class EVENT_ID
	{
		public const int FIRST_FEVER = 2;	// 初めてのフィーバー
	}
}
