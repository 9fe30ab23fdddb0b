/*
 * Drives the title area through the shared test world: language choice at boot, the logo's saved
 * volumes, and the title's typed intro, exit dialog and Start. It also covers the title menu's
 * sign-in toggle, credits, code entry and gallery, and the ad scene's hand-off to Select. Each
 * test starts with World.Boot and then steps frames, taps objects and waits with World.Until. Save
 * reads the live game data, while World.Saved reads back what was written to the save.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boot, logo, language, title with its exit dialog, the title menu, and the
/// interstitial scene.
/// </summary>
public class TitleTests
{
	/// <summary>
	/// Registers the title scenes and prefabs once, before any test in this class runs.
	/// </summary>
	static TitleTests()
	{
		Scenes.TitleScenes();
	}

	static GameData Save { get { return SystemControl.backup.gamedata; } }

	/// <summary>
	/// With a null root it searches the whole scene; otherwise it searches relative to root.
	/// </summary>
	static Text UIText(Transform root, string path)
	{
		return (root == null ? GameObject.Find(path).transform : root.Find(path)).GetComponent<Text>();
	}

	// Boot waits for the language that LanguageMenu saves, then loads the songs and texts.
	[Fact]
	public void BootWaitsForTheLanguageThenLoadsSongsAndTextsSignedInOnMakerLogo()
	{
		// A negative language leaves the saved language unset, so Boot does not wait for the
		// system to finish starting.
		World.Boot(-1);
		World.Step(10);
		Assert.Null(SystemControl.sys.GetLanguage());
		Assert.Empty(SystemControl.sys.info);
		Assert.True(SystemControl.achievement.IsSignIn());
		Assert.Equal("MakerLogo", Application.loadedLevelName);

		Scenes.TitleLanguageMenu();
		// Frame02 stores language 0 and selects JPN; the test checks both the live and the saved
		// value.
		World.Tap("Language/Frame02");
		Assert.Equal(0, Save.song_unlock[BackupControl.LANGUAGE]);
		Assert.Equal(0, World.Saved().song_unlock[BackupControl.LANGUAGE]);
		Assert.Equal("JPN", SystemControl.sys.GetLanguage());
		Assert.True(World.Until(() => SystemControl.sys.IsEnd(), 60));
		Assert.Equal(7, SystemControl.sys.info.Count);
		// The seventh song is read from the path SongData/Song007/.
		Assert.Equal("SongData/Song007/", SystemControl.sys.info[6].path);
		Assert.All(SystemControl.sys.info, s => Assert.NotEmpty(s.song_title));
		string[] texts = SubRoutine.GetTextResource("CommText/CommText_JPN");
		Assert.Equal(texts.Length, SystemControl.sys.common_text.Count);
		Assert.Equal(texts[1].Replace("\"", ""), SystemControl.sys.common_text[1]);

		// DestroyImmediate removes the old root at once, so TitleLanguageMenu builds a fresh one
		// instead of reusing the old.
		UnityEngine.Object.DestroyImmediate(GameObject.Find("Language"));
		Scenes.TitleLanguageMenu();
		World.Tap("Language/Frame01");
		Assert.Equal(4, World.Saved().song_unlock[BackupControl.LANGUAGE]);
		Assert.Equal("ENG", SystemControl.sys.GetLanguage());
	}

	// MakerLogo applies the saved volumes, and its animation's end brings Title.
	[Fact]
	public void LogoAppliesTheSavedVolumesAndItsEndBringsTitle()
	{
		World.Boot();
		Save.bgm_volume = 1;
		Save.se_volume = 3;
		World.Load("MakerLogo");
		// Volumes go in quarter steps: 1 / 4 = 0.25 for BGM and 3 / 4 = 0.75 for SE.
		Assert.Equal(0.25f, SystemControl.sound.volume.BGM);
		Assert.Equal(0.75f, SystemControl.sound.volume.SE);
		Assert.True(World.Until(() => Application.loadedLevelName == "Title", 90));
	}

	// The intro types and a tap skips a row; the exit dialog cancels or quits; Start loads Select.
	[Fact]
	public void TitleTypesTheIntroSkipsRowsOnTapAndStartsOrExits()
	{
		World.Boot();
		// A press held still and then dragged is a move; one held still and let go within 499 ms is a click.
		TouchManager.TouchData[] slots = SystemControl.touch.touch;
		Host.MouseDown(new Vector2(10, 10));
		World.Step(3);
		Host.MouseMove(new Vector2(30, 10));
		World.Step();
		Assert.Equal(TouchManager.touch_type.MOVE, slots[0].state);
		Host.MouseUp(new Vector2(30, 10));
		World.Step();
		// The count is read after the drag, so only the later still press has to add one.
		long clicks = slots[0].click_count;
		Host.MouseDown(new Vector2(10, 10));
		World.Step(3);
		Host.MouseUp(new Vector2(10, 10));
		World.Step();
		Assert.Equal(clicks + 1, slots[0].click_count);

		World.Load("Title");
		// The first resource line, with quotes removed, holds the rows split by commas.
		string[] rows = SubRoutine.GetTextResource("Title/TitleText_ENG")[0].Replace("\"", "").Split(',');
		Text t1 = UIText(null, "Canvas/Text1"), t2 = UIText(null, "Canvas/Text2");
		// After 8 frames only a prefix of the first row has been typed.
		World.Step(8);
		Assert.StartsWith(rows[0].Substring(0, 2), t1.text);
		Assert.NotEqual(rows[0], t1.text);
		World.Tap(t1.gameObject);
		Assert.Equal(rows[0], t1.text);
		World.Step(4);
		Assert.StartsWith(rows[1].Substring(0, 1), t2.text);
		World.Tap(t1.gameObject);
		Assert.Equal(rows[1], t2.text);

		// The title prefab stays inactive until the title has faded in.
		for (int i = 0; i < 60 && GameObject.Find("Start") == null; i++) World.Tap(t1.gameObject);
		Assert.False(t1.enabled || t2.enabled);
		Assert.Equal(Color.white, GameObject.Find("TitleBack").GetComponent<SpriteRenderer>().color);

		// Escape opens the exit dialog and pauses; the 12 steps let the dialog appear before
		// Cancel is tapped.
		World.Key(KeyCode.Escape);
		Assert.True(SystemControl.sys.IsPaused());
		World.Step(12);
		World.Tap("Cancel");
		Assert.True(World.Until(() => !SystemControl.sys.IsPaused(), 30));
		Assert.Null(GameObject.Find("Cancel"));
		Assert.False(Host.QuitRequested);

		World.Key(KeyCode.Escape);
		World.Step(12);
		World.Tap("OK");
		Assert.True(World.Until(() => Host.QuitRequested, 30));

		World.Tap("Start");
		Assert.True(World.Until(() => Application.loadedLevelName == "Select", 120));
	}

	// Sign-in toggle, credits with achievement 13, code entry (empty, wrong, right), gallery.
	[Fact]
	public void TitleMenuSignInCreditCodeAndGallery()
	{
		World.Boot();
		SystemControl.work.gw.tutorial_sw = true;	// back from the tutorial, the menu opens at once
		Save.gallery[1] = true;
		World.Load("Title");
		Assert.True(World.Until(() => GameObject.Find("Gplus") != null, 10));
		// The TitleMenu sits on the parent of Gplus.
		TitleMenu menu = GameObject.Find("Gplus").transform.parent.GetComponent<TitleMenu>();
		Func<string, BoxCollider2D> mark = n => GameObject.Find("Gplus/" + n).GetComponent<BoxCollider2D>();

		// The player is signed in after boot, so tapping "in" signs out and swaps which collider
		// is enabled.
		World.Tap("Gplus/in");
		World.Step();
		Assert.False(SystemControl.achievement.IsSignIn());
		Assert.True(mark("out").enabled && !mark("in").enabled);
		World.Tap("Gplus/out");
		World.Step();
		Assert.True(SystemControl.achievement.IsSignIn());
		Assert.True(mark("in").enabled && !mark("out").enabled);

		World.Tap("Credit");
		World.Step();
		Assert.Contains("ACHIEVEMENT_13", SA_Singleton<GooglePlayManager>.instance.SentAchievements);
		// credit_object holds whichever panel is open (credits, code entry or gallery).
		World.Tap(menu.work.credit_object.transform.Find("Back").gameObject);
		Assert.True(World.Until(() => menu.work.step == 0 && menu.work.credit_object == null, 10));

		// An empty code closes the entry.
		World.Tap("Code");
		World.Step();
		World.Tap(menu.work.credit_object.transform.Find("OK").gameObject);
		Assert.True(World.Until(() => menu.work.step == 0, 10));

		World.Tap("Code");
		World.Step();
		Transform code = menu.work.credit_object.transform;
		Text password = UIText(code, "Canvas/Password"), result = UIText(code, "Canvas/Result");
		Save.song_unlock[6] = 1 << 13;	// the right code keeps the entry's other bits
		// A wrong code goes first, then the right one. The wrong code shows common_text[1] and
		// later brings the password back, so the second code can be typed.
		foreach (string typed in new[] { "letmein", "bousyokudssan" })
		{
			World.Tap(code.Find("Input/ShopFrame_code").gameObject);
			Host.Type(typed);
			Assert.True(World.Until(() => password.text == typed, 10));
			World.Tap(code.Find("OK").gameObject);
			World.Step();
			Assert.True(result.enabled && !password.enabled);
			Assert.Equal(SystemControl.sys.common_text[typed == "letmein" ? 1 : 0], result.text);
			if (typed == "letmein") Assert.True(World.Until(() => password.enabled, 150));
		}
		// 4096 | 8192 = 12288, so the right code set bit 12 and kept bit 13.
		Assert.Equal(4096 | 1 << 13, Save.song_unlock[6]);
		Assert.Equal(4096 | 1 << 13, World.Saved().song_unlock[6]);
		Assert.True(World.Until(() => menu.work.step == 0, 150));

		World.Tap("Gallery");
		World.Step();
		Transform gallery = menu.work.credit_object.transform;
		// Only gallery[1] is set, so Illust01 shows the Illust00 sprite and Illust02 shows its
		// own.
		Assert.Equal("Illust00", gallery.Find("Illust01").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Illust02", gallery.Find("Illust02").GetComponent<SpriteRenderer>().sprite.name);
		World.Tap(gallery.Find("Illust02").gameObject);
		SpriteRenderer picture = gallery.Find("Picture").GetComponent<SpriteRenderer>();
		Assert.Equal("gallery01", picture.sprite.name);
		Assert.True(World.Until(() => picture.color.r == 1, 30));
	}

	// The interstitial scene goes to Select once the ad has reported its end.
	[Fact]
	public void AdvertiseGoesToSelectOnceTheAdHasEnded()
	{
		World.Boot();
		// Calls ChangeScene directly, since World.Load would wait for Advertise itself to load.
		SceneManager.Instance.ChangeScene("Advertise", 0);
		Assert.True(World.Until(() => Application.loadedLevelName == "Select", 60));
		// FindIndex gives -1 when there is no show entry, which falls outside the range. The range
		// also requires the show to come before the Select load.
		int shown = Host.Log.FindIndex(l => l.StartsWith("NendAdInterstitial: Show"));
		Assert.InRange(shown, 0, Host.Log.IndexOf("LoadLevel Select"));
	}
}
