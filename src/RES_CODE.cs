/// <summary>
/// Result codes of the club member, quit and expel replies, compared with Result.server. Codes 95
/// to 99 are the club server's shared states (messages 970265 to 970269).
/// </summary>
public static class RES_CODE
{
	public const ushort SUCCESS = 0;
	public const ushort ALREADY_EXIT_CLUB = 1;
	public const ushort NOT_ENOUGH_RESOURCE = 2;
	public const ushort IN_HALFTIME = 3;
	public const ushort SERIES_CLUBEVENT = 4;
	public const ushort CLUBCHIEF = 5;
	public const ushort COOLTIME_NOT_COMPLETE = 6;
	public const ushort DAILY_KICK_MAX = 7;
	public const ushort NOT_ENOUGH_MEMBER_LEVEL = 8;
	public const ushort CLUB_NOT_INSTANCED = 9;

	public const ushort NOT_CLUB_USER = 95;
	public const ushort CANT_SEARCH_USERINFO = 96;
	public const ushort LOW_USER_RANK = 97;
	public const ushort CLUB_CLOSED = 98;
	public const ushort NOT_EXISTS_CLUB = 99;
}
