using System;

/// <summary>
/// Counts down to a moment: Active(seconds) sets it that many seconds from now; isExpire turns
/// true once it has passed. A timer never set is expired.
/// </summary>
public class ExpireTimer
{
	DateTime expireTime = DateTime.MinValue;

	public void Active(double seconds)
	{
		expireTime = DateTime.Now.AddSeconds(seconds);
	}

	public void Reset()
	{
		expireTime = DateTime.MinValue;
	}

	public bool isExpire
	{
		get { return DateTime.Now >= expireTime; }
	}

	/// <summary>
	/// Time left, zero once expired.
	/// </summary>
	public TimeSpan remainTime
	{
		get
		{
			TimeSpan remain = expireTime - DateTime.Now;
			return remain > TimeSpan.Zero ? remain : TimeSpan.Zero;
		}
	}

	public int days { get { return remainTime.Days; } }
	public int hours { get { return remainTime.Hours; } }
	public int minutes { get { return remainTime.Minutes; } }
	public int seconds { get { return remainTime.Seconds; } }

	public double totalDays { get { return remainTime.TotalDays; } }
	public double totalHours { get { return remainTime.TotalHours; } }
	public double totalMinutes { get { return remainTime.TotalMinutes; } }
	public double totalSeconds { get { return remainTime.TotalSeconds; } }

	/// <summary>
	/// The time left down to the minute: "1d 02:05" with days, "02:05" without.
	/// </summary>
	public string ToStringMin()
	{
		if (0 < days)
			return string.Format("{0}d {1:00}:{2:00}", days, hours, minutes);
		return string.Format("{0:00}:{1:00}", hours, minutes);
	}

	/// <summary>
	/// The seconds left in the current minute: "07".
	/// </summary>
	public string ToStringSec()
	{
		return string.Format("{0:00}", seconds);
	}
}
