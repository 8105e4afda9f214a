using System;

/// <summary>
/// The check-in and missions of a new or returning user: which case he is, the term of his
/// check-in gifts and missions, how many days he checked in and which missions he cleared and was
/// rewarded for.
/// </summary>
public class NewDailyData
{
	public enum UserCase
	{
		NONE = 0,
		NEW,
		RETURN,
	}

	/// <summary>
	/// Key of the gift and mission tables: the term above the user case.
	/// </summary>
	public static int GetKey(int term, int userType)
	{
		return (term << 8) | userType;
	}

	public int userCase { get; private set; }
	public int term { get; private set; }

	public byte loginCnt { get; private set; }
	public int attendRecvCount { get; private set; }
	public int contiLogin { get; private set; }
	public int accumLogin { get; private set; }

	public byte mission_Current { get; private set; }
	public byte mission_ClearCount { get; private set; }
	public byte mission_RecvCount { get; private set; }
	public byte missionMaxCnt { get; private set; }

	/// <summary>
	/// Set when today's check-in gift can be taken and not yet taken.
	/// </summary>
	bool isAttendable;

	/// <summary>
	/// Hour of the day at which a new check-in day starts.
	/// </summary>
	int resetHour;

	/// <summary>
	/// Time left of the new/returning check-in period: the days of its gift list that are not yet
	/// checked, counted to the reset hour; zero once it is over or the user is neither case.
	/// </summary>
	public TimeSpan endDate
	{
		get
		{
			int dayCount = 0;
			if (userCase == (int)UserCase.NONE || Singleton<NewDailyGiftTBL>.Inst.GetCount(term, userCase, ref dayCount) == false)
				return TimeSpan.Zero;

			DateTime now = DateTime.Now;
			DateTime nextReset = now.Date.AddHours(resetHour);
			if (nextReset <= now)
				nextReset = nextReset.AddDays(1);

			int remainDays = dayCount - loginCnt;
			if (remainDays <= 0)
				return TimeSpan.Zero;

			return nextReset.AddDays(remainDays - 1) - now;
		}
	}

	/// <summary>
	/// The daily update: the user's case, and on a new day the check-in gift can be taken again.
	/// </summary>
	public void Apply(byte isNewDay, byte isNewWeek, int liftRefillValue, byte isNewMonth, byte isNewYear, byte isNewExchangeDay, byte isNewExchangeWeek, bool isReturn, byte isNewFlag)
	{
		if (0 < isNewFlag)
			userCase = (int)UserCase.NEW;
		else if (isReturn)
			userCase = (int)UserCase.RETURN;

		if (0 < isNewDay && userCase != (int)UserCase.NONE)
			isAttendable = true;
	}

	/// <summary>
	/// The attendance info: the term, the days checked and received, whether today's gift can be
	/// taken.
	/// </summary>
	public void Apply(byte lastIdx, int attendanceID, byte contiLogin, byte attendanceDay, byte attendanceCanFlag, byte accumLogin, byte resetHour)
	{
		term = attendanceID;
		attendRecvCount = lastIdx;
		loginCnt = attendanceDay;
		isAttendable = 0 < attendanceCanFlag;
		this.contiLogin = contiLogin;
		this.accumLogin = accumLogin;
		this.resetHour = resetHour;
	}

	/// <summary>
	/// The comeback missions: the current stage, how many are cleared and rewarded, of how many.
	/// </summary>
	public void Apply(byte mission_Current, byte loginCnt, int point, byte mission_Schedule, byte recvCount, byte missionCount, byte mission_RecvCount)
	{
		this.mission_Current = mission_Current;
		this.loginCnt = loginCnt;
		this.mission_ClearCount = recvCount;
		this.missionMaxCnt = missionCount;
		this.mission_RecvCount = mission_RecvCount;
	}

	public void SetLoginCount(int count)
	{
		loginCnt = (byte)count;
	}

	/// <summary>
	/// Today's gift is taken once the received days reach the checked days.
	/// </summary>
	public void SetAttendRecvCount(int count)
	{
		attendRecvCount = count;
		if (loginCnt <= attendRecvCount)
			isAttendable = false;
	}

	/// <summary>
	/// One more mission reward was taken.
	/// </summary>
	public void RefeshMissionRecvCnt()
	{
		mission_RecvCount += 1;
	}

	/// <summary>
	/// True while a new or returning user has today's check-in gift still to take.
	/// </summary>
	public bool CheckNewDailyPopup()
	{
		return userCase != (int)UserCase.NONE && isAttendable;
	}
}
