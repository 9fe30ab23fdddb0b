/*
 * Wraps a Google Play connection for achievements and leaderboards. The constructor loads two CSV
 * resources mapping keys such as "Achievement09" and "LeaderBoard05" to service IDs, subscribes to
 * connection results, and disconnects. SignIn only starts a connection; its outcome arrives later
 * in ActionConnectionResultReceived, which sets IsConnectEnded and IsConnect. Achievements earned
 * while signed out are kept as flags in the saved gamedata and resent by UnlockBackupAchievement.
 */
using UnityEngine;
using System.Collections.Generic;



public class GPGS
{
	
	Dictionary<string, string> achievement_list;
	Dictionary<string, string> leaderboard_list;

	public bool IsConnect;
	public bool IsConnectEnded;

	public GPGS ()
	{
		Initialize ();
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		SA_Singleton<GooglePlayConnection>.instance.disconnect ();
	}

	void Initialize ()
	{		
		achievement_list = new Dictionary<string, string> ();
		achievement_list.Clear ();
		string[] vs = SubRoutine.GetTextResource("Datas/Achievement");
		int n = vs.Length;
		for (int i = 0; i < n; i++) {
			string[] rs = vs [i].Split (',');
			// Rows with fewer than two fields are skipped and quotes are stripped from the ID. A
			// duplicate key makes Dictionary.Add throw.
			if (rs.Length >= 2) {
				achievement_list.Add (rs [0], rs [1].Replace ("\"", ""));
			}
		} 
		leaderboard_list = new Dictionary<string, string> ();
		leaderboard_list.Clear ();
		vs = SubRoutine.GetTextResource("Datas/LeaderBoard");
		n = vs.Length;
		for (int i = 0; i < n; i++) {
			string[] rs = vs [i].Split (',');
			if (rs.Length >= 2) {
				leaderboard_list.Add (rs [0], rs [1].Replace ("\"", ""));
			}
		}
	}


// Sign in to Google Play Games
	public bool SignIn ()	
	{		
		// Returns true at once; callers learn the result by polling IsConnectEnded and IsConnect.
		IsConnect = IsConnectEnded = false;
		SA_Singleton<GooglePlayConnection>.instance.connect ();
		return true;
	}



	private void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		IsConnectEnded = true;
		if (result.IsSuccess) {
			IsConnect = true;
			Debug.Log ("Connected!");
		} else {
			Debug.Log ("Connection failed with code: " + result.code.ToString());			
		}
	}


// Sign out from Google Play Games
	public void SignOut ()
	{
		SA_Singleton<GooglePlusAPI>.instance.clearDefaultAccount ();
		SA_Singleton<GooglePlayConnection>.instance.disconnect ();
		Debug.Log ("SignOut");
	}


// Check signed in 	
	public bool IsSignIn ()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			return (true);
		} else {
			return (false);
		}
	}


	public bool UnlockAchievement (int no)
	{
		string str = string.Format ("Achievement{0:D2}", no);
		// The number is zero-padded, e.g. 9 gives "Achievement09"; a key not in the table makes
		// the indexer throw.
		string achievement_id = achievement_list [str];

		// The saved flag is cleared when the unlock is sent and set when signed out, so it can be
		// retried later.
		if (IsSignIn ()) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById (achievement_id);
			SystemControl.backup.gamedata.achievement [no] = false;
			Debug.Log ("OpenAchievement Success");
		} else {
			SystemControl.backup.gamedata.achievement [no] = true;
			Debug.Log ("OpenAchievement Fail");
		}
		return (true);
	}

	/// <summary>
	/// Only marks the achievement as pending in saved data; nothing is sent until
	/// UnlockBackupAchievement runs.
	/// </summary>
	public bool UnlockAchievementInGame (int no)
	{
		var ac = SystemControl.backup.gamedata.achievement;
		ac [no] = true;
		return (true);
	}

	public void UnlockBackupAchievement ()
	{
		int i;
		var g = SystemControl.backup.gamedata;
		// Checks indices 0 to 13. Each pending flag is cleared before UnlockAchievement, which
		// sets it again if still signed out.
		for (i = 0; i < 14; i++) {
			if (g.achievement [i]) {
				g.achievement [i] = false;
				UnlockAchievement (i);
			}
		}
		// The stored score is submitted only when lead_diff is below 3.
		if (g.lead_diff < 3) {
			RegistLeaderBoard (g.lead_song, g.lead_diff, g.lead_score);
		}
	}

	public bool RegistLeaderBoard (int song, int diff, int score)
	{
		// Three difficulties per song: song 2 at difficulty 1 gives 7, so "LeaderBoard07".
		int ld_no = song * 3 + diff;
		string str = string.Format ("LeaderBoard{0:D2}", ld_no);
		string leader_id = leaderboard_list [str];
		SA_Singleton<GooglePlayManager>.instance.SubmitScoreById (leader_id, score);
		return (true);
	}

	public void ShowLeaderBoard (int song, int diff)
	{
		int ld_no = song * 3 + diff;
		string str = string.Format ("LeaderBoard{0:D2}", ld_no);
		string leader_id = leaderboard_list [str];
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById (leader_id);
	}

	public void ShowAchievement()
	{
		SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI ();
	}

}
