using System;
using System.Collections.Generic;

/// <summary>
/// The two local check-in events, weekly and by period: the days checked, their rewards and the
/// time left.
/// </summary>
public class EventDailyData
{
	public class EventData
	{
		public int attendanceCount;
		public List<DailyReward> lstReward = new List<DailyReward>();

		DateTime endTime = DateTime.MinValue;

		public TimeSpan remainTime
		{
			get
			{
				TimeSpan remain = endTime - DateTime.Now;
				return (TimeSpan.Zero < remain) ? remain : TimeSpan.Zero;
			}
		}

		/// <summary>
		/// The event runs while time is left.
		/// </summary>
		public bool bActive { get { return TimeSpan.Zero < remainTime; } }

		public void Apply(int attendanceCount, int remainSeconds)
		{
			this.attendanceCount = attendanceCount;
			endTime = DateTime.Now.AddSeconds(remainSeconds);
		}
	}

	public EventData weeklyData = new EventData();
	public EventData periodData = new EventData();

	public void ApplyWeeklyData(int tile, int remainSeconds)
	{
		weeklyData.Apply(tile, remainSeconds);
	}

	public void ApplyPeriodData(int tile, int remainSeconds)
	{
		periodData.Apply(tile, remainSeconds);
	}
}
