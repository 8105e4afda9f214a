// Stands in for the game's server (not part of the game): the mission lobby and the daily missions,
// R_MISSION_LOBBY_INFO, R_DAILY_MISSION_INFO and R_DAILY_MISSION_REWARD, answered the way the
// client's GProtocol.OnRecv_A_MISSION_LOBBY_INFO, OnRecv_A_DAILY_MISSION_INFO and
// OnRecv_A_DAILY_MISSION_REWARD read them. The day's missions are the rows of the client's
// mission_daily_data table (UIDs 1 to 4, 4 the finishing one); a new player has done the first
// two. A reward is given only for a mission that is done and not yet rewarded, the row's item to the
// account (Upgrade.GiveItem: cash as cash). The day's event
// (R_DAILY_MISSION_EVENT_REWARD) is done once EVENT_COUNT missions are rewarded; its reward, taken
// once a day, goes to the mailbox, as the client takes only the goods from the answer.
// Achievements, R_ACHIEVEMENT_INFO and R_ACHIEVEMENT_REWARD (OnRecv_A_ACHIEVEMENT_*): the rows of
// the client's MissionAchievementTBL, five steps each; a step's reward is given once its condition
// is reached, the steps in order. The client takes only the goods from the answer, so a reward
// item goes to the mailbox.
// The trophy room, R_TROPHY_INFO and R_TROPHY_RANKING_LIST (OnRecv_A_TROPHY_*): the rows of the
// client's TrophyTBL; a team that has been made holds trophy 1, and the other parts of the server
// award theirs with AwardTrophy. A trophy's ranking lists the server's teams that hold it, most
// first; one that no team holds is answered as trophy 0.
// The collection, R_COLLECTION_REWARD (OnRecv_A_COLLECTION_REWARD): the series of the client's
// Collectiontbl and CollectionListtbl; a series' reward is given once, when the cards sent are the
// account's own and hold every player of the series. The reward goes to the mailbox.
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

		public const int EVENT_COUNT = 2;
		public const int EVENT_ITEM = 71000001;
		public const int EVENT_ITEM_COUNT = 1;

		static readonly Dictionary<Account, DateTime> eventTaken = new Dictionary<Account, DateTime>();

		// The client's daily mission table: by UID, its reward item (field 5) and count (6).
		const string DAILY_TABLE = "mission_daily_data.txt";

		static readonly Dictionary<Account, Dictionary<int, byte>> progress = new Dictionary<Account, Dictionary<int, byte>>();

		public const byte NOT_REACHED = 1;		// the client's 952005
		public const byte ALL_TAKEN = 2;		// the client's 952006

		class AchievementRow
		{
			public int[] conditions;
			public int[] rewardItems;
			public int[] rewardCounts;
		}

		// The rows of the client's MissionAchievementTBL.
		static readonly Dictionary<int, AchievementRow> achievementRows = new Dictionary<int, AchievementRow>
		{
			{ 3010101, new AchievementRow { conditions = new[] { 1, 3, 5, 10, 20 }, rewardItems = new[] { 72000001, 72000001, 71000001, 72000001, 71000001 }, rewardCounts = new[] { 1, 2, 1, 3, 2 } } },
			{ 3010102, new AchievementRow { conditions = new[] { 1, 5, 10, 20, 50 }, rewardItems = new[] { 72000001, 72000001, 72000001, 71000001, 71000001 }, rewardCounts = new[] { 1, 2, 3, 1, 2 } } },
		};

		/// <summary>An achievement's count so far and the steps whose rewards were taken.</summary>
		public class AchievementState
		{
			public int progress;
			public byte clearLevel;
		}

		static readonly Dictionary<Account, Dictionary<int, AchievementState>> achievements = new Dictionary<Account, Dictionary<int, AchievementState>>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_MISSION_LOBBY_INFO] = OnLobbyInfo;
			handlers[PROTOCOL_TYPE.R_DAILY_MISSION_INFO] = OnDailyInfo;
			handlers[PROTOCOL_TYPE.R_DAILY_MISSION_REWARD] = OnDailyReward;
			handlers[PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD] = OnEventReward;
			handlers[PROTOCOL_TYPE.R_ACHIEVEMENT_INFO] = OnAchievementInfo;
			handlers[PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD] = OnAchievementReward;
			handlers[PROTOCOL_TYPE.R_TROPHY_INFO] = OnTrophyInfo;
			handlers[PROTOCOL_TYPE.R_COLLECTION_REWARD] = OnCollectionReward;
			handlers[PROTOCOL_TYPE.R_TROPHY_RANKING_LIST] = OnTrophyRanking;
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

		/// <summary>A new player has played three games and made no friend yet.</summary>
		public static Dictionary<int, AchievementState> AchievementsOf(Account account)
		{
			lock (achievements)
			{
				Dictionary<int, AchievementState> states;
				if (achievements.TryGetValue(account, out states) == false)
				{
					states = new Dictionary<int, AchievementState>();
					states.Add(3010101, new AchievementState { progress = 3 });
					states.Add(3010102, new AchievementState { progress = 0 });
					achievements.Add(account, states);
				}
				return states;
			}
		}

		static bool Reached(int uid, AchievementState state)
		{
			return state.clearLevel < 5 && achievementRows[uid].conditions[state.clearLevel] <= state.progress;
		}

		/// <summary>Rewards waiting: daily missions done, achievement steps reached, no collections.</summary>
		static void OnLobbyInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			lock (progress)
				answer.Write((short)CountComplete(Of(session.account)));
			int reached = 0;
			lock (achievements)
			{
				foreach (KeyValuePair<int, AchievementState> a in AchievementsOf(session.account))
				{
					if (Reached(a.Key, a.Value))
						++reached;
				}
			}
			answer.Write((short)reached);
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
				WriteEvent(answer, session.account, states, true);
				Console.WriteLine("daily missions " + session.account.userID + " " + CountComplete(states) + " done");
			}
			session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_INFO, answer);
		}

		static byte EventState(Account account, Dictionary<int, byte> states)
		{
			DateTime day;
			if (eventTaken.TryGetValue(account, out day) && day == DateTime.Today)
				return REWARD;
			return CountRewarded(states) >= EVENT_COUNT ? COMPLETE : DOING;
		}

		// The event mission counts the rewarded missions.
		static void WriteEvent(Answer answer, Account account, Dictionary<int, byte> states, bool full)
		{
			answer.Write(EventState(account, states));
			if (full)
				answer.Write((byte)EVENT_COUNT);		// to reach
			answer.Write((byte)Math.Min(EVENT_COUNT, CountRewarded(states)));
			if (full)
			{
				answer.Write(EVENT_ITEM);
				answer.Write(EVENT_ITEM_COUNT);
			}
		}

		static void OnEventReward(Session session, PacketRead request)
		{
			Account account = session.account;
			Answer answer = new Answer();
			lock (progress)
			{
				if (EventState(account, Of(account)) != COMPLETE)
				{
					Console.WriteLine("daily mission event reward " + account.userID + " not complete");
					answer.Write(NOT_COMPLETE);
					session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD, answer);
					return;
				}
				eventTaken[account] = DateTime.Today;
				Mail.Give(account, EVENT_ITEM, EVENT_ITEM_COUNT);
				answer.Write(OK);
				answer.Write(EVENT_ITEM);
				answer.Write(EVENT_ITEM_COUNT);
				answer.Write(account.point);
				answer.Write(account.cash);
				answer.Write(account.mileage);
				Console.WriteLine("daily mission event reward " + account.userID);
			}
			session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD, answer);
		}

		static void OnAchievementInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			lock (achievements)
			{
				Dictionary<int, AchievementState> states = AchievementsOf(session.account);
				answer.Write((byte)states.Count);
				foreach (KeyValuePair<int, AchievementState> a in states)
				{
					answer.Write(a.Key);
					answer.Write(a.Value.progress);
					answer.Write(a.Value.clearLevel);
				}
			}
			session.Send(PROTOCOL_TYPE.A_ACHIEVEMENT_INFO, answer);
		}

		/// <summary>Each entry takes the achievement's next step when reached (the client's level is the one it saw).</summary>
		static void OnAchievementReward(Session session, PacketRead request)
		{
			byte asked = request.ReadByte();
			List<int> uids = new List<int>();
			for (int i = 0; i < asked; ++i)
			{
				uids.Add(request.ReadInt32());
				request.ReadByte();						// level
			}

			Account account = session.account;
			Answer answer = new Answer();
			lock (achievements)
			{
				Dictionary<int, AchievementState> states = AchievementsOf(account);
				AchievementState state;
				byte refused = 0;
				foreach (int uid in uids)
				{
					if (states.TryGetValue(uid, out state) == false || (state.clearLevel < 5 && Reached(uid, state) == false))
						refused = NOT_REACHED;
					else if (state.clearLevel >= 5 && refused == 0)
						refused = ALL_TAKEN;
				}
				if (uids.Count == 0 || refused != 0)
				{
					Console.WriteLine("achievement reward " + account.userID + " refused " + refused);
					answer.Write(uids.Count == 0 ? NOT_REACHED : refused);
					session.Send(PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD, answer);
					return;
				}

				List<int> taken = new List<int>();
				List<byte> levels = new List<byte>();
				foreach (int uid in uids)
				{
					state = states[uid];
					if (Reached(uid, state) == false)
						continue;
					taken.Add(uid);
					levels.Add(state.clearLevel);
					++state.clearLevel;
				}
				answer.Write(OK);
				answer.Write((byte)taken.Count);
				for (int i = 0; i < taken.Count; ++i)
				{
					answer.Write(taken[i]);
					answer.Write(levels[i]);
				}
				answer.Write((byte)taken.Count);
				for (int i = 0; i < taken.Count; ++i)
				{
					AchievementRow row = achievementRows[taken[i]];
					answer.Write(row.rewardItems[levels[i]]);
					answer.Write(row.rewardCounts[levels[i]]);
					Mail.Give(account, row.rewardItems[levels[i]], row.rewardCounts[levels[i]]);
				}
				answer.Write(account.point);
				answer.Write(account.cash);
				answer.Write(account.mileage);
				Console.WriteLine("achievement reward " + account.userID + " " + taken.Count);
			}
			session.Send(PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD, answer);
		}

		const int TEAM_TROPHY = 1;

		static readonly Dictionary<Account, Dictionary<int, int>> trophies = new Dictionary<Account, Dictionary<int, int>>();

		/// <summary>The trophies an account holds, by UID: count.</summary>
		public static Dictionary<int, int> TrophiesOf(Account account)
		{
			lock (trophies)
			{
				Dictionary<int, int> held;
				if (trophies.TryGetValue(account, out held) == false)
				{
					held = new Dictionary<int, int>();
					trophies.Add(account, held);
				}
				if (account.hasTeam && held.ContainsKey(TEAM_TROPHY) == false)
					held.Add(TEAM_TROPHY, 1);
				return held;
			}
		}

		public static void AwardTrophy(Account account, int uid)
		{
			lock (trophies)
			{
				Dictionary<int, int> held = TrophiesOf(account);
				int count;
				held.TryGetValue(uid, out count);
				held[uid] = count + 1;
			}
		}

		/// <summary>The holders of a trophy among a server's accounts, most first.</summary>
		static List<KeyValuePair<Account, int>> Holders(Accounts accounts, int uid)
		{
			List<KeyValuePair<Account, int>> holders = new List<KeyValuePair<Account, int>>();
			foreach (KeyValuePair<Account, Dictionary<int, int>> a in trophies)
			{
				int count;
				if (accounts.Holds(a.Key) && a.Value.TryGetValue(uid, out count) && 0 < count)
					holders.Add(new KeyValuePair<Account, int>(a.Key, count));
			}
			holders.Sort((x, y) => y.Value.CompareTo(x.Value));
			return holders;
		}

		static int RankOf(Session session, int uid)
		{
			return Holders(session.server.accounts, uid).FindIndex(x => x.Key == session.account) + 1;
		}

		/// <summary>Each trophy held: UID, the holder's rank, the count held.</summary>
		static void OnTrophyInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			lock (trophies)
			{
				Dictionary<int, int> held = TrophiesOf(session.account);
				answer.Write((byte)held.Count);
				foreach (KeyValuePair<int, int> t in held)
				{
					answer.Write(t.Key);
					answer.Write(RankOf(session, t.Key));
					answer.Write(t.Value);
				}
				Console.WriteLine("trophies " + session.account.userID + " " + held.Count);
			}
			session.Send(PROTOCOL_TYPE.A_TROPHY_INFO, answer);
		}

		static void OnTrophyRanking(Session session, PacketRead request)
		{
			int uid = request.ReadInt32();
			Answer answer = new Answer();
			lock (trophies)
			{
				int count;
				TrophiesOf(session.account).TryGetValue(uid, out count);
				List<KeyValuePair<Account, int>> holders = Holders(session.server.accounts, uid);
				if (holders.Count == 0)
					uid = 0;							// a trophy no one holds has no ranking
				answer.Write(uid);
				answer.Write(RankOf(session, uid));
				answer.Write(count);
				answer.Write((byte)holders.Count);
				for (int i = 0; i < holders.Count; ++i)
				{
					Account holder = holders[i].Key;
					answer.Write(uid);
					answer.Write(i + 1);
					answer.Write(holder.userKey);
					answer.Write(holder.teamNo);
					answer.Write(holder.nation);
					answer.Write((byte)1);				// division
					answer.Write(holder.teamName);
					answer.Write(holders[i].Value);
				}
			}
			session.Send(PROTOCOL_TYPE.A_TROPHY_RANKING_LIST, answer);
		}

		class CollectionRow
		{
			public int[] playerIDs;
			public int rewardItem;
			public int rewardCount;
		}

		// The series of the client's Collectiontbl and CollectionListtbl.
		static readonly Dictionary<int, CollectionRow> collectionRows = new Dictionary<int, CollectionRow>
		{
			{ 1, new CollectionRow { playerIDs = new[] { 100001, 100002 }, rewardItem = 72000001, rewardCount = 5 } },
			{ 2, new CollectionRow { playerIDs = new[] { 100003, 100101 }, rewardItem = 71000001, rewardCount = 2 } },
		};

		public const byte COLLECTION_NOT_COMPLETE = 1;		// the client's 953003
		public const byte COLLECTION_TAKEN = 2;

		static readonly Dictionary<Account, List<int>> collectionsTaken = new Dictionary<Account, List<int>>();

		public static List<int> CollectionsTakenOf(Account account)
		{
			lock (collectionsTaken)
			{
				List<int> taken;
				if (collectionsTaken.TryGetValue(account, out taken) == false)
				{
					taken = new List<int>();
					collectionsTaken.Add(account, taken);
				}
				return taken;
			}
		}

		static void OnCollectionReward(Session session, PacketRead request)
		{
			int collectionID = request.ReadInt32();
			byte count = request.ReadByte();
			List<int> cardUIDs = new List<int>();
			for (int i = 0; i < count; ++i)
				cardUIDs.Add(request.ReadInt32());

			Account account = session.account;
			List<int> playerIDs = new List<int>();
			foreach (Team.Card card in Team.Of(account).cards)
			{
				if (cardUIDs.Contains(card.uid))
					playerIDs.Add(card.playerID);
			}

			Answer answer = new Answer();
			lock (collectionsTaken)
			{
				CollectionRow row;
				List<int> taken = CollectionsTakenOf(account);
				byte result = OK;
				if (collectionRows.TryGetValue(collectionID, out row) == false || Array.Exists(row.playerIDs, x => playerIDs.Contains(x) == false))
					result = COLLECTION_NOT_COMPLETE;
				else if (taken.Contains(collectionID))
					result = COLLECTION_TAKEN;
				answer.Write(result);
				if (result == OK)
				{
					taken.Add(collectionID);
					Mail.Give(account, row.rewardItem, row.rewardCount);
					answer.Write(collectionID);
				}
				Console.WriteLine("collection reward " + account.userID + " " + collectionID + " " + result);
			}
			session.Send(PROTOCOL_TYPE.A_COLLECTION_REWARD, answer);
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
					int[] row = Ability.Row(DAILY_TABLE, uid);
					Upgrade.Item stack = Upgrade.GiveItem(account, row[5], row[6]);
					answer.Write(stack != null ? stack.uid : 0);
					answer.Write(row[5]);
				}
				WriteEvent(answer, account, states, false);
				answer.Write(account.point);
				answer.Write(account.cash);
				answer.Write(account.mileage);
				Console.WriteLine("daily mission reward " + account.userID + " " + uids.Count);
			}
			session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_REWARD, answer);
		}
	}
}
