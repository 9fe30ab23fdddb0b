// Part of the Unity engine stand-in (not the engine): an animator that remembers the state last played and its parameters.
// Clips are engine assets: the host registers what one holds (Host.RegisterClip). A state played or a trigger set under a
// registered clip's name sends the clip's end event to this object's behaviours once the clip has run its length in game
// time, at this animator's speed. A newer play or trigger replaces the clip pending. Clips do nothing else here.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		internal sealed class Clip
		{
			internal float seconds;
			internal string eventMethod;
		}

		internal static readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();

		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		string state = "";
		Clip running;
		float played;

		public float speed { get; set; } = 1f;

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName ?? "";
			Begin(state);
		}

		public void SetTrigger(string name) { Begin(name); }

		public void SetInteger(string name, int value) { ints[name] = value; }

		void Begin(string name)
		{
			clips.TryGetValue(name ?? "", out running);
			played = 0f;
		}

		// Once a frame, after Update: runs the pending clip and sends its end event.
		internal void Advance()
		{
			if (running == null) return;
			played += Time.deltaTime * speed;
			if (played < running.seconds) return;
			string method = running.eventMethod;
			running = null;
			foreach (Component c in gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (Object.Alive(mb) && mb.awoken) Engine.Send(mb, method);
			}
		}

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
