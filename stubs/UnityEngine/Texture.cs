// Part of the Unity engine stand-in (not the engine): textures, blank since art is missing.
namespace UnityEngine
{
	public sealed class Texture2D : Object
	{
		public Texture2D(int width, int height) { }

		internal Texture2D(string name) { this.name = name; }
	}
}
