// Part of the Unity engine stand-in (not the engine): a silent clip with a name and a length.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal const float PlaceholderSeconds = 2f;

		readonly float seconds;

		internal AudioClip(string name, float seconds)
		{
			this.name = name;
			this.seconds = seconds;
		}

		public float length { get { return seconds; } }
		public int frequency { get { return 44100; } }
		public int channels { get { return 2; } }
		public int samples { get { return (int)(seconds * frequency); } }
		public bool isReadyToPlay { get { return true; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
		}
	}
}
