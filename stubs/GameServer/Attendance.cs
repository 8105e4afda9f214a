// Stands in for the game's server (not part of the game): the lobby's hot time and attendance,
// R_HOTTIME_INFO, R_ATTENDANCE_INFO and R_DAILY_UPDATE_ATTENDANCE, answered the way the client's
// MainMenuSceneProtocol.OnRecv_A_HOTTIME_INFO and GProtocol.OnRecv_A_ATTENDANCE_INFO and
// OnRecv_A_DAILY_UPDATE_ATTENDANCE read them, and the day's data E_DAILY_UPDATE as
// GProtocol.OnRecv_E_DAILY_UPDATE reads it: pushed when the lobby asks for the attendance and
// after the day's reward is taken. The day's reward is taken once a day, the month's days counted from 1; it is the
// month's row of the client's daily gift table (3240972203.txt) for the day it makes, given to the
// account (Upgrade.GiveItem) with the day's points.
// The weekly (7-day) event of the client's event gift table (EventGift.txt, its week rows) runs
// every week from Monday: R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY takes its day once a day, as
// OnRecv_A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY reads it; its rewards go to the mail box.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public static class Attendance
	{
		public const byte TAKEN = 0;
		public const byte ALREADY_TAKEN = 1;
		public const byte MONTH_DONE = 2;

		/// <summary>The client's daily gift table: month, day, item, count, bonus item, bonus count.</summary>
		const string GIFT_TABLE = "3240972203.txt";

		/// <summary>The client's event gift table: attend type (1 week), day, 5 x (item, count), ...</summary>
		const string EVENT_GIFT_TABLE = "EventGift.txt";
		const int WEEK = 1;
		const int WEEK_DAYS = 7;

		/// <summary>The day's points besides the table's items.</summary>
		public const long REWARD_POINT = 1000;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_HOTTIME_INFO] = OnHotTimeInfo;
			handlers[PROTOCOL_TYPE.R_ATTENDANCE_INFO] = OnAttendanceInfo;
			handlers[PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE] = OnDailyAttendance;
			handlers[PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY] = OnWeeklyAttendance;
		}

		/// <summary>No hot time event runs.</summary>
		static void OnHotTimeInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write((byte)0);				// unused
			answer.Write((byte)0);				// events
			answer.Write((byte)0);				// item alerts
			session.Send(PROTOCOL_TYPE.A_HOTTIME_INFO, answer);
		}

		static void OnAttendanceInfo(Session session, PacketRead request)
		{
			Account account = session.account;
			SendDailyUpdate(session);

			byte count = MonthCount(account);
			Answer answer = new Answer();
			answer.Write(count);								// last index
			answer.Write((byte)0);								// reset hour
			answer.Write((byte)1);								// continuous logins
			answer.Write(count);								// accumulated logins
			answer.Write(count);								// attendance day
			answer.Write(TakenToday(account) ? (byte)0 : (byte)1);	// the day's reward can be taken
			answer.Write(1);									// attendance id
			session.Send(PROTOCOL_TYPE.A_ATTENDANCE_INFO, answer);
		}

		/// <summary>
		/// The day's data: the attendance of this month, whether today's is waiting (the notice), the
		/// days left in the month, the weekly event's days and its time left (new week: its day waits);
		/// no period event runs and no special banner.
		/// </summary>
		public static void SendDailyUpdate(Session session)
		{
			Account account = session.account;
			byte count = MonthCount(account);
			Answer answer = new Answer();
			answer.Write((byte)1);								// update
			answer.Write(TakenToday(account) ? (byte)0 : (byte)1);	// notice: today's attendance waits
			answer.Write(count);								// attendance count
			answer.Write((byte)0);								// refill type
			answer.Write(WeeklyWaits(account) ? (byte)1 : (byte)0);	// new week: the weekly event's day waits
			answer.Write((byte)0);								// new day
			answer.Write((byte)0);								// new user
			answer.Write((byte)0);								// new month
			answer.Write((byte)0);								// new exchange week
			answer.Write((byte)0);								// new year
			answer.Write((byte)0);								// new exchange day
			answer.Write(0);									// refill value
			answer.Write((int)count);							// accumulated logins
			answer.Write(1);									// continuous logins
			answer.Write((int)WeekCount(account));				// weekly event: its days
			answer.Write((NextMonday() - DateTime.Now).TotalSeconds);
			answer.Write(-1);									// period event: none
			answer.Write(0d);
			answer.Write((double)RemainDays(account));			// days that may still be attended
			answer.Write((byte)0);								// special banners
			session.Send(PROTOCOL_TYPE.E_DAILY_UPDATE, answer);
		}

		static void OnDailyAttendance(Session session, PacketRead request)
		{
			Account account = session.account;
			Answer answer = new Answer();
			if (TakenToday(account))
			{
				answer.Write(ALREADY_TAKEN);
				session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE, answer);
				return;
			}
			byte count = MonthCount(account);
			int[] row = GiftRow(DateTime.Today.Month, count + 1);
			if (row == null)
			{
				answer.Write(MONTH_DONE);
				session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE, answer);
				return;
			}

			account.attendanceCount = (byte)(count + 1);
			account.lastAttendance = DateTime.Today;
			Upgrade.GiveGoods(account, Upgrade.POINT, REWARD_POINT);
			for (int slot = 2; slot <= 4; slot += 2)
			{
				if (row[slot] != 0)
					Upgrade.GiveItem(account, row[slot], row[slot + 1]);
			}
			Console.WriteLine("attendance " + account.userID + " day " + account.attendanceCount + " item " + row[2] + " x" + row[3]);

			answer.Write(TAKEN);
			answer.Write(account.attendanceCount);
			answer.Write(row[2]);								// two reward slots: the item and the bonus
			answer.Write(row[3]);
			answer.Write(row[4]);
			answer.Write(row[5]);
			answer.Write(account.point);
			answer.Write(account.cash);
			answer.Write(account.mileage);
			answer.Write((byte)RemainDays(account));
			session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE, answer);

			SendDailyUpdate(session);
		}

		static void OnWeeklyAttendance(Session session, PacketRead request)
		{
			Account account = session.account;
			Answer answer = new Answer();
			if (WeeklyWaits(account) == false)
			{
				answer.Write(ALREADY_TAKEN);
				session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY, answer);
				return;
			}
			int[] row = TableRow(EVENT_GIFT_TABLE, WEEK, WeekCount(account) + 1, 12);
			account.weeklyCount = (byte)(WeekCount(account) + 1);
			account.lastWeekly = DateTime.Today;
			Console.WriteLine("weekly attendance " + account.userID + " day " + account.weeklyCount);
			for (int i = 0; row != null && i < 5; ++i)
			{
				if (row[2 + i * 2] != 0)
					Mail.Give(account, row[2 + i * 2], row[3 + i * 2]);
			}

			answer.Write(TAKEN);
			answer.Write(account.weeklyCount);
			answer.Write((byte)5);								// the row's five reward slots
			for (int i = 0; i < 5; ++i)
			{
				answer.Write(row == null ? 0 : row[2 + i * 2]);
				answer.Write(row == null ? 0 : row[3 + i * 2]);
			}
			answer.Write(account.point);
			answer.Write(account.cash);
			answer.Write(account.mileage);
			session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY, answer);

			SendDailyUpdate(session);
		}

		/// <summary>The weekly event's day is waiting: not taken today and the week not done.</summary>
		static bool WeeklyWaits(Account account)
		{
			return account.lastWeekly != DateTime.Today && WeekCount(account) < WEEK_DAYS;
		}

		/// <summary>The weekly event's days of this week: the count starts again on Monday.</summary>
		static byte WeekCount(Account account)
		{
			return account.lastWeekly >= NextMonday().AddDays(-7) ? account.weeklyCount : (byte)0;
		}

		static DateTime NextMonday()
		{
			DateTime today = DateTime.Today;
			return today.AddDays(7 - ((int)today.DayOfWeek + 6) % 7);
		}

		static bool TakenToday(Account account)
		{
			return account.lastAttendance == DateTime.Today;
		}

		/// <summary>The days attended this month: the count starts again with a new month.</summary>
		static byte MonthCount(Account account)
		{
			DateTime today = DateTime.Today;
			if (account.lastAttendance.Year != today.Year || account.lastAttendance.Month != today.Month)
				return 0;
			return account.attendanceCount;
		}

		/// <summary>The days of the month still to come, today's among them while it is not taken.</summary>
		static int RemainDays(Account account)
		{
			DateTime today = DateTime.Today;
			int days = DateTime.DaysInMonth(today.Year, today.Month) - today.Day;
			return TakenToday(account) ? days : days + 1;
		}

		/// <summary>The gift table's row of a month's day, or null.</summary>
		static int[] GiftRow(int month, int day)
		{
			return TableRow(GIFT_TABLE, month, day, 6);
		}

		/// <summary>The row of a table whose first two fields are key and day, its first fields, or null.</summary>
		static int[] TableRow(string table, int key, int day, int fieldCount)
		{
			foreach (string line in File.ReadAllLines(FindTable(table)))
			{
				if (line.StartsWith("#"))
					continue;
				string[] fields = line.Split('\t');
				int[] row = new int[fieldCount];
				for (int i = 0; i < row.Length && i < fields.Length; ++i)
					int.TryParse(fields[i], out row[i]);
				if (row[0] == key && row[1] == day)
					return row;
			}
			return null;
		}

		/// <summary>A client table beside the server or in the tree's src.</summary>
		internal static string FindTable(string table)
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					foreach (string path in new[] { Path.Combine(dir.FullName, "Resources", "Table", table), Path.Combine(dir.FullName, "src", "Resources", "Table", table) })
					{
						if (File.Exists(path))
							return path;
					}
				}
			}
			throw new FileNotFoundException(table);
		}
	}
}
