/// <summary>
/// Fixed texts that are not localised: log formats.
/// </summary>
public static class ConstString
{
	public static class Log
	{
		public const string PLAYER_ADD_STAT_TYPE = "Unknown player add stat type : {0}";
	}
}
