namespace TurnVersus
{
	/// <summary>
	/// This week's turn-versus state: the week, the active point and the eight record counts.
	/// </summary>
	public class WeeklyInfo
	{
		public int weeklyNo;
		public int activePoint;
		public int[] weeklyRecord = new int[(int)WEEKLY_TYPE.MAX];
		public ExpireTimer remainTimer = new ExpireTimer();

		/// <summary>
		/// Seconds until the week ends.
		/// </summary>
		public void SetRemainTime(int seconds)
		{
			remainTimer.Active(seconds);
		}
	}
}
