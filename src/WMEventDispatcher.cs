using System.Collections.Generic;

/// <summary>
/// Calls the listeners of an event id in the order they were added. A listener added twice is
/// kept once. A listener removed while an event is being sent is not called for the rest of
/// that send; one added during a send is first called on the next.
/// </summary>
public class WMEventDispatcher
{
	public delegate void EventDelegate(WMEvent pEvent);

	private Dictionary<EVENT, List<EventDelegate>> _listeners;

	public WMEventDispatcher()
	{
		_listeners = new Dictionary<EVENT, List<EventDelegate>>();
	}

	public void addEventListener(EVENT pId, EventDelegate pListener)
	{
		List<EventDelegate> tList;
		if (!_listeners.TryGetValue(pId, out tList))
		{
			tList = new List<EventDelegate>();
			_listeners.Add(pId, tList);
		}
		if (!tList.Contains(pListener))
		{
			tList.Add(pListener);
		}
	}

	public void removeEventListener(EVENT pId, EventDelegate pListener)
	{
		List<EventDelegate> tList;
		if (_listeners.TryGetValue(pId, out tList))
		{
			tList.Remove(pListener);
		}
	}

	public void dispatchEvent(WMEvent pEvent)
	{
		List<EventDelegate> tList;
		if (!_listeners.TryGetValue(pEvent.id, out tList) || tList.Count == 0)
		{
			return;
		}
		// The send walks a copy, so listeners may add or remove listeners while it runs.
		EventDelegate[] tCopy = tList.ToArray();
		for (int i = 0; i < tCopy.Length; i++)
		{
			if (tList.Contains(tCopy[i]))
			{
				tCopy[i](pEvent);
			}
		}
	}
}
