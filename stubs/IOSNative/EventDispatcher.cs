// Stand-in for the IOS Native plug-in's EventDispatcher: the same event dispatching as EventDispatcherBase, on a
// MonoBehaviour (the plug-in's popups and store manager are components).
using UnityEngine;

public class EventDispatcher : MonoBehaviour
{
	private readonly EventDispatcherBase m_oEvents = new EventDispatcherBase();

	public void addEventListener(string eventName, EventHandlerFunction handler) { m_oEvents.addEventListener(eventName, handler); }
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { m_oEvents.addEventListener(eventName, handler); }
	public void removeEventListener(string eventName, EventHandlerFunction handler) { m_oEvents.removeEventListener(eventName, handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { m_oEvents.removeEventListener(eventName, handler); }

	public void dispatch(string eventName) { m_oEvents.Dispatch(eventName, null, this); }
	public void dispatch(string eventName, object data) { m_oEvents.Dispatch(eventName, data, this); }
}
