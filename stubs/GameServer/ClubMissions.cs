// Stands in for the game's club server (not part of the game): the club missions and their rewards
// (R_CLUB_MISSION_INFO, R_CLUB_MISSION_REWARD), the club war (R_CLUB_BATTLE_INFO: the clubs ranked by war
// point, the members' part) and the prices of the club buffs, the way GProtocol.OnRecv_A_CLUB_MISSION_INFO,
// OnRead_ClubMissionReward and OnRecv_A_CLUB_BATTLE_INFO read them. The mission ids and buff ids are the
// rows of src/Resources/Table/MissionClubDailyTBL.txt and ClubBuff.txt.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class ClubMissions
	{
		public class Daily
		{
			public int uID;
			public int condition;			// reached at this progress
			public int rewardItem;
			public int rewardCount;
			public Func<ClubEntry, Account, int> progress;
		}

		public const int POINT_ITEM = 1;	// ItemKind: point
		public const int MISSION_EXP = 50;	// club exp of a mission reward

		const byte NOT_COMPLETE = 1;

		// MissionClubDailyTBL rows: take the daily gift; have two members.
		public static readonly List<Daily> dailies = new List<Daily>
		{
			new Daily { uID = 1, condition = 1, rewardItem = POINT_ITEM, rewardCount = 300, progress = (club, account) => club.attended.ContainsKey(account) && club.attended[account] == DateTime.UtcNow.Date ? 1 : 0 },
			new Daily { uID = 2, condition = 2, rewardItem = POINT_ITEM, rewardCount = 500, progress = (club, account) => club.members.Count },
		};

		// ClubBuff rows: the club point a buff costs.
		static readonly Dictionary<int, int> buffPrices = new Dictionary<int, int> { { 1, 50 }, { 2, 80 }, { 3, 150 } };

		static readonly Random random = new Random();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_CLUB_MISSION_INFO] = OnInfo;
			handlers[PROTOCOL_TYPE.R_CLUB_MISSION_REWARD] = OnReward;
			handlers[PROTOCOL_TYPE.R_CLUB_BATTLE_INFO] = OnWarInfo;
		}

		/// <summary>The club point a buff costs; -1 for a buff not sold.</summary>
		public static int BuffPrice(int buffID)
		{
			int price;
			return buffPrices.TryGetValue(buffID, out price) ? price : -1;
		}

		static int SecondsTo(DateTime when)
		{
			return (int)(when - DateTime.UtcNow).TotalSeconds;
		}

		static void OnInfo(Session session, PacketRead request)
		{
			ClubEntry club = session.account != null ? Club.Of(session.account) : null;
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write((byte)95);		// not in a club
				session.Send(PROTOCOL_TYPE.A_CLUB_MISSION_INFO, answer);
				return;
			}
			DateTime today = DateTime.UtcNow.Date;
			lock (club)
			{
				answer.Write(Club.OK);
				answer.Write(SecondsTo(today.AddDays(1)));		// daily missions reset
				answer.Write(SecondsTo(today.AddDays(7 - (int)today.DayOfWeek)));	// weekly ones
				answer.Write((byte)dailies.Count);
				foreach (Daily daily in dailies)
				{
					answer.Write(daily.uID);
					answer.Write(daily.progress(club, session.account));
					answer.Write(club.missionsTaken.Contains(daily.uID * 100000 + session.account.userKey));
				}
				answer.Write((byte)0);		// weekly missions
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_MISSION_INFO, answer);
		}

		// The rewards of the reached missions not taken yet; the club gains exp, the player the items.
		static void OnReward(Session session, PacketRead request)
		{
			byte count = request.ReadByte();
			List<int> uIDs = new List<int>(count);
			for (int i = 0; i < count; ++i)
				uIDs.Add(request.ReadInt32());

			ClubEntry club = session.account != null ? Club.Of(session.account) : null;
			Answer answer = new Answer();
			List<Daily> given = new List<Daily>();
			if (club != null)
			{
				lock (club)
				{
					foreach (Daily daily in dailies)
					{
						int key = daily.uID * 100000 + session.account.userKey;
						if (uIDs.Contains(daily.uID) && daily.progress(club, session.account) >= daily.condition && club.missionsTaken.Add(key))
							given.Add(daily);
					}
				}
			}
			if (given.Count == 0)
			{
				answer.Write(NOT_COMPLETE);
				session.Send(PROTOCOL_TYPE.A_CLUB_MISSION_REWARD, answer);
				return;
			}
			lock (club)
			{
				club.exp += MISSION_EXP * given.Count;
				answer.Write(Club.OK);
				answer.Write((byte)given.Count);
				foreach (Daily daily in given)
				{
					answer.Write(daily.uID);
					answer.Write(daily.rewardItem);
					answer.Write(daily.rewardCount);
					answer.Write(0);		// no added reward
					answer.Write(0);
					if (daily.rewardItem == POINT_ITEM)
						session.account.point += daily.rewardCount;
				}
				answer.Write(MISSION_EXP * given.Count);
				answer.Write(club.level);
				answer.Write(club.clubPoint);
				answer.Write(session.account.point);
				answer.Write(-1L);		// cash: unchanged
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_MISSION_REWARD, answer);
		}

		// The club war of this week: every club in it ranked by war point, the members' part in it.
		static void OnWarInfo(Session session, PacketRead request)
		{
			request.ReadInt32();		// club key
			ClubEntry mine = session.account != null ? Club.Of(session.account) : null;
			Answer answer = new Answer();
			if (mine == null)
			{
				answer.Write((byte)1);		// not in a club
				session.Send(PROTOCOL_TYPE.A_CLUB_BATTLE_INFO, answer);
				return;
			}
			List<ClubEntry> ranked = Club.All();
			foreach (ClubEntry club in ranked)
			{
				lock (club)
				{
					// A club takes part once its war point is drawn for the week: the stand-in's play of the war.
					if (club.warPoint == 0)
						lock (random)
							club.warPoint = random.Next(1, 1000);
				}
			}
			ranked.Sort((a, b) => b.warPoint.CompareTo(a.warPoint));
			int season = (DateTime.UtcNow.DayOfYear + 6) / 7;

			answer.Write(Club.OK);
			answer.Write((byte)0);			// the season runs: no reward to take
			answer.Write(season - 1);
			answer.Write(season);
			answer.Write((byte)ranked.Count);
			foreach (ClubEntry club in ranked)
			{
				answer.Write(club.clubKey);
				answer.Write((byte)0);		// camp
				answer.Write(club.emblemKey);
				answer.Write(club.nation);
				answer.Write(club.level);
				answer.Write(club.warPoint);
				answer.Write(club.name);
				answer.Write((byte)1);		// in the war
				answer.Write((byte)1);		// wars played
				answer.Write(0L);			// ready
				answer.Write(0L);			// start
			}
			lock (mine)
			{
				answer.Write((byte)mine.members.Count);
				int share = mine.warPoint / Math.Max(1, mine.members.Count);
				foreach (Account member in mine.members)
				{
					answer.Write(member.userKey);
					answer.Write(share);
					answer.Write(0L);
				}
				answer.Write(mine.warPoint);
			}
			answer.Write((byte)1);
			answer.Write((byte)1);
			answer.Write(0L);
			answer.Write(0L);
			session.Send(PROTOCOL_TYPE.A_CLUB_BATTLE_INFO, answer);
		}
	}
}
