/// <summary>
/// The side of a turn versus match as its packets send it: away 0, home 1.
/// </summary>
public enum MATCH_TEAM
{
	AWAY = 0,
	HOME = 1,
}
