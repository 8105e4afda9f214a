/// <summary>
/// The side a versus player plays, as the friendly match packets send it.
/// </summary>
public enum eVSTeam
{
	AWAY = 0,
	HOME = 1,
}
