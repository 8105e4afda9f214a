/// <summary>
/// Two static team IDs shared across the whole process; each reads 0 until assigned.
/// </summary>
public static class SeasonAllStarDefine
{
	public static int aTeamID;

	public static int bTeamID;
}
