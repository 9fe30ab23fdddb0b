using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectTests
{
	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, path + " is not in the scene");
		return go;
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<Text>().text;
	}

	static bool Loaded(string scene, int frames = 600)
	{
		return World.Until(() => Application.loadedLevelName == scene && SceneManager.Instance.IsChanging(), frames);
	}

	static void Select(params int[] unlock)
	{
		Scenes.SelectRegister();
		for (int i = 0; i < unlock.Length; i++) SystemControl.backup.gamedata.song_unlock[i] = unlock[i];
		World.Load("Select");
		Assert.True(World.Until(() => GameObject.Find("ArrowR") != null, 10));
		World.Step();
	}

	static void Tap(string path)
	{
		World.Tap(Find(path));
		World.Step();
	}

	// The id of achievement no was sent to the signed-in player's account.
	static bool Sent(int no)
	{
		return SA_Singleton<GooglePlayManager>.instance.SentAchievements.Contains(World.Id("Achievement", string.Format("Achievement{0:D2}", no)));
	}

	// Only the unlocked songs are listed and the arrows wrap; a closed difficulty is grey
	// without a collider; Back loads Title.
	[Fact]
	public void SongSelect()
	{
		World.Boot();
		Select(0x1000, 0, 0x3000, 0, 0x1000, 0, 0);
		var info = SystemControl.sys.info;
		Assert.Equal(info[0].song_title, Text("Canvas/SongTitle2"));
		GameObject normal = Find("Normal");
		Assert.Equal(Color.gray, normal.GetComponent<SpriteRenderer>().color);
		Assert.False(normal.GetComponent<BoxCollider2D>().enabled);
		Assert.True(Find("Easy").GetComponent<BoxCollider2D>().enabled);

		Tap("ArrowL");
		Assert.Equal(4, SystemControl.work.gw.song_no);
		Tap("ArrowR");
		Tap("ArrowR");
		Assert.Equal(2, SystemControl.work.gw.song_no);
		Assert.Equal(info[2].song_title, Text("Canvas/SongTitle2"));
		Assert.EndsWith(SystemControl.sound.BGM[0].name, info[2].audio_path + "_select");
		Assert.Equal(Color.white, normal.GetComponent<SpriteRenderer>().color);
		Assert.True(normal.GetComponent<BoxCollider2D>().enabled);
		Tap("ArrowR");
		Tap("ArrowR");
		Assert.Equal(0, SystemControl.work.gw.song_no);

		Tap("Back");
		Assert.True(Loaded("Title"));
	}

	// The best score and the rank show; Play walks in, then loads Tutorial the first time
	// (coming back to Loading) and Loading once tutorial_sw is set.
	[Fact]
	public void FinalChoice()
	{
		World.Boot();
		SystemControl.backup.gamedata.score[0][0] = 1234;
		Select(0x1003);
		Tap("Easy");
		Assert.Equal("1234", Text("Calorie"));
		foreach (SpriteRenderer r in Find("Rank").GetComponentsInChildren<SpriteRenderer>())
			Assert.Equal(r.sortingOrder == 104, r.enabled);
		float angle = SystemControl.work.ds.angle;
		Tap("Play");
		World.Step(30);
		Assert.True(SystemControl.work.ds.angle > angle + 20);
		Assert.Equal("Select", Application.loadedLevelName);
		Assert.True(Loaded("Tutorial", 200));
		Assert.Equal("Loading", SystemControl.work.gw.BackScene);

		SystemControl.backup.gamedata.tutorial_sw = true;
		Select();
		Tap("Easy");
		Tap("Play");
		Assert.True(Loaded("Loading", 300));
	}

	// BGM_Off03 and Target_Off01 set bgm_volume 2 and judge_pos 0 and turn red; Back saves
	// them and lets Select go on.
	[Fact]
	public void Options()
	{
		World.Boot();
		Select();
		Tap("Options");
		Assert.True(SystemControl.sys.IsPaused());
		Tap("BGM_Off03");
		Tap("Target_Off01");
		var g = SystemControl.backup.gamedata;
		Assert.Equal(2, g.bgm_volume);
		Assert.Equal(0, g.judge_pos);
		Assert.Equal(0.5f, SystemControl.sound.volume.BGM);
		foreach (SpriteRenderer r in Find("Selection").GetComponentsInChildren<SpriteRenderer>())
			Assert.Equal(r.name == "BGM_Off03" || r.name == "SE_Off05" || r.name == "Target_Off01" ? Color.red : Color.white, r.color);
		Tap("Back");
		Assert.False(SystemControl.sys.IsPaused());
		Assert.Null(GameObject.Find("Selection"));
		Assert.Equal(2, World.Saved().bgm_volume);
		Assert.Equal(0, World.Saved().judge_pos);
		Assert.True(World.Until(() => GameObject.Find("ArrowR") != null, 10));
	}

	// A tip shows, the song's clip goes into BGM[0], and InGame loads after 2.5 s.
	[Fact]
	public void Loading()
	{
		World.Boot();
		Scenes.SelectRegister();
		SystemControl.work.gw.song_no = 1;
		World.Load("Loading");
		string tip = Text("Canvas/Descript");
		Assert.Contains(SubRoutine.GetTextResource("Loading/Loading_ENG"), l => l.Replace("\"", "").Split(',')[0] == tip.Split('\n')[0]);
		Assert.True(World.Until(() => SystemControl.sound.BGM[0] != null, 30));
		Assert.EndsWith(SystemControl.sound.BGM[0].name, SystemControl.sys.info[1].audio_path);
		World.Step(90);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.True(Loaded("InGame", 150));
	}

	// The page text and number show; ArrowR past the last page saves tutorial_sw, unlocks
	// achievement 1 and loads BackScene.
	[Fact]
	public void Tutorial()
	{
		World.Boot();
		Scenes.SelectRegister();
		SystemControl.work.gw.BackScene = "Loading";
		World.Load("Tutorial");
		string[] pages = SubRoutine.GetTextResource("Tutorial/Tutorial_ENG");
		Assert.Equal("1 / " + pages.Length, Text("Message/Page"));
		World.Step(3);
		string first = pages[0].Split(',')[4].Replace("\"", "");
		Assert.StartsWith(Text("Message/Descript"), first);
		Assert.NotEqual("", Text("Message/Descript"));
		for (int i = 1; i < pages.Length; i++)
		{
			Tap("PageArrow/ArrowR");
			Assert.Equal(i + 1 + " / " + pages.Length, Text("Message/Page"));
		}
		Assert.False(SystemControl.backup.gamedata.tutorial_sw);
		Tap("PageArrow/ArrowR");
		Assert.True(World.Saved().tutorial_sw);
		Assert.True(Sent(1));
		Assert.True(Loaded("Loading", 60));
	}

	// The gallery image fades in, the level's achievement is unlocked, and Select loads.
	[Fact]
	public void Demo()
	{
		World.Boot();
		Scenes.SelectRegister();
		SystemControl.work.gw.gallery_level = 1;
		World.Load("Demo");
		SpriteRenderer gallery = Find("Gallery").GetComponent<SpriteRenderer>();
		Assert.NotNull(gallery.sprite);
		Assert.True(gallery.color.a < 0.1f);
		Assert.True(World.Until(() => gallery.color.a == 1f, 30));
		Assert.True(Sent(10));
		Assert.False(Sent(9));
		for (int i = 0; i < 100 && Application.loadedLevelName != "Select"; i++) World.Tap(gallery.gameObject);
		Assert.True(Loaded("Select", 60));
	}

	static string[] Toasts()
	{
		return System.Array.ConvertAll(Object.FindObjectsOfType<Toast>(), t => t.Message);
	}

	// The six products show with their prices; a purchase answers failed and
	// records nothing; a purchase the test marks paid is recorded, saved and shown as bought.
	[Fact]
	public void Shop()
	{
		World.Boot();
		Scenes.SelectRegister();
		World.Camera();
		World.Obj("Shop", typeof(InAppPurchase));
		World.Step(2);
		IAPItem[] items = new IAPItemList().GetIAPItems();
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(items[i].title, Text("Title0" + (i + 1)));
			Assert.Equal(items[i].price_text, Text("Price0" + (i + 1)));
		}
		var text = SystemControl.sys.common_text;
		Tap("Music01");
		Assert.Contains(text[8], Toasts());
		Assert.Empty(SystemControl.backup.gamedata.purchased);
		Assert.Equal(items[0].price_text, Text("Price01"));

		SA_Singleton<AndroidInAppPurchaseManager>.instance.TestOnlyMarkPaid(items[1].product_id);
		Tap("Music02");
		Assert.Contains(text[9] + " " + items[1].title, Toasts());
		Assert.Equal(text[7], Text("Price02"));
		Assert.Equal(new[] { items[1].product_id }, World.Saved().purchased);
	}

	// OK restores what the inventory holds, saves it and says it is done;
	// Cancel closes; either way the game is no longer paused.
	[Fact]
	public void Restore()
	{
		World.Boot();
		Scenes.SelectRegister();
		World.Camera();
		string id = new IAPItemList().GetIAPItems()[2].product_id;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.TestOnlyAddPurchase(id);
		RestoreMenu menu = Scenes.SelectRestore();
		Assert.True(SystemControl.sys.IsPaused());
		Tap("Restore/Window/OK");
		World.Step(2);
		Transform result = menu.work.result.transform;
		Assert.Equal(SystemControl.sys.common_text[12], result.Find("Window/CodeResult/Text").GetComponent<Text>().text);
		Assert.Equal(new[] { id }, World.Saved().purchased);
		World.Tap(result.Find("Window/OK").gameObject);
		Assert.True(menu.IsEnded());
		Assert.False(SystemControl.sys.IsPaused());

		Object.DestroyImmediate(menu.gameObject);
		menu = Scenes.SelectRestore();
		Tap("Restore/Window/Cancel");
		Assert.True(menu.IsEnded());
		Assert.False(SystemControl.sys.IsPaused());
		Assert.Equal(new[] { id }, SystemControl.backup.gamedata.purchased);
	}
}
