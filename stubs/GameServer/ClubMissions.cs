// Stands in for the game's club server (not part of the game): the club missions and their rewards
// (R_CLUB_MISSION_INFO, R_CLUB_MISSION_REWARD, R_CLUB_WEEKLY_MISSION_REWARD), the club war (R_SERVER_EVENT_INFO:
// its season and whether the club takes part; R_CLUB_BATTLE_INFO: the clubs ranked by war point, the members'
// part; R_CLUB_BATTLE_REWARD: the reward of a season that ended) and the prices of the club buffs, the way
// GProtocol.OnRecv_A_CLUB_MISSION_INFO, OnRead_ClubMissionReward, OnRecv_A_SERVER_EVENT_INFO,
// OnRecv_A_CLUB_BATTLE_INFO and OnRecv_A_CLUB_BATTLE_REWARD read them. The mission, buff and reward rows are
// those of src/Resources/Table/MissionClubDailyTBL.txt, MissionClubWeeklyData.txt, ClubBuff.txt,
// ClubBattleDefineTBL.txt, ClubBattlePointBonusRatioTBL.txt, ClubBattleRankingReward.txt and ClubBattleRewardTBL.txt.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class ClubMissions
	{
		public class Row
		{
			public int uID;
			public int condition;			// reached at this progress
			public int rewardItem;
			public int rewardCount;
			public Func<ClubEntry, Account, int> progress;
		}

		public const int MISSION_EXP = 50;	// club exp of a mission reward
		public const int EXTRA_ITEM = 71000001;	// the club's extra reward of a mission: one a club level

		const byte NOT_IN_CLUB = 1;
		const byte NOT_COMPLETE = 2;		// nothing reached that is not taken yet

		// MissionClubDailyTBL rows: take the daily gift; have two members.
		public static readonly List<Row> dailies = new List<Row>
		{
			new Row { uID = 1, condition = 1, rewardItem = 72000001, rewardCount = 1, progress = (club, account) => club.attended.ContainsKey(account) && club.attended[account] == DateTime.UtcNow.Date ? 1 : 0 },
			new Row { uID = 2, condition = 2, rewardItem = 71000001, rewardCount = 1, progress = (club, account) => club.members.Count },
		};

		// MissionClubWeeklyData rows: take two daily mission rewards this week; have two members.
		public static readonly List<Row> weeklies = new List<Row>
		{
			new Row { uID = 101, condition = 2, rewardItem = 72000001, rewardCount = 3, progress = (club, account) => TakenSince(club, account, dailies, WeekStart()) },
			new Row { uID = 102, condition = 2, rewardItem = 71000001, rewardCount = 2, progress = (club, account) => club.members.Count },
		};

		// ClubBuff rows: the club point a buff costs.
		static readonly Dictionary<int, int> buffPrices = new Dictionary<int, int> { { 1, 50 }, { 2, 80 }, { 3, 150 } };
		// ClubBuff rows: remainTime, how long a buff lasts once switched on.
		public const int BUFF_SECONDS = 86400;

		// ClubBattleDefineTBL: the least members of a club in the war, the least point of a member's reward.
		public const int JOIN_MEMBERS = 2;
		const int DEFAULT_REWARD_POINT = 100;
		// ClubBattlePointBonusRatioTBL: the bonus percent of the club's point by its members in the war.
		static readonly Dictionary<int, int> bonusRatios = new Dictionary<int, int> { { 2, 5 }, { 3, 10 }, { 4, 15 }, { 5, 20 } };
		// ClubBattleRankingReward (the club's rank from, to, its items) and ClubBattleRewardTBL (the member's point from, to, its items).
		static readonly int[][] rankRewards = { new[] { 1, 1, 71000001, 3, 72000001, 5 }, new[] { 2, 3, 71000001, 2, 72000001, 3 }, new[] { 4, 100, 72000001, 2 } };
		static readonly int[][] pointRewards = { new[] { 100, 499, 72000001, 1 }, new[] { 500, 999999, 72000001, 2, 71000001, 1 } };

		/// <summary>A season's reward waiting for a member: the season, the club's rank and the member's point.</summary>
		class WarReward
		{
			public int season;
			public int rank;
			public int point;
		}

		static readonly Random random = new Random();
		static int warSeason;				// the season of the club war that runs: the week
		static DateTime warSeasonEnd;
		static readonly Dictionary<Account, WarReward> warRewards = new Dictionary<Account, WarReward>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_CLUB_MISSION_INFO] = OnInfo;
			handlers[PROTOCOL_TYPE.R_CLUB_MISSION_REWARD] = (session, request) => OnReward(session, request, dailies, PROTOCOL_TYPE.A_CLUB_MISSION_REWARD);
			handlers[PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD] = (session, request) => OnReward(session, request, weeklies, PROTOCOL_TYPE.A_CLUB_WEEKLY_MISSION_REWARD);
			handlers[PROTOCOL_TYPE.R_SERVER_EVENT_INFO] = OnEventInfo;
			handlers[PROTOCOL_TYPE.R_CLUB_BATTLE_INFO] = OnWarInfo;
			handlers[PROTOCOL_TYPE.R_CLUB_BATTLE_REWARD] = OnWarReward;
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

		static DateTime WeekStart()
		{
			DateTime today = DateTime.UtcNow.Date;
			return today.AddDays(-(int)today.DayOfWeek);
		}

		static Dictionary<int, DateTime> Taken(ClubEntry club, Account account)
		{
			Dictionary<int, DateTime> taken;
			if (club.missionsTaken.TryGetValue(account, out taken) == false)
				club.missionsTaken[account] = taken = new Dictionary<int, DateTime>();
			return taken;
		}

		// How many of the rows' rewards the member took since the day.
		static int TakenSince(ClubEntry club, Account account, List<Row> rows, DateTime since)
		{
			Dictionary<int, DateTime> taken = Taken(club, account);
			return rows.FindAll(x => taken.ContainsKey(x.uID) && taken[x.uID] >= since).Count;
		}

		// A daily mission's reward is taken again the next day, a weekly one the next week.
		static bool IsTaken(ClubEntry club, Account account, Row row)
		{
			DateTime day;
			return Taken(club, account).TryGetValue(row.uID, out day) && day >= (dailies.Contains(row) ? DateTime.UtcNow.Date : WeekStart());
		}

		static void OnInfo(Session session, PacketRead request)
		{
			ClubEntry club = session.account != null ? Club.Of(session.account) : null;
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write(NOT_IN_CLUB);
				session.Send(PROTOCOL_TYPE.A_CLUB_MISSION_INFO, answer);
				return;
			}
			lock (club)
			{
				answer.Write(Club.OK);
				answer.Write(SecondsTo(DateTime.UtcNow.Date.AddDays(1)));	// daily missions reset
				answer.Write(SecondsTo(WeekStart().AddDays(7)));			// weekly ones
				foreach (List<Row> rows in new[] { dailies, weeklies })
				{
					answer.Write((byte)rows.Count);
					foreach (Row row in rows)
					{
						answer.Write(row.uID);
						answer.Write(row.progress(club, session.account));
						answer.Write(IsTaken(club, session.account, row));
					}
				}
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_MISSION_INFO, answer);
		}

		// The rewards of the reached missions not taken yet; the club gains exp, the player the items by mail.
		static void OnReward(Session session, PacketRead request, List<Row> rows, PROTOCOL_TYPE answerType)
		{
			byte count = request.ReadByte();
			List<int> uIDs = new List<int>(count);
			for (int i = 0; i < count; ++i)
				uIDs.Add(request.ReadInt32());

			ClubEntry club = session.account != null ? Club.Of(session.account) : null;
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write(NOT_IN_CLUB);
				session.Send(answerType, answer);
				return;
			}
			List<Row> given = new List<Row>();
			lock (club)
			{
				foreach (Row row in rows)
				{
					if (uIDs.Contains(row.uID) && row.progress(club, session.account) >= row.condition && IsTaken(club, session.account, row) == false)
						given.Add(row);
				}
				foreach (Row row in given)
					Taken(club, session.account)[row.uID] = DateTime.UtcNow.Date;
			}
			if (given.Count == 0)
			{
				answer.Write(NOT_COMPLETE);
				session.Send(answerType, answer);
				return;
			}
			lock (club)
			{
				club.exp += MISSION_EXP * given.Count;
				answer.Write(Club.OK);
				answer.Write((byte)given.Count);
				foreach (Row row in given)
				{
					answer.Write(row.uID);
					answer.Write(row.rewardItem);
					answer.Write(row.rewardCount);
					answer.Write(EXTRA_ITEM);
					answer.Write((int)club.level);
					Mail.Give(session.account, row.rewardItem, row.rewardCount);
					Mail.Give(session.account, EXTRA_ITEM, club.level);
				}
				answer.Write(MISSION_EXP * given.Count);
				answer.Write(club.level);
				answer.Write(club.clubPoint);
				answer.Write(session.account.point);
				answer.Write(-1L);		// cash: unchanged
			}
			session.Send(answerType, answer);
		}

		static bool TakesPart(ClubEntry club)
		{
			return club.members.Count >= JOIN_MEMBERS;
		}

		static int WarPointOf(ClubEntry club)
		{
			int point = 0;
			foreach (int memberPoint in club.warPoints.Values)
				point += memberPoint;
			return point;
		}

		static int BonusOf(ClubEntry club)
		{
			int ratio;
			return bonusRatios.TryGetValue(club.warPoints.Count, out ratio) ? WarPointOf(club) * ratio / 100 : 0;
		}

		// The clubs in the war, best first.
		static List<ClubEntry> Ranked()
		{
			List<ClubEntry> ranked = Club.All().FindAll(x => x.warPoints.Count > 0);
			ranked.Sort((a, b) => (WarPointOf(b) + BonusOf(b)).CompareTo(WarPointOf(a) + BonusOf(a)));
			return ranked;
		}

		/// <summary>
		/// Ends the club war's season: each member of a club in it gets the reward of the club's rank and of
		/// the member's point, and the next season starts. The season of the week ends when the week does.
		/// </summary>
		public static void EndWarSeason()
		{
			lock (warRewards)
			{
				List<ClubEntry> ranked = Ranked();
				for (int i = 0; i < ranked.Count; ++i)
				{
					lock (ranked[i])
					{
						foreach (KeyValuePair<Account, int> pair in ranked[i].warPoints)
							warRewards[pair.Key] = new WarReward { season = warSeason, rank = i + 1, point = pair.Value };
						ranked[i].warPoints.Clear();
					}
				}
				++warSeason;
				warSeasonEnd = WeekStart().AddDays(7);
			}
		}

		// The season that runs; the one of a week gone by ends first.
		static void RunWarSeason()
		{
			lock (warRewards)
			{
				if (warSeason == 0)
				{
					warSeason = (DateTime.UtcNow.DayOfYear + 6) / 7;
					warSeasonEnd = WeekStart().AddDays(7);
				}
				else if (DateTime.UtcNow >= warSeasonEnd)
					EndWarSeason();
			}
		}

		// The club war's season: its number, the seconds it still runs and whether the player's club takes part.
		static void OnEventInfo(Session session, PacketRead request)
		{
			RunWarSeason();
			ClubEntry club = session.account != null ? Club.Of(session.account) : null;
			Answer answer = new Answer();
			answer.Write(warSeason);
			answer.Write(SecondsTo(warSeasonEnd));
			answer.Write(club != null && TakesPart(club) ? (byte)1 : (byte)0);
			answer.Write((byte)0);		// auction: no ticket event
			answer.Write((byte)0);		// auction: no sale event
			session.Send(PROTOCOL_TYPE.A_SERVER_EVENT_INFO, answer);
		}

		// The club war of this season: the clubs in it ranked by war point and the members' part. A club
		// with enough members takes part; each member's point is drawn once a season (the stand-in's play of
		// the war). Written as the client keeps them: a club's rank, its members in the war and all its
		// members, its point and its bonus; a member's rank and point.
		static void OnWarInfo(Session session, PacketRead request)
		{
			request.ReadInt32();		// club key
			ClubEntry mine = session.account != null ? Club.Of(session.account) : null;
			Answer answer = new Answer();
			if (mine == null)
			{
				answer.Write(NOT_IN_CLUB);
				session.Send(PROTOCOL_TYPE.A_CLUB_BATTLE_INFO, answer);
				return;
			}
			RunWarSeason();
			foreach (ClubEntry club in Club.All())
			{
				lock (club)
				{
					if (TakesPart(club) == false)
						continue;
					foreach (Account member in club.members)
					{
						if (club.warPoints.ContainsKey(member) == false)
							lock (random)
								club.warPoints[member] = random.Next(1, 1000);
					}
				}
			}
			List<ClubEntry> ranked = Ranked();
			bool rewardWaits;
			lock (warRewards)
				rewardWaits = warRewards.ContainsKey(session.account);

			answer.Write(Club.OK);
			answer.Write(rewardWaits ? (byte)1 : (byte)0);
			answer.Write(warSeason - 1);
			answer.Write(warSeason);
			answer.Write((byte)ranked.Count);
			for (int i = 0; i < ranked.Count; ++i)
			{
				ClubEntry club = ranked[i];
				lock (club)
				{
					answer.Write(club.clubKey);
					answer.Write((byte)0);		// camp
					answer.Write(club.emblemKey);
					answer.Write(club.nation);
					answer.Write(club.level);
					answer.Write(i + 1);
					answer.Write(club.name);
					WriteWarClub(answer, club);
				}
			}
			lock (mine)
			{
				List<KeyValuePair<Account, int>> members = new List<KeyValuePair<Account, int>>(mine.warPoints);
				members.Sort((a, b) => b.Value.CompareTo(a.Value));
				answer.Write((byte)members.Count);
				for (int i = 0; i < members.Count; ++i)
				{
					answer.Write(members[i].Key.userKey);
					answer.Write(i + 1);
					answer.Write((long)members[i].Value);
				}
				answer.Write(ranked.IndexOf(mine) + 1);		// 0: not ranked
				WriteWarClub(answer, mine);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_BATTLE_INFO, answer);
		}

		static void WriteWarClub(Answer answer, ClubEntry club)
		{
			answer.Write((byte)club.warPoints.Count);
			answer.Write((byte)club.members.Count);
			answer.Write((long)(WarPointOf(club) + BonusOf(club)));
			answer.Write((long)BonusOf(club));
		}

		// The reward of the season that ended, once: the items of the club's rank and of the member's point, by mail.
		static void OnWarReward(Session session, PacketRead request)
		{
			WarReward reward = null;
			lock (warRewards)
			{
				if (session.account != null && warRewards.TryGetValue(session.account, out reward))
					warRewards.Remove(session.account);
			}
			Answer answer = new Answer();
			if (reward == null)
			{
				answer.Write((byte)1);		// no reward waits
				session.Send(PROTOCOL_TYPE.A_CLUB_BATTLE_REWARD, answer);
				return;
			}
			answer.Write(Club.OK);
			answer.Write(reward.season);
			WriteRewardItems(session.account, answer, Array.Find(rankRewards, x => x[0] <= reward.rank && reward.rank <= x[1]));
			WriteRewardItems(session.account, answer, reward.point >= DEFAULT_REWARD_POINT ? Array.Find(pointRewards, x => x[0] <= reward.point && reward.point <= x[1]) : null);
			session.Send(PROTOCOL_TYPE.A_CLUB_BATTLE_REWARD, answer);
		}

		static void WriteRewardItems(Account account, Answer answer, int[] row)
		{
			int count = row != null ? (row.Length - 2) / 2 : 0;
			answer.Write((byte)count);
			for (int i = 0; i < count; ++i)
			{
				answer.Write(row[2 + i * 2]);
				answer.Write(row[3 + i * 2]);
				Mail.Give(account, row[2 + i * 2], row[3 + i * 2]);
			}
		}
	}
}
