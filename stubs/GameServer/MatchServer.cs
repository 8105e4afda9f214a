// Stands in for the game's match server (not part of the game): a second listener of the game server,
// on a free port, that E_VERSUS_MATCHING names. It answers the match's own requests (PROTOCOL_TYPE_AX)
// the way the client's GProtocol.OnRecv_* read them: R_USER_JOIN with A_USER_JOIN (the two teams:
// the user's lineup at home, the kept team of Versus.cs away; or a friendly room's sides, Friendly.cs),
// and N_MATCH_BUFFITEM, the end of the
// start countdown, with the match played out here (Versus.PlayOut: the server's own draw) and sent as
// E_MATCH_GAME_RESULT (its rank the ranking list's, its successive wins the kept games', each side's records
// its line-up's batters, among whom its runs are drawn, and its starting pitcher), a ranked one
// followed on the game server's session by the mode's history and the week's reward (Versus.SendHistory).
// No pitch-by-pitch play is relayed.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class MatchServer
	{
		// The client's PROTOCOL_TYPE_AX (src/EnumConst.cs), in its order: the codes count up from 10000.
		public enum Ax : ushort
		{
			PROTOCOL_BEGIN = 10000,
			R_USER_JOIN, A_USER_JOIN, N_PLAYER_STATUS, E_PLAYER_STATUS, N_MATCH_STATUS, E_MATCH_STATUS,
			N_MATCH_BUFFITEM, E_MATCH_INFO, N_MATCH_LATENCY, E_MATCH_LATENCY, E_MATCH_BATTER_ADMISSION,
			E_MATCH_RUNNER_INFO, N_MATCH_BALL_COUNT, E_MATCH_BALL_COUNT, E_MATCH_PREPARE2THROW,
			N_MATCH_PREPARE2THROW_BATTER_COMPLETE, N_MATCH_PREPARE2THROW_PITCHER_COMPLETE,
			E_MATCH_PREPARE2THROW_PITCHER_COMPLETE, E_MATCH_THROW, E_MATCH_TURNEND, N_MATCH_BUNT, E_MATCH_BUNT,
			N_MATCH_SWING, E_MATCH_SWING, N_MATCH_HIT, E_MATCH_HIT, N_MATCH_THROWEND, E_MATCH_THROWEND,
			N_MATCH_ATTACKER_BASE_REACH, E_MATCH_ATTACKER_BASE_REACH, N_MATCH_ATTACKER_CHANGE_TOBASE,
			E_MATCH_ATTACKER_CHANGE_TOBASE, N_MATCH_DEFENDER_THROW, E_MATCH_DEFENDER_THROW,
			N_MATCH_DEFENDER_RUN_TO_BASE, E_MATCH_DEFENDER_RUN_TO_BASE, N_MATCH_DEFENDER_BASE_REACH,
			E_MATCH_DEFENDER_BASE_REACH, N_MATCH_DEFENDER_BASE_TAG, E_MATCH_DEFENDER_BASE_TAG, N_MATCH_LEAD,
			E_MATCH_LEAD, NOT_USED_10044, NOT_USED_10045, N_MATCH_SWITCH_DEFFORM, E_MATCH_SWITCH_DEFFORM,
			N_MATCH_PAUSE, E_MATCH_PAUSE, N_MATCH_PLAYER_CHANGE, E_MATCH_PLAYER_CHANGE, E_MATCH_INNING_CHANGE,
			E_MATCH_GAME_SCORE, E_MATCH_GAME_RESULT,
		}

		// A_USER_JOIN's codes: no such match waits for this player.
		public const byte NO_MATCH = 1;
		const byte USER_HOME = 1;				// the user's side: 0 away, 1 home
		const byte STATUS_START = 3;			// MatchStatus.Start: the start countdown runs
		const byte RANKED = 0, FRIENDLY = 1;	// the match kind
		const byte TOP = 0, BOTTOM = 1;			// InningType
		const int INNINGS = 9;
		const byte B_GAME = 0, B_RUNS = 8, P_GAME = 0;	// BatterRecord.Type, PitcherRecord.Type

		// The match's points by result (won, lost, drawn): the result, the play and the addition.
		static readonly int[,] rewardPoints = { { 300, 100, 50 }, { 100, 100, 0 }, { 200, 100, 0 } };

		/// <summary>A match found and not played yet: the account whose it is, its mode and rule.</summary>
		public class Pending
		{
			public Account account;
			public byte versusType;
			public byte rule;
			public Friendly.Room room;		// a friendly match's room; null: a ranked match against the kept team
			public Session game;			// the game server's session that found the match
		}

		static readonly Dictionary<Server, Server> matchServers = new Dictionary<Server, Server>();
		static readonly Dictionary<int, Pending> pendings = new Dictionary<int, Pending>();
		static readonly Random random = new Random();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[(PROTOCOL_TYPE)Ax.R_USER_JOIN] = OnUserJoin;
			handlers[(PROTOCOL_TYPE)Ax.N_MATCH_BUFFITEM] = OnBuffItem;
		}

		/// <summary>Keeps the match for the session's player; the port of the match listener of the
		/// session's game server, started the first time.</summary>
		public static int Open(Session session, int matchID, byte versusType, byte rule, Friendly.Room room = null)
		{
			Server matchServer;
			lock (pendings)
			{
				pendings[matchID] = new Pending { account = session.account, versusType = versusType, rule = rule, room = room, game = session };
				if (matchServers.TryGetValue(session.server, out matchServer) == false)
				{
					matchServer = Server.Start(0);
					matchServers.Add(session.server, matchServer);
				}
			}
			return matchServer.Port;
		}

		// The match's load, as OnRecv_A_USER_JOIN reads it: the kept team away and the user at home, or
		// the friendly room's sides.
		static void OnUserJoin(Session session, PacketRead request)
		{
			int matchID = (int)request.ReadInt64();
			string pID = request.ReadStringA();
			request.ReadStringA();			// version name
			request.ReadByte();				// build market
			request.ReadByte();				// versus mode

			Pending pending;
			lock (pendings)
				pendings.TryGetValue(matchID, out pending);
			Answer answer = new Answer();
			if (pending == null || pending.account.userID != pID)
			{
				answer.Write(NO_MATCH);
				Send(session, Ax.A_USER_JOIN, answer);
				return;
			}
			session.account = pending.account;
			Versus.Data data = Versus.Of(session.account);

			bool userHome = IsUserHome(pending);
			answer.Write(Versus.OK);
			answer.Write((byte)(userHome ? USER_HOME : 0));
			answer.Write(STATUS_START);
			answer.Write(pending.versusType);
			answer.Write(pending.rule);
			answer.Write(pending.room != null ? FRIENDLY : RANKED);
			answer.Write(0);								// stadium: the home team's own
			for (int side = 0; side < 2; side++)
			{
				if ((side == 1) == userHome)
				{
					int rankPoint;
					lock (data)
						rankPoint = data.rankPoint;
					WriteTeam(answer, session.account.userKey, session.account.teamName, 100 + session.account.teamNo, session.account.nation, 0, rankPoint);
				}
				else if (pending.room != null)
				{
					Account friend = pending.room.friend;
					WriteTeam(answer, friend.userKey, friend.teamName, 100 + friend.teamNo, friend.nation, 0, Versus.START_POINT);
				}
				else
					WriteTeam(answer, 0, Versus.OPPONENT_NAME, Versus.OPPONENT_TEAM, 0, 0, Versus.OPPONENT_POINT);
			}
			WritePlayers(answer, Side(pending, userHome == false));
			WritePlayers(answer, Side(pending, userHome));
			answer.Write((byte)0);							// changes, away then home
			answer.Write((byte)0);
			for (int i = 0; i < 2 * 2; i++)
				answer.Write((byte)0);						// season records: batters, pitchers
			answer.Write((byte)0);							// staff stats, away then home
			answer.Write((byte)0);
			answer.Write((byte)0);							// not a club war
			Send(session, Ax.A_USER_JOIN, answer);
		}

		static bool IsUserHome(Pending pending)
		{
			return pending.room == null || pending.room.userHome;
		}

		// The user's players, or the opponent's: a friend's lineup, else the kept team's.
		static List<int[]> Side(Pending pending, bool isUser)
		{
			if (isUser)
				return Versus.Side(pending.account, true);
			return pending.room != null ? Versus.Side(pending.room.friend, true) : Versus.Side(pending.account, false);
		}

		// One side's head: the user, the team, no abilities and no staff, its uniform and rank.
		static void WriteTeam(Answer answer, int userKey, string teamName, int teamID, byte nation, int ranking, int rankPoint)
		{
			answer.Write(userKey);
			answer.Write(teamName);
			answer.Write(teamID);
			for (int i = 0; i < 5; i++)
				answer.Write(0);							// team abilities
			for (int i = 0; i < 3; i++)
			{
				answer.Write(0);							// staff id
				answer.Write(0);							// staff unique id
				answer.Write((byte)0);						// play style
			}
			answer.Write(0);								// pitching power
			answer.Write(0);								// batting power
			answer.Write(0);								// uniform
			answer.Write(nation);
			answer.Write((byte)0);							// starter
			answer.Write(ranking);
			answer.Write(rankPoint);
			answer.Write(0);								// successive wins
			answer.Write((byte)0);							// MatchPlayerStatus
		}

		static void WritePlayers(Answer answer, List<int[]> side)
		{
			answer.Write((byte)side.Count);
			foreach (int[] p in side)
			{
				bool isPitcher = Versus.IsPitcher(p);
				answer.Write(p[0]);
				answer.Write(p[1]);
				answer.Write(0);							// skill
				answer.Write((byte)1);						// rank
				answer.Write((byte)0);						// play style
				answer.Write((byte)(isPitcher ? Versus.NO_POSITION : p[2]));	// fielding position
				answer.Write((byte)(isPitcher ? 9 : p[3]));						// batting order
				answer.Write((byte)(isPitcher ? p[2] : Versus.NO_POSITION));	// pitching position
				answer.Write((byte)(isPitcher ? p[3] : 0));						// pitching order
				answer.Write((byte)2);						// condition
				answer.Write((byte)1);						// enchant
				answer.Write((ushort)100);					// stamina
				for (int i = 0; i < 6; i++)
					answer.Write(0);						// equipment
				for (int i = 0; i < 14; i++)
					answer.Write((byte)0);					// training
			}
		}

		// The countdown is over: the match is played out (a ranked one into the history and rank points)
		// and its result sent, seen from the user's side.
		static void OnBuffItem(Session session, PacketRead request)
		{
			Pending pending = null;
			int matchID = 0;
			lock (pendings)
			{
				foreach (KeyValuePair<int, Pending> pair in pendings)
				{
					if (pair.Value.account == session.account)
					{
						matchID = pair.Key;
						pending = pair.Value;
					}
				}
				if (pending != null)
					pendings.Remove(matchID);
			}
			if (pending == null)
				return;

			Versus.Data data = Versus.Of(session.account);
			Versus.Game game;
			int rankPoint, successive = 0;
			lock (data)
			{
				// A friendly room's draw is the one both players' rooms share.
				game = pending.room != null ? pending.room.game ?? Versus.Draw() : Versus.PlayOut(data);
				rankPoint = data.rankPoint;
				for (int i = data.games.Count - 1; i >= 0 && data.games[i].result == Versus.WIN; i--)
					successive++;
			}
			bool userHome = IsUserHome(pending);
			byte result = userHome || game.result == Versus.DRAW ? game.result : game.result == Versus.WIN ? Versus.LOSE : Versus.WIN;
			int row = result == Versus.WIN ? 0 : result == Versus.LOSE ? 1 : 2;
			int pickRow;
			lock (random)
				pickRow = random.Next(Versus.pickCards.GetLength(0));
			int pickItem = Versus.pickCards[pickRow, 0], pickCount = Versus.pickCards[pickRow, 1];
			session.account.point += rewardPoints[row, 0] + rewardPoints[row, 1] + rewardPoints[row, 2];
			Mail.Give(session.account, pickItem, pickCount);
			if (pending.room == null && result == Versus.WIN)
				Mission.AwardTrophy(session.account, Versus.VERSUS_TROPHY);
			Console.WriteLine((pending.room != null ? "friendly match " : "match ") + session.account.userID + " " + game.away + ":" + game.home + " " + (row == 0 ? "won" : row == 1 ? "lost" : "drawn")
				+ " rank point " + rankPoint + " (" + game.pointChange + ") money " + session.account.point);

			Answer answer = new Answer();
			answer.Write((byte)0);							// a result
			answer.Write(pending.versusType);
			answer.Write(pending.room != null ? FRIENDLY : RANKED);
			answer.Write(result);
			answer.Write((byte)0);
			answer.Write((byte)0);
			answer.Write(BOTTOM);							// the last half played
			answer.Write((byte)INNINGS);
			answer.Write(rankPoint >= Versus.OPPONENT_POINT ? 1 : 2);	// rank: the place the ranking list gives (Versus.OnRankingUser)
			answer.Write(rankPoint);
			answer.Write(successive);						// the ranked games won in a row, the last first
			for (int i = 0; i < 3; i++)
				answer.Write(rewardPoints[row, i]);
			answer.Write(pickItem);
			answer.Write(pickCount);
			answer.Write(0);								// event rate
			answer.Write(0);
			answer.Write(0);								// premium buffs
			answer.Write(0);
			answer.Write(Upgrade.EarnTrainingPoint(session.account, result == Versus.WIN));	// training points

			short[] away = Spread(game.away), home = Spread(game.home);
			answer.Write((short)(INNINGS * 2));
			for (int i = 0; i < INNINGS; i++)
			{
				answer.Write((byte)(i + 1));
				answer.Write(TOP);
				answer.Write(away[i]);
				answer.Write((byte)(i + 1));
				answer.Write(BOTTOM);
				answer.Write(home[i]);
			}
			List<int[]> awaySide = Side(pending, userHome == false), homeSide = Side(pending, userHome);
			WriteResultPlayers(answer, awaySide);
			WriteResultPlayers(answer, homeSide);
			answer.Write((byte)0);							// changes, away then home
			answer.Write((byte)0);
			WriteRecords(answer, homeSide, game.home);		// records, home then away
			WriteRecords(answer, awaySide, game.away);
			answer.Write(0);								// win, lose and save pitchers
			answer.Write(0);
			answer.Write(0);
			answer.Write((byte)0);							// situations
			DateTime now = DateTime.Now;
			answer.Write(now.AddMinutes(-INNINGS * 2).ToOADate());
			answer.Write(now.ToOADate());
			answer.Write((byte)INNINGS);
			answer.Write((byte)(Versus.pickCards.GetLength(0) - 1));	// the other cards of the pick
			for (int i = 0; i < Versus.pickCards.GetLength(0); i++)
			{
				if (i == pickRow)
					continue;
				answer.Write(Versus.pickCards[i, 0]);
				answer.Write(Versus.pickCards[i, 1]);
			}
			answer.Write(0L);								// club war point
			Send(session, Ax.E_MATCH_GAME_RESULT, answer);
			// The mode's history and the week's reward with the money follow a ranked result.
			if (pending.room == null)
				Versus.SendHistory(pending.game, pending.versusType);
		}

		// A side's runs over the innings, each run in an inning drawn here.
		static short[] Spread(short runs)
		{
			short[] innings = new short[INNINGS];
			lock (random)
			{
				for (int i = 0; i < runs; i++)
					innings[random.Next(INNINGS)]++;
			}
			return innings;
		}

		// A side's records, pitchers then batters: its starting pitcher's game, each batter's of the
		// line-up, and the side's runs, each run's scorer among those batters drawn here.
		static void WriteRecords(Answer answer, List<int[]> side, short runs)
		{
			List<int[]> pitchers = new List<int[]>(), batters = new List<int[]>();
			foreach (int[] p in side)
			{
				if (Versus.IsPitcher(p) == false)
					Versus.AddRecord(batters, p[1], B_GAME, 1);
				else if (p[2] == Versus.SP && p[3] == 0)
					Versus.AddRecord(pitchers, p[1], P_GAME, 1);
			}
			int nine = batters.Count;
			lock (random)
			{
				for (int i = 0; i < runs; i++)
					Versus.AddRecord(batters, batters[random.Next(nine)][0], B_RUNS, 1);
			}
			Versus.WriteTurnRecords(answer, pitchers);
			Versus.WriteTurnRecords(answer, batters);
		}

		static void WriteResultPlayers(Answer answer, List<int[]> side)
		{
			answer.Write((byte)side.Count);
			foreach (int[] p in side)
			{
				bool isPitcher = Versus.IsPitcher(p);
				answer.Write(p[1]);
				answer.Write((byte)1);						// enchant
				answer.Write((byte)1);						// rank
				answer.Write((byte)(isPitcher ? p[2] : Versus.NO_POSITION));
				answer.Write((byte)(isPitcher ? p[3] : 0));
				answer.Write((byte)(isPitcher ? Versus.NO_POSITION : p[2]));
				answer.Write((byte)(isPitcher ? 9 : p[3]));
			}
		}

		static void Send(Session session, Ax type, Answer answer)
		{
			session.Send((ushort)type, answer, PACKET_ENCRYPT_TYPE.pET_NONE);
		}
	}
}
