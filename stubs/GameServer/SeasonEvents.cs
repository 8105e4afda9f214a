// Stands in for the game's server (not part of the game): the season's events, the all-star game
// (R_SEASON_ALLSTAR_START, R_SEASON_ALLSTAR_END, N_SEASON_ALLSTAR_SKIP) and the homerun derby
// (R_SEASON_HRDERBY_INFO, _LOAD, _MATCHSTART, _MATCHEND, _END), answered the way the client's
// GProtocol.OnRecv_A_SEASON_ALLSTAR_* and OnRecv_A_SEASON_HRDERBY_* read them. The all-star break is
// a round of the season's schedule (Season.cs moves on past it once it is played or skipped); the
// derby's eight batters are the server's choice: one of the user's lineup and seven of the computer
// teams' batters of Player.txt, seated at random; the client reports the homeruns of each round.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class SeasonEvents
	{
		public const byte OK = 0;
		public const byte NO_EVENT = 2;			// no season, or no game of the event under way
		public const byte DERBY_PLAYED = 1;		// the derby of this season is over: the client moves on

		// SeasonMatchResult.result of the user's all-star team: 0 a win, 1 a loss, 2 a draw.
		const byte WIN = 0, LOSS = 1, DRAW = 2;
		const int WIN_POINT = 200, GAME_POINT = 100;

		// SeasonHomerunResult of the user's derby game.
		const byte ONGOING = 1, CONTINUE = 2, CMP = 3, NG = 4;
		const int DERBY_PLAYERS = 8, DERBY_ROUNDS = 3, DERBY_PITCHES = 10;
		const int DERBY_POINT = 50;				// points paid for each homerun the user hit

		// The computer teams' batters of Player.txt (Season.cs's rows that are not pitchers).
		static readonly int[] batters = { 100005, 100006, 100007, 100008, 100009, 100010, 100011, 100012, 100013 };

		static readonly Random random = new Random();

		class Batter
		{
			public int number;
			public int teamID;
			public int uid;
			public int playerID;
			public bool isUser;
		}

		/// <summary>A played derby game: its round, the two players' numbers and homeruns.</summary>
		class Game
		{
			public int round, home, away, homeCount, awayCount;
		}

		/// <summary>The account's events in its season: the all-star game under way, the derby.</summary>
		class Events
		{
			public Season.Played season;
			public int seasonCount;
			public int allStarTeam;			// the user's all-star team while a game is under way
			public int allStars;			// all-star games played or skipped
			public bool derbyOver;
			public List<Batter> derby;		// null until the derby is asked for
			public int derbyRound = 1;
			public int derbyHomeruns;
			public byte derbyResult;		// the user's last derby game's SeasonHomerunResult
			public bool derbyPlaying;
			public Batter[] derbyGame;		// the user's game under way: home, away
			public readonly List<Game> games = new List<Game>();
		}

		static readonly ConditionalWeakTable<Account, Events> events = new ConditionalWeakTable<Account, Events>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_SEASON_ALLSTAR_START] = OnAllStarStart;
			handlers[PROTOCOL_TYPE.R_SEASON_ALLSTAR_END] = OnAllStarEnd;
			handlers[PROTOCOL_TYPE.N_SEASON_ALLSTAR_SKIP] = OnAllStarSkip;
			handlers[PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO] = OnDerbyInfo;
			handlers[PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD] = OnDerbyLoad;
			handlers[PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART] = OnDerbyMatchStart;
			handlers[PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND] = OnDerbyMatchEnd;
			handlers[PROTOCOL_TYPE.R_SEASON_HRDERBY_END] = OnDerbyEnd;
		}

		/// <summary>The events of the account's current season; a new season starts them again.</summary>
		static Events Of(Account account)
		{
			Season.Played season = Season.Of(account);
			if (season == null)
				return null;
			Events e = events.GetValue(account, a => new Events());
			if (e.season != season || e.seasonCount != season.seasonCount)
			{
				e = new Events { season = season, seasonCount = season.seasonCount };
				events.AddOrUpdate(account, e);
			}
			return e;
		}

		//---------------------------------------------------------------------
		// All-star game
		//---------------------------------------------------------------------

		/// <summary>The two all-star teams the client made from its position rankings, played as
		/// they come: the user's team away, the other at home.</summary>
		static void OnAllStarStart(Session session, PacketRead request)
		{
			request.ReadByte();						// play type
			request.ReadByte();						// play style
			request.ReadByte();						// passed innings
			int itemUID = request.ReadInt32();
			int userTeam = request.ReadInt32();
			int count = request.ReadByte();
			Dictionary<int, List<int[]>> teams = new Dictionary<int, List<int[]>>();
			for (int i = 0; i < count; i++)
			{
				int uid = request.ReadInt32();
				int playerID = request.ReadInt32();
				int position = request.ReadByte();
				int team = request.ReadInt32();
				request.ReadInt32();				// the player's own team
				int lineup = request.ReadByte();
				if (teams.ContainsKey(team) == false)
					teams[team] = new List<int[]>();
				teams[team].Add(new[] { uid, playerID, position, lineup });
			}

			Events e = Of(session.account);
			Answer answer = new Answer();
			int other = 0;
			foreach (int team in teams.Keys)
			{
				if (team != userTeam)
					other = team;
			}
			if (e == null || teams.ContainsKey(userTeam) == false || other == 0)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_START, answer);
				return;
			}
			e.allStarTeam = userTeam;

			answer.Write(OK);
			answer.Write(itemUID);					// the quick ticket used, 0 for none
			answer.Write(other);					// home
			answer.Write(userTeam);					// away
			answer.Write(userTeam);
			WriteAllStars(teams[userTeam], answer);
			WriteAllStars(teams[other], answer);
			answer.Write((byte)0);					// away bonus stats
			answer.Write((byte)0);					// home bonus stats
			session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_START, answer);
		}

		/// <summary>A team as OnRead_A_SEASON_ONGAME_P_LIST reads it. The client's all-star lineup
		/// (PlayerPosition, batting order 1 to 9; pitchers P, starter 0 then relievers) in the
		/// season's match layout (batting order from 0, 9 for none; pitchers SP 10, RP 11; 13 none).</summary>
		static void WriteAllStars(List<int[]> players, Answer answer)
		{
			const int P = 1, SP = 10, RP = 11, NO_POSITION = 13;
			answer.Write((byte)players.Count);
			foreach (int[] p in players)
			{
				bool isPitcher = p[2] == P;
				answer.Write(p[1]);
				answer.Write(p[0]);
				answer.Write((byte)(isPitcher ? 9 : p[3] - 1));				// batting order
				answer.Write((byte)(isPitcher ? NO_POSITION : p[2]));		// fielding position
				answer.Write((byte)(isPitcher ? p[3] : 0));					// pitching order
				answer.Write((byte)(isPitcher ? (p[3] == 0 ? SP : RP) : NO_POSITION));
				answer.Write((byte)2);					// condition
				answer.Write((byte)1);					// enchant
				answer.Write(0);						// skill
				answer.Write((byte)1);					// rank
				answer.Write((byte)0);					// play style
				answer.Write((ushort)100);				// stamina
				for (int i = 0; i < 6; i++)
					answer.Write(0);					// equipment
			}
		}

		/// <summary>The all-star game's score: the user's team's result and reward, and by mail the
		/// level's all-star bonus (SeasonAllStarBonusReward.txt); the season moves on past the all-star break.</summary>
		static void OnAllStarEnd(Session session, PacketRead request)
		{
			Events e = Of(session.account);
			Answer answer = new Answer();
			if (e == null || e.allStarTeam == 0)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_END, answer);
				return;
			}
			int home = request.ReadInt32();
			request.ReadInt32();					// away
			int homeScore = request.ReadUInt16();
			int awayScore = request.ReadUInt16();
			request.ReadInt32();					// the user's MVP

			int own = home == e.allStarTeam ? homeScore : awayScore;
			int other = home == e.allStarTeam ? awayScore : homeScore;
			byte result = own > other ? WIN : own < other ? LOSS : DRAW;
			int point = result == WIN ? WIN_POINT : GAME_POINT;
			e.allStarTeam = 0;
			e.allStars++;
			e.season.round++;
			session.account.point += point;
			List<int[]> items = Season.TableRows("SeasonAllStarBonusReward.txt").FindAll(r => r[0] == e.season.offer.level);
			foreach (int[] item in items)
				Mail.Give(session.account, item[1], item[2]);

			answer.Write(OK);
			answer.Write((byte)e.allStars);			// all-star games played
			answer.Write(result);
			answer.Write(100);						// event rate
			answer.Write(0);
			answer.Write(0);						// reward point score
			answer.Write(point);					// reward point
			answer.Write(0);						// extra reward point
			answer.Write(0);						// its score
			answer.Write(Season.AddActionPoint(e.season, result));	// action point
			answer.Write(Upgrade.EarnTrainingPoint(session.account, result == WIN));	// training point
			answer.Write(0);						// premium buff
			answer.Write(0);						// its seconds left
			answer.Write(session.account.point);	// the user's points
			answer.Write(e.season.actionPoint);		// action point now
			answer.Write((byte)0);					// player statuses
			answer.Write((byte)items.Count);		// picked items: the level's bonus
			foreach (int[] item in items)
			{
				answer.Write((byte)0);				// item type: picked
				answer.Write(item[1]);
				answer.Write(item[2]);
			}
			answer.Write(0.0);						// play time
			answer.Write(0.0);
			answer.Write((byte)0);					// deco items
			session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_END, answer);
		}

		/// <summary>The all-star game passed over: the season moves on past the break.</summary>
		static void OnAllStarSkip(Session session, PacketRead request)
		{
			Events e = Of(session.account);
			if (e == null)
				return;
			e.allStars++;
			e.season.round++;
		}

		//---------------------------------------------------------------------
		// Homerun derby
		//---------------------------------------------------------------------

		/// <summary>The derby: made on the first ask (the eight batters, seated at random), then where
		/// it stands. Once it is over, DERBY_PLAYED.</summary>
		static void OnDerbyInfo(Session session, PacketRead request)
		{
			Events e = Of(session.account);
			Answer answer = new Answer();
			if (e == null)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO, answer);
				return;
			}
			if (e.derbyOver)
			{
				answer.Write(DERBY_PLAYED);
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO, answer);
				return;
			}
			if (e.derby == null)
				e.derby = ChooseBatters(session.account, e.season.userTeam);

			answer.Write(OK);
			answer.Write((byte)e.derbyRound);
			answer.Write((byte)DERBY_ROUNDS);
			answer.Write(DERBY_PITCHES);			// pitches a game
			answer.Write((byte)0);					// round state: not a rematch
			answer.Write((byte)e.derby.Count);
			foreach (Batter b in e.derby)
			{
				answer.Write((byte)b.number);
				answer.Write(b.teamID);
				answer.Write(b.uid);
				answer.Write(b.playerID);
				answer.Write((byte)1);				// grade
				answer.Write(0);					// skill
				for (int i = 0; i < 6; i++)
					answer.Write(0);				// equipment
				answer.Write((byte)1);				// enchant
			}
			answer.Write((byte)0);					// statuses
			answer.Write((byte)e.games.Count);
			foreach (Game g in e.games)
			{
				answer.Write((byte)g.round);
				answer.Write((byte)g.home);
				answer.Write((byte)g.away);
				answer.Write(g.homeCount);
				answer.Write(g.awayCount);
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO, answer);
		}

		/// <summary>The user's batter (one of his lineup's batters, else a Player.txt batter of his
		/// team) and seven Player.txt batters of the other teams, numbered 1 to 8 at random.</summary>
		static List<Batter> ChooseBatters(Account account, int userTeam)
		{
			List<Batter> chosen = new List<Batter>();
			Team.Data data = Team.Of(account);
			lock (data)
			{
				List<Team.Slot> own = data.lineup.FindAll(s => s.isPitcher == false);
				if (own.Count > 0)
				{
					Team.Slot slot;
					lock (random)
						slot = own[random.Next(own.Count)];
					Team.Card card = data.cards.Find(c => c.uid == slot.uid);
					if (card != null)
						chosen.Add(new Batter { teamID = userTeam, uid = card.uid, playerID = card.playerID, isUser = true });
				}
			}
			List<int> pool = new List<int>(batters);
			int[] others = Array.FindAll(new[] { 101, 102, 103, 104 }, t => t != userTeam);
			lock (random)
			{
				if (chosen.Count == 0)
				{
					int id = pool[random.Next(pool.Count)];
					pool.Remove(id);
					chosen.Add(new Batter { teamID = userTeam, uid = id, playerID = id, isUser = true });
				}
				while (chosen.Count < DERBY_PLAYERS && pool.Count > 0)
				{
					int id = pool[random.Next(pool.Count)];
					pool.Remove(id);
					chosen.Add(new Batter { teamID = others[random.Next(others.Length)], uid = id, playerID = id });
				}
				List<int> numbers = new List<int>();
				for (int n = 1; n <= chosen.Count; n++)
					numbers.Add(n);
				foreach (Batter b in chosen)
				{
					int n = numbers[random.Next(numbers.Count)];
					numbers.Remove(n);
					b.number = n;
				}
			}
			chosen.Sort((l, r) => l.number.CompareTo(r.number));
			return chosen;
		}

		static Batter FindBatter(Events e, int number)
		{
			return e.derby != null ? e.derby.Find(b => b.number == number) : null;
		}

		/// <summary>The user's game of the round starts: both batters must be in the derby.</summary>
		static void OnDerbyMatchStart(Session session, PacketRead request)
		{
			int home = request.ReadByte();
			int away = request.ReadByte();
			int homeSimul = request.ReadInt32();
			int awaySimul = request.ReadInt32();

			Events e = Of(session.account);
			Answer answer = new Answer();
			Batter homeBatter = e != null ? FindBatter(e, home) : null;
			Batter awayBatter = e != null ? FindBatter(e, away) : null;
			if (homeBatter == null || awayBatter == null || e.derbyOver)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART, answer);
				return;
			}
			e.derbyPlaying = true;
			e.derbyGame = new[] { homeBatter, awayBatter };
			Console.WriteLine("derby round " + e.derbyRound + " game " + home + "-" + away + " started");

			answer.Write(OK);
			answer.Write((byte)0);					// ball concentration
			answer.Write((byte)home);
			answer.Write((byte)away);
			answer.Write(homeSimul);
			answer.Write(awaySimul);
			answer.Write(0);						// homeruns so far
			answer.Write(0);						// concentration
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART, answer);
		}

		/// <summary>A resumed game: where the user's game under way stands.</summary>
		static void OnDerbyLoad(Session session, PacketRead request)
		{
			Events e = Of(session.account);
			Answer answer = new Answer();
			if (e == null || e.derbyPlaying == false)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD, answer);
				return;
			}
			answer.Write(OK);
			answer.Write((byte)1);					// playing
			answer.Write((byte)e.derbyGame[0].number);
			answer.Write((byte)e.derbyGame[1].number);
			answer.Write(0);						// home homeruns
			answer.Write(0);						// away homeruns
			answer.Write(0);						// home simulation skill
			answer.Write(0);						// away simulation skill
			answer.Write(0);						// distance
			answer.Write(0);						// seconds left
			answer.Write(0);						// homeruns so far
			answer.Write(0);						// concentration
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD, answer);
		}

		/// <summary>The round's games as the client played them. The user's game: a tie is played
		/// again (CONTINUE); a loss ends his derby (NG), a won final completes it (CMP), another win
		/// goes on to the next round (ONGOING).</summary>
		static void OnDerbyMatchEnd(Session session, PacketRead request)
		{
			Events e = Of(session.account);
			Answer answer = new Answer();
			if (e == null || e.derbyPlaying == false)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND, answer);
				return;
			}
			List<Game> played = new List<Game>();
			int count = request.ReadByte();
			for (int i = 0; i < count; i++)
			{
				Game g = new Game { round = e.derbyRound };
				g.home = request.ReadByte();
				g.away = request.ReadByte();
				g.homeCount = request.ReadInt32();
				g.awayCount = request.ReadInt32();
				played.Add(g);
			}
			Batter home = e.derbyGame[0], away = e.derbyGame[1];
			Game user = played.Find(g => g.home == home.number && g.away == away.number);
			if (user == null)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND, answer);
				return;
			}
			e.derbyPlaying = false;

			int own = home.isUser ? user.homeCount : user.awayCount;
			int other = home.isUser ? user.awayCount : user.homeCount;
			byte result;
			int reward = 0;
			if (own == other)
				result = CONTINUE;
			else
			{
				e.games.AddRange(played);
				e.derbyHomeruns += own;
				reward = own * DERBY_POINT;
				result = own < other ? NG : e.derbyRound >= DERBY_ROUNDS ? CMP : ONGOING;
				e.derbyRound++;
			}
			e.derbyResult = result;

			Console.WriteLine("derby round game " + home.number + "-" + away.number + " ended " + user.homeCount + "-" + user.awayCount + ": result " + result);
			answer.Write(OK);
			answer.Write((byte)home.number);
			answer.Write(result);
			answer.Write((byte)away.number);
			answer.Write(reward);
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND, answer);
		}

		/// <summary>The derby is over: the points for the user's homeruns (a quick derby, played
		/// on the client alone, earns the ones of a game) and, by mail, the level's rows of the derby
		/// played: its result's reward and the homerun steps reached; the next INFO answers DERBY_PLAYED.</summary>
		static void OnDerbyEnd(Session session, PacketRead request)
		{
			Events e = Of(session.account);
			Answer answer = new Answer();
			if (e == null || e.derby == null || e.derbyOver)
			{
				answer.Write(NO_EVENT);
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_END, answer);
				return;
			}
			e.derbyOver = true;
			e.derbyPlaying = false;
			int point = Math.Max(e.derbyHomeruns, 1) * DERBY_POINT;
			session.account.point += point;
			int level = e.season.offer.level;
			List<int[]> items = Season.TableRows("Season_Homerun_Result_Rewards.txt").FindAll(r => r[0] == level && r[1] == e.derbyResult);
			items.AddRange(Season.TableRows("SeasonHomerun_Count_Rewards.txt").FindAll(r => r[0] == level && r[1] <= e.derbyHomeruns));
			foreach (int[] item in items)
				Mail.Give(session.account, item[2], item[3]);
			Console.WriteLine("derby over " + session.account.userID + " result " + e.derbyResult + ", " + e.derbyHomeruns + " homeruns: " + string.Join(", ", items.ConvertAll(x => x[2] + " x" + x[3])) + " by mail");

			answer.Write(OK);
			answer.Write(0);
			answer.Write(session.account.point);	// the user's points
			answer.Write((byte)1);					// derbies played this season
			answer.Write((byte)items.Count);		// reward items
			foreach (int[] item in items)
			{
				answer.Write(item[2]);
				answer.Write(item[3]);
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_END, answer);
		}
	}
}
