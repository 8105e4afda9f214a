using System.Collections.Generic;

namespace TurnVersus
{
	/// <summary>
	/// The settlement of a finished week: its records and what it paid out.
	/// </summary>
	public class WeeklyResult
	{
		public int weeklyNo;
		public int activePoint;
		public int[] weeklyRecord = new int[(int)WEEKLY_TYPE.MAX];
		public int rewardGold;
		public List<ItemUnit> rewardItems = new List<ItemUnit>();
	}
}
