/// <summary>
/// Column slots of a PlayerRecordUI: the award record sits in the first one.
/// </summary>
public static class RecordSortType
{
	public const int RECORD_AWARD = 0;
}
