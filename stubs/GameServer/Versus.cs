// Stands in for the game's server (not part of the game): the versus mode's R_VERSUS_INFO and
// R_VERSUS_HISTORY (each answered with the mode's info, its history and the week's reward),
// R_VERSUS_TICKET, R_VERSUS_AI_JOIN, R_VERSUS_RANKING_USER and
// R_VERSUS_PLAYER_RECORD, and the events E_VERSUS_MATCHING, E_VERSUS_MATCHSTART and
// E_VERSUS_WEEKLY_REWARD, answered the way the client's GProtocol.OnRecv_* read them. The server
// plays the opponent's side from a team it keeps: team 101 of the client's Player table. A joined
// match is played on the match server (MatchServer.cs), which E_VERSUS_MATCHING names: each side's
// runs are drawn (PlayOut), the result goes into the account's history and rank points.
// The friendly match's R_EXERCISE_INVITE_SEND and its cancel: the invitation goes to the friend's own
// session (Friendly.cs), whose join or decline answers the inviter with E_EXERCISE_INFO or
// E_EXERCISE_INVITE_DENY; a friend who is not online is refused at once.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GameServer
{
	public static class Versus
	{
		public const byte OK = 0;
		public const byte NO_TICKET = 1;
		public const byte NO_MATCH = 2;
		public const int TURN_INNINGS = 9;
		const byte TOP = 0, BOTTOM = 1;		// InningType
		const byte OPPONENT_TEAM_NO = 1;
		const byte P_OUTS = 1, P_RUNS = 9;		// PitcherRecord.Type

		// The kept team's players of the Player table: id and main position (PlayerPosition: DH 0,
		// C 2 .. RF 9, SP 10, RP 11, CP 12).
		static readonly int[,] opponentPlayers = {
			{ 100001, 10 }, { 100002, 10 }, { 100003, 11 }, { 100004, 12 },
			{ 100005, 2 }, { 100006, 3 }, { 100007, 4 }, { 100008, 5 }, { 100009, 6 },
			{ 100010, 7 }, { 100011, 8 }, { 100012, 9 }, { 100013, 0 } };
		internal const byte SP = 10, RP = 11, CP = 12, NO_POSITION = 13;
		public const int MAX_TICKET = 5;

		/// <summary>The opponent team the server keeps: the Player table's team 101.</summary>
		public const int OPPONENT_TEAM = 101;
		public const string OPPONENT_NAME = "Team 101";

		// A match's result byte, seen from home as the client's eMatchResult reads it: the home side
		// won 1 (HomeWin), lost 0 (AwayWin), drawn 2.
		public const byte WIN = 1;
		public const byte LOSE = 0;
		public const byte DRAW = 2;
		// The client's TrophyTBL row of versus (type 2): a ranked match won (MatchServer).
		public const int VERSUS_TROPHY = 2;
		public const int START_POINT = 1000;
		const int POINT_STEP = 20;

		// The kept team's rank points, for the ranking list.
		public const int OPPONENT_POINT = 1010;

		// The cards a match's reward pick is drawn from (item, count).
		internal static readonly int[,] pickCards = { { 72000001, 2 }, { 71000001, 1 } };
		// RewardInfo.Type of a reward by the week's point rank.
		const byte POINT_RANK_REWARD = 1;
		// The rank kind of the weekly reward table's rows by the point rank (eRankKind.UserRank + 1).
		const int USER_RANK_KIND = 1;

		public class Game
		{
			public short home;
			public short away;
			public byte result;
			public int rankPoint;		// the points after the game
			public int pointChange;		// the points the game gave or took
			public DateTime day = DateTime.Today;
		}

		/// <summary>A turn match against the kept team: the user plays away (the top halves).</summary>
		public class TurnMatch
		{
			public uint id;
			public byte inning = 1;				// the inning to play next
			public readonly List<short[]> innings = new List<short[]>();	// runs: the user's, the kept team's
			public short latestInningScore;
			public byte turnRuns;				// the user's runs in the half being played
			public byte awayBatter;
			public byte homeBatter;
			public bool over;
			// The records (player id, type, value summed over the turns) of the away pitchers, away batters,
			// home pitchers and home batters, the plays and the pitchers of record, as the turns' ends sent
			// them; the kept team's halves add to the away pitchers (OnTurnInningEnd).
			public readonly List<int[]>[] records = { new List<int[]>(), new List<int[]>(), new List<int[]>(), new List<int[]>() };
			public readonly List<int[]> situations = new List<int[]>();
			public int winPitcher, savePitcher, losePitcher;
			public short userScore { get { short s = 0; foreach (short[] i in innings) s += i[0]; return s; } }
			public short otherScore { get { short s = 0; foreach (short[] i in innings) s += i[1]; return s; } }
		}

		public class Data
		{
			public int rankPoint = START_POINT;
			public readonly List<Game> games = new List<Game>();
			public int tickets = MAX_TICKET;
			public readonly List<TurnMatch> turnMatches = new List<TurnMatch>();
			public TurnMatch playing;
			public int activePoint;
			public readonly int[] weeklyRecord = new int[8];
			public int turnCount;
		}

		static readonly ConditionalWeakTable<Account, Data> datas = new ConditionalWeakTable<Account, Data>();
		static readonly Random random = new Random();
		static int lastResultNo;

		public static Data Of(Account account)
		{
			lock (datas)
				return datas.GetOrCreateValue(account);
		}

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_VERSUS_INFO] = OnHistory;
			handlers[PROTOCOL_TYPE.R_VERSUS_HISTORY] = OnHistory;
			handlers[PROTOCOL_TYPE.R_VERSUS_TICKET] = OnTicket;
			handlers[PROTOCOL_TYPE.R_VERSUS_AI_JOIN] = OnAiJoin;
			handlers[PROTOCOL_TYPE.R_VERSUS_JOIN] = OnJoin;
			handlers[PROTOCOL_TYPE.R_VERSUS_CANCEL] = OnCancel;
			handlers[PROTOCOL_TYPE.R_VERSUS_RANKING_USER] = OnRankingUser;
			handlers[PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD] = OnPlayerRecord;
			handlers[PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO] = OnTurnUserInfo;
			handlers[PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY] = OnTurnMatchPlay;
			handlers[PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END] = OnTurnEnd;
			handlers[PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END] = OnTurnInningEnd;
			handlers[PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO] = OnTurnMatchInfo;
			handlers[PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE] = OnTurnPlayerChange;
			handlers[PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND] = OnInviteSend;
			handlers[PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL] = OnInviteCancel;
		}

		/// <summary>The mode's info (SendInfo), its history: the account's games against the kept team
		/// (newest first) and the day's points; then, once the week has games, the week's reward as they stand.</summary>
		static void OnHistory(Session session, PacketRead request)
		{
			SendHistory(session, request.ReadByte());
			// A kept friend sees the player in versus and invites it to a friendly match (Friendly.cs).
			Friendly.InviteFromFriend(session);
		}

		/// <summary>The info, the history and the week's reward as OnHistory answers them; also sent
		/// after each ranked match's result (MatchServer.cs), so the record and the money follow it.</summary>
		internal static void SendHistory(Session session, byte versusType)
		{
			SendInfo(session, versusType);
			Data data = Of(session.account);
			int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
			Answer answer = new Answer();
			lock (data)
			{
				answer.Write(versusType);
				answer.Write(today);
				answer.Write(data.games.Count);
				int count = Math.Min(data.games.Count, 10);
				answer.Write((byte)count);
				for (int i = 0; i < count; i++)
					WriteMatchPoint(answer, data.games[data.games.Count - 1 - i]);
				answer.Write((byte)1);
				answer.Write(today);
				answer.Write(data.rankPoint);
			}
			session.Send(PROTOCOL_TYPE.A_VERSUS_HISTORY, answer);

			SendWeeklyReward(session, versusType);
		}

		// The versus season is the week (Monday on), as the week's reward counts it.
		static DateTime WeekStart { get { return DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7)); } }

		/// <summary>The mode's info as the client's OnRecv_A_VERSUS_INFO reads it: the tickets kept, the
		/// points, the rank the ranking list gives and last week's (by the points after its last game;
		/// 0 without one), then the season's games: wins, losses, draws, the wins in a row now and the
		/// most. The user plays home, so a game's WIN is the user's.</summary>
		static void SendInfo(Session session, byte versusType)
		{
			Data data = Of(session.account);
			DateTime weekStart = WeekStart;
			Answer answer = new Answer();
			lock (data)
			{
				List<Game> week = data.games.FindAll(g => g.day >= weekStart);
				Game lastWeek = data.games.FindLast(g => g.day < weekStart && g.day >= weekStart.AddDays(-7));
				int run = 0, most = 0;
				foreach (Game game in week)
				{
					run = game.result == WIN ? run + 1 : 0;
					most = Math.Max(most, run);
				}
				answer.Write(versusType);
				answer.Write(data.tickets);
				answer.Write(0);						// special tickets
				answer.Write(data.rankPoint);
				answer.Write(data.rankPoint >= OPPONENT_POINT ? 1 : 2);
				answer.Write(lastWeek == null ? 0 : lastWeek.rankPoint >= OPPONENT_POINT ? 1 : 2);
				answer.Write(week.FindAll(g => g.result == WIN).Count);
				answer.Write(week.FindAll(g => g.result == LOSE).Count);
				answer.Write(week.FindAll(g => g.result == DRAW).Count);
				answer.Write(run);
				answer.Write(most);
			}
			session.Send(PROTOCOL_TYPE.A_VERSUS_INFO, answer);
		}

		static void WriteMatchPoint(Answer answer, Game game)
		{
			answer.Write(OPPONENT_TEAM);
			answer.Write(OPPONENT_NAME);
			answer.Write((byte)0);
			answer.Write(game.home);
			answer.Write(game.away);
			answer.Write(game.result);
			answer.Write(game.pointChange);
			answer.Write((byte)0);
		}

		/// <summary>The week's reward from the week's games the server keeps: the week's number (its
		/// season), its games, the points after them and the rank they hold; once the games reach the
		/// count VersusDefine.txt asks for a reward, the items of that rank's row of
		/// VersusWeeklyResultReward.txt; then the account's money. Nothing while the week has no game.</summary>
		static void SendWeeklyReward(Session session, byte versusType)
		{
			Data data = Of(session.account);
			DateTime weekStart = WeekStart;
			int playCount, rankPoint;
			lock (data)
			{
				playCount = data.games.FindAll(g => g.day >= weekStart).Count;
				rankPoint = data.rankPoint;
			}
			if (playCount == 0)
				return;
			int rank = rankPoint >= OPPONENT_POINT ? 1 : 2;
			int[] reward = null;
			if (playCount >= Season.TableRows("VersusDefine.txt")[0][6])
				reward = Season.TableRows("VersusWeeklyResultReward.txt").Find(row => row[0] == versusType + 1 && row[1] == USER_RANK_KIND && row[2] <= rank && rank <= row[3]);

			Answer answer = new Answer();
			answer.Write(System.Globalization.ISOWeek.GetWeekOfYear(DateTime.Today));
			answer.Write(versusType);
			answer.Write(rankPoint);
			answer.Write(playCount);
			answer.Write(0);
			answer.Write(rank);
			answer.Write(0);						// the successive, homerun and strike out ranks
			answer.Write(0);
			answer.Write(0);
			List<int[]> items = new List<int[]>();
			for (int i = 6; reward != null && i + 1 < reward.Length; i += 2)
			{
				if (reward[i] != 0)
					items.Add(new[] { reward[i], reward[i + 1] });
			}
			answer.Write((byte)items.Count);
			foreach (int[] item in items)
			{
				answer.Write(item[0]);
				answer.Write(item[1]);
				answer.Write(POINT_RANK_REWARD);
			}
			answer.Write(session.account.point);
			answer.Write((byte)0);
			session.Send(PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD, answer);
		}

		/// <summary>The rank list: the account and the kept team by their points, best first.</summary>
		static void OnRankingUser(Session session, PacketRead request)
		{
			byte versusType = request.ReadByte();
			byte rankType = request.ReadByte();
			int myPoint;
			lock (Of(session.account))
				myPoint = Of(session.account).rankPoint;
			bool first = myPoint >= OPPONENT_POINT;

			Answer answer = new Answer();
			answer.Write(versusType);
			answer.Write(rankType);
			answer.Write((byte)2);
			WriteRank(answer, first ? 1 : 2, myPoint, session.account.userKey, session.account.teamNo, session.account.teamName);
			WriteRank(answer, first ? 2 : 1, OPPONENT_POINT, 0, 0, OPPONENT_NAME);
			session.Send(PROTOCOL_TYPE.A_VERSUS_RANKING_USER, answer);
		}

		static void WriteRank(Answer answer, int ranking, int point, int userIndex, byte teamNo, string teamName)
		{
			answer.Write(ranking);
			answer.Write(point);
			answer.Write(ranking);
			answer.Write(userIndex);
			answer.Write((byte)0);
			answer.Write(teamNo);
			answer.Write((byte)0);
			answer.Write(teamName);
		}

		/// <summary>The players' records in the versus games: each card's games played (the
		/// first value), the account's games so far; no rival records.</summary>
		static void OnPlayerRecord(Session session, PacketRead request)
		{
			Team.Data team = Team.Of(session.account);
			int games;
			lock (Of(session.account))
				games = Of(session.account).games.Count;
			Answer answer = new Answer();
			lock (team)
			{
				answer.Write((byte)team.cards.Count);
				foreach (Team.Card card in team.cards)
				{
					answer.Write(card.uid);
					answer.Write((byte)1);
					for (int i = 0; i < 18; i++)
						answer.Write((short)(i == 0 ? games : 0));
				}
			}
			answer.Write((byte)0);
			session.Send(PROTOCOL_TYPE.A_VERSUS_PLAYER_RECORD, answer);
		}

		/// <summary>Takes the client's refilled count, up to the maximum.</summary>
		static void OnTicket(Session session, PacketRead request)
		{
			int count = request.ReadInt32();
			Data data = Of(session.account);
			lock (data)
				data.tickets = count > MAX_TICKET ? MAX_TICKET : count;
			Answer answer = new Answer();
			answer.Write(OK);
			answer.Write(MAX_TICKET);
			answer.Write(data.tickets);
			session.Send(PROTOCOL_TYPE.A_VERSUS_TICKET, answer);
		}

		/// <summary>Joins the computer opponent at once: the join's answer, the match found against the
		/// kept team, then the match start with the tickets left; the match is played out here. No
		/// ticket left: NO_TICKET and nothing else.</summary>
		static void OnAiJoin(Session session, PacketRead request)
		{
			Join(session, request, PROTOCOL_TYPE.A_VERSUS_AI_JOIN);
		}

		/// <summary>A ranked join: no other user waits here, so the kept team is the opponent found.</summary>
		static void OnJoin(Session session, PacketRead request)
		{
			Join(session, request, PROTOCOL_TYPE.A_VERSUS_JOIN);
		}

		/// <summary>The match is found at once, so there is no search left to cancel.</summary>
		static void OnCancel(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write(OK);
			session.Send(PROTOCOL_TYPE.A_VERSUS_CANCEL, answer);
		}

		static void Join(Session session, PacketRead request, PROTOCOL_TYPE answerType)
		{
			byte roster = request.ReadByte();
			byte versusType = request.ReadByte();
			byte rule = request.ReadByte();
			byte inning = request.ReadByte();

			Data data = Of(session.account);
			int tickets;
			lock (data)
			{
				tickets = data.tickets;
				if (tickets > 0)
					data.tickets = --tickets;
				else
					tickets = -1;
			}

			Answer join = new Answer();
			join.Write(tickets < 0 ? NO_TICKET : OK);
			session.Send(answerType, join);
			if (tickets < 0)
				return;

			// The match found: its id and the match server that plays it (MatchServer.cs).
			int matchID = Interlocked.Increment(ref lastResultNo);
			Answer matching = new Answer();
			matching.Write(versusType);
			matching.Write(matchID);
			matching.WriteA(session.LocalEndPoint.Address.ToString());
			matching.Write((ushort)MatchServer.Open(session, matchID, versusType, rule));
			session.Send(PROTOCOL_TYPE.E_VERSUS_MATCHING, matching);

			Answer start = new Answer();
			start.Write(tickets);
			start.Write(0);
			session.Send(PROTOCOL_TYPE.E_VERSUS_MATCHSTART, start);
		}

		/// <summary>Turn versus: the week (number, active point, records, turns played, time left),
		/// the running matches against the kept team and the finished ones, newest first.</summary>
		static void OnTurnUserInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				if (data.turnMatches.Exists(m => m.over == false) == false)
					NewTurnMatch(session.account, data);

				answer.Write(1);
				answer.Write(data.activePoint);
				for (int i = 0; i < data.weeklyRecord.Length; i++)
					answer.Write(data.weeklyRecord[i]);
				answer.Write(data.turnCount);
				answer.Write(7 * 24 * 60 * 60);

				List<TurnMatch> running = data.turnMatches.FindAll(m => m.over == false);
				answer.Write((byte)running.Count);
				foreach (TurnMatch match in running)
				{
					WriteTurnMatchHead(answer, session.account, match);
					answer.Write(match.latestInningScore);
					answer.Write(OPPONENT_NAME);
					answer.Write(OPPONENT_TEAM_NO);
					answer.Write((byte)0);
					answer.Write(match.inning);
					answer.Write(TOP);
					answer.Write(24.0 * 60 * 60);
					answer.Write(TOP);
				}

				List<TurnMatch> history = data.turnMatches.FindAll(m => m.over);
				int count = Math.Min(history.Count, 10);
				answer.Write((byte)count);
				for (int i = 0; i < count; i++)
				{
					WriteTurnMatchHead(answer, session.account, history[history.Count - 1 - i]);
					answer.Write(OPPONENT_NAME);
					answer.Write(OPPONENT_TEAM_NO);
					answer.Write((byte)0);
				}
			}
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO, answer);
		}

		// The user plays away (the top halves), the kept team home.
		static void WriteTurnMatchHead(Answer answer, Account account, TurnMatch match)
		{
			answer.Write((int)match.id);
			answer.Write(account.userKey);
			answer.Write(0);
			answer.Write(match.userScore);
			answer.Write(match.otherScore);
		}

		static TurnMatch NewTurnMatch(Account account, Data data)
		{
			TurnMatch match = new TurnMatch();
			match.id = (uint)(account.userKey * 1000 + data.turnMatches.Count + 1);
			data.turnMatches.Add(match);
			return match;
		}

		/// <summary>Starts the user's turn: matchIDx 0 (with the matching flag) opens a new match
		/// against the kept team, another id continues that running match. The answer is the match's
		/// full load: both sides' players, the innings played and the user's half to play. An id
		/// that is not a running match is refused with NO_MATCH.</summary>
		static void OnTurnMatchPlay(Session session, PacketRead request)
		{
			byte isMatching = request.ReadByte();
			request.ReadByte();						// roster
			uint matchIDx = request.ReadUInt32();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				TurnMatch match = matchIDx == 0 && isMatching != 0 ? NewTurnMatch(session.account, data)
					: data.turnMatches.Find(m => m.id == matchIDx && m.over == false);
				if (match == null)
				{
					answer.Write(NO_MATCH);
					session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY, answer);
					return;
				}
				data.playing = match;

				answer.Write(OK);
				answer.Write((byte)(match.innings.Count == 0 ? 1 : 0));	// 0: a match continued
				answer.Write((int)match.id);
				answer.Write(match.inning);
				answer.Write(TOP);
				answer.Write((byte)0);				// outs
				answer.Write((byte)0);				// strikes
				answer.Write((byte)0);				// balls
				WriteTurnTeams(answer, session.account);
				for (int i = 0; i < 5 + 5; i++)
					answer.Write(0);				// team abilities, away then home
				answer.Write(0);					// away uniform
				answer.Write(0);					// home uniform
				WriteNoStaff(answer);
				for (int i = 0; i < 4; i++)
					answer.Write(0);				// pitching and batting power, away then home
				answer.Write(match.awayBatter);
				answer.Write(match.homeBatter);
				answer.Write((byte)0);				// away starter
				answer.Write((byte)0);				// home starter
				answer.Write((byte)0);				// hold conditions
				answer.Write((byte)0);
				answer.Write(0);					// pitch counts
				answer.Write(0);
				answer.Write(data.activePoint);
				WriteInningScores(answer, match);
				WriteTurnPlayers(answer, session.account, true);
				WriteTurnPlayers(answer, session.account, false);
				answer.Write((byte)0);				// stats, away then home
				answer.Write((byte)0);
				answer.Write((byte)0);				// changes, away then home
				answer.Write((byte)0);
				for (int i = 0; i < 4; i++)
					answer.Write((byte)0);			// records
				answer.Write((byte)0);				// situations
				for (int i = 0; i < 3 * 2; i++)
					answer.Write(0);				// runners on the bases: none
			}
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY, answer);
		}

		static void WriteTurnTeams(Answer answer, Account account)
		{
			answer.Write(account.teamName);
			answer.Write(OPPONENT_NAME);
			answer.Write(account.userKey);
			answer.Write(0);
			answer.Write(account.teamNo);
			answer.Write(OPPONENT_TEAM_NO);
			answer.Write(account.nation);
			answer.Write((byte)0);
		}

		static void WriteNoStaff(Answer answer)
		{
			for (int side = 0; side < 2; side++)
			{
				for (int i = 0; i < 3; i++)
				{
					answer.Write(0);
					answer.Write(0);
					answer.Write((byte)0);
				}
			}
			answer.Write((byte)0);
			answer.Write((byte)0);
		}

		static void WriteInningScores(Answer answer, TurnMatch match)
		{
			answer.Write((short)(match.innings.Count * 2));
			for (int i = 0; i < match.innings.Count; i++)
			{
				answer.Write((byte)(i + 1));
				answer.Write(TOP);
				answer.Write(match.innings[i][0]);
				answer.Write((byte)(i + 1));
				answer.Write(BOTTOM);
				answer.Write(match.innings[i][1]);
			}
		}

		/// <summary>A side as OnRead_A_TURNVERSUS_MATCH_P_LIST reads it: the user's lineup, or the
		/// kept team's players of the Player table.</summary>
		static void WriteTurnPlayers(Answer answer, Account account, bool isUser)
		{
			List<int[]> side = Side(account, isUser);

			answer.Write((byte)side.Count);
			foreach (int[] p in side)
			{
				bool isPitcher = IsPitcher(p);
				answer.Write(p[0]);
				answer.Write(p[1]);
				answer.Write((byte)1);					// enchant
				answer.Write(0);						// skill
				answer.Write((byte)1);					// rank
				answer.Write((byte)(isPitcher ? p[2] : NO_POSITION));	// pitching position
				answer.Write((byte)(isPitcher ? p[3] : 0));				// pitching order
				answer.Write((byte)(isPitcher ? NO_POSITION : p[2]));	// fielding position
				answer.Write((byte)(isPitcher ? 9 : p[3]));				// batting order
				for (int i = 0; i < 6; i++)
					answer.Write(0);					// equipment
				answer.Write((ushort)100);				// stamina
				answer.Write((byte)2);					// condition
				answer.Write((byte)0);					// play style
			}
		}

		internal static bool IsPitcher(int[] p)
		{
			return p[2] == SP || p[2] == RP || p[2] == CP;
		}

		/// <summary>A side's players (unique id, player id, position, index): the user's lineup, or
		/// the kept team's players of the Player table.</summary>
		internal static List<int[]> Side(Account account, bool isUser)
		{
			List<int[]> side = new List<int[]>();		// unique id, player id, position, index
			if (isUser)
			{
				Team.Data team = Team.Of(account);
				lock (team)
				{
					foreach (Team.Slot slot in team.lineup)
					{
						Team.Card card = team.cards.Find(c => c.uid == slot.uid);
						if (card != null)
							side.Add(new[] { card.uid, card.playerID, slot.position, slot.index });
					}
				}
			}
			if (side.Count == 0)
			{
				int batter = 0, pitcher = 0;
				for (int i = 0; i < opponentPlayers.GetLength(0); i++)
				{
					bool isPitcher = opponentPlayers[i, 1] >= SP;
					side.Add(new[] { i + 1, opponentPlayers[i, 0], opponentPlayers[i, 1], isPitcher ? pitcher++ : batter++ });
				}
			}
			return side;
		}

		/// <summary>The user's half is over: its runs and the next batter are kept for the inning's
		/// end, its records, plays and pitchers of record for the match's record. No answer.</summary>
		static void OnTurnEnd(Session session, PacketRead request)
		{
			byte runs = request.ReadByte();
			request.ReadByte();						// outs
			request.ReadByte();						// strikes
			request.ReadByte();						// balls
			request.ReadByte();						// pitcher stamina
			request.ReadInt32();					// pitch count
			byte batter = request.ReadByte();
			int win = request.ReadInt32(), save = request.ReadInt32(), lose = request.ReadInt32();
			List<int[]>[] records = new List<int[]>[4];
			for (int i = 0; i < records.Length; i++)
			{
				records[i] = new List<int[]>();
				for (int count = request.ReadByte(); count > 0; count--)
					records[i].Add(new[] { request.ReadInt32(), request.ReadByte(), request.ReadByte() });
			}
			// A play: player id, inning, inning type, situation, enchant, position, index, overall,
			// extra value, rank.
			List<int[]> situations = new List<int[]>();
			for (int count = request.ReadByte(); count > 0; count--)
			{
				int[] play = new int[10];
				play[0] = request.ReadInt32();
				for (int i = 1; i < play.Length; i++)
					play[i] = request.ReadByte();
				situations.Add(play);
			}

			Data data = Of(session.account);
			lock (data)
			{
				if (data.playing == null)
					return;
				data.playing.turnRuns = runs;
				data.playing.awayBatter = batter;
				data.playing.winPitcher = win;
				data.playing.savePitcher = save;
				data.playing.losePitcher = lose;
				for (int i = 0; i < records.Length; i++)
				{
					foreach (int[] row in records[i])
						AddRecord(data.playing.records[i], row[0], row[1], row[2]);
				}
				data.playing.situations.AddRange(situations);
			}
		}

		// A record kept with its match: a player's value of a type adds to what the turns before gave.
		internal static void AddRecord(List<int[]> records, int playerID, int type, int value)
		{
			int[] kept = records.Find(r => r[0] == playerID && r[1] == type);
			if (kept == null)
				records.Add(new[] { playerID, type, value });
			else
				kept[2] += value;
		}

		/// <summary>The inning's end: the user's half as the turn's end reported it, then the kept
		/// team's half drawn here (0 to 3 runs). The turn's active points are 10 a run and 5 for the
		/// turn. After the last inning, or when the client ends the game, the match is over: a win
		/// or a loss goes into the week's record and the match into the finished ones. An id that
		/// is not a running match is refused with NO_MATCH.</summary>
		static void OnTurnInningEnd(Session session, PacketRead request)
		{
			uint matchIDx = request.ReadUInt32();
			byte isGameEnd = request.ReadByte();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				TurnMatch match = data.turnMatches.Find(m => m.id == matchIDx && m.over == false);
				if (match == null)
				{
					answer.Write(NO_MATCH);
					session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END, answer);
					return;
				}

				short other;
				lock (random)
					other = (short)random.Next(4);
				match.innings.Add(new[] { match.turnRuns, other });
				// The kept team's half against the user's starter: its three outs, its runs.
				AddRecord(match.records[0], StartingPitcher(session.account), P_OUTS, 3);
				if (other > 0)
					AddRecord(match.records[0], StartingPitcher(session.account), P_RUNS, other);
				match.latestInningScore = match.turnRuns;
				int activeAdd = match.turnRuns * 10 + 5;
				match.turnRuns = 0;
				match.inning++;
				match.over = isGameEnd != 0 || match.inning > TURN_INNINGS;
				data.activePoint += activeAdd;
				data.turnCount++;
				Console.WriteLine("turn versus " + match.id + " inning " + (match.inning - 1) + " runs " + match.innings[match.innings.Count - 1][0] + "-" + other
					+ ": score " + match.userScore + "-" + match.otherScore + (isGameEnd != 0 || match.inning > TURN_INNINGS ? " over" : ""));

				int win = 0, lose = 0;
				if (match.over)
				{
					data.playing = null;
					win = match.userScore > match.otherScore ? 1 : 0;
					lose = match.userScore < match.otherScore ? 1 : 0;
					data.weeklyRecord[0] += win;
					data.weeklyRecord[2] += lose;
				}

				answer.Write(OK);
				answer.Write((byte)(match.over ? 1 : 0));
				answer.Write(activeAdd);
				answer.Write(win);
				answer.Write(0);					// the win's score gap
				answer.Write(lose);
				for (int i = 0; i < 5; i++)
					answer.Write(0);				// streaks, strike outs, bunts, throwing errors
				answer.Write(match.over ? Upgrade.EarnTrainingPoint(session.account, win != 0) : 0);	// training points, at the match's end
				answer.Write(0);					// reward info
				answer.Write((byte)0);				// reward items
				answer.Write(session.account.point);
				answer.Write(0);					// event ratio
				answer.Write((byte)0);				// trophies
			}
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END, answer);
		}

		/// <summary>A match's record (running or finished): the teams, both sides' players, the records,
		/// plays and pitchers of record kept with it and the score of each inning played. An unknown id
		/// is refused with NO_MATCH.</summary>
		static void OnTurnMatchInfo(Session session, PacketRead request)
		{
			uint matchIDx = request.ReadUInt32();
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				TurnMatch match = data.turnMatches.Find(m => m.id == matchIDx);
				if (match == null)
				{
					answer.Write(NO_MATCH);
					session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO, answer);
					return;
				}

				answer.Write(OK);
				answer.Write((int)match.id);
				answer.Write((byte)(match.over ? 1 : 0));
				answer.Write(match.inning);
				answer.Write(TOP);
				WriteTurnTeams(answer, session.account);
				answer.Write((byte)0);				// starters
				answer.Write((byte)0);
				for (int i = 0; i < 4; i++)
					answer.Write(0);				// powers
				WriteTurnPlayers(answer, session.account, true);
				WriteTurnPlayers(answer, session.account, false);
				WriteTurnRecords(answer, match.records[1]);	// away batters
				WriteTurnRecords(answer, match.records[2]);	// home pitchers
				answer.Write((byte)0);				// away changes
				WriteTurnRecords(answer, match.records[3]);	// home batters
				answer.Write((byte)0);				// home changes
				WriteTurnRecords(answer, match.records[0]);	// away pitchers
				answer.Write((byte)match.situations.Count);
				for (int i = 0; i < match.situations.Count; i++)
				{
					answer.Write(i);				// sequence
					foreach (int field in PLAY_INFO_ORDER)
					{
						if (field == 0)
							answer.Write(match.situations[i][0]);
						else
							answer.Write((byte)match.situations[i][field]);
					}
				}
				answer.Write((byte)0);				// stats
				answer.Write((byte)0);
				answer.Write(match.winPitcher);
				answer.Write(match.losePitcher);
				answer.Write(match.savePitcher);
				WriteInningScores(answer, match);
			}
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO, answer);
		}

		// A kept play's fields in the order the match info reads them: inning, inning type, player id,
		// position, index, situation, extra value, enchant, rank, overall.
		static readonly int[] PLAY_INFO_ORDER = { 1, 2, 0, 5, 6, 3, 8, 4, 9, 7 };

		internal static void WriteTurnRecords(Answer answer, List<int[]> rows)
		{
			answer.Write((byte)rows.Count);
			foreach (int[] row in rows)
			{
				answer.Write(row[0]);
				answer.Write((byte)row[1]);
				answer.Write((byte)row[2]);
			}
		}

		/// <summary>A substitution in the user's half: the side and its changes are answered back.</summary>
		static void OnTurnPlayerChange(Session session, PacketRead request)
		{
			byte side = request.ReadByte();
			byte count = request.ReadByte();
			Answer answer = new Answer();
			answer.Write(OK);
			answer.Write(side);
			answer.Write(count);
			for (int i = 0; i < count; i++)
			{
				answer.Write(request.ReadInt32());
				answer.Write(request.ReadInt32());
			}
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE, answer);
		}

		/// <summary>Draws each side's runs (0 to 9), then the result and the rank points it gives.</summary>
		public static Game PlayOut(Data data)
		{
			Game game = Draw();
			int before = data.rankPoint;
			if (game.result == WIN)
				data.rankPoint += POINT_STEP;
			else if (game.result == LOSE)
				data.rankPoint = Math.Max(0, data.rankPoint - POINT_STEP);
			game.rankPoint = data.rankPoint;
			game.pointChange = data.rankPoint - before;
			data.games.Add(game);
			return game;
		}
	

		/// <summary>Draws each side's runs (0 to 9) and the result seen from home.</summary>
		public static Game Draw()
		{
			Game game = new Game();
			lock (random)
			{
				game.home = (short)random.Next(10);
				game.away = (short)random.Next(10);
			}
			game.result = game.home > game.away ? WIN : game.home < game.away ? LOSE : DRAW;
			return game;
		}

		// The friendly match (exercise). A_EXERCISE_INVITE_SEND: the key is no friend; an
		// invitation already waits for its answer; the friend is not online.
		public const byte NOT_FRIEND = 3;
		public const byte INVITE_WAITING = 4;
		public const byte FRIEND_OFFLINE = 5;
		// E_EXERCISE_INVITE_DENY's code: the friend declined.
		public const byte INVITE_DENIED = 1;
		const byte HOME = 1;					// eVSTeam
		const int TRAINING_STATS = 14;			// PlayerAddStat.Max

		// Each inviter's waiting invitation: the invited friend.
		static readonly Dictionary<Account, Account> invites = new Dictionary<Account, Account>();

		static void OnInviteSend(Session session, PacketRead request)
		{
			int friendKey = request.ReadInt32();
			Account friend = Friend.FriendOf(session.account, friendKey);
			Session friendSession = session.server.SessionOf(friend);
			byte code = OK;
			lock (invites)
			{
				if (friend == null)
					code = NOT_FRIEND;
				else if (friendSession == null)
					code = FRIEND_OFFLINE;
				else if (invites.ContainsKey(session.account))
					code = INVITE_WAITING;
				else
					invites.Add(session.account, friend);
			}
			Answer answer = new Answer();
			answer.Write(code);
			session.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND, answer);
			Console.WriteLine("friendly invite " + session.account.teamName + " -> " + (friend != null ? friend.teamName : friendKey.ToString()) + ": " + code);
			if (code != OK)
				return;

			Friendly.Invite(session, friendSession);
		}

		static void OnInviteCancel(Session session, PacketRead request)
		{
			lock (invites)
				invites.Remove(session.account);
			Answer answer = new Answer();
			answer.Write(OK);
			session.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND_CANCEL, answer);
		}

		/// <summary>The invited friend's answer to a still waiting invitation (false: it waits no
		/// more): it declines, or it joins with its roster and the inviter hosts the room (the home team).</summary>
		internal static bool AnswerInvite(Session session, Session friendSession, bool joins, byte rosterNo = Team.ROSTER_NO)
		{
			Account friend = friendSession.account;
			lock (invites)
			{
				Account invited;
				if (invites.TryGetValue(session.account, out invited) == false || invited != friend)
					return false;
				invites.Remove(session.account);
			}
			Console.WriteLine("friendly answer " + friend.teamName + " -> " + session.account.teamName + ": " + (joins ? "joins" : "declines"));
			Answer answer = new Answer();
			if (joins)
			{
				answer.Write(HOME);						// the inviter's side
				answer.Write((byte)0);					// not an open match
				answer.Write((byte)0);					// versus type
				answer.Write((byte)0);					// action type
				answer.Write((byte)TURN_INNINGS);
				answer.Write(0);						// stadium: the home team's own
				WriteExerciseTeam(answer, friend, StartingPitcher(friend), rosterNo);
				WriteExerciseTeam(answer, session.account, StartingPitcher(session.account));
				Friendly.Open(session.account, friend, true, friendSession);
			}
			else
				answer.Write(INVITE_DENIED);
			try
			{
				session.Send(joins ? PROTOCOL_TYPE.E_EXERCISE_INFO : PROTOCOL_TYPE.E_EXERCISE_INVITE_DENY, answer);
			}
			catch (System.IO.IOException) { }
			catch (ObjectDisposedException) { }
			return true;
		}

		internal static int StartingPitcher(Account account)
		{
			Team.Data team = Team.Of(account);
			lock (team)
			{
				Team.Slot slot = team.lineup.Find(x => x.position == SP && x.index == 0);
				Team.Card card = slot != null ? team.cards.Find(x => x.uid == slot.uid) : null;
				return card != null ? card.playerID : opponentPlayers[0, 0];
			}
		}

		// One side of E_EXERCISE_INFO as GProtocol.OnRecv_E_EXERCISE_INFO reads it, with the roster it plays.
		internal static void WriteExerciseTeam(Answer answer, Account account, int pitcherID, byte rosterNo = Team.ROSTER_NO)
		{
			answer.Write(account.userKey);
			answer.Write((byte)1);						// division
			answer.Write(100 + account.teamNo);			// team id
			answer.Write(account.nation);
			answer.Write(account.teamName);
			answer.Write(rosterNo);
			for (int i = 0; i < 5; i++)
				answer.Write(0);						// no team abilities
			answer.Write((byte)0);						// starter
			answer.Write(pitcherID);
			answer.Write((byte)0);						// enchant
			for (int i = 0; i < TRAINING_STATS; i++)
				answer.Write((byte)0);					// no training
			answer.Write((byte)0);						// play style
			answer.Write((byte)1);						// rank
			answer.Write(0);							// no uniform
		}
	}
}
