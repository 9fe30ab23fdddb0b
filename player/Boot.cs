using UnityEngine;

/// <summary>
/// Builds the one object that the game's boot scene holds. The scene is an engine asset, so the
/// start program makes it here, and the tests make it the same way.
/// </summary>
public static class Boot
{
	// BGM slot 0 is the song's, which the preview and Loading fill.
	static readonly string[] bgm_clips = { null, "title", "opening", "g_over", "g_clear" };
	static readonly string[] se_clips = {
		"go", "back", "slide", "play", "start", "gp", "lankS", "lankA", "lankB", "lankC",
		"od_on", "od_Off", "eat_Bruxism", "eat_Normal", "eat_Hard", "eat_Metal", "eat_Soft"
	};

	public static GameObject CreateSystemObject()
	{
		GameObject system = new GameObject("SystemControl");
		system.AddComponent<SystemControl>();
		system.AddComponent<BackupControl>();
		SoundControl sound = system.AddComponent<SoundControl>();
		sound.BGM = Clips(bgm_clips);
		sound.SE = Clips(se_clips);
		sound.Voice = new AudioClip[0];
		system.AddComponent<TouchManager>();
		system.AddComponent<SceneSelect>();
		return system;
	}

	static AudioClip[] Clips(string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			if (names[i] != null) clips[i] = Resources.Load<AudioClip>("Sound/" + names[i]);
		}
		return clips;
	}
}
