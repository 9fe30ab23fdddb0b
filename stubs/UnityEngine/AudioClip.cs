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
	}
}
