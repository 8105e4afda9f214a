/*
 * Builds match teams by hand, in the shape the match start packet gives them, and plays them
 * through the match engine without a scene: whole simulated games, single turns after the score,
 * inning or stamina has been set by hand, one ball flight, and one reward row. Side makes a legal
 * team from two fixed card lists, SideWithBench and the tests edit it, and SeasonMatch loads two
 * sides into a Season DataManager. Match.Instance is shared by every test: Side destroys it first,
 * and each test then initializes it again. The tables are loaded once per process, through
 * LoadTables, before any card is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MatchTests
	{
		/// <summary>
		/// The nine cards of the batting order, in order: index i bats in slot i, so 100013 bats
		/// ninth.
		/// </summary>
		static readonly int[] lineupIDs = { 100005, 100006, 100007, 100008, 100009, 100010, 100011, 100012, 100013 };
		/// <summary>
		/// The four pitchers; the first one, 100001, is the card the relief test expects to start.
		/// </summary>
		static readonly int[] staffIDs = { 100001, 100002, 100003, 100004 };
		/// <summary>
		/// Set once the tables are loaded; it is static, so it holds for the rest of the test run.
		/// </summary>
		static bool tablesLoaded;

		/// <summary> A side as the match start packet brings it: nine batters with their positions, four pitchers, five ability slots. </summary>
		static void LoadTables()
		{
			// Every test that builds a card ends up here, so the engine reset and table load
			// happen only on the first call.
			if (tablesLoaded == false)
			{
				EngineLoop.Reset();
				AppTables.Initialize();
				tablesLoaded = true;
			}
		}

		/// <summary>
		/// Each call first destroys the shared match, so it must run before Initialize, never
		/// after. With Side(101, 1000) the batters get unique IDs 1000 to 1008 and the pitchers
		/// 1020 to 1023, so two sides built at 1000 and 2000 never share an ID.
		/// </summary>
		static Match.xTeamLoadData Side(int teamID, int firstUnique)
		{
			LoadTables();
			Match.Instance.Destroy();
			Match.xTeamLoadData team = new Match.xTeamLoadData();
			team.userID = teamID;
			team.teamID = teamID;
			team.teamName = "T" + teamID;
			for (int i = 0; i < lineupIDs.Length; ++i)
			{
				PlayerBase card = PlayerFactory.BuildNewCard(lineupIDs[i], 1, 1);
				Match.xPlayerData p = new Match.xPlayerData();
				p.uniqueID = firstUnique + i;
				p.playerID = lineupIDs[i];
				p.enchant = 1; p.rank = 1;
				// The card's main position is its fielding spot, so the nine cards together must
				// cover every position, including DH and C, which later tests look up.
				p.batter_pos = (byte)card.mainPosition;
				p.batter_idx = (byte)i;
				// Max is the value used for no role; here it means the batter does not pitch.
				p.pitcher_pos = (byte)PlayerPosition.Max;
				team.players.Add(p);
			}
			for (int i = 0; i < staffIDs.Length; ++i)
			{
				PlayerBase card = PlayerFactory.BuildNewCard(staffIDs[i], 1, 1);
				Match.xPlayerData p = new Match.xPlayerData();
				p.uniqueID = firstUnique + 20 + i;
				p.playerID = staffIDs[i];
				p.enchant = 1; p.rank = 1;
				p.batter_pos = (byte)PlayerPosition.Max;
				// Slot 9, with batting position Max, keeps a pitcher outside the nine batting
				// slots 0 to 8.
				p.batter_idx = 9;
				p.pitcher_pos = (byte)card.mainPosition;
				p.pitcher_idx = (byte)i;
				team.players.Add(p);
			}
			// Five empty ability slots, so no team ability is in play.
			team.teamAbilityIDs = new int[5];
			return team;
		}

		/// <summary> A side whose ninth batter is a pitcher's card as the designated hitter, with the slugger on the bench. </summary>
		static Match.xTeamLoadData SideWithBench(int teamID, int firstUnique)
		{
			// The slugger 100013 leaves slot 8 for the bench, and the pitcher card 100002 takes
			// that slot as DH. Setting its pitcher position to Max takes him off the staff, which
			// leaves three pitchers.
			Match.xTeamLoadData team = Side(teamID, firstUnique);
			Match.xPlayerData slugger = team.players.Find(p => p.playerID == 100013);
			slugger.batter_pos = (byte)PlayerPosition.Max;
			slugger.batter_idx = 9;
			Match.xPlayerData dh = team.players.Find(p => p.playerID == 100002);
			dh.batter_pos = (byte)PlayerPosition.DH;
			dh.batter_idx = 8;
			dh.pitcher_pos = (byte)PlayerPosition.Max;
			return team;
		}

		/// <summary> The season's match data of two AI teams, set up as the season's start packet sets it. </summary>
		static Match.DataManager SeasonMatch(Match.xTeamLoadData away, Match.xTeamLoadData home)
		{
			// The loader copies both sides into the DataManager as the season's start packet
			// would. SetPlayType is called before AdjustPlayType.
			Match.DataLoader loader = new Match.DataLoader();
			loader.awayTeamData = away;
			loader.homeTeamData = home;
			Match.DataManager dm = new Match.DataManager(Match.GameMode.Season);
			dm.SetPlayType(Match.PlayType.Simul);
			dm.AdjustPlayType();
			// Fails here, rather than inside the test, when the data is refused.
			Assert.True(loader.ApplyMatchData(dm));
			return dm;
		}

		/// <summary>
		/// Inning scores start at 1, so Sum(board, 9) adds GetScore(1) through GetScore(9).
		/// </summary>
		static int Sum(Match.ScoreBoard board, int innings)
		{
			int sum = 0;
			for (int i = 1; i <= innings; ++i)
				sum += board.GetScore(i);
			return sum;
		}

		/// <summary> Records the count a turn ended on, before the next batter's clean count. </summary>
		class CountingSimulator : MatchSimulator
		{
			/// <summary>
			/// IDs of the batters whose turn ended on four or more balls.
			/// </summary>
			public readonly List<string> walks = new List<string>();
			/// <summary>
			/// Counts that ended a turn wrongly: more than four balls, a result other than a walk,
			/// or the batter not on first with the inning still going.
			/// </summary>
			public readonly List<string> faults = new List<string>();
			/// <summary>
			/// The batter of the turn that is ending; it is null before the first turn, so the
			/// first call checks nothing.
			/// </summary>
			Match.Player batter;

			public override void InitBatter()
			{
				// Runs before base.InitBatter clears the count, so ballCount is still the count
				// the last turn ended on.
				if (batter != null && gameInfo.ballCount >= 4)
				{
					walks.Add(batter.playerID.ToString());
					// A third out can end the inning on the walk itself, so first base is checked
					// only while outCount is below 3.
					if (gameInfo.ballCount > 4 || (simResult != SimulationResult._BALLS && simResult != SimulationResult._BALLS_1POINT) || (GetRunner(0) != batter && gameInfo.outCount < 3))
						faults.Add(gameInfo.ballCount + " balls gave " + simResult);
				}
				base.InitBatter();
				// Read after the base call, which has by then moved to the next batter.
				batter = attackTeam.curBatter;
			}
		}


		[Fact]
		public void SimulatedSeasonMatchPlaysToItsResult()
		{
			// Away side 101 and home side 102; their unique IDs start at 1000 and 2000.
			Match.DataManager dm = SeasonMatch(Side(101, 1000), Side(102, 2000));

			// The season's simulated match: initialize the engine as a simulator and play it out.
			Assert.True(Season.Utility.ApplySimulation(dm));

			Match.GameResult result = dm.gameResult;
			Assert.NotNull(result);
			Match.GameScore score = result.gameScore;
			// A finished game has played at least nine innings, and each side's total equals the
			// sum of its inning scores.
			Assert.True(score.IsGameEnd(3));
			Assert.True(score.inning >= 9);
			Assert.Equal(score.awayScore, Sum(score.awayInningScore, score.inning));
			Assert.Equal(score.homeScore, Sum(score.homeInningScore, score.inning));
			Console.WriteLine("[MatchTests] away {0} - home {1} after {2} {3}, hits {4}-{5}", score.awayScore, score.homeScore, score.inning, score.inningType, score.awayRecord.hits, score.homeRecord.hits);
		}

		[Fact]
		public void SideWithoutDHPlaysWithItsDHKeyEmpty()
		{
			// Without DH the starter bats in the DH's slot.
			Match.xTeamLoadData home = Side(102, 2000);
			// Side gives one card the DH spot, so this finds the batter to drop; the SP starter
			// then bats in his slot as P.
			Match.xPlayerData dh = home.players.Find(p => p.batter_pos == (byte)PlayerPosition.DH);
			Match.xPlayerData starter = home.players.Find(p => p.pitcher_pos == (byte)PlayerPosition.SP);
			home.players.Remove(dh);
			starter.batter_pos = (byte)PlayerPosition.P;
			starter.batter_idx = dh.batter_idx;
			Match.DataManager dm = SeasonMatch(Side(101, 1000), home);

			// The simulated match reads every fielder; the defence line-up screen reads DH (0) to the last position.
			Assert.True(Match.Instance.Initialize(dm, null, true));
			Match.Instance.matchSimulator.Start();
			Assert.NotNull(dm.gameResult);
			Match.Team team = Match.Instance.gameMgr.homeTeam;
			// The key stays in the dictionary with a null value, so the screen can read every
			// position from DH (0) to the last one without a missing key.
			Assert.True(team.defender.ContainsKey(PlayerPosition.DH) && team.defender[PlayerPosition.DH] == null);
			// Top of the inning, so the home side is in the field when the screen reads its
			// defenders.
			Match.Instance.gameMgr.gameInfo.gameScore.SetInningType(Match.InningType.Top);
			MatchDefenceLineupUI screen = new GameObject("defence").AddComponent<MatchDefenceLineupUI>();
			screen.Init();
			screen.Apply();
		}

		[Fact]
		public void LineupWithoutACatcherIsRefused()
		{
			Match.xTeamLoadData home = Side(102, 2000);
			home.players.RemoveAll(p => p.batter_pos == (byte)PlayerPosition.C);
			Match.DataManager dm = SeasonMatch(Side(101, 1000), home);

			// Refused at load time, before any play, so no result is made.
			Assert.False(Match.Instance.Initialize(dm, null, true));
			Assert.Null(dm.gameResult);
		}

		[Fact]
		public void FourthBallWalksTheBatter()
		{
			CountingSimulator sim = null;
			// A game may have no walk at all, so up to five games are played until one has a walk;
			// every game played must end with no faults.
			for (int game = 0; game < 5 && (sim == null || sim.walks.Count == 0); ++game)
			{
				Assert.True(Match.Instance.Initialize(SeasonMatch(Side(101, 1000), Side(102, 2000)), null, true));
				// A new simulator, separate from Match.Instance.matchSimulator, plays on the game
				// that was just initialized.
				sim = new CountingSimulator();
				sim.Start();
				Assert.Empty(sim.faults);
			}
			Assert.NotEmpty(sim.walks);
		}

		[Fact]
		public void ThirdOutChangesSides()
		{
			Assert.True(Match.Instance.Initialize(SeasonMatch(Side(101, 1000), Side(102, 2000)), null, true));
			Match.GameManager gm = Match.Instance.gameMgr;
			MatchSimulator sim = Match.Instance.matchSimulator;
			sim.GameStart();
			int changes = 0;
			SimulationTurnResult result;
			while (sim.GameUpdate(out result))
			{
				if (result != SimulationTurnResult._INNING_CHANGE)
				{
					// Outside a change of side the count never shows a third out.
					Assert.InRange(gm.gameInfo.outCount, 0, 2);
					continue;
				}
				++changes;
				// The other side bats with no outs, no count and empty bases.
				Assert.Equal(changes % 2 == 1 ? Match.InningType.Bottom : Match.InningType.Top, gm.gameInfo.inningType);
				// Odd changes go to the bottom and even ones to the top of the next inning. Change
				// 1 gives the bottom of the 1st, change 2 the top of the 2nd, change 3 the bottom
				// of the 2nd.
				Assert.Equal(1 + changes / 2, gm.gameInfo.inning);
				Assert.Equal(0, gm.gameInfo.outCount);
				Assert.Equal(0, gm.gameInfo.ballCount + gm.gameInfo.strikeCount);
				Assert.True(sim.GetRunner(0) == null && sim.GetRunner(1) == null && sim.GetRunner(2) == null);
				Assert.Same(gm.awayTeam, changes % 2 == 1 ? gm.defenseTeam : gm.attackTeam);
			}
			// Getting to the top of the ninth takes eight full innings, which is 16 changes. That
			// holds even when the bottom of the ninth is not played.
			Assert.True(changes >= 16);
		}

		[Fact]
		public void RunThatPutsTheHomeSideAheadInTheNinthEndsTheGame()
		{
			// The home side may not score in the ninth, so a new game is tried, up to 40 times.
			for (int attempt = 0; attempt < 40; ++attempt)
			{
				Assert.True(Match.Instance.Initialize(SeasonMatch(Side(101, 1000), Side(102, 2000)), null, true));
				Match.GameInfo info = Match.Instance.gameMgr.gameInfo;
				MatchSimulator sim = Match.Instance.matchSimulator;
				sim.GameStart();
				// Tied in the bottom of the ninth.
				info.gameScore.SetInning(9);
				// The away side's 2 are scored in the top of the inning; after ChangeInning the
				// home side's 2 tie it in the bottom.
				info.AddScore(2);
				info.ChangeInning();
				info.AddScore(2);
				Assert.False(info.IsGameEnd());

				SimulationTurnResult result;
				bool going = true;
				// Extra innings move inning past 9, and that attempt is then dropped.
				while (going && info.inning == 9)
				{
					going = sim.GameUpdate(out result);
					if (info.homeScore > info.awayScore)
					{
						Assert.False(going);
						Assert.Equal(SimulationTurnResult._GAME_END, result);
						// The game ends on the run that puts the home side ahead, before a third
						// out, and the bottom of the ninth is not finished.
						Assert.True(info.outCount < 3);
						return;
					}
				}
			}
			Assert.Fail("the home side never scored in the bottom of the ninth");
		}
		[Fact]
		public void TiredStarterIsRelievedByTheAITable()
		{
			Assert.True(Match.Instance.Initialize(SeasonMatch(Side(101, 1000), Side(102, 2000)), null, true));
			Match.GameManager gm = Match.Instance.gameMgr;
			MatchSimulator sim = Match.Instance.matchSimulator;
			sim.GameStart();
			// Both starters are spent: the table's first row sends a reliever in for the side in the field.
			gm.homeTeam.pitcher.StaminaValue = 10f;
			gm.awayTeam.pitcher.StaminaValue = 10f;

			SimulationTurnResult result;
			Assert.True(sim.GameUpdate(out result));
			Match.Team fielding = gm.defenseTeam;
			Assert.Equal(100003, fielding.pitcher.playerID);
			Assert.Equal(PlayerPosition.RP, fielding.pitcher.pitcherPos);
			// The reliever 100003 is the team's second pitcher in order, and the starter 100001 is
			// marked out of the game.
			Assert.Equal(2, fielding.pitcher.recorder.pitcherOrder);
			Assert.True(fielding.FindPlayer(100001).recorder.isOut);
		}

		[Fact]
		public void TrailingLateTheAISendsAPinchHitter()
		{
			Assert.True(Match.Instance.Initialize(SeasonMatch(SideWithBench(101, 1000), Side(102, 2000)), null, true));
			Match.GameManager gm = Match.Instance.gameMgr;
			Match.GameInfo info = gm.gameInfo;
			MatchSimulator sim = Match.Instance.matchSimulator;
			sim.GameStart();
			// Top of the seventh, the away side three down; its eighth batter is up, a pitcher bats ninth.
			info.gameScore.SetInning(6);
			info.ChangeInning();
			info.AddScore(3);
			info.ChangeInning();
			Assert.Equal(7, info.inning);
			Match.Team away = gm.awayTeam;
			// Order 7 is the eighth slot, since slots count from 0; the pitcher card 100002 bats
			// next, in slot 8.
			away.SetBattingOrder(7);
			Assert.Equal(100002, away.batters[8].playerID);

			SimulationTurnResult result;
			Assert.True(sim.GameUpdate(out result));
			// The slugger hits for him and the pitcher's card goes to the bench, out of the game.
			Assert.Equal(8, away.curBattingOrder);
			Assert.Equal(100013, away.curBatter.playerID);
			Assert.Equal(PlayerPosition.DH, away.curBatter.batterPos);
			Assert.Equal(100002, away.batters[9].playerID);
			Assert.True(away.batters[9].recorder.isOut);
		}

		[Fact]
		public void TrailingLateTheAISendsAPinchRunnerForASlowRunner()
		{
			// The away side, two down in the top of the eighth, has a fast shortstop on its bench; the first of
			// its runners too slow to steal (the runner table's band) who stands on base is run for by him.
			for (int game = 0; game < 50; ++game)
			{
				Match.xTeamLoadData side = Side(101, 1000);
				Match.xPlayerData bench = new Match.xPlayerData();
				// ID 1009 lies between the batters (1000 to 1008) and the pitchers (1020 and up),
				// so it collides with no one.
				bench.uniqueID = 1009;
				bench.playerID = 100109;
				bench.enchant = 1; bench.rank = 1;
				bench.batter_pos = (byte)PlayerPosition.Max;
				bench.batter_idx = 9;
				bench.pitcher_pos = (byte)PlayerPosition.Max;
				side.players.Add(bench);
				Assert.True(Match.Instance.Initialize(SeasonMatch(side, Side(102, 2000)), null, true));
				Match.GameManager gm = Match.Instance.gameMgr;
				Match.GameInfo info = gm.gameInfo;
				MatchSimulator sim = Match.Instance.matchSimulator;
				sim.GameStart();
				// Set to the bottom of the seventh, where the home side scores 2; the next change
				// gives the top of the eighth, with the away side two down.
				info.gameScore.SetInning(7);
				info.ChangeInning();
				info.AddScore(2);
				info.ChangeInning();
				Match.Team away = gm.awayTeam;
				Match.Player fast = away.FindPlayer(100109);

				SimulationTurnResult result;
				// Only the top of the eighth is played; the bench runner is checked after each
				// turn.
				while (info.inning == 8 && info.inningType == Match.InningType.Top && sim.GameUpdate(out result))
				{
					int onBase = Array.FindIndex(new[] { sim.GetRunner(0), sim.GetRunner(1), sim.GetRunner(2) }, r => r == fast);
					if (onBase < 0)
						continue;
					// He took the base of a slow runner, who left the game for the bench.
					Match.Player slow = Array.Find(away.batters, p => p != fast && p.recorder != null && p.recorder.isOut);
					Assert.NotNull(slow);
					Assert.True(slow.playerBase.GetStat(PlayerAddStat.B_Speed) <= 50);
					// The runner taken out of the game goes to slot 9, the bench slot, while the
					// fast runner takes his place among the batting slots.
					Assert.Same(slow, away.batters[9]);
					Assert.True(Array.IndexOf(away.batters, fast) < Match.Team.BATTER_COUNT);
					return;
				}
			}
			Assert.Fail("no slow away runner stood on base in the eighth");
		}

		[Fact]
		public void ALevelPitchKeepsItsHeightOnTheWayToThePlate()
		{
			// Released at the height it is aimed at: the default straight spline, no step in height.
			BallManager ballMgr = new BallManager();
			// Released from 18.44 on z toward 0, with y held at 1 at both ends.
			ballMgr.BuildSplinePoint(null, 0, new Vector3(0f, 1f, 18.44f), new Vector3(0f, 1f, 0f));
			ballMgr.UpdateBallLocation(0.2f, 130f);
			// Compared to three decimal places.
			Assert.Equal(1.0, ballMgr.GetBallPos().y, 3);
		}

		[Fact]
		public void RelaySimulatorReportsEachPlay()
		{
			Assert.True(Match.Instance.Initialize(SeasonMatch(Side(101, 1000), Side(102, 2000)), null, true));
			Match.GameManager gm = Match.Instance.gameMgr;
			Match.Instance.Create_RelaySimulator();
			RelayMatchSimulator relay = Match.Instance.relaySimulator;
			// The relay simulator is driven turn by turn; its turn count is reset before the game
			// starts.
			relay.ResetTurnCount();
			relay.GameStart();
			List<SimulationResult> plays = new List<SimulationResult>();
			SimulationTurnResult result;
			for (int turn = 0; turn < 400 && relay.GameUpdate(out result) && result != SimulationTurnResult._GAME_END; ++turn)
			{
				plays.Add(relay.simulationResult);
				// On these results the loop itself moves the batting order on and calls
				// InitBatter, which starts the next batter's turn.
				if (result == SimulationTurnResult._NEXT_BATTER || result == SimulationTurnResult._SCORE)
				{
					gm.attackTeam.IncBattingOrder();
					relay.InitBatter();
				}
			}
			// The loop can stop at 400 turns; GameFinish is called either way, and IsGameEnd must
			// then hold.
			relay.GameFinish();
			Assert.True(gm.gameInfo.IsGameEnd());
			Assert.DoesNotContain(SimulationResult._NONE, plays);
			Assert.Equal(gm.gameInfo.awayScore, Sum(gm.gameInfo.gameScore.awayInningScore, gm.gameInfo.inning));
		}

		[Fact]
		public void AGrowthRowOfTheRewardTakesItsPlayerWithoutAFailedCheck()
		{
			LoadTables();
			MatchPlayerGrowthListItemUI row = new GameObject("row").AddComponent<MatchPlayerGrowthListItemUI>();
			int clicked = 0;
			// Console output is redirected while the row is applied, so a failed check printed by
			// Apply can be found in the log.
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				row.Apply(new Match.GameReward.EXP(new PlayerBase(1007, lineupIDs[0]), 0), uID => clicked = uID);
			}
			finally
			{
				// Output goes back to the real console even if Apply throws.
				Console.SetOut(console);
			}
			Assert.DoesNotContain("Assert Failed", log.ToString());
			row.OnClickGrow();
			// The grow click passes the row's player unique ID, 1007, to the callback.
			Assert.Equal(1007, clicked);
		}
	}
}
