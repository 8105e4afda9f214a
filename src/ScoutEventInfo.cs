/// <summary>
/// The scout events the server runs: per scouter kind (slot kind - 1) a dispatch sale and an
/// overall range bonus, per option type a sale, and per kind a free dispatch.
/// </summary>
public class ScoutEventInfo
{
	public ScouterEvent[] lstEvent = new ScouterEvent[(int)SCOUTER_TYPE.MAX];
	public ScouterOptionEvent[] lstOptionEvent = new ScouterOptionEvent[(int)SCOUTER_OPTION_TYPE.MAX];
	public ScoutFreeEvent[] lstFreeEvent = new ScoutFreeEvent[(int)SCOUTER_TYPE.MAX];

	public ScoutEventInfo()
	{
		for (int i = 0; i < lstOptionEvent.Length; i++)
			lstOptionEvent[i] = new ScouterOptionEvent();
		for (int i = 0; i < lstFreeEvent.Length; i++)
			lstFreeEvent[i] = new ScoutFreeEvent((byte)ScoutFreeState.NONE, 0);
	}

	ScouterEvent GetEvent(byte scoutKind)
	{
		if (scoutKind < 1 || scoutKind > lstEvent.Length)
			return null;
		return lstEvent[scoutKind - 1];
	}

	ScoutFreeEvent GetFreeEvent(byte scoutKind)
	{
		if (scoutKind < 1 || scoutKind > lstFreeEvent.Length)
			return null;
		return lstFreeEvent[scoutKind - 1];
	}

	public bool IsActiveScoutOverallEvent(byte scoutKind)
	{
		ScouterEvent e = GetEvent(scoutKind);
		return e != null && e.isOverallEvent;
	}

	public int GetEventScoutOverallMinByType(byte scoutKind)
	{
		ScouterEvent e = GetEvent(scoutKind);
		if (e == null || e.isOverallEvent == false)
			return 0;
		return e.overallMin;
	}

	public int GetEventScoutOverallMaxByType(byte scoutKind)
	{
		ScouterEvent e = GetEvent(scoutKind);
		if (e == null || e.isOverallEvent == false)
			return 0;
		return e.overallMax;
	}

	public byte GetEventScoutDispatchSale(byte scoutKind)
	{
		ScouterEvent e = GetEvent(scoutKind);
		if (e == null)
			return 0;
		return e.dispatchSalePer;
	}

	public bool IsActiveFreeEventByKind(byte scoutKind)
	{
		ScoutFreeEvent e = GetFreeEvent(scoutKind);
		return e != null && e.isFreeEvent;
	}

	public int GetFreeEventExpireTimeByKind(byte scoutKind)
	{
		ScoutFreeEvent e = GetFreeEvent(scoutKind);
		if (e == null)
			return 0;
		return e.eventRemainTime;
	}

	public bool IsActiveOptionEventByType(SCOUTER_OPTION_TYPE type, ref byte optionSale)
	{
		if (type < 0 || (int)type >= lstOptionEvent.Length || lstOptionEvent[(int)type] == null)
			return false;
		optionSale = lstOptionEvent[(int)type].optionSale;
		return 0 < optionSale;
	}
}

/// <summary>
/// The event on one scouter kind: a dispatch sale in percent, and an overall range bonus that
/// counts while its flag is set.
/// </summary>
public class ScouterEvent
{
	public byte dispatchSalePer;
	public byte overallEvent;
	public byte overallMin;
	public byte overallMax;

	public bool isOverallEvent { get { return overallEvent != 0; } }

	public ScouterEvent(byte dispatchSalePer, byte overallEvent, byte overallMin, byte overallMax)
	{
		this.dispatchSalePer = dispatchSalePer;
		this.overallEvent = overallEvent;
		this.overallMin = overallMin;
		this.overallMax = overallMax;
	}
}

/// <summary>
/// The sale in percent on one scout option.
/// </summary>
public class ScouterOptionEvent
{
	public byte optionSale;
}

/// <summary>
/// A free dispatch on one scouter kind (ScoutFreeState) and the seconds it still runs.
/// </summary>
public class ScoutFreeEvent
{
	public byte freeState;
	public int eventRemainTime;

	public bool isFreeEvent { get { return freeState != (byte)ScoutFreeState.NONE; } }

	public ScoutFreeEvent(byte freeState, int eventRemainTime)
	{
		this.freeState = freeState;
		this.eventRemainTime = eventRemainTime;
	}
}
