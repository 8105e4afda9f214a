/// <summary>
/// Roulette event data: the two wheels' slots, free turns left, the event's extra odds and the time
/// left on the free turn.
/// </summary>
public class RouletteManager : Singleton<RouletteManager>
{
	public int rouletteIndex;
	public int freeRouletteCount;
	public int eventValue = 1;
	public ExpireTimer remainTime = new ExpireTimer();
	public Roulette.RouletteEventData eventData = new Roulette.RouletteEventData();

	// One wheel a type, GOLD and CASH.
	Roulette.RouletteData[] rouletteDatas = new Roulette.RouletteData[] {
		new Roulette.RouletteData(Roulette.eType.GOLD),
		new Roulette.RouletteData(Roulette.eType.CASH) };

	public bool isEventValue { get { return eventValue != 1; } }

	public void Initialize()
	{
		rouletteIndex = 0;
		freeRouletteCount = 0;
		eventValue = 1;
		remainTime.Reset();
		eventData = new Roulette.RouletteEventData();
		Cleanup();
	}

	public void Destroy()
	{
		Initialize();
	}

	/// <summary>
	/// Empties the slots of both wheels.
	/// </summary>
	public void Cleanup()
	{
		for (int i = 0; i < rouletteDatas.Length; ++i)
			rouletteDatas[i].Clear();
	}

	/// <summary>
	/// The wheel of this type; null for NONE or an unknown type.
	/// </summary>
	public Roulette.RouletteData GetRouletteData(Roulette.eType type)
	{
		for (int i = 0; i < rouletteDatas.Length; ++i)
		{
			if (rouletteDatas[i].type == type)
				return rouletteDatas[i];
		}
		return null;
	}

	/// <summary>
	/// The item on slot slotIndex (0 to 7) of the wheel of this type, or null.
	/// </summary>
	public ItemUnitEx GetRouletteItemBySlotIndex(Roulette.eType type, byte slotIndex)
	{
		Roulette.RouletteData data = GetRouletteData(type);
		if (data == null || slotIndex >= data.items.Length)
			return null;
		return data.items[slotIndex];
	}

	/// <summary>
	/// The event's extra odds of the wheel of this type, in percent.
	/// </summary>
	public float GetRouletteEventRate(Roulette.eType type)
	{
		int index = (int)type - 1;
		if (index < 0 || index >= eventData.addProbEventValue.Length)
			return 0f;
		return eventData.addProbEventValue[index];
	}

	public void SetRouletteIndex(int index)
	{
		rouletteIndex = index;
	}

	/// <summary>
	/// Keeps the extra odds of one wheel; the event counts as a probability event while either
	/// wheel has some.
	/// </summary>
	public void SetRouletteEventInfo(Roulette.eType type, float percent)
	{
		int index = (int)type - 1;
		if (index < 0 || index >= eventData.addProbEventValue.Length)
			return;
		eventData.addProbEventValue[index] = percent;

		eventData.eventType = Roulette.eEventType.NONE;
		for (int i = 0; i < eventData.addProbEventValue.Length; ++i)
		{
			if (0f < eventData.addProbEventValue[i])
				eventData.eventType = Roulette.eEventType.PROBABILITY;
		}
	}

	public void SetFreeRouletteCount(int count)
	{
		freeRouletteCount = count;
	}

	/// <summary>
	/// Seconds until the next free turn.
	/// </summary>
	public void SetFreeRemainTime(int seconds)
	{
		remainTime.Active(seconds);
	}

	public void SetRouletteEventValue(int value)
	{
		eventValue = value;
	}
}
