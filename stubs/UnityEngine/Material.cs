// Part of the Unity engine stand-in (not the engine): a material's named properties.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(string contents) { name = contents; }

		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, float> p in source.floats) floats[p.Key] = p.Value;
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}
}
