// Stand-in for the IOS Native plug-in's event dispatching (EventDispatcherBase, the plain-object dispatcher, with its
// CEvent and listener delegates): listeners are added per event name, with or without the event's data, and dispatch
// calls those of that name at once, in the order they were added.
using System.Collections.Generic;

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

/// <summary>What a data listener receives: the event's name, its data and the object that dispatched it.</summary>
public class CEvent
{
	public CEvent(string name, object data, object dispatcher)
	{
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}

	public string name { get; private set; }
	public object data { get; private set; }
	public object dispatcher { get; private set; }
}

public class EventDispatcherBase
{
	private readonly Dictionary<string, List<EventHandlerFunction>> m_oListeners = new Dictionary<string, List<EventHandlerFunction>>();
	private readonly Dictionary<string, List<DataEventHandlerFunction>> m_oDataListeners = new Dictionary<string, List<DataEventHandlerFunction>>();

	public void addEventListener(string eventName, EventHandlerFunction handler) { Listeners(m_oListeners, eventName).Add(handler); }
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { Listeners(m_oDataListeners, eventName).Add(handler); }
	public void removeEventListener(string eventName, EventHandlerFunction handler) { Listeners(m_oListeners, eventName).Remove(handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Listeners(m_oDataListeners, eventName).Remove(handler); }

	public void dispatch(string eventName)
	{
		dispatch(eventName, null);
	}

	public void dispatch(string eventName, object data)
	{
		Dispatch(eventName, data, this);
	}

	/// <summary>Calls the listeners of that name; a listener added or removed meanwhile counts from the next dispatch.</summary>
	internal void Dispatch(string eventName, object data, object dispatcher)
	{
		foreach (EventHandlerFunction handler in Listeners(m_oListeners, eventName).ToArray())
			handler();
		CEvent oEvent = new CEvent(eventName, data, dispatcher);
		foreach (DataEventHandlerFunction handler in Listeners(m_oDataListeners, eventName).ToArray())
			handler(oEvent);
	}

	private static List<T> Listeners<T>(Dictionary<string, List<T>> table, string eventName)
	{
		List<T> oList;
		if (!table.TryGetValue(eventName, out oList))
		{
			oList = new List<T>();
			table[eventName] = oList;
		}
		return oList;
	}
}
