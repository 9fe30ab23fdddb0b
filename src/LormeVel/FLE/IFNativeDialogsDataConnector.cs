/*
 * Declares two callback signatures, one with no arguments and one receiving a CEvent.
 */
namespace LormeVel.FLE {
	public delegate void EventHandlerFunction ();
	public delegate void DataEventHandlerFunction (CEvent e);
	
}
