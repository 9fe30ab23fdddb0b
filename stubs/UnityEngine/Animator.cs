// Part of the Unity engine stand-in (not the engine): an animator that remembers the state last played and its parameters; clips do not run.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly HashSet<string> triggers = new HashSet<string>();
		string state = "";
		float stateTime;

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName ?? "";
			stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, stateTime); }

		// Nothing consumes a trigger here, so it stays set (GetBool reads it) until ResetTrigger.
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }

		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return triggers.Contains(name) || (bools.TryGetValue(name, out v) && v); }

		public void Rebind() { }
		public void Update(float deltaTime) { }

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			base.CopyStateTo(copy, cloner);
			Animator a = (Animator)copy;
			a.speed = speed;
			a.state = state;
			a.applyRootMotion = applyRootMotion;
			foreach (KeyValuePair<string, int> p in ints) a.ints[p.Key] = p.Value;
			foreach (KeyValuePair<string, float> p in floats) a.floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, bool> p in bools) a.bools[p.Key] = p.Value;
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;
		readonly float time;

		internal AnimatorStateInfo(string stateName, float time)
		{
			this.stateName = stateName;
			this.time = time;
		}

		public bool IsName(string name) { return stateName == name || (stateName != null && name != null && name.EndsWith("." + stateName)); }
		public float normalizedTime { get { return time; } }
		public float length { get { return 1f; } }
		public int nameHash { get { return stateName == null ? 0 : stateName.GetHashCode(); } }
		public bool loop { get { return false; } }
	}
}
