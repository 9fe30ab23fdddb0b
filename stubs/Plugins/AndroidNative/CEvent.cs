// Stand-in for the Android native plug-in's CEvent, the payload type of LormeVel.FLE.DataEventHandlerFunction; nothing raises one here.
namespace LormeVel.FLE {
	public class CEvent
	{
	}
}
