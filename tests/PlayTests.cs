using UnityEngine;
using Xunit;

public class PlayTests
{
	static MainGame.MenuMode Mode { get { return SystemControl.work.gw.mode; } }

	static int Set(string key)
	{
		return SystemControl.backup.setting.getInteger(key);
	}

	static GooglePlayManager Gpm { get { return SA_Singleton<GooglePlayManager>.instance; } }

	static bool Submitted(int score)
	{
		return Gpm.SentScores.Exists(s => s.leaderboardId == World.Id("LeaderBoard", "LeaderBoard00") && s.score == score);
	}

	static MarkerEffect[] LiveEffects()
	{
		return GameObject.FindGameObjectWithTag("ReuseBox").GetComponentsInChildren<MarkerEffect>();
	}

	// Waits for the pause menu (Stop) and taps its button.
	static void Pause(string button)
	{
		Assert.True(World.Until(() => MainGame.main.work.pause_step == 2, 5), "Stop did not open");
		World.Tap(MainGame.main.work.pause_object.transform.Find(button).gameObject);
		World.Step();
	}

	// Song 1 at the difficulty, as StageSelect sets it, then InGame until the title has gone and the items come.
	static void StartSong(int difficult)
	{
		Scenes.Play();
		Scenes.SelectRegister();
		Scenes.TitleScenes();
		SystemControl.work.gw.song_no = 0;
		SystemControl.work.gw.difficult = difficult;
		World.Load("InGame");
		Assert.True(World.Until(() => Mode == MainGame.MenuMode.INGAME, 240), "the song title did not give way to play");
	}

	// Waits for the next item at the judge marker and taps btn on the frame HitCheck will rate it `rating` (3 PERFECT .. 0 BAD).
	static void Eat(string btn, int rating)
	{
		HitCheck hit = GameObject.Find("JudgeMarker").GetComponent<HitCheck>();
		Assert.True(World.Until(() => hit.GetJudgement() == rating, 120), "no item reached rating " + rating);
		World.Tap(GameObject.Find("TouchUI/" + btn));
	}

