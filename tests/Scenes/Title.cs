using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Title area's scenes (MakerLogo, Title, Advertise) and prefabs (title, menu list, exit dialog,
/// credits, gallery, code entry, banners): only what the scripts look up.
/// </summary>
static partial class Scenes
{
	static readonly Type[] Button = { typeof(SpriteRenderer), typeof(BoxCollider2D) };

	// A touchable child at its own place in the camera view.
	static GameObject TitleButton(GameObject parent, string path, float x, float y)
	{
		GameObject go = World.Obj(parent, path, Button);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	public static void TitleScenes()
	{
		TitleNendBanners();
		Host.RegisterScene("MakerLogo", () => { World.Camera(); World.Obj("MakerLogo", typeof(MakerLogo)); });
		Host.RegisterScene("Advertise", () => World.Obj("Advertise", typeof(Advertise)));
		Host.RegisterScene("Title", () => {
			World.Camera();
			World.Obj("TitleBack", typeof(SpriteRenderer));
			World.Obj("Canvas/Text1", typeof(Text));
			World.Obj("Canvas/Text2", typeof(Text));
			World.Obj("Title", typeof(Title));
		});
		Host.RegisterPrefab("Prefabs/UI/Title", r => { TitleButton(r, "Start", 0, -2); TitleButton(r, "Credit", 6, -3); });
		Host.RegisterPrefab("Prefabs/UI/List", r => {
			string[] names = { "Back", "Tutorial", "Credit", "Gallery", "Code", "Gplus/in", "Gplus/out" };
			for (int i = 0; i < names.Length; i++) TitleButton(r, names[i], -6 + 2 * i, 3);
			r.AddComponent<TitleMenu>();
		});
		Host.RegisterPrefab("Prefabs/UI/Exit", r => {
			World.Obj(r, "Window");
			TitleButton(r, "OK", -2, -1);
			TitleButton(r, "Cancel", 2, -1);
			r.AddComponent<ExitUI>();
		});
		Host.RegisterPrefab("Prefabs/UI/Credit", r => { TitleButton(r, "Back", -7, -4); r.AddComponent<CreditMenu>(); });
		Host.RegisterPrefab("Prefabs/UI/Gallery", r => {
			for (int i = 1; i <= 3; i++) TitleButton(r, "Illust0" + i, -4 * (2 - i), 0);
			World.Obj(r, "Picture", typeof(SpriteRenderer));
			TitleButton(r, "Back", -7, -4);
			r.AddComponent<GalleryMenu>();
		});
		Host.RegisterPrefab("Prefabs/UI/CodeInput", r => {
			foreach (string t in new[] { "Password", "CodeInput", "Result" }) World.Obj(r, "Canvas/" + t, typeof(Text));
			TitleButton(r, "Input/ShopFrame_code", 0, 1);
			TitleButton(r, "OK", 3, -2);
			TitleButton(r, "Back", -7, -4);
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
		TitleButton(root, "Frame01", -3, 0);
		TitleButton(root, "Frame02", 3, 0);
		World.Obj(root, "Canvas/LANG04", typeof(Text));
		World.Obj(root, "Canvas/LANG00", typeof(Text));
		return root.AddComponent<LanguageMenu>();
	}
}
