// Part of the Unity engine stand-in (not the engine): coroutines and what they can wait for.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal enum Wait { NextFrame, Seconds, EndOfFrame }

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool finished;
		internal Wait wait;
		internal int readyFrame;
		internal double wakeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
