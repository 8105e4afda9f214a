// Stands in for the game's server (not part of the game): the mission lobby and the daily missions,
// R_MISSION_LOBBY_INFO, R_DAILY_MISSION_INFO and R_DAILY_MISSION_REWARD, answered the way the
// client's GProtocol.OnRecv_A_MISSION_LOBBY_INFO, OnRecv_A_DAILY_MISSION_INFO and
// OnRecv_A_DAILY_MISSION_REWARD read them. The day's missions are the rows of the client's
// mission_daily_data table (UIDs 1 to 4, 4 the finishing one); a new player has done the first
// two. A reward is given only for a mission that is done and not yet rewarded.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class Mission
	{
		public const byte OK = 0;
		public const byte NOT_COMPLETE = 1;

		const byte DOING = 0;			// the client's MissionDailyData.STATE_DOING
		const byte COMPLETE = 1;
		const byte REWARD = 2;

		const int FINISH_UID = 4;

		// The rewards of the table's rows, by UID.
		static readonly Dictionary<int, int> rewardItems = new Dictionary<int, int> { { 1, 72000001 }, { 2, 72000001 }, { 3, 71000001 }, { 4, 72000001 } };

		static readonly Dictionary<Account, Dictionary<int, byte>> progress = new Dictionary<Account, Dictionary<int, byte>>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_MISSION_LOBBY_INFO] = OnLobbyInfo;
			handlers[PROTOCOL_TYPE.R_DAILY_MISSION_INFO] = OnDailyInfo;
			handlers[PROTOCOL_TYPE.R_DAILY_MISSION_REWARD] = OnDailyReward;
		}

		static Dictionary<int, byte> Of(Account account)
		{
			Dictionary<int, byte> states;
			if (progress.TryGetValue(account, out states) == false)
			{
				states = new Dictionary<int, byte> { { 1, COMPLETE }, { 2, COMPLETE }, { 3, DOING }, { FINISH_UID, DOING } };
				progress.Add(account, states);
			}
			return states;
		}

		static int CountComplete(Dictionary<int, byte> states)
		{
			int count = 0;
			foreach (byte state in states.Values)
			{
				if (state == COMPLETE)
					++count;
			}
			return count;
		}

		static int CountRewarded(Dictionary<int, byte> states)
		{
			int count = 0;
			foreach (byte state in states.Values)
			{
				if (state == REWARD)
					++count;
			}
			return count;
		}

		/// <summary>Rewards waiting: daily missions done, no achievements, no collections.</summary>
		static void OnLobbyInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			lock (progress)
				answer.Write((short)CountComplete(Of(session.account)));
			answer.Write((short)0);
			answer.Write((short)0);
			session.Send(PROTOCOL_TYPE.A_MISSION_LOBBY_INFO, answer);
		}

		static void OnDailyInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write(OK);
			lock (progress)
			{
				Dictionary<int, byte> states = Of(session.account);
				answer.Write((byte)states.Count);
				foreach (KeyValuePair<int, byte> mission in states)
				{
					answer.Write(mission.Key);
					answer.Write((byte)0);				// info index
					answer.Write(mission.Value);
				}
				WriteEvent(answer, states, true);
				Console.WriteLine("daily missions " + session.account.userID + " " + CountComplete(states) + " done");
			}
			session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_INFO, answer);
		}

		// The event mission counts the rewarded missions; its reward is not served here.
		static void WriteEvent(Answer answer, Dictionary<int, byte> states, bool full)
		{
			answer.Write(DOING);
			if (full)
				answer.Write((byte)states.Count);		// to reach
			answer.Write((byte)CountRewarded(states));
			if (full)
			{
				answer.Write(0);						// no event reward
				answer.Write(0);
			}
		}

		static void OnDailyReward(Session session, PacketRead request)
		{
			byte asked = request.ReadByte();
			List<int> uids = new List<int>();
			for (int i = 0; i < asked; ++i)
				uids.Add(request.ReadInt32());

			Account account = session.account;
			Answer answer = new Answer();
			lock (progress)
			{
				Dictionary<int, byte> states = Of(account);
				byte state;
				if (uids.Count == 0 || uids.Exists(x => states.TryGetValue(x, out state) == false || state != COMPLETE))
				{
					Console.WriteLine("daily mission reward " + account.userID + " not complete");
					answer.Write(NOT_COMPLETE);
					session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_REWARD, answer);
					return;
				}
				foreach (int uid in uids)
					states[uid] = REWARD;
				if (states[FINISH_UID] == DOING && CountRewarded(states) == states.Count - 1)
					states[FINISH_UID] = COMPLETE;

				answer.Write(OK);
				answer.Write((byte)uids.Count);
				foreach (int uid in uids)
					answer.Write(uid);
				answer.Write((byte)uids.Count);			// the items given: inventory slot, item
				foreach (int uid in uids)
				{
					answer.Write(Mail.NewInvenUID());
					answer.Write(rewardItems[uid]);
				}
				WriteEvent(answer, states, false);
				answer.Write(account.point);
				answer.Write(account.cash);
				answer.Write(account.mileage);
				Console.WriteLine("daily mission reward " + account.userID + " " + uids.Count);
			}
			session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_REWARD, answer);
		}
	}
}
