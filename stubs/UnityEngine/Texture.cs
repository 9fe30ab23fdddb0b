// Part of the Unity engine stand-in (not the engine): textures, blank since art is missing.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		internal Texture2D(string name) : this(100, 100) { this.name = name; }

		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Apply() { }
		public Color GetPixel(int x, int y) { return Color.clear; }
		public void SetPixel(int x, int y, Color color) { }
		public byte[] EncodeToPNG() { return BlankPng.Make(width, height); }
	}
}
