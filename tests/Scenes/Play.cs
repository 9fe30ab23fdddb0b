/*
 * Registers the builders for the InGame scene and for every prefab that scene loads. Play() first
 * registers the item and marker prefabs, the stage prefabs and the UI prefabs. It then registers
 * the two bite clips, the shared options panel and the ad banners. Last it registers the scene
 * builder, which creates the whole object tree in a fixed order. Each prefab builder receives a
 * root object r and hangs components and children on it, using World.Obj and World.Button paths.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The play scene (InGame), its stage fields and scenery, and the pooled and UI prefabs it loads.</summary>
static partial class Scenes
{
	static void PlayTag(GameObject go, string tag)
	{
		go.tag = tag;
	}

	/// <summary>
	/// Adds the components in the order given; with no types it adds nothing.
	/// </summary>
	static void PlayAdd(GameObject go, params Type[] types)
	{
		foreach (Type t in types) go.AddComponent(t);
	}

	/// <summary>The pooled items, markers and judge effects (also used by the tutorial).</summary>
	public static void PlayItemPrefabs()
	{
		Host.RegisterPrefab("Prefabs/Item", r => PlayAdd(r, typeof(SpriteRenderer), typeof(Item)));
		// Builds the same root as Item, plus a child "up" with its own SpriteRenderer.
		Host.RegisterPrefab("Prefabs/Item2", r =>
		{
			PlayAdd(r, typeof(SpriteRenderer), typeof(Item));
			World.Obj(r, "up", typeof(SpriteRenderer));
		});
		Host.RegisterPrefab("Prefabs/Marker", r => PlayAdd(r, typeof(SpriteRenderer), typeof(Marker)));
		// Registers three paths, for example "MarkerEffect/GoodEffect", and all three get the same
		// components.
		foreach (string e in new[] { "Good", "Great", "Perfect" })
		{
			Host.RegisterPrefab("MarkerEffect/" + e + "Effect", r => PlayAdd(r, typeof(SpriteRenderer), typeof(Animator), typeof(MarkerEffect)));
		}
	}

	/// <summary>The stage fields and the scenery of stages 01-03.</summary>
	public static void PlayStagePrefabs()
	{
		// Each row is one stage, and each entry pairs by index with names[s][i]. A null entry
		// gives that prefab only a SpriteRenderer; here that is stage 01 "02b".
		Type[][] items = {
			new[] { typeof(Stage01Item1), typeof(Stage01Item2), typeof(Stage01Item2a), null, typeof(Stage01Item2b) },
			new[] { typeof(Stage02Item1), typeof(Stage02Item2) },
			new[] { typeof(Stage03Item1), typeof(Stage03Item2), typeof(Stage03Item3) },
		};
		// Each row must be exactly as long as the matching row of items (5, 2 and 3), or
		// items[s][i] throws.
		string[][] names = { new[] { "01", "02", "02a", "02b", "02c" }, new[] { "01", "02" }, new[] { "01", "02", "03" } };
		for (int s = 0; s < 3; s++)
		{
			// For s = 0 this gives "StageData/Stage01/Prefab/".
			string dir = string.Format("StageData/Stage{0:D2}/Prefab/", s + 1);
			Host.RegisterPrefab(dir + "Field", r => { r.tag = "Field"; r.AddComponent<FrontField>(); });
			for (int i = 0; i < names[s].Length; i++)
			{
				// The value is copied into a per-iteration local because the for variables s and i
				// are shared across iterations. A lambda that read items[s][i] directly would see
				// their final values when it runs later.
				Type t = items[s][i];
				// For s = 0 and i = 2 this gives "StageData/Stage01/Prefab/Stg01_02a".
				Host.RegisterPrefab(string.Format("{0}Stg{1:D2}_{2}", dir, s + 1, names[s][i]),
					r => PlayAdd(r, t == null ? new[] { typeof(SpriteRenderer) } : new[] { typeof(SpriteRenderer), t }));
			}
		}
	}

	/// <summary>The UI prefabs of the play scene: rating popup, game over, result, pause.</summary>
	public static void PlayUIPrefabs()
	{
		Host.RegisterPrefab("Kcal/CalBall", r => PlayAdd(r, typeof(SpriteRenderer), typeof(KcalParticle)));
		// The builder adds nothing, so the prefab is just the bare root.
		Host.RegisterPrefab("Prefabs/UI/Start", r => { });
		Host.RegisterPrefab("Prefabs/ODMultiply", r =>
		{
			r.AddComponent<ODMultiply>();
			World.Obj(r, "xmark");
			World.Obj(r, "Value", typeof(Text));
		});
		Host.RegisterPrefab("Prefabs/UI/GameOver", r =>
		{
			World.Button(r, "Play", -3, -2);
			World.Button(r, "Home", 3, -2);
		});
		// The four buttons sit at x = -6, -2, 2 and 6 on y = 0.
		Host.RegisterPrefab("Prefabs/UI/Stop", r =>
		{
			r.AddComponent<PauseMenu>();
			string[] b = { "Back", "Home", "Options", "Restart" };
			for (int i = 0; i < b.Length; i++) World.Button(r, b[i], -6 + 4 * i, 0);
		});
		Host.RegisterPrefab("Prefabs/UI/Result", r =>
		{
			// World.Obj creates any missing path segments, so "PlayRank/EASY" makes a PlayRank
			// child that holds EASY.
			foreach (string p in new[] { "ds_zoom", "Frame", "PlayRank/EASY", "PlayRank/NORMAL", "PlayRank/HARD", "Rank/S", "Rank/A", "Rank/B", "Rank/C" })
				World.Obj(r, p, typeof(SpriteRenderer));
			World.Button(r, "Home", -5, -3);
			World.Button(r, "Facebook", 0, -3);
			World.Button(r, "Twitter", 5, -3);
			foreach (string p in new[] { "MAXCalorie", "MAXchain/chain", "SongTitle", "StageClear", "Complete diet", "HOME", "RANK",
				"Judge/PERFECT/value", "Judge/GREAT/value", "Judge/GOOD/value", "Judge/BAD/value", "Judge/MISS/value" })
				World.Obj(r, "Canvas/" + p, typeof(Text));
		});
	}

	/// <summary>Registers the InGame scene with every prefab it loads.</summary>
	public static void Play()
	{
		PlayItemPrefabs();
		PlayStagePrefabs();
		PlayUIPrefabs();
		// The character's bite clips end in DeadSpikeSan.AnimBiteEnd.
		Host.RegisterClip("BiteSmall", 0.25f, "AnimBiteEnd");
		Host.RegisterClip("BiteLarge", 0.25f, "AnimBiteEnd");
		// Uses the same builder as Select.cs, so the pause menu can open the options panel.
		Host.RegisterPrefab("Prefabs/UI/Option", SelectOptionPrefab);
		TitleNendBanners();
		Host.RegisterScene("InGame", () =>
		{
			// Update order follows creation: the buttons and the judge before the character, the camera (MainGame) last.
			GameObject touch = World.Obj("TouchUI", typeof(TouchUI));
			// Buttons hang under the tagged TouchUI root, one at each bottom corner.
			PlayTag(touch, "UITouch");
			World.Button(touch, "BtnR", 6, -3.5f);
			World.Button(touch, "BtnL", -6, -3.5f);
			PlayTag(World.Obj("JudgeMarker", typeof(SpriteRenderer), typeof(HitCheck)), "JudgeMarker");
			GameObject ds = World.Obj("DeadSpikeSan");
			PlayTag(ds, "DeadSpikeSan");
			// The DeadSpikeSan script sits on the child "DS"; the tagged root has no components.
			World.Obj(ds, "DS", typeof(SpriteRenderer), typeof(Animator), typeof(DeadSpikeSan));
			World.Obj(ds, "EffectHit", typeof(Animator));
			World.Obj(ds, "EffectAdd", typeof(Animator));
			World.Obj(ds, "Aura");
			World.Obj("Ragna", typeof(SpriteRenderer), typeof(Animator), typeof(RagnaSan));
			GameObject score = World.Obj("Score", typeof(CalorieDisplay)), life = World.Obj("Life", typeof(LifeDisplay));
			PlayTag(score, "UIScore");
			World.Obj(score, "Calorie", typeof(Text));
			PlayTag(life, "UILife");
			World.Obj(life, "Mask", typeof(SpriteRenderer));
			GameObject chain = World.Obj("Chain", typeof(Animator), typeof(ChainDisplay));
			PlayTag(chain, "UIChain");
			foreach (string c in new[] { "Chain", "ChainName", "ChainValue100", "ChainValue10", "ChainValue1" })
				World.Obj(chain, c, typeof(SpriteRenderer), typeof(Animator));
			GameObject judge = World.Obj("Judge", typeof(Animator), typeof(JudgeDisplay));
			PlayTag(judge, "UIJudge");
			foreach (string j in new[] { "Miss", "Bad", "Good", "Graet", "Perfect" }) World.Obj(judge, j, typeof(SpriteRenderer));
			GameObject od = World.Obj("OverDrive", typeof(ODDisplay));
			foreach (string o in new[] { "Light/Right", "Light/Left", "Mask/Mask", "Mask/Full", "Back/Right", "Back/Left", "Center/Right", "Center/Left", "Meter" })
				World.Obj(od, o, typeof(SpriteRenderer));
			GameObject title = World.Obj("SongTitle");
			foreach (string t in new[] { "SongTitle1", "SongTitle2", "SongMin" }) World.Obj(title, "Canvas/" + t, typeof(Text));
			World.Obj(title, "Black", typeof(SpriteRenderer));
			// A null parent makes MenuBtn a root object at the top right (7, 4).
			World.Button(null, "MenuBtn", 7, 4);
			// World.Camera finds or creates the root "Main Camera" and places it at z = -10 with
			// orthographic size 5.
			GameObject cam = World.Camera();
			cam.AddComponent<CameraControl>();
			cam.AddComponent<MainGame>();
		});
	}
}
