// Part of the Unity engine stand-in (not the engine): a silent player that keeps time with the game clock.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		AudioClip current;
		bool playing;
		bool paused;
		double startedAt;
		float offset;

		public AudioClip clip
		{
			get { return current; }
			set
			{
				current = value;
				paused = false;
			}
		}

		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public int priority { get; set; } = 128;
		public bool ignoreListenerPause { get; set; }

		// Played seconds; a looping clip wraps, another one ends at its length.
		public float time
		{
			get
			{
				if (current == null) return 0f;
				float t = offset + (playing ? (float)(Time.realtimeSinceStartup - startedAt) : 0f);
				if (loop && current.length > 0f) return t % current.length;
				return Mathf.Min(t, current.length);
			}
			set
			{
				offset = value;
				startedAt = Time.realtimeSinceStartup;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (!playing || current == null || Engine.suspended) return false;
				if (loop) return true;
				return offset + Time.realtimeSinceStartup - startedAt < current.length;
			}
		}

		public void Play()
		{
			if (current == null) return;
			if (!paused) offset = 0f;
			paused = false;
			startedAt = Time.realtimeSinceStartup;
			playing = true;
		}

		public void Play(ulong delay) { Play(); }

		public void Stop()
		{
			playing = false;
			paused = false;
			offset = 0f;
		}

		public void Pause()
		{
			if (!playing) return;
			offset = time;
			playing = false;
			paused = true;
		}

		public void UnPause()
		{
			if (!paused || current == null) return;
			paused = false;
			startedAt = Time.realtimeSinceStartup;
			playing = true;
		}

		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			AudioSource a = (AudioSource)copy;
			a.current = (AudioClip)cloner.Map(current);
			a.loop = loop;
			a.mute = mute;
			a.playOnAwake = playOnAwake;
			a.volume = volume;
			a.pitch = pitch;
			a.priority = priority;
		}
	}
}
