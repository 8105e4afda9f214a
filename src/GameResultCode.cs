/// <summary>
/// Server half of a homerun mode reply's result.
/// </summary>
public static class GameResultCode
{
	public const ushort SUCCESS = 0;
	public const ushort HOMERUN_BUFF_ITEM_NO_EXIST = 1;
	public const ushort HOMERUN_BUFF_ITEM_NO_COUNT = 2;
	public const ushort HOMERUN_NO_CURRENCY = 3;
}
