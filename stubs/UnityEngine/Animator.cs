// Part of the Unity engine stand-in (not the engine): an animator that remembers the state last played and its parameters; clips do not run.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();
		string state = "";

		public float speed { get; set; } = 1f;

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName ?? "";
		}

		// Nothing consumes a trigger here, so it stays set.
		public void SetTrigger(string name) { triggers.Add(name); }

		public void SetInteger(string name, int value) { ints[name] = value; }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Animator a = (Animator)copy;
			a.speed = speed;
			a.state = state;
			foreach (KeyValuePair<string, int> p in ints) a.ints[p.Key] = p.Value;
		}
	}
}
