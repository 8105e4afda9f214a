/// <summary>
/// An event the server switches on while the game runs; DynamicEventManager keeps one a type.
/// </summary>
public class DynamicEvent
{
	public enum Type
	{
		None = 0,
		Roulette,
		PlayerPiece,
	}

	public Type type { get; protected set; }

	public DynamicEvent(Type type)
	{
		this.type = type;
	}
}

/// <summary>
/// The roulette's event: its extra-odds event is on, or a free turn is waiting.
/// </summary>
public class RouletteEvent : DynamicEvent
{
	public bool isEventActive { get; private set; }
	public bool hasFreeRoulette { get; private set; }

	public RouletteEvent(bool isEventActive, bool hasFreeRoulette)
		: base(Type.Roulette)
	{
		this.isEventActive = isEventActive;
		this.hasFreeRoulette = hasFreeRoulette;
	}
}

/// <summary>
/// An event of a given number, such as the player-piece box event that mail brings.
/// </summary>
public class SpecialEvent : DynamicEvent
{
	public int eventNum { get; private set; }

	public SpecialEvent(Type type, int eventNum)
		: base(type)
	{
		this.eventNum = eventNum;
	}
}
