// Part of the Unity engine stand-in (not the engine): a 4D vector.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;
	}
}
