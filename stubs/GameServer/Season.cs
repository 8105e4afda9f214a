// Stands in for the game's server (not part of the game): the season mode's R_SEASON_INFO,
// R_SEASON_LIST, R_SEASON_START, R_SEASON_MATCHSTART, R_SEASON_MATCHEND, R_SEASON_REWARD and
// R_SEASON_END, answered the way the client's GProtocol.OnRecv_A_SEASON_INFO, OnRecv_A_SEASON_LIST,
// OnRecv_A_SEASON_START, OnRecv_A_SEASON_MATCHSTART, OnRecv_A_SEASON_MATCHEND,
// OnRecv_A_SEASON_REWARD and OnRecv_A_SEASON_END read them. The seasons on offer are the
// rows of the client's SeasonSpec table; the user plays his own team in the chosen row. A match's
// sides are the user's lineup and, for a computer team, the 13 players of the client's Player.txt;
// the round's scores the client reports are kept as the standings, which rank the user's team.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Season
	{
		public const byte OK = 0;
		public const byte NO_SEASON = 1;
		public const byte UNKNOWN_LEVEL = 2;
		public const byte NOT_IN_ROUND = 3;

		// SeasonMatchResult.result: 0 a win, 1 a loss, 2 a draw.
		const byte WIN = 0, LOSS = 1, DRAW = 2;

		// SeasonSeries: the pennant race and its result, the first post-season series, the
		// season's result and its end.
		const byte PENNANT_RACE = 0, PENNANT_RESULT = 1, POST_SEASON_C = 2, SEASON_RESULT = 7, SEASON_END = 8;

		// Reward points of a won and of another game.
		const int WIN_POINT = 200, GAME_POINT = 100;

		static readonly Random random = new Random();

		// The players of Player.txt a computer team plays with: id and main position
		// (PlayerPosition: DH 0, C 2 .. RF 9, SP 10, RP 11, CP 12).
		static readonly int[,] players = {
			{ 100001, 10 }, { 100002, 10 }, { 100003, 11 }, { 100004, 12 },
			{ 100005, 2 }, { 100006, 3 }, { 100007, 4 }, { 100008, 5 }, { 100009, 6 },
			{ 100010, 7 }, { 100011, 8 }, { 100012, 9 }, { 100013, 0 } };
		const byte SP = 10, RP = 11, CP = 12, NO_POSITION = 13;

		/// <summary>One season on offer: its year, level, the user's team, the games of the regular
		/// season and of the post-season (none at the first level).</summary>
		class Offer
		{
			public ushort year;
			public byte level;
			public int[] teams;
			public int normal;
			public int playoff;
			public int rounds;
		}

		static readonly Offer[] offers =
		{
			new Offer { year = 2018, level = 1, teams = new[] { 101, 102, 103, 104 }, normal = 6, playoff = 0, rounds = 3 },
			new Offer { year = 2018, level = 2, teams = new[] { 101, 102, 103, 104 }, normal = 6, playoff = 3, rounds = 3 },
			new Offer { year = 2018, level = 3, teams = new[] { 101, 102, 103, 104 }, normal = 6, playoff = 3, rounds = 3 },
			new Offer { year = 2018, level = 4, teams = new[] { 101, 102, 103, 104 }, normal = 6, playoff = 3, rounds = 3 },
		};

		/// <summary>A team's games so far.</summary>
		class Standing
		{
			public int win, loss, draw;
		}

		/// <summary>The account's season, null until one is created.</summary>
		class Played
		{
			public Offer offer;
			public int userTeam;	// the row's team the user plays: his own (TeamList: 100 + team no) or the first
			public int seasonCount;
			public int round;		// the round index to play
			public bool playing;	// a match is started and not ended
			public bool postSeason;	// the user's team plays the post-season
			public readonly Dictionary<int, Standing> standings = new Dictionary<int, Standing>();
		}

		static readonly ConditionalWeakTable<Account, Played> seasons = new ConditionalWeakTable<Account, Played>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_SEASON_INFO] = OnInfo;
			handlers[PROTOCOL_TYPE.R_SEASON_LIST] = OnList;
			handlers[PROTOCOL_TYPE.R_SEASON_START] = OnStart;
			handlers[PROTOCOL_TYPE.R_SEASON_MATCHSTART] = OnMatchStart;
			handlers[PROTOCOL_TYPE.R_SEASON_MATCHEND] = OnMatchEnd;
			handlers[PROTOCOL_TYPE.R_SEASON_REWARD] = OnReward;
			handlers[PROTOCOL_TYPE.R_SEASON_END] = OnEnd;
		}

		/// <summary>Answers NO_SEASON until a season is created; the create screen follows.</summary>
		static void OnInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write(NO_SEASON);
			session.Send(PROTOCOL_TYPE.A_SEASON_INFO, answer);
		}

		static void OnList(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write((byte)offers.Length);
			foreach (Offer offer in offers)
			{
				answer.Write(offer.level);			// difficulty
				answer.Write((byte)1);				// open
				answer.Write(offer.normal);			// open condition
				answer.Write(offer.playoff);		// victory count
				answer.Write((byte)0);				// newly opened
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_LIST, answer);
		}

		/// <summary>Starts the season of the asked year and level; one not on offer is refused.</summary>
		static void OnStart(Session session, PacketRead request)
		{
			ushort year = request.ReadUInt16();
			byte level = request.ReadByte();
			request.ReadInt32();

			Offer chosen = null;
			foreach (Offer offer in offers)
			{
				if (offer.year == year && offer.level == level)
					chosen = offer;
			}

			Answer answer = new Answer();
			if (chosen == null)
			{
				answer.Write(UNKNOWN_LEVEL);
				session.Send(PROTOCOL_TYPE.A_SEASON_START, answer);
				return;
			}

			Played played = seasons.GetValue(session.account, a => new Played());
			played.offer = chosen;
			played.userTeam = Array.IndexOf(chosen.teams, 100 + session.account.teamNo) >= 0 ? 100 + session.account.teamNo : chosen.teams[0];
			played.seasonCount++;
			played.round = 0;
			played.playing = false;
			played.postSeason = false;
			played.standings.Clear();
			foreach (int team in chosen.teams)
				played.standings[team] = new Standing();

			answer.Write(OK);
			answer.Write(played.userTeam);			// the user's team
			answer.Write(chosen.year);
			answer.Write(chosen.level);
			answer.Write(0);						// season mission record
			answer.Write((byte)0);					// mission games played
			answer.Write(0);						// mission event
			answer.Write(0);						// mission rank
			for (int i = 0; i < 18 + 18; i++)
				answer.Write(0);					// the team's batting and pitching totals
			answer.Write(0);						// wins
			answer.Write(0);						// losses
			answer.Write(0);						// draws
			session.Send(PROTOCOL_TYPE.A_SEASON_START, answer);
		}

		/// <summary>Starts the user's match of the round: both sides' players, their uniforms, team
		/// abilities and staff. A match of teams not in the season is refused.</summary>
		static void OnMatchStart(Session session, PacketRead request)
		{
			request.ReadByte();						// roster
			request.ReadByte();						// play type
			request.ReadByte();						// play style
			request.ReadByte();						// passed innings
			int itemUID = request.ReadInt32();
			int home = request.ReadInt32();
			int away = request.ReadInt32();

			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) == false || played.offer == null
				|| played.standings.ContainsKey(home) == false || played.standings.ContainsKey(away) == false)
			{
				answer.Write(NOT_IN_ROUND);
				session.Send(PROTOCOL_TYPE.A_SEASON_MATCHSTART, answer);
				return;
			}
			played.playing = true;

			answer.Write(OK);
			answer.Write(itemUID);					// the quick ticket used, 0 for none
			answer.Write((byte)random.Next(2));		// away starter: a rotation slot
			answer.Write((byte)random.Next(2));		// home starter
			WritePlayers(session.account, away == played.userTeam, answer);
			WritePlayers(session.account, home == played.userTeam, answer);
			answer.Write((byte)0);					// away bonus stats
			answer.Write((byte)0);					// home bonus stats
			answer.Write(0);						// away uniform
			answer.Write(0);						// home uniform
			for (int i = 0; i < 5 + 5; i++)
				answer.Write(0);					// team abilities, away then home
			for (int side = 0; side < 2; side++)
			{
				for (int i = 0; i < 3; i++)
				{
					answer.Write(0);				// staff id: none
					answer.Write(0);
					answer.Write((byte)0);
				}
			}
			answer.Write((byte)0);					// away staff stats
			answer.Write((byte)0);					// home staff stats
			session.Send(PROTOCOL_TYPE.A_SEASON_MATCHSTART, answer);
		}

		/// <summary>A side as OnRead_A_SEASON_ONGAME_P_LIST reads it: the user's lineup, or the
		/// Player.txt players by their main positions for a computer team.</summary>
		static void WritePlayers(Account account, bool isUser, Answer answer)
		{
			List<int[]> side = new List<int[]>();		// unique id, player id, position, index
			if (isUser)
			{
				Team.Data data = Team.Of(account);
				lock (data)
				{
					foreach (Team.Slot slot in data.lineup)
					{
						Team.Card card = data.cards.Find(c => c.uid == slot.uid);
						if (card != null)
							side.Add(new[] { card.uid, card.playerID, slot.position, slot.index });
					}
				}
			}
			if (side.Count == 0)
			{
				int batter = 0, pitcher = 0;
				for (int i = 0; i < players.GetLength(0); i++)
				{
					bool isPitcher = players[i, 1] >= SP;
					side.Add(new[] { 0, players[i, 0], players[i, 1], isPitcher ? pitcher++ : batter++ });
				}
			}

			answer.Write((byte)side.Count);
			foreach (int[] p in side)
			{
				bool isPitcher = p[2] == SP || p[2] == RP || p[2] == CP;
				answer.Write(p[1]);
				answer.Write(p[0]);
				answer.Write((byte)(isPitcher ? 9 : p[3]));				// batting order
				answer.Write((byte)(isPitcher ? NO_POSITION : p[2]));	// fielding position
				answer.Write((byte)(isPitcher ? p[3] : 0));				// pitching order
				answer.Write((byte)(isPitcher ? p[2] : NO_POSITION));	// pitching position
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

		/// <summary>Ends the round: keeps the reported scores as the standings, moves on a round (the
		/// pennant result after the last) and answers the user's result, rank and reward.</summary>
		static void OnMatchEnd(Session session, PacketRead request)
		{
			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) == false || played.playing == false)
			{
				answer.Write(NOT_IN_ROUND);
				session.Send(PROTOCOL_TYPE.A_SEASON_MATCHEND, answer);
				return;
			}
			played.playing = false;

			byte result = DRAW;
			int count = request.ReadByte();
			for (int i = 0; i < count; i++)
			{
				int home = request.ReadInt32();
				int away = request.ReadInt32();
				request.ReadInt32();				// home pitcher
				request.ReadInt32();				// away pitcher
				int homeScore = request.ReadUInt16();
				int awayScore = request.ReadUInt16();
				Standing homeStanding, awayStanding;
				if (played.standings.TryGetValue(home, out homeStanding) == false || played.standings.TryGetValue(away, out awayStanding) == false)
					continue;
				if (homeScore == awayScore) { homeStanding.draw++; awayStanding.draw++; }
				else if (homeScore > awayScore) { homeStanding.win++; awayStanding.loss++; }
				else { homeStanding.loss++; awayStanding.win++; }
				if (home == played.userTeam || away == played.userTeam)
				{
					int own = home == played.userTeam ? homeScore : awayScore;
					int other = home == played.userTeam ? awayScore : homeScore;
					result = own > other ? WIN : own < other ? LOSS : DRAW;
				}
			}
			request.ReadInt32();					// the user's MVP

			played.round++;
			bool isLast = played.round >= played.offer.rounds;
			int rank = RankOf(played, played.userTeam);
			played.postSeason = isLast && played.offer.playoff > 0 && rank <= 2;
			int point = result == WIN ? WIN_POINT : GAME_POINT;
			session.account.point += point;

			answer.Write(OK);
			answer.Write(result);
			answer.Write((byte)(isLast ? 0 : played.round));	// the next round
			answer.Write(isLast ? PENNANT_RESULT : PENNANT_RACE);
			answer.Write((byte)rank);				// the pennant race rank
			answer.Write((byte)rank);				// the series rank
			answer.Write((byte)(played.postSeason ? 1 : 0));	// into the post-season
			answer.Write(100);						// event rate
			answer.Write(0);
			answer.Write(0);						// added reward point score
			answer.Write(point);					// added reward point
			answer.Write(point);					// reward point
			answer.Write(0);						// reward point score
			answer.Write(0);						// action point
			answer.Write(0);						// training point
			answer.Write(0);						// premium buff
			answer.Write(0);						// its seconds left
			answer.Write(session.account.point);	// the user's points
			answer.Write(0);						// action point now
			answer.Write((byte)0);					// mission index
			answer.Write((byte)0);					// player statuses
			answer.Write((byte)0);					// new mission players
			answer.Write((byte)0);					// picked items
			answer.Write(0);						// mission score
			answer.Write((byte)0);					// its maximum
			answer.Write(0);
			answer.Write(0);						// mission team
			answer.Write(0);						// mission status
			answer.Write(0.0);						// play time
			answer.Write(0.0);
			answer.Write((byte)0);					// combo items
			session.Send(PROTOCOL_TYPE.A_SEASON_MATCHEND, answer);
		}

		/// <summary>The pennant race's awards, sent once its rounds are played: answers the series that
		/// follows (the post-season or the season's result), the user's rank and how many of the
		/// award players are his. Asked before the last round, it is refused.</summary>
		static void OnReward(Session session, PacketRead request)
		{
			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) == false || played.offer == null
				|| played.playing || played.round < played.offer.rounds)
			{
				answer.Write(NOT_IN_ROUND);
				session.Send(PROTOCOL_TYPE.A_SEASON_REWARD, answer);
				return;
			}

			int userAwards = 0;
			int count = request.ReadByte();
			for (int i = 0; i < count; i++)
			{
				request.ReadByte();					// award type
				request.ReadByte();					// ranking
				request.ReadInt32();				// player
				if (request.ReadInt32() == played.userTeam)
					userAwards++;
			}

			answer.Write(OK);
			answer.Write(played.postSeason ? POST_SEASON_C : SEASON_RESULT);
			answer.Write(0);						// season MVP
			answer.Write(RankOf(played, played.userTeam));	// season rank
			answer.Write(userAwards);				// golden gloves
			answer.Write(0);						// player records
			answer.Write((byte)0);					// reward items
			answer.Write((byte)0);					// trophies
			session.Send(PROTOCOL_TYPE.A_SEASON_REWARD, answer);
		}

		/// <summary>Ends the season: the next R_SEASON_INFO offers a new one.</summary>
		static void OnEnd(Session session, PacketRead request)
		{
			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) == false || played.offer == null)
			{
				answer.Write(NO_SEASON);
				session.Send(PROTOCOL_TYPE.A_SEASON_END, answer);
				return;
			}
			played.offer = null;
			answer.Write(OK);
			answer.Write(SEASON_END);
			session.Send(PROTOCOL_TYPE.A_SEASON_END, answer);
		}

		/// <summary>1 for the most wins; a team with as many wins and fewer losses ranks first.</summary>
		static int RankOf(Played played, int team)
		{
			Standing own = played.standings[team];
			int rank = 1;
			foreach (Standing other in played.standings.Values)
			{
				if (other.win > own.win || (other.win == own.win && other.loss < own.loss))
					rank++;
			}
			return rank;
		}
	}
}
