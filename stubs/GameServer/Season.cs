// Stands in for the game's server (not part of the game): the season mode's R_SEASON_INFO,
// R_SEASON_LIST, R_SEASON_START, R_SEASON_MATCHSTART, R_SEASON_MATCHEND, R_SEASON_REWARD and
// R_SEASON_END, answered the way the client's GProtocol.OnRecv_A_SEASON_INFO, OnRecv_A_SEASON_LIST,
// OnRecv_A_SEASON_START, OnRecv_A_SEASON_MATCHSTART, OnRecv_A_SEASON_MATCHEND,
// OnRecv_A_SEASON_REWARD and OnRecv_A_SEASON_END read them. The seasons on offer are the
// rows of the client's SeasonSpec table; the user plays his own team in the chosen row. A match's
// sides are the user's lineup and, for a computer team, the 13 players of the client's Player.txt;
// the round's scores the client reports are kept as the standings, which rank the user's team.
// Also R_SEASON_RECORD_I and _AI (a season loaded again at login) and the post-season:
// R_SEASON_POSTSEASON_INFO, _MATCHSTART, _MATCHEND, _SIMULATION and _REWARD, read by the client's
// OnRecv_A_SEASON_POSTSEASON_*; its bracket is the client's SeasonMatch and SeasonSchedule rows
// (case 1), the rewards those of SeasonPennantRaceReward and SeasonPostSeasonReward, sent by mail.
// A quick game (R_SEASON_MATCHSTART with an item) takes one quick ticket (TBL_ItemTBL's effect category
// 15) from the account's items. The season's missions (the client's SeasonMission rows): a team mission
// on the games played is reached at the match end that plays its goals, its reward sent by mail and the
// achiever (the lineup's first card) kept; R_SEASON_MISSION_LIST (GProtocol.OnRecv_A_SEASON_MISSION_LIST)
// lists the season's achievers. R_SEASON_EXIT (OnRecv_A_SEASON_EXIT) gives the season up: the next
// R_SEASON_INFO offers a new one. The season's action points: each user's game adds the points of the
// client's SeasonActionPoint row of its result; at the season's end the steps of its level's
// SeasonActionPointReward row that they reached are sent by mail, as its final result page shows them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Season
	{
		public const byte OK = 0;
		public const byte NO_SEASON = 1;
		public const byte UNKNOWN_LEVEL = 2;
		public const byte NOT_IN_ROUND = 3;
		public const byte NOT_ENOUGH_ITEM = 47;		// the client's SERVER_ERRCODE.NOT_ENOUGH_ITEM

		// TBL_ItemTBL's itemEffectCategory of a quick ticket; SeasonMission's team group and its
		// target of games played (SeasonMissionTargetType.Match).
		const int QUICK_TICKET = 15, TEAM_MISSION = 3, MATCH_TARGET = 7;

		// SeasonMatchResult.result: 0 a win, 1 a loss, 2 a draw.
		const byte WIN = 0, LOSS = 1, DRAW = 2;

		// SeasonSeries: the pennant race and its result, the first post-season series, the
		// season's result and its end.
		const byte PENNANT_RACE = 0, PENNANT_RESULT = 1, PLAYOFF = 4, FINAL = 5, SERIES_RESULT = 6, SEASON_RESULT = 7, SEASON_END = 8;

		// The reward item of the client's SeasonPennantRaceReward and SeasonPostSeasonReward rows.
		const int POINT_ITEM = 74000002;

		// Reward points of a won and of another game.
		const int WIN_POINT = 200, GAME_POINT = 100;

		static readonly Random random = new Random();

		// The players of Player.txt a computer team plays with: id (team 101's; each next team's 100 on) and main position
		// (PlayerPosition: DH 0, C 2 .. RF 9, SP 10, RP 11, CP 12).
		static readonly int[,] players = {
			{ 100001, 10 }, { 100002, 10 }, { 100003, 11 }, { 100004, 12 },
			{ 100005, 2 }, { 100006, 3 }, { 100007, 4 }, { 100008, 5 }, { 100009, 6 },
			{ 100010, 7 }, { 100011, 8 }, { 100012, 9 }, { 100013, 0 } };
		const byte SP = 10, RP = 11, CP = 12, NO_POSITION = 13;

		/// <summary>One season on offer: its year, level, the user's team, the games of the regular
		/// season and of the post-season (none at the first level).</summary>
		internal class Offer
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
			// The homerun derby and the all-star break (a round of its own) of SeasonEventSchedule: SeasonEvents.cs.
			new Offer { year = 2018, level = 5, teams = new[] { 101, 102, 103, 104 }, normal = 8, playoff = 0, rounds = 4 },
		};

		/// <summary>A team's games so far.</summary>
		internal class Standing
		{
			public int win, loss, draw;
		}

		/// <summary>The account's season, null until one is created.</summary>
		internal class Played
		{
			public Offer offer;
			public int userTeam;	// the row's team the user plays: his own (TeamList: 100 + team no) or the first
			public int seasonCount;
			public int round;		// the round index to play
			public bool playing;	// a match is started and not ended
			public bool postSeason;	// the user's team plays the post-season
			public byte series;		// SeasonSeries: where the season stands
			public byte seriesRound;	// the post-season series' round index
			public byte seriesRank;	// the furthest post-season series reached (SERIES_RESULT: won it all)
			public readonly Dictionary<int, int> seeds = new Dictionary<int, int>();
			public readonly List<Series> bracket = new List<Series>();
			public readonly Dictionary<int, Standing> standings = new Dictionary<int, Standing>();
			public readonly List<int[]> missions = new List<int[]>();	// reached: mission uID, card uid, player id
			public int actionPoint;
		}

		static readonly ConditionalWeakTable<Account, Played> seasons = new ConditionalWeakTable<Account, Played>();

		/// <summary>The account's season (SeasonEvents.cs plays its events), null without one.</summary>
		internal static Played Of(Account account)
		{
			Played played;
			return seasons.TryGetValue(account, out played) && played.offer != null ? played : null;
		}

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_SEASON_INFO] = OnInfo;
			handlers[PROTOCOL_TYPE.R_SEASON_LIST] = OnList;
			handlers[PROTOCOL_TYPE.R_SEASON_START] = OnStart;
			handlers[PROTOCOL_TYPE.R_SEASON_MATCHSTART] = OnMatchStart;
			handlers[PROTOCOL_TYPE.R_SEASON_MATCHEND] = OnMatchEnd;
			handlers[PROTOCOL_TYPE.R_SEASON_REWARD] = OnReward;
			handlers[PROTOCOL_TYPE.R_SEASON_END] = OnEnd;
			handlers[PROTOCOL_TYPE.R_SEASON_RECORD_I] = OnRecordI;
			handlers[PROTOCOL_TYPE.R_SEASON_RECORD_AI] = OnRecordAI;
			handlers[PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO] = OnPostSeasonInfo;
			handlers[PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART] = OnPostSeasonMatchStart;
			handlers[PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND] = OnPostSeasonMatchEnd;
			handlers[PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION] = OnPostSeasonSimulation;
			handlers[PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD] = OnPostSeasonReward;
			handlers[PROTOCOL_TYPE.R_SEASON_MISSION_LIST] = OnMissionList;
			handlers[PROTOCOL_TYPE.R_SEASON_EXIT] = OnExit;
		}

		/// <summary>Answers NO_SEASON until a season is created (the create screen follows), else the
		/// season where it stands: its series and round, the ranks, the standings. A match started and
		/// not ended when the user left is void: its round is played again. A season whose result was
		/// reached (left on its result pages) is finished as R_SEASON_END finishes it, its rewards kept.</summary>
		static void OnInfo(Session session, PacketRead request)
		{
			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) && played.offer != null && played.series >= SEASON_RESULT)
				Finish(session.account, played);
			if (seasons.TryGetValue(session.account, out played) == false || played.offer == null)
			{
				answer.Write(NO_SEASON);
				session.Send(PROTOCOL_TYPE.A_SEASON_INFO, answer);
				return;
			}
			played.playing = false;
			int rank = RankOf(played, played.userTeam);

			answer.Write(OK);
			answer.Write(played.userTeam);
			answer.Write(played.offer.year);
			answer.Write(played.series);
			answer.Write(played.offer.level);
			answer.Write(played.series >= PLAYOFF ? played.seriesRound : (byte)played.round);	// the round to play
			answer.Write((byte)0);					// the match: waiting
			answer.Write((byte)0);					// homerun derbies played
			answer.Write((byte)0);					// all-star games played
			answer.Write((byte)rank);				// the pennant race rank
			answer.Write(played.series >= PLAYOFF ? played.seriesRank : (byte)rank);	// the series rank
			answer.Write((byte)(played.postSeason ? 1 : 0));	// into the post-season
			answer.Write(0);						// mission record
			answer.Write((byte)0);					// mission games played
			answer.Write(0);
			answer.Write(0);						// mission event
			answer.Write(0);						// mission rank
			answer.Write((byte)0);
			answer.Write(played.actionPoint);		// action point
			answer.Write((byte)played.standings.Count);
			foreach (KeyValuePair<int, Standing> standing in played.standings)
			{
				answer.Write(standing.Key);
				answer.Write((byte)standing.Value.win);
				answer.Write((byte)standing.Value.loss);
				answer.Write((byte)standing.Value.draw);
				answer.Write((short)0);				// streak
				answer.Write((byte)0);				// against the user's team: wins, losses, draws
				answer.Write((byte)0);
				answer.Write((byte)0);
			}
			answer.Write((byte)0);					// players' condition
			session.Send(PROTOCOL_TYPE.A_SEASON_INFO, answer);
		}

		/// <summary>The user's team's records: no player records are kept here, only its games.</summary>
		static void OnRecordI(Session session, PacketRead request)
		{
			Played played = Of(session.account);
			Standing own = played != null ? played.standings[played.userTeam] : new Standing();
			Answer answer = new Answer();
			answer.Write((byte)0);					// streaks
			answer.Write((byte)0);					// batters
			answer.Write((byte)0);					// pitchers
			for (int i = 0; i < 18 * 4; i++)
				answer.Write(0);					// the team's and the season's batting and pitching totals
			answer.Write(own.win);
			answer.Write(own.loss);
			answer.Write(own.draw);
			session.Send(PROTOCOL_TYPE.A_SEASON_RECORD_I, answer);
		}

		/// <summary>The computer teams' player records, in one (the last) part: none are kept here.</summary>
		static void OnRecordAI(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write((byte)1);					// the last part
			answer.Write((ushort)0);				// batters
			answer.Write((ushort)0);				// pitchers
			session.Send(PROTOCOL_TYPE.A_SEASON_RECORD_AI, answer);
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
			played.series = PENNANT_RACE;
			played.bracket.Clear();
			played.standings.Clear();
			played.missions.Clear();
			played.actionPoint = 0;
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

		static void OnMatchStart(Session session, PacketRead request) { StartMatch(session, request, false); }

		static void OnPostSeasonMatchStart(Session session, PacketRead request) { StartMatch(session, request, true); }

		/// <summary>Starts the user's match of the round (of the pennant race, or of his post-season
		/// series; both answered as A_SEASON_MATCHSTART): both sides' players, their uniforms, team
		/// abilities and staff. A match of teams not in the season or not in that part of it is refused.</summary>
		static void StartMatch(Session session, PacketRead request, bool postSeason)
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
				|| played.standings.ContainsKey(home) == false || played.standings.ContainsKey(away) == false
				|| (postSeason ? played.bracket.Exists(s => s.type == played.series && s.Has(home) && s.Has(away)) == false : played.series != PENNANT_RACE))
			{
				answer.Write(NOT_IN_ROUND);
				session.Send(PROTOCOL_TYPE.A_SEASON_MATCHSTART, answer);
				return;
			}
			if (itemUID != 0 && TakeQuickTicket(session.account, itemUID) == false)
			{
				answer.Write(NOT_ENOUGH_ITEM);
				session.Send(PROTOCOL_TYPE.A_SEASON_MATCHSTART, answer);
				return;
			}
			played.playing = true;

			answer.Write(OK);
			answer.Write(itemUID);					// the quick ticket used, 0 for none
			answer.Write((byte)random.Next(2));		// away starter: a rotation slot
			answer.Write((byte)random.Next(2));		// home starter
			WritePlayers(session.account, away, away == played.userTeam, answer);
			WritePlayers(session.account, home, home == played.userTeam, answer);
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
		static void WritePlayers(Account account, int team, bool isUser, Answer answer)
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
					side.Add(new[] { 0, players[i, 0] + (team - 101) * 100, players[i, 1], isPitcher ? pitcher++ : batter++ });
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
			if (seasons.TryGetValue(session.account, out played) == false || played.playing == false || played.series != PENNANT_RACE)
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
			List<int[]> reached = ReachMissions(session.account, played);

			played.round++;
			bool isLast = played.round >= played.offer.rounds;
			int rank = RankOf(played, played.userTeam);
			played.postSeason = isLast && played.offer.playoff > 0;	// every team is seeded into the playoffs
			if (isLast)
				played.series = PENNANT_RESULT;
			int point = result == WIN ? WIN_POINT : GAME_POINT;
			session.account.point += point;
			int actionPoint = AddActionPoint(played, result);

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
			answer.Write(actionPoint);				// action point
			answer.Write(Upgrade.EarnTrainingPoint(session.account, result == WIN));	// training point
			answer.Write(0);						// premium buff
			answer.Write(0);						// its seconds left
			answer.Write(session.account.point);	// the user's points
			answer.Write(played.actionPoint);		// action point now
			answer.Write((byte)0);					// mission index
			answer.Write((byte)0);					// player statuses
			answer.Write((byte)reached.Count);		// new mission players
			foreach (int[] mission in reached)
			{
				answer.Write(mission[0]);
				answer.Write(mission[1]);
				answer.Write(mission[2]);
				answer.Write((byte)played.userTeam);
				answer.Write((byte)0);
				answer.Write((byte)0);				// batting order
			}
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

		// The client's TrophyTBL row of the season (type 3): the pennant won.
		public const int SEASON_TROPHY = 3;

		/// <summary>The pennant race's awards, sent once its rounds are played: answers the series that
		/// follows (the post-season or the season's result), the user's rank and how many of the
		/// award players are his; the items of the client's SeasonPennantRaceReward row for his rank
		/// go by mail; the pennant won brings the season trophy. Asked before the last round, or again,
		/// it is refused.</summary>
		static void OnReward(Session session, PacketRead request)
		{
			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) == false || played.offer == null
				|| played.playing || played.round < played.offer.rounds || played.series != PENNANT_RESULT)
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

			int rank = RankOf(played, played.userTeam);
			// The row of the rank and level: its (item, count) pairs after the reward rate.
			int[] row = TableRows("SeasonPennantRaceReward.txt").Find(r => r[0] == rank && r[1] == played.offer.level);
			List<int[]> items = new List<int[]>();
			for (int i = 3; row != null && i + 1 < row.Length; i += 2)
				if (row[i] > 0)
					items.Add(new[] { row[i], row[i + 1] });
			foreach (int[] item in items)
				Mail.Give(session.account, item[0], item[1]);
			if (rank == 1)
				Mission.AwardTrophy(session.account, SEASON_TROPHY);
			Console.WriteLine("season pennant " + session.account.userID + " rank " + rank + ": " + string.Join(", ", items.ConvertAll(x => x[0] + " x" + x[1])) + " by mail" + (rank == 1 ? ", trophy " + SEASON_TROPHY : ""));
			if (played.postSeason)
				StartPostSeason(played);
			else
				played.series = SEASON_RESULT;

			answer.Write(OK);
			answer.Write(played.series);			// the playoffs or the season's result
			answer.Write(0);						// season MVP
			answer.Write(rank);						// season rank
			answer.Write(userAwards);				// golden gloves
			answer.Write(0);						// player records
			answer.Write((byte)items.Count);		// reward items
			foreach (int[] item in items)
			{
				answer.Write(item[0]);
				answer.Write(item[1]);
			}
			answer.Write((byte)(rank == 1 ? 1 : 0));	// trophies: the pennant's
			if (rank == 1)
				answer.Write(SEASON_TROPHY);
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
			Finish(session.account, played);
			answer.Write(OK);
			answer.Write(SEASON_END);
			session.Send(PROTOCOL_TYPE.A_SEASON_END, answer);
		}

		/// <summary>The points of the client's SeasonActionPoint row of the user's game's result, added to
		/// the season's.</summary>
		internal static int AddActionPoint(Played played, byte result)
		{
			int[] row = TableRows("SeasonActionPoint.txt").Find(r => r[0] == result);
			int point = row == null ? 0 : row[1];
			played.actionPoint += point;
			return point;
		}

		/// <summary>Ends the season: the steps of its level's SeasonActionPointReward row that its action
		/// points reached go by mail.</summary>
		static void Finish(Account account, Played played)
		{
			int[] row = TableRows("SeasonActionPointReward.txt").Find(r => r[0] == played.offer.level);
			for (int i = 1; row != null && i + 2 < row.Length; i += 3)
			{
				if (row[i] > played.actionPoint || row[i + 1] <= 0 || row[i + 2] <= 0)
					continue;
				Mail.Give(account, row[i + 1], row[i + 2]);
				Console.WriteLine("season action points " + account.userID + " " + played.actionPoint + " reached " + row[i] + ": " + row[i + 1] + " x" + row[i + 2] + " by mail");
			}
			played.offer = null;
		}

		/// <summary>Takes one quick ticket of the item slot the client named; false when the account holds
		/// none there.</summary>
		static bool TakeQuickTicket(Account account, int itemUID)
		{
			List<Upgrade.Item> items = Upgrade.ItemsOf(account);
			lock (items)
			{
				Upgrade.Item ticket = items.Find(i => i.uid == itemUID);
				int[] row = ticket != null ? Ability.Row("TBL_ItemTBL.txt", ticket.itemID) : null;
				if (row == null || row[4] != QUICK_TICKET)
				{
					Console.WriteLine("quick ticket " + itemUID + " not held by " + account.userID);
					return false;
				}
				ticket.count -= 1;
				if (ticket.count == 0)
					items.Remove(ticket);
				Console.WriteLine("quick ticket " + itemUID + " used by " + account.userID + ", " + ticket.count + " left");
				return true;
			}
		}

		/// <summary>The team missions on games played that the user's team has now played, each reached
		/// once: its reward goes by mail, the lineup's first card is kept as its achiever.</summary>
		static List<int[]> ReachMissions(Account account, Played played)
		{
			List<int[]> reached = new List<int[]>();
			Standing own = played.standings[played.userTeam];
			int games = own.win + own.loss + own.draw;
			int[] achiever = new int[2];
			Team.Data data = Team.Of(account);
			lock (data)
			{
				Team.Card card = data.lineup.Count > 0 ? data.cards.Find(c => c.uid == data.lineup[0].uid) : null;
				if (card != null)
					achiever = new[] { card.uid, card.playerID };
			}
			// uID, group, target, record, order, goals, reward item, its count, text
			foreach (int[] row in TableRows("SeasonMission.txt"))
			{
				if (row[1] != TEAM_MISSION || row[2] != MATCH_TARGET || games < row[5] || played.missions.Exists(m => m[0] == row[0]))
					continue;
				int[] mission = { row[0], achiever[0], achiever[1] };
				played.missions.Add(mission);
				reached.Add(mission);
				Mail.Give(account, row[6], row[7]);
				Console.WriteLine("season mission " + row[0] + " reached by " + account.userID + ": " + row[6] + " x" + row[7] + " by mail");
			}
			return reached;
		}

		/// <summary>The season's missions reached so far, each with its achiever.</summary>
		static void OnMissionList(Session session, PacketRead request)
		{
			Played played = Of(session.account);
			List<int[]> missions = played != null ? played.missions : new List<int[]>();
			Answer answer = new Answer();
			answer.Write((ushort)missions.Count);
			foreach (int[] mission in missions)
			{
				answer.Write(mission[0]);
				answer.Write(mission[1]);			// the card
				answer.Write(mission[2]);			// its player
				answer.Write((byte)1);				// status
				answer.Write((byte)0);
				answer.Write((byte)1);				// type
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_MISSION_LIST, answer);
		}

		/// <summary>The season given up: the next R_SEASON_INFO offers a new one. Without a season, refused.</summary>
		static void OnExit(Session session, PacketRead request)
		{
			Played played = Of(session.account);
			Answer answer = new Answer();
			if (played == null)
			{
				answer.Write(NO_SEASON);
				session.Send(PROTOCOL_TYPE.A_SEASON_EXIT, answer);
				return;
			}
			played.offer = null;
			played.playing = false;
			Console.WriteLine("season given up " + session.account.userID);
			answer.Write(OK);
			session.Send(PROTOCOL_TYPE.A_SEASON_EXIT, answer);
		}

		/// <summary>The number fields of a client table's rows (text fields read 0).</summary>
		internal static List<int[]> TableRows(string table)
		{
			List<int[]> rows = new List<int[]>();
			foreach (string line in File.ReadAllLines(Attendance.FindTable(table)))
			{
				if (line.StartsWith("#") || line.Trim().Length == 0)
					continue;
				string[] fields = line.Split('\t');
				int[] row = new int[fields.Length];
				for (int i = 0; i < fields.Length; ++i)
					int.TryParse(fields[i], out row[i]);
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>A post-season series as the client's SeasonMatch rows (case 1) lay it out: two
		/// semi-final playoffs of the seeds 1-4 and 2-3, whose winners meet in the final; a series is
		/// won by the first to two wins, or by the upper seed when its three games are played out.</summary>
		internal class Series
		{
			public byte type;
			public int matchNo;
			public int first, second;		// the teams, first the upper seed
			public int nextMatchNo, nextSlot;
			public readonly List<int[]> games = new List<int[]>();	// round, home, away, home pitcher, away pitcher, home score, away score
			public int winner;

			public bool Has(int team) { return team != 0 && (first == team || second == team); }
		}

		// Series type, match no, 1st seed, 2nd seed, the final's match no and slot its winner takes.
		static readonly int[,] bracket = { { PLAYOFF, 1, 1, 4, 1, 1 }, { PLAYOFF, 2, 2, 3, 1, 2 }, { FINAL, 1, 0, 0, 0, 0 } };
		const int SERIES_WINS = 2, SERIES_GAMES = 3;

		/// <summary>The user's series is played: the teams by pennant rank and seed, and every
		/// post-season game played so far. Outside the post-season both lists are empty.</summary>
		static void OnPostSeasonInfo(Session session, PacketRead request)
		{
			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) == false || played.offer == null || played.bracket.Count == 0)
			{
				answer.Write(NOT_IN_ROUND);
				answer.Write((byte)0);				// teams
				answer.Write((byte)0);				// games
				session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO, answer);
				return;
			}

			answer.Write(OK);
			answer.Write((byte)played.seeds.Count);
			foreach (KeyValuePair<int, int> seed in played.seeds)
			{
				answer.Write(seed.Key);
				answer.Write((byte)seed.Value);		// ranking
				answer.Write((byte)seed.Value);		// seed
			}
			List<int[]> games = new List<int[]>();
			foreach (Series series in played.bracket)
			{
				foreach (int[] game in series.games)
					games.Add(new[] { series.type, game[0], game[1], game[2], game[3], game[4], game[5], game[6] });
			}
			answer.Write((byte)games.Count);
			foreach (int[] game in games)
			{
				answer.Write((byte)game[0]);
				answer.Write((byte)game[1]);		// round
				answer.Write(game[2]);				// home
				answer.Write(game[3]);				// away
				answer.Write(game[4]);
				answer.Write(game[5]);
				answer.Write((short)game[6]);
				answer.Write((short)game[7]);
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO, answer);
		}

		/// <summary>The round's games of the series under way, the user's among them; answered as
		/// A_SEASON_POSTSEASON_MATCHEND.</summary>
		static void OnPostSeasonMatchEnd(Session session, PacketRead request)
		{
			Played played;
			if (seasons.TryGetValue(session.account, out played) == false || played.playing == false || IsPostSeason(played) == false)
			{
				SendPostSeasonRefusal(session);
				return;
			}
			played.playing = false;

			byte result = DRAW;
			int count = request.ReadByte();
			for (int i = 0; i < count; i++)
			{
				int[] game = { played.seriesRound + 1, request.ReadInt32(), request.ReadInt32(), request.ReadInt32(), request.ReadInt32(), request.ReadUInt16(), request.ReadUInt16() };
				if (Record(played, game) && (game[1] == played.userTeam || game[2] == played.userTeam))
				{
					int own = game[1] == played.userTeam ? game[5] : game[6];
					int other = game[1] == played.userTeam ? game[6] : game[5];
					result = own > other ? WIN : own < other ? LOSS : DRAW;
				}
			}
			request.ReadInt32();					// the user's MVP

			int point = result == WIN ? WIN_POINT : GAME_POINT;
			session.account.point += point;
			SendPostSeasonMatchEnd(session, played, result, point, AddActionPoint(played, result));
		}

		/// <summary>The rest of a series the user no longer plays in, simulated by the client from a
		/// round on; answered as A_SEASON_POSTSEASON_MATCHEND. A series not under way is refused.</summary>
		static void OnPostSeasonSimulation(Session session, PacketRead request)
		{
			Played played;
			byte type = request.ReadByte();
			request.ReadByte();						// the first round simulated
			if (seasons.TryGetValue(session.account, out played) == false || IsPostSeason(played) == false || type != played.series)
			{
				SendPostSeasonRefusal(session);
				return;
			}
			int count = request.ReadByte();
			for (int i = 0; i < count; i++)
			{
				int round = request.ReadByte();
				Record(played, new[] { round, request.ReadInt32(), request.ReadInt32(), request.ReadInt32(), request.ReadInt32(), request.ReadUInt16(), request.ReadUInt16() });
			}
			SendPostSeasonMatchEnd(session, played, DRAW, 0, 0);
		}

		static bool IsPostSeason(Played played)
		{
			return played.offer != null && (played.series == PLAYOFF || played.series == FINAL);
		}

		static void SendPostSeasonRefusal(Session session)
		{
			Answer answer = new Answer();
			answer.Write(NOT_IN_ROUND);
			session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND, answer);
		}

		/// <summary>Keeps a game of the series under way that holds both teams (a game already kept
		/// is replaced) and decides the series once a team has its wins or all games are played.</summary>
		static bool Record(Played played, int[] game)
		{
			Series series = played.bracket.Find(s => s.type == played.series && s.Has(game[1]) && s.Has(game[2]));
			if (series == null || game[0] < 1 || game[0] > SERIES_GAMES)
				return false;
			series.games.RemoveAll(g => g[0] == game[0]);
			series.games.Add(game);
			int firstWins = 0, secondWins = 0;
			foreach (int[] g in series.games)
			{
				int winner = g[5] > g[6] ? g[1] : g[5] < g[6] ? g[2] : 0;
				if (winner == series.first) firstWins++;
				else if (winner == series.second) secondWins++;
			}
			if (firstWins >= SERIES_WINS) series.winner = series.first;
			else if (secondWins >= SERIES_WINS) series.winner = series.second;
			else if (series.games.Count >= SERIES_GAMES) series.winner = firstWins >= secondWins ? series.first : series.second;
			return true;
		}

		/// <summary>Moves the post-season on after a round: the next round of the series; once every
		/// series of the kind is decided the next kind (the winners take their places) or, after the
		/// final or when the user's team is out, the series' result. Answers where it stands, the
		/// furthest series the user's team reached and its reward.</summary>
		static void SendPostSeasonMatchEnd(Session session, Played played, byte result, int point, int actionPoint)
		{
			Series own = played.bracket.Find(s => s.type == played.series && s.Has(played.userTeam));
			bool decided = played.bracket.TrueForAll(s => s.type != played.series || s.winner != 0);
			if (own != null && own.winner != 0 && own.winner != played.userTeam)
			{
				played.seriesRank = played.series;
				played.series = SERIES_RESULT;
				played.seriesRound = 0;
			}
			else if (decided && played.series == FINAL)
			{
				played.seriesRank = SERIES_RESULT;
				played.series = SERIES_RESULT;
				played.seriesRound = 0;
			}
			else if (decided)
			{
				foreach (Series series in played.bracket.FindAll(s => s.type == played.series))
				{
					Series next = played.bracket.Find(s => s.type == played.series + 1 && s.matchNo == series.nextMatchNo);
					if (series.nextSlot == 1) next.first = series.winner;
					else next.second = series.winner;
				}
				played.series++;
				played.seriesRank = played.series;
				played.seriesRound = 0;
			}
			else
			{
				played.seriesRound++;
			}

			Answer answer = new Answer();
			answer.Write(OK);
			answer.Write(result);
			answer.Write(played.series);			// the series that follows
			answer.Write(played.seriesRank);		// the furthest series reached
			answer.Write(played.seriesRound);		// its round
			answer.Write(100);						// event rate
			answer.Write(0);
			answer.Write(point);					// reward point
			answer.Write(0);						// bonus point
			answer.Write(point);					// reward point (ex)
			answer.Write(actionPoint);				// action point
			answer.Write(point != 0 ? Upgrade.EarnTrainingPoint(session.account, result == WIN) : 0);	// training point: the user's game, not a simulated rest
			answer.Write(0);						// premium buff
			answer.Write(0);						// its seconds left
			answer.Write(played.actionPoint);		// season action point
			answer.Write((byte)0);					// mission status
			answer.Write(session.account.point);	// the user's points
			answer.Write((byte)0);					// player statuses
			answer.Write(0);						// mission
			answer.Write((byte)0);
			answer.Write(0);
			answer.Write(0);
			answer.Write(0.0);						// play point
			answer.Write(0.0);						// play time
			answer.Write((byte)0);					// picked items
			answer.Write((byte)0);					// deco items
			answer.Write((byte)0);					// trophies
			session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND, answer);
		}

		/// <summary>The post-season's reward, once its result is known: the items of the client's
		/// SeasonPostSeasonReward row for how far the user's team went (1 the champion, 2 the final's
		/// loser, 3 a playoff's loser) and the level, sent by mail. Asked before, or again, it is refused.</summary>
		static void OnPostSeasonReward(Session session, PacketRead request)
		{
			Played played;
			Answer answer = new Answer();
			if (seasons.TryGetValue(session.account, out played) == false || played.offer == null || played.series != SERIES_RESULT)
			{
				answer.Write(NOT_IN_ROUND);
				session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD, answer);
				return;
			}
			int tier = played.seriesRank == SERIES_RESULT ? 1 : played.seriesRank == FINAL ? 2 : 3;
			played.series = SEASON_RESULT;

			answer.Write(OK);
			answer.Write(SEASON_RESULT);
			answer.Write(tier);						// series rank
			answer.Write((byte)1);					// reward items
			answer.Write(POINT_ITEM);
			answer.Write(6 - tier);
			Mail.Give(session.account, POINT_ITEM, 6 - tier);
			answer.Write(0);						// series MVP
			session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD, answer);
		}

		/// <summary>The pennant's teams by unique rank (wins, then fewer losses, then team id), seeded
		/// into the bracket's playoffs.</summary>
		static void StartPostSeason(Played played)
		{
			List<int> order = new List<int>(played.standings.Keys);
			order.Sort((a, b) => played.standings[a].win != played.standings[b].win ? played.standings[b].win - played.standings[a].win
				: played.standings[a].loss != played.standings[b].loss ? played.standings[a].loss - played.standings[b].loss : a - b);
			played.seeds.Clear();
			for (int i = 0; i < order.Count; i++)
				played.seeds[order[i]] = i + 1;
			played.bracket.Clear();
			for (int i = 0; i < bracket.GetLength(0); i++)
			{
				Series series = new Series { type = (byte)bracket[i, 0], matchNo = bracket[i, 1], nextMatchNo = bracket[i, 4], nextSlot = bracket[i, 5] };
				series.first = bracket[i, 2] > 0 ? order[bracket[i, 2] - 1] : 0;
				series.second = bracket[i, 3] > 0 ? order[bracket[i, 3] - 1] : 0;
				played.bracket.Add(series);
			}
			played.series = PLAYOFF;
			played.seriesRound = 0;
			played.seriesRank = PLAYOFF;
		}

		/// <summary>The team's rank among the teams of its league and division, as the client's
		/// Season.TeamRanking ranks them: 1 for the best win rate (draws left out), then the most wins,
		/// then the fewest losses; teams of the same record share a rank.</summary>
		static int RankOf(Played played, int team)
		{
			Standing own = played.standings[team];
			int[] group = GroupOf(played, team);
			int rank = 1;
			foreach (KeyValuePair<int, Standing> other in played.standings)
			{
				int[] otherGroup = GroupOf(played, other.Key);
				if (otherGroup[0] == group[0] && otherGroup[1] == group[1] && Better(other.Value, own))
					rank++;
			}
			return rank;
		}

		/// <summary>The team's league and division, from the client's TeamGroup row of its TeamList row's
		/// team no (none: 0, 0); the user's team plays in league 1, as the client places it.</summary>
		static int[] GroupOf(Played played, int team)
		{
			int[] list = TableRows("TeamList.txt").Find(r => r[0] == team);
			int[] row = list == null ? null : TableRows("TeamGroup.txt").Find(r => r[0] == list[1]);
			return new[] { team == played.userTeam ? 1 : row == null ? 0 : row[10], row == null ? 0 : row[11] };
		}

		static bool Better(Standing a, Standing b)
		{
			float rateA = a.win + a.loss <= 0 ? 0f : (float)a.win / (a.win + a.loss);
			float rateB = b.win + b.loss <= 0 ? 0f : (float)b.win / (b.win + b.loss);
			return rateA != rateB ? rateA > rateB : a.win != b.win ? a.win > b.win : a.loss < b.loss;
		}
	}
}
