/// <summary>
/// Holds one day's gift row: the month, the day, a main and a bonus item with their amounts, and a
/// check flag. Compare orders rows by month and then by day, both descending, so day 5 sorts before
/// day 3.
/// </summary>
public class DailyGiftData
{
	public int nMonth;
	public int nDay;
	public int nItemUID;
	public int nItemValue;
	public int nBonusItemUID;
	public int nBonusItemValue;
	public bool isCheck;

	public static int Compare(DailyGiftData left, DailyGiftData right)
	{
		if( left.nMonth > right.nMonth )
		{
			return -1;
		}
		else if( left.nMonth < right.nMonth )
		{
			return 1;
		}
		else if( left.nDay > right.nDay )
		{
			return -1;
		}
		else if( left.nDay < right.nDay )
		{
			return 1;
		}
		
		return 0;
	}
}
