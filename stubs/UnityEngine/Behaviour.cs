// Part of the Unity engine stand-in (not the engine): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			((Behaviour)copy).enabled = enabled;
		}
	}
}
