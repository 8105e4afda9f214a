using System.Collections.Generic;

/// <summary>
/// Events the server switches on while the game runs, one a type; AppData ticks it every frame.
/// </summary>
public class DynamicEventManager : Singleton<DynamicEventManager>
{
	Dictionary<DynamicEvent.Type, DynamicEvent> events = new Dictionary<DynamicEvent.Type, DynamicEvent>();

	public void Initialize()
	{
		events.Clear();
	}

	public void Update()
	{
	}

	public void Destroy()
	{
		events.Clear();
	}

	/// <summary>
	/// Keeps the event of this type; one already kept is replaced.
	/// </summary>
	public void AddEvent(DynamicEvent.Type type, DynamicEvent data)
	{
		events[type] = data;
	}

	public void RemoveEventData(DynamicEvent.Type type)
	{
		events.Remove(type);
	}

	/// <summary>
	/// The event of this type, or null when none is on.
	/// </summary>
	public DynamicEvent GetEventData(DynamicEvent.Type type)
	{
		DynamicEvent data;
		return events.TryGetValue(type, out data) ? data : null;
	}

	public T GetEventData<T>(DynamicEvent.Type type) where T : DynamicEvent
	{
		return GetEventData(type) as T;
	}

	/// <summary>
	/// The lobby's marks follow the event of this type.
	/// </summary>
	public void UI_Refresh(DynamicEvent.Type type)
	{
		switch (type)
		{
		case DynamicEvent.Type.Roulette:
			Manage.Utility.CheckNoticeMark_Roulette();
			break;
		}
	}
}
