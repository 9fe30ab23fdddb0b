// Stand-in for the Android native plug-in's Google Play games manager: it remembers what was sent and logs the UI it would show.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public struct SentScore
	{
		public string leaderboardId;
		public long score;
	}

	// What the game has sent, in order.
	public List<string> SentAchievements = new List<string>();
	public List<SentScore> SentScores = new List<SentScore>();

	public void UnlockAchievementById(string achievementId)
	{
		SentAchievements.Add(achievementId);
		Debug.Log("GooglePlayManager: UnlockAchievementById " + achievementId);
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		// The service takes nothing from a player who is not signed in.
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) return;
		SentScore s = new SentScore();
		s.leaderboardId = leaderboardId;
		s.score = score;
		SentScores.Add(s);
		Debug.Log("GooglePlayManager: SubmitScoreById " + leaderboardId + " " + score);
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		Debug.Log("GooglePlayManager: ShowLeaderBoardById " + leaderboardId);
	}

	public void ShowAchievementsUI()
	{
		Debug.Log("GooglePlayManager: ShowAchievementsUI");
	}
}
