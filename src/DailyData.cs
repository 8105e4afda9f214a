using System;

/// <summary>
/// The player's daily check-in: how many days were checked this month, how many may still be
/// checked, and the accumulated and continuous login counts.
/// </summary>
public class DailyData
{
	private int loginCount;
	private int remainLoginCount;
	private int accumLogin;
	private int contiLogin;

	/// <summary>
	/// Set once the check-in box has been loaded for the current attendance; a new attendance from
	/// the server clears it.
	/// </summary>
	public bool isLoadDailyCheck;

	/// <summary>
	/// notice: today's attendance is waiting to be taken (the attendance mark the check box reads);
	/// newWeek: the weekly event's day is waiting (the mark its 7-day tab reads).
	/// </summary>
	public void SetLoginData(byte notice, byte newWeek, byte attendaceCnt)
	{
		loginCount = attendaceCnt;
		Manage.Utility.SetNoticeMarkData(NoticeType.Attendance, notice);
		Manage.Utility.SetNoticeMarkData(NoticeType.Attendance_EventWeekly, newWeek);
	}

	public void SetLogintCount(int count)
	{
		loginCount = count;
	}

	public int GetLoginCount()
	{
		return loginCount;
	}

	/// <summary>
	/// Check-ins run by the calendar month; the current month is the one being checked.
	/// </summary>
	public int GetLoginMonth()
	{
		return DateTime.Now.Month;
	}

	public void SetRemainLoginCount(byte count)
	{
		remainLoginCount = count;
	}

	public int GetRemainLoginCount()
	{
		return remainLoginCount;
	}

	public void SetAccumLogin(byte count)
	{
		accumLogin = count;
	}

	public int GetAccumLogin()
	{
		return accumLogin;
	}

	public void SetContiLogin(byte count)
	{
		contiLogin = count;
	}

	public int GetContiLogin()
	{
		return contiLogin;
	}

	/// <summary>
	/// True when no further day can be added to this month's check-ins.
	/// </summary>
	public bool CheckAddDay()
	{
		return remainLoginCount <= 0;
	}
}
