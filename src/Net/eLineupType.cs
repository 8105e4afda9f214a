/// <summary>
/// Which lineup a lineup optimization asks for; 0 is the usual lineup, VsLeft the one against
/// left-handed pitchers.
/// </summary>
public enum eLineupType
{
	VsLeft = 1,
}
