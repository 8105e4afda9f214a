// Stands in for the game's server (not part of the game): the lobby's hot time and attendance,
// R_HOTTIME_INFO, R_ATTENDANCE_INFO and R_DAILY_UPDATE_ATTENDANCE, answered the way the client's
// MainMenuSceneProtocol.OnRecv_A_HOTTIME_INFO and GProtocol.OnRecv_A_ATTENDANCE_INFO and
// OnRecv_A_DAILY_UPDATE_ATTENDANCE read them. The day's reward is taken once a day.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class Attendance
	{
		public const byte TAKEN = 0;
		public const byte ALREADY_TAKEN = 1;

		/// <summary>The day's reward: an item and points.</summary>
		public const int REWARD_ITEM = 72000001;
		public const int REWARD_ITEM_COUNT = 1;
		public const long REWARD_POINT = 1000;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_HOTTIME_INFO] = OnHotTimeInfo;
			handlers[PROTOCOL_TYPE.R_ATTENDANCE_INFO] = OnAttendanceInfo;
			handlers[PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE] = OnDailyAttendance;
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
			Answer answer = new Answer();
			answer.Write(account.attendanceCount);				// last index
			answer.Write((byte)0);								// reset hour
			answer.Write((byte)1);								// continuous logins
			answer.Write(account.attendanceCount);				// accumulated logins
			answer.Write(account.attendanceCount);				// attendance day
			answer.Write(TakenToday(account) ? (byte)0 : (byte)1);	// the day's reward can be taken
			answer.Write(1);									// attendance id
			session.Send(PROTOCOL_TYPE.A_ATTENDANCE_INFO, answer);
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

			account.attendanceCount++;
			account.lastAttendance = DateTime.Today;
			account.point += REWARD_POINT;
			Console.WriteLine("attendance " + account.userID + " day " + account.attendanceCount);

			answer.Write(TAKEN);
			answer.Write(account.attendanceCount);
			answer.Write(REWARD_ITEM);							// two reward slots
			answer.Write(REWARD_ITEM_COUNT);
			answer.Write(0);
			answer.Write(0);
			answer.Write(account.point);
			answer.Write(account.cash);
			answer.Write(account.mileage);
			answer.Write((byte)0);								// logins left
			session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE, answer);
		}

		static bool TakenToday(Account account)
		{
			return account.lastAttendance == DateTime.Today;
		}
	}
}
