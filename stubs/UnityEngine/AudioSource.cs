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
		public float volume { get; set; } = 1f;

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
		}

		public bool isPlaying
		{
			get
			{
				if (!playing || current == null) return false;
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

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			AudioSource a = (AudioSource)copy;
			a.current = (AudioClip)cloner.Map(current);
			a.loop = loop;
			a.mute = mute;
			a.volume = volume;
		}
	}
}
