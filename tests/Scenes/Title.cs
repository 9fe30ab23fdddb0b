using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Title area's scenes (MakerLogo, Title, Advertise) and prefabs (title, menu list, exit dialog,
/// credits, gallery, code entry, banners): only what the scripts look up.
/// </summary>
static partial class Scenes
{
	public static void TitleScenes()
	{
		TitleNendBanners();
		// The logo's controller starts its one clip, whose end event is MakerLogo.EndAnimation.
		Host.RegisterClip("MakerLogo", 1f, "EndAnimation");
		Host.RegisterScene("MakerLogo", () => {
			World.Camera();
			World.Obj("MakerLogo", typeof(Animator), typeof(MakerLogo)).GetComponent<Animator>().Play("MakerLogo");
		});
		Host.RegisterScene("Advertise", () => World.Obj("Advertise", typeof(Advertise)));
		Host.RegisterScene("Title", () => {
			World.Camera();
			World.Obj("TitleBack", typeof(SpriteRenderer));
			World.Obj("Canvas/Text1", typeof(Text));
			World.Obj("Canvas/Text2", typeof(Text));
			World.Obj("Title", typeof(Title));
		});
		Host.RegisterPrefab("Prefabs/UI/Title", r => { World.Button(r, "Start", 0, -2); World.Button(r, "Credit", 6, -3); });
		Host.RegisterPrefab("Prefabs/UI/List", r => {
			string[] names = { "Back", "Tutorial", "Credit", "Gallery", "Code", "Gplus/in", "Gplus/out" };
			for (int i = 0; i < names.Length; i++) World.Button(r, names[i], -6 + 2 * i, 3);
			r.AddComponent<TitleMenu>();
		});
		Host.RegisterPrefab("Prefabs/UI/Exit", r => {
			World.Obj(r, "Window");
			World.Button(r, "OK", -2, -1);
			World.Button(r, "Cancel", 2, -1);
			r.AddComponent<ExitUI>();
		});
		Host.RegisterPrefab("Prefabs/UI/Credit", r => { World.Button(r, "Back", -7, -4); r.AddComponent<CreditMenu>(); });
		Host.RegisterPrefab("Prefabs/UI/Gallery", r => {
			for (int i = 1; i <= 3; i++) World.Button(r, "Illust0" + i, -4 * (2 - i), 0);
			World.Obj(r, "Picture", typeof(SpriteRenderer));
			World.Button(r, "Back", -7, -4);
			r.AddComponent<GalleryMenu>();
		});
		Host.RegisterPrefab("Prefabs/UI/CodeInput", r => {
			foreach (string t in new[] { "Password", "CodeInput", "Result" }) World.Obj(r, "Canvas/" + t, typeof(Text));
			World.Button(r, "Input/ShopFrame_code", 0, 1);
			World.Button(r, "OK", 3, -2);
			World.Button(r, "Back", -7, -4);
			r.AddComponent<CodeMenu>();
		});
	}

	// The ad banners: TitleMenu finds the shown one by its tag.
	public static void TitleNendBanners()
	{
		foreach (string side in new[] { "D", "U" })
		{
			Host.RegisterPrefab("Prefabs/Nend_Banner" + side, r => { r.tag = "Banner"; r.AddComponent<NendAdBanner>(); });
		}
	}

	// The language list (LanguageMenu's Frame01/Frame02 and their labels), built in the current scene.
	public static LanguageMenu TitleLanguageMenu()
	{
		GameObject root = World.Obj("Language");
		World.Button(root, "Frame01", -3, 0);
		World.Button(root, "Frame02", 3, 0);
		World.Obj(root, "Canvas/LANG04", typeof(Text));
		World.Obj(root, "Canvas/LANG00", typeof(Text));
		return root.AddComponent<LanguageMenu>();
	}
}
