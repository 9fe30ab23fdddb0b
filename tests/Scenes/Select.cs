/*
 * Registers the builders for the Select, Loading, Tutorial and Demo scenes and for the menu
 * prefabs those scenes load. SelectRegister does all the registering in one pass, and it also
 * pulls in the play item prefabs and the shared options panel. SelectField and SelectObjs are
 * small helpers the scene builders share. SelectRestore and SelectOptionPrefab build their panels
 * directly in the current scene instead of through a registered path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Select, Loading, Tutorial and Demo scenes; the Home, Select, Option, shop and restore prefabs.
static partial class Scenes
{
	/// <summary>
	/// Finds or creates each path under p, and gives each one a single component of type t.
	/// </summary>
	static void SelectObjs(GameObject p, Type t, params string[] paths)
	{
		foreach (string s in paths) World.Obj(p, s, t);
	}

	/// <summary>
	/// Creates the tagged Field root with a FrontField and returns the camera. The Select scene
	/// then adds CameraControl to that camera.
	/// </summary>
	static GameObject SelectField()
	{
		World.Obj("Field", typeof(FrontField)).tag = "Field";
		return World.Camera();
	}

	public static void SelectRegister()
	{
		Type[] items = { typeof(Stage00Item1), typeof(Stage00Item2), typeof(Stage00Item3) };
		for (int i = 0; i < 3; i++)
		{
			// The value is copied into a local so each lambda keeps its own type rather than the
			// shared loop index. The resulting paths are Stg00_01 to Stg00_03.
			Type t = items[i];
			Host.RegisterPrefab("StageData/Stage00/Prefab/Stg00_0" + (i + 1), r => { r.AddComponent<SpriteRenderer>(); r.AddComponent(t); });
		}
		Host.RegisterScene("Select", () =>
		{
			SelectField().AddComponent<CameraControl>();
			GameObject ds = World.Obj("DeadSpikeSan");
			World.Obj(ds, "EffectHit");
			World.Obj(ds, "EffectAdd");
			World.Obj(ds, "DS", typeof(SpriteRenderer), typeof(Animator), typeof(DeadSpikeSan));
			World.Obj("Ragna", typeof(Animator), typeof(RagnaSan));
			SelectObjs(World.Obj("Canvas"), typeof(Text), "SongTitle1", "SongTitle2", "SongMin");
			World.Obj("StageSelect", typeof(StageSelect));
		});
		Host.RegisterPrefab("Prefabs/UI/Home", r =>
		{
			string[] names = { "Back", "Options", "ArrowL", "ArrowR", "Easy", "Normal", "Hard" };
			for (int i = 0; i < names.Length; i++)
			{
				// The first four buttons form a top row at y = 3, running from x = -6 (Back) to x
				// = 0 (ArrowR). Easy, Normal and Hard sit at x = 2, 4 and 6 on y = -2.
				GameObject b = World.Button(r, names[i], -6 + 2 * i, i < 4 ? 3 : -2);
				// The loop runs only for the difficulty buttons (i > 3). Each gets three stars,
				// such as StarEasy10, StarEasy20 and StarEasy30.
				for (int s = 1; i > 3 && s < 4; s++) World.Obj(b, "Star" + names[i] + s + "0", typeof(SpriteRenderer));
			}
		});
		Host.RegisterPrefab("Prefabs/UI/Select", r =>
		{
			World.Obj(r, "FrameLong", typeof(SpriteRenderer));
			SelectObjs(r, typeof(Text), "Canvas/D0", "Canvas/D1", "Canvas/D2", "Canvas/Calorie");
			// R0 to R4 get sorting orders 101 to 105.
			for (int i = 0; i < 5; i++) World.Obj(r, "Rank/R" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 101 + i;
			string[] names = { "Back", "List", "Award", "Play" };
			for (int i = 0; i < 4; i++) World.Button(r, names[i], -6 + 4 * i, -3);
		});
		Host.RegisterPrefab("Prefabs/UI/Option", SelectOptionPrefab);
		// The tutorial uses these item prefabs too.
		PlayItemPrefabs();
		Host.RegisterScene("Loading", () =>
		{
			World.Camera();
			World.Obj("Canvas/Descript", typeof(Text));
			World.Obj("Loading", typeof(Loading));
		});
		Host.RegisterScene("Tutorial", () =>
		{
			SelectField();
			World.Obj("JudgeMarker", typeof(SpriteRenderer));
			World.Obj("MsgMark", typeof(SpriteRenderer));
			SelectObjs(World.Obj("Arrows"), typeof(SpriteRenderer), "LArrow", "RArrow", "LifeArrow");
			SelectObjs(World.Obj("Message"), typeof(Text), "Descript", "TapBack", "Page");
			GameObject pa = World.Obj("PageArrow", typeof(Animator));
			World.Button(pa, "ArrowL", -6, -3);
			World.Button(pa, "ArrowR", 6, -3);
			World.Obj("Tutorial", typeof(TutorialControl));
		});
		Host.RegisterPrefab("Tutorial/TargetMarker", r => { r.AddComponent<SpriteRenderer>(); r.tag = "Marker"; });
		Host.RegisterScene("Demo", () =>
		{
			World.Camera();
			World.Obj("Gallery", typeof(SpriteRenderer));
			// Creates Demo with a child FrameLL, then climbs back to Demo so the texts hang under
			// Demo/Canvas.
			GameObject d = World.Obj("Demo/FrameLL", typeof(SpriteRenderer)).transform.parent.gameObject;
			SelectObjs(d, typeof(Text), "Canvas/Text1", "Canvas/Text2");
			World.Obj("DemoControl", typeof(DemoControl));
		});
		Host.RegisterPrefab("Prefabs/UI/Shop01", r =>
		{
			for (int i = 1; i <= 6; i++)
			{
				SelectObjs(r, typeof(Text), "Canvas/Item/Desc0" + i, "Canvas/Item/Title0" + i, "Canvas/Item/Price0" + i);
				// For i from 1 to 6, the Music buttons run from x = -6.5 to x = 6 in steps of 2.5.
				World.Button(r, "Item/Music0" + i, -9 + 2.5f * i, 0);
				World.Obj(r, "Item/Disc0" + i, typeof(SpriteRenderer));
			}
		});
		Host.RegisterPrefab("Prefabs/UI/Restore_result", r =>
		{
			World.Obj(r, "Window/CodeResult/Text", typeof(Text));
			World.Button(r, "Window/OK", 0, -3);
		});
	}

	// The restore-purchases dialog, opened in the current scene.
	public static RestoreMenu SelectRestore()
	{
		// Builds the Text at the end of the path and takes its root, "Restore", as the dialog
		// object.
		GameObject r = World.Obj("Restore/Window/CodeResult/Text", typeof(Text)).transform.root.gameObject;
		World.Button(r, "Window/OK", -3, -1);
		World.Button(r, "Window/Cancel", 3, -1);
		return r.AddComponent<RestoreMenu>();
	}

	// The options panel (Prefabs/UI/Option), also opened by the pause menu: Selection holds
	// BGM_Off01-05, SE_Off01-05 and Target_Off01-05 at sorting orders 31000-31014.
	public static void SelectOptionPrefab(GameObject r)
	{
		string[] rows = { "BGM_Off", "SE_Off", "Target_Off" };
		// i / 5 picks the row and i % 5 + 1 the number. For example, i = 7 gives SE_Off03 at (0,
		// 1) with order 31007.
		for (int i = 0; i < 15; i++)
			World.Button(r, "Selection/" + rows[i / 5] + "0" + (i % 5 + 1), -6 + 3 * (i % 5), 3 - 2 * (i / 5)).GetComponent<SpriteRenderer>().sortingOrder = 31000 + i;
		World.Button(r, "Back", 7, -3);
		r.AddComponent<OptionMenu>();
	}
}
