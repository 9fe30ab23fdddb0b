// Part of the Unity engine stand-in (not the engine): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}

		internal override void CopyStateTo(Component copy, Cloner cloner)
		{
			((Behaviour)copy).enabledFlag = enabledFlag;
		}
	}
}
