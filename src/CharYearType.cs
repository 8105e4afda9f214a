/// <summary>
/// The synergy list's year filter; ALL shows every synergy.
/// </summary>
public enum CharYearType
{
	ALL = 0,
}
