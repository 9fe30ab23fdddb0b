/*
 * Checks that a GameData save written by BackupControl is read back field by field, that a missing
 * or unparseable save falls back to the defaults AssertNewSave lists, and that each setting key
 * the game reads parses from the settings file. The first test boots with -1 and expects a new
 * save, changes every field, saves, and compares against World.Saved, which reads the written file
 * into a new GameData. It then overwrites the save files and builds a fresh BackupControl. The
 * second test collects key names and probes each through Reads, which turns a reader's exception
 * into false.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The save's round trip and a new save's defaults, and the settings file against the keys
/// that the code reads.
/// </summary>
public class SaveDataTests
{
	static void AssertNewSave(GameData g)
	{
		// A new save gives songs 0 to 5 the value 4096 (bit 12 alone), song 6 nothing, and the
		// language slot -1.
		for (int s = 0; s < 6; s++) Assert.Equal(4096, g.song_unlock[s]);
		Assert.Equal(0, g.song_unlock[6]);
		Assert.Equal(-1, g.song_unlock[BackupControl.LANGUAGE]);
		Assert.All(g.score, d => Assert.Equal(new int[3], d));
		Assert.Equal(new bool[14], g.achievement);
		Assert.Equal(new bool[3], g.gallery);
		Assert.Equal(new byte[] { 4, 4, 2, 3, 0 }, new[] { g.bgm_volume, g.se_volume, g.judge_pos, g.lead_diff, g.lead_song });
		Assert.False(g.tutorial_sw);
		Assert.Equal(0, g.lead_score);
	}

	// A save written by one BackupControl is read by the next; a missing or unreadable one starts new.
	[Fact]
	public void SaveIsReadBackByTheNextStartAndAMissingOrBrokenSaveStartsNew()
	{
		World.Boot(-1);
		BackupControl backup = SystemControl.backup;
		AssertNewSave(backup.gamedata);
		Assert.Null(SystemControl.sys.GetLanguage());

		GameData g = backup.gamedata;
		// Every field below is set to a value other than its default, so a round trip that dropped
		// any one of them fails a check.
		g.song_unlock[2] = 0x13312;
		g.song_unlock[BackupControl.LANGUAGE] = 4;
		g.score[6][2] = 123456;
		g.achievement[13] = g.gallery[2] = g.tutorial_sw = true;
		g.bgm_volume = 1;
		g.se_volume = 0;
		g.judge_pos = 4;
		g.lead_score = 9876;
		g.lead_diff = 1;
		g.lead_song = 5;
		backup.Save();

		GameData r = World.Saved();
		// A distinct object proves r came from the file, not from the live gamedata.
		Assert.NotSame(g, r);
		Assert.Equal(g.song_unlock, r.song_unlock);
		Assert.Equal(g.score, r.score);
		Assert.Equal(g.achievement, r.achievement);
		Assert.Equal(g.gallery, r.gallery);
		// The byte fields are compared in the order bgm_volume, se_volume, judge_pos, lead_diff,
		// lead_song.
		Assert.Equal(new byte[] { 1, 0, 4, 1, 5 }, new[] { r.bgm_volume, r.se_volume, r.judge_pos, r.lead_diff, r.lead_song });
		Assert.True(r.tutorial_sw);
		Assert.Equal(9876, r.lead_score);

		// Each save file is replaced by unclosed XML, so a new BackupControl must fall back to
		// defaults rather than throw.
		foreach (string f in Directory.GetFiles(Application.persistentDataPath)) File.WriteAllText(f, "<GameData><song_unlock>");
		// gamedata is read straight after AddComponent, so the test expects the load to have run
		// by then.
		AssertNewSave(new GameObject("Broken").AddComponent<BackupControl>().gamedata);
	}

	// Every key the code reads is in Datas/Setting and parses as its reader (getInteger/getFloat) wants.
	[Fact]
	public void EveryKeyTheCodeReadsIsInTheSettingsFileAsItsReaderWantsIt()
	{
		World.Boot();
		SettingData s = SystemControl.backup.setting;
		string[] r = { "MISS", "BAD", "GOOD", "GREAT", "PERFECT" };
		List<string> ints = new List<string> { "DOWN_MISS", "DOWN_BAD", "SWING_TIME", "SWING_RANGE", "HP_EASY", "HP_NORMAL", "HP_HARD",
			"OD_INVOCATION", "OD_DURATION", "ITEM_R", "ITEM_L", "ITEM_RL", "ITEM_LL", "ITEM_XL" };
		// OD_DURATION is in both lists, so it must parse as an integer and as a float.
		List<string> floats = new List<string> { "OD_DURATION" };
		foreach (char c in "SABC") ints.Add("FEEL_RANK_" + c);
		for (int i = 0; i < 5; i++)
		{
			ints.AddRange(new[] { "RANK_JUDGE_" + r[i], "OD_RECOVER_" + r[i], "OD_EAT_" + r[i] });
			// The OD_CHLV keys are added once per rating, so each is checked five times; repeats
			// only repeat the check.
			for (int lv = 1; lv <= 3; lv++) ints.AddRange(new[] { "OD_CHLV" + lv, "OD_CHLV" + lv + "_" + r[i] });
			floats.Add("EAT_" + r[i]);
			// BARRAGE_ keys start at BAD, with no MISS key.
			if (i > 0) floats.Add("BARRAGE_" + r[i]);
		}
		// A missing key or bad value fails only if its reader throws; the message names the key.
		foreach (string k in ints) Assert.True(Reads(() => s.getInteger(k)), k + " is no integer setting");
		foreach (string k in floats)
		{
			Assert.True(Reads(() => s.getFloat(k)), k + " is no float setting");
			// The EAT_ and BARRAGE_ values are held to 0..100; PlayTests scales them by 0.01.
			if (k != "OD_DURATION") Assert.InRange(s.getFloat(k), 0f, 100f);
		}

		Assert.True(s.getInteger("OD_INVOCATION") > 0);
		// The OD_CHLV thresholds must rise strictly from level 1 to 3, and the FEEL_RANK
		// thresholds must fall strictly from S to C.
		Assert.True(s.getInteger("OD_CHLV1") < s.getInteger("OD_CHLV2") && s.getInteger("OD_CHLV2") < s.getInteger("OD_CHLV3"));
		Assert.True(s.getInteger("FEEL_RANK_S") > s.getInteger("FEEL_RANK_A") && s.getInteger("FEEL_RANK_A") > s.getInteger("FEEL_RANK_B")
			&& s.getInteger("FEEL_RANK_B") > s.getInteger("FEEL_RANK_C"));
	}

	/// <summary>
	/// Any exception, whatever its type, counts as a failed read.
	/// </summary>
	static bool Reads(System.Action read)
	{
		try { read(); return true; }
		catch (System.Exception) { return false; }
	}
}