	// Waits for the hold at the judge marker, presses btn on its PERFECT frame and keeps it down until the end piece is eaten.
	static void Hold(string btn)
	{
		DeadSpikeSan ds = MainGame.ds_script;
		HitCheck hit = GameObject.Find("JudgeMarker").GetComponent<HitCheck>();
		Assert.True(World.Until(() => (hit.state.itemid & 0xc0) == 0x80 && hit.GetJudgement() == 3, 120), "no hold reached PERFECT");
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find("TouchUI/" + btn).transform.position);
		Host.MouseDown(new Vector2(p.x, p.y));
		World.Step();
		Assert.True(World.Until(() => ds.work.action == DeadSpikeSan.ACTION.NONE, 60), "the hold did not end");
		Host.MouseUp(new Vector2(p.x, p.y));
		World.Step();
	}

	static void PlayUntilResult(params object[] taps)
	{
		for (int i = 0; i < taps.Length; i += 2) Eat((string)taps[i], (int)taps[i + 1]);
		Assert.True(World.Until(() => Mode == MainGame.MenuMode.CLEAR, 120), "the song did not clear");
		Assert.True(World.Until(() => MainGame.main.work.step == 4, 400), "the result did not open");
	}

	// Song 1 Easy (R, L, R, L) played PERFECT, missed, BAD, PERFECT; the result ranks it by the
	// settings' weights, saves the best score and opens Normal, and sends the score to the leaderboard.
	[Fact]
	public void ChartIsRatedClearsAndResultIsRankedSavedAndSubmitted()
	{
		World.Boot();
		StartSong(0);
		// Calories as the game counts them, in floats: ITEM_R times the rating's percentage.
		int perfect = (int)(Set("ITEM_R") * (Set("EAT_PERFECT") * 0.01f)), bad = (int)(Set("ITEM_R") * (Set("EAT_BAD") * 0.01f));
		Eat("BtnR", 3);
		Assert.Equal(perfect, MainGame.cal_script.Get());
		Assert.Equal(1, SystemControl.work.gw.ChainCount);
		GameObject effect = LiveEffects()[0].gameObject;
		Assert.True(World.Until(() => MainGame.judge_script.score.miss == 1, 120), "the L item was not missed");
		Assert.Equal(0, SystemControl.work.gw.ChainCount);
		Assert.Equal(Set("HP_EASY") - Set("DOWN_MISS"), SystemControl.work.ds.life);
		Eat("BtnR", 0);
		// A BAD breaks the combo and costs DOWN_BAD.
		Assert.Equal(0, SystemControl.work.gw.ChainCount);
		Assert.Equal(Set("HP_EASY") - Set("DOWN_MISS") - Set("DOWN_BAD"), SystemControl.work.ds.life);
		// Only the BAD sprite shows.
		foreach (string r in new[] { "Miss", "Bad", "Good", "Graet", "Perfect" })
			Assert.Equal(r == "Bad", MainGame.judge_script.transform.Find(r).GetComponent<SpriteRenderer>().enabled);
		Eat("BtnL", 3);
		// The first PERFECT's effect went back to the pool after its run and is handed out again.
		Assert.Same(effect, LiveEffects()[0].gameObject);
		JudgeDisplay.JudgementCounter n = MainGame.judge_script.score;
		Assert.Equal(new[] { 2, 0, 0, 1, 1 }, new[] { n.perfect, n.great, n.good, n.bad, n.miss });
		Assert.Equal(2 * perfect + bad, MainGame.cal_script.Get());
		Assert.Equal(1, SystemControl.work.gw.ChainCount);
		PlayUntilResult();

		int per = (2 * Set("RANK_JUDGE_PERFECT") + Set("RANK_JUDGE_BAD") + Set("RANK_JUDGE_MISS")) * 100 / (4 * Set("RANK_JUDGE_PERFECT"));
		int rank = per >= Set("FEEL_RANK_A") ? 4 : per >= Set("FEEL_RANK_B") ? 3 : per >= Set("FEEL_RANK_C") ? 2 : 1;
		Transform result = MainGame.main.work.game_object[0].transform;
		for (int r = 1; r <= 4; r++) Assert.Equal(r == rank, result.Find("Rank/" + "CBAS"[r - 1]).GetComponent<SpriteRenderer>().enabled);
		GameData saved = World.Saved();
		Assert.Equal(2 * perfect + bad, saved.score[0][0]);
		Assert.Equal(rank | 1 << 12 | 1 << 13 | 1 << 16, saved.song_unlock[0]);
		Assert.True(Submitted(2 * perfect + bad));
	}

	// Song 1 Normal (R, L, a right hold, L, R): every piece of the hold held at PERFECT is eaten, each one
	// adds to the combo, and after its end piece the character walks on and eats the next single.
	[Fact]
	public void HoldIsEatenPieceByPieceThenTheNextSingle()
	{
		World.Boot();
		StartSong(1);
		Eat("BtnR", 3);
		Eat("BtnL", 3);
		Hold("BtnR");
		// The hold's pieces: its start, the four that MakeLongFlag marks at 120 bpm, its end.
		Assert.Equal(2 + 6, SystemControl.work.gw.ChainCount);
		Assert.Equal(0, MainGame.judge_script.score.miss);
		Assert.Equal(DeadSpikeSan.STATE.WALK, MainGame.ds_script.work.state);
		Eat("BtnL", 3);
		Assert.Equal(2 + 6 + 1, SystemControl.work.gw.ChainCount);
	}

	// Song 1 Hard played PERFECT fills the gauge at the hold's end and fires the overdrive. The barrage,
	// mashed during it, scores with the bonus; the overdrive ends within the song, and the last single scores without it.
	[Fact]
	public void OverdriveFiresScoresTheBonusAndEndsWithinTheSong()
	{
		World.Boot();
		StartSong(2);
		foreach (string btn in new[] { "BtnR", "BtnL", "BtnR", "BtnL" }) Eat(btn, 3);
		Hold("BtnL");
		ODDisplay od = MainGame.od_script;
		Assert.Equal(1, od.IsOverDrive());
		Assert.True(World.Until(() => od.IsOverDrive() == 2, 90), "the overdrive did not reach its final stage");

		DeadSpikeSan ds = MainGame.ds_script;
		Assert.True(World.Until(() => ds.work.barrage_mode, 120), "no barrage came");
		int cal = MainGame.cal_script.Get();
		while (ds.work.barrage_mode) World.Tap(GameObject.Find("TouchUI/BtnR"));
		// A barrage eaten in full is rated PERFECT and reads the EAT and OD_EAT tables by result-1, as EatBarrage does.
		int barrage = (int)(Set("ITEM_XL") * ds.work.same_count * (Set("EAT_GREAT") * 0.01f));
		Assert.Equal(barrage * Set("OD_EAT_GREAT"), MainGame.cal_script.Get() - cal);

		Assert.True(World.Until(() => od.IsOverDrive() == 0, 90), "the overdrive did not end");
		Assert.Equal(MainGame.MenuMode.INGAME, Mode);
		cal = MainGame.cal_script.Get();
		Eat("BtnL", 3);
		Assert.Equal(Set("ITEM_L"), MainGame.cal_script.Get() - cal);
		// Achievement 8 waits for a third overdrive in one play.
		Assert.False(SystemControl.backup.gamedata.achievement[8]);
	}

	// Signed out, eating every item earns the full-eat achievement; the result keeps it and the
	// score pending; Twitter passes a picture to the share intent and the result answers again: Home shows the
	// interstitial and loads Select. Once signed in, UnlockBackupAchievement sends both.
	[Fact]
	public void SignedOutResultSharesKeepsPendingAndSendsOnSignIn()
	{
		World.Boot();
		SystemControl.achievement.SignOut();
		StartSong(0);
		PlayUntilResult("BtnR", 3, "BtnL", 3, "BtnR", 3, "BtnL", 3);
		int score = MainGame.cal_script.Get();
		GameData saved = World.Saved();
		Assert.True(saved.achievement[7]);
		Assert.Equal(new[] { score, 0, 0 }, new[] { saved.lead_score, saved.lead_song, saved.lead_diff });
		Assert.Empty(Gpm.SentAchievements);
		Assert.False(Submitted(score));

		World.Tap(GameObject.Find("Twitter"));
		Assert.True(World.Until(() => MainGame.main.work.step == 4, 600), "the share did not come back to the result");
		Assert.Contains(Host.Log, l => l.StartsWith("StartShareIntent twi") && !l.Contains("(image 0 "));
		World.Tap(GameObject.Find("Home"));
		Assert.Contains(Host.Log, l => l.StartsWith("NendAdInterstitial: Show"));
		Assert.True(World.Until(() => Application.loadedLevelName == "Select", 60), "Home did not load Select");

		SystemControl.achievement.SignIn();
		SystemControl.achievement.UnlockBackupAchievement();
		Assert.Contains(World.Id("Achievement", "Achievement07"), Gpm.SentAchievements);
		Assert.True(Submitted(score));
		Assert.False(SystemControl.backup.gamedata.achievement[7]);
	}

	// MenuBtn opens Stop and the game stands still; Back goes on; Restart shows the title again with
	// nothing left of the play; Home loads Select.
	[Fact]
	public void PauseMenuGoesOnRestartsAndGoesHome()
	{
		World.Boot();
		StartSong(0);
		World.Tap("MenuBtn");
		World.Step(10);
		float time = MainGame.item_mgr.control.total_time;
		World.Step(10);
		Assert.Equal(time, MainGame.item_mgr.control.total_time);
		Pause("Back");
		Assert.False(SystemControl.sys.IsPaused());
		Assert.True(MainGame.main.work.pause_object == null);
		World.Step();
		Assert.True(MainGame.item_mgr.control.total_time > time);

		World.Tap("MenuBtn");
		Pause("Restart");
		Assert.True(World.Until(() => Mode == MainGame.MenuMode.DISPSONG, 5), "Restart did not start the song again");
		Assert.False(SystemControl.sys.IsPaused());
		Assert.Empty(GameObject.FindGameObjectWithTag("ReuseBox").GetComponentsInChildren<Item>());
		Assert.True(World.Until(() => Mode == MainGame.MenuMode.INGAME, 240));

		World.Tap("MenuBtn");
		Pause("Home");
		Assert.True(World.Until(() => Application.loadedLevelName == "Select", 60), "Home did not load Select");
		Assert.False(SystemControl.sys.IsPaused());
	}

	// On Hard, missing every item empties the life: GameOver comes, and Play tries the song again.
	[Fact]
	public void MissingEveryItemBringsGameOverAndPlayRetries()
	{
		World.Boot();
		StartSong(2);
		Assert.True(World.Until(() => Mode == MainGame.MenuMode.GAMEOVER, 400), "no game over");
		Assert.Equal(0, SystemControl.work.ds.life);
		Assert.True(World.Until(() => GameObject.Find("Play") != null, 5), "GameOver did not open");
		World.Tap("Play");
		Assert.Null(GameObject.Find("Play"));
		Assert.True(World.Until(() => Mode == MainGame.MenuMode.INGAME, 240), "Play did not start the song again");
		Assert.Equal(Set("HP_HARD"), SystemControl.work.ds.life);
	}

	// Suspended during play, the game pauses (the pause menu opens); suspended after the song has cleared,
	// the game sets system_pause and pauses the BGM, which stays paused after the resume.
	[Fact]
	public void SuspendPausesTheGameInPlayAndTheBgmOutsidePlay()
	{
		World.Boot();
		StartSong(0);
		Host.Suspend();
		Host.ResumeApp();
		Assert.True(SystemControl.sys.IsPaused());
		float time = MainGame.item_mgr.control.total_time;
		Pause("Back");
		Assert.Equal(time, MainGame.item_mgr.control.total_time);

		Assert.True(World.Until(() => Mode == MainGame.MenuMode.CLEAR, 600), "the song did not clear");
		AudioSource bgm = SystemControl.sound.GetComponent<AudioSource>();
		Assert.True(World.Until(() => bgm.isPlaying, 120), "the clear BGM did not play");
		Host.Suspend();
		Assert.True(SystemControl.work.gw.system_pause);
		Assert.False(bgm.isPlaying);
		Host.ResumeApp();
		World.Step(10);
		Assert.False(bgm.isPlaying);
	}
}
