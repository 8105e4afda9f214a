/// <summary>
/// Scouter kinds as the server numbers them; 0 means none is chosen, and the event slots are
/// indexed by kind minus one.
/// </summary>
public enum SCOUTER_KIND
{
	NONE = 0,
	AMATEUR,
	EXPERT,
	ELITE,
	LEGENDARY,
}

/// <summary>
/// State of a scouter's free dispatch: any value but NONE makes the next dispatch free.
/// </summary>
public enum ScoutFreeState
{
	NONE = 0,
	FREE,
	WAIT,
}
