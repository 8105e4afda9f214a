using UnityEngine;

namespace Match
{
	/// <summary>
	/// Keeps the box score of the match in play: each side's batting and pitching lines, the
	/// plays as situations, and the pitchers of record (win, loss, save).
	/// </summary>
	public class GameRecorder
	{
		/// <summary> One side's records and its hold condition. </summary>
		public class TeamRecorder
		{
			public int holdCondition { get; set; }
			private readonly TeamRecord teamRecord;
			private readonly Team team;

			public TeamRecorder(Team team)
			{
				this.team = team;
				int teamID = team.teamInfo.teamID;
				teamRecord = new TeamRecord(team.teamInfo.userCode, teamID, team.isMyTeam);
				foreach (Player player in team.batters)
					Regist(player, teamID);
				foreach (Player player in team.pitchers)
					Regist(player, teamID);
				foreach (Player player in team.batters)
					Enter(player);
				if (team.pitcher != null && team.pitcher.recorder != null)
					team.pitcher.recorder.pitcherOrder = 1;
			}

			/// <summary> Every player gets his lines; a pitcher's pitching line, with his place on the staff, goes into the team's records. </summary>
			void Regist(Player player, int teamID)
			{
				if (player.recorder != null)
					return;
				BatterRecord batter = new BatterRecord(player.uniqueId, player.playerID, teamID);
				PitcherRecord pitcher = player.playerBase.isPitcher ? teamRecord.MakePitcherRecord(player.uniqueId, player.playerID, teamID) : new PitcherRecord(player.uniqueId, player.playerID, teamID);
				PlayerBase playerBase = player.playerBase;
				pitcher.SetBaseInfo(playerBase.playerEnchant, playerBase.rank, (byte)playerBase.playStyle, (int)player.pitcherPos);
				if (playerBase.isPitcher)
					pitcher.SetGamePlay(player.pitcherIdx + 1);
				player.recorder = new PlayerRecorder(batter, pitcher);
			}

			/// <summary>
			/// A player in a slot of the batting order, from the start or coming in for another, gets
			/// his batting line into the team's records, with that slot, his position and his turn in
			/// the slot (1 the starter); a player out of it (the bench, a pitcher beside a DH) gets none.
			/// </summary>
			public void Enter(Player player)
			{
				int slot = System.Array.IndexOf(team.batters, player);
				BatterRecord batter = player == null || player.recorder == null ? null : player.recorder.batterRecord;
				if (slot < 0 || slot >= Team.BATTER_COUNT || batter == null || teamRecord.batterRecords.Contains(batter))
					return;
				batter.SetBaseInfo(player.playerBase.playerEnchant, player.playerBase.rank, (byte)player.playerBase.playStyle, (int)player.batterPos);
				batter.SetGamePlay(slot, teamRecord.batterRecords.FindAll(r => r.lineup == slot).Count + 1);
				batter.AddRecord(BatterRecord.Type.Game);
				teamRecord.InsertBatterRecord(batter, false);
			}

			public TeamRecord GetTeamRecord()
			{
				return teamRecord;
			}
		}

		/// <summary> What the pitcher on the mound has given up in the current half inning. </summary>
		public class InningRecord
		{
			public int hits;
			public int runs;
			public int walks;

			public void Reset()
			{
				hits = runs = walks = 0;
			}
		}

		public TeamRecorder homeTeam { get; private set; }
		public TeamRecorder awayTeam { get; private set; }
		public int winPitcherUID { get; private set; }
		public int losePitcherUID { get; private set; }
		public int savePitcherUID { get; private set; }

		private static readonly InningRecord inningRecord = new InningRecord();
		/// <summary> The side that led at the last ChangeScore: Away, Home, or Max for a tie. </summary>
		private FieldType leader = FieldType.Max;

		private static GameManager gameMgr { get { return Instance.gameMgr; } }
		private static GameRecorder current { get { return gameMgr == null ? null : gameMgr.gameRecorder; } }

		public GameRecorder(Team home, Team away)
		{
			homeTeam = new TeamRecorder(home);
			awayTeam = new TeamRecorder(away);
			inningRecord.Reset();
		}

		public static InningRecord InningPitcherRecord()
		{
			return inningRecord;
		}

		/// <summary> A batter comes to the plate against this pitcher. </summary>
		public static void OnEnterAtBat(Player batter, Player pitcher)
		{
			if (batter == null || batter.recorder == null || pitcher == null)
				return;
			batter.recorder.opponentPitcher = pitcher.recorder;
			batter.recorder.batterRecord.AddRecord(BatterRecord.Type.Bat);
			if (pitcher.recorder != null)
			{
				pitcher.recorder.pitcherRecord.AddRecord(PitcherRecord.Type.OpponentBat);
				if (pitcher.recorder.pitcherOrder == 0)
					pitcher.recorder.pitcherOrder = 1;
			}
		}

		/// <summary> Runs driven in by the batter: his RBI, and runs charged to the pitcher facing him. </summary>
		public static void OnRunsBattedIn(Player batter, int runs)
		{
			if (batter == null || batter.recorder == null || runs <= 0)
				return;
			batter.recorder.batterRecord.AddRecord(BatterRecord.Type.RBI, runs);
			PlayerRecorder pitcher = batter.recorder.opponentPitcher;
			if (pitcher != null)
				pitcher.pitcherRecord.AddRecord(PitcherRecord.Type.PRuns, runs);
			inningRecord.runs += runs;
		}

		/// <summary> The runner crossed the plate: a run of his. </summary>
		public static void OnRunScored(Player runner)
		{
			if (runner != null && runner.recorder != null)
				runner.recorder.batterRecord.AddRecord(BatterRecord.Type.Runs);
		}

		/// <summary>
		/// A play happened to the player: it goes into his lines (and his pitcher's) and into the
		/// match's list of situations.
		/// </summary>
		public static void OnSituation(GameSituationType type, Player player, int extraValue)
		{
			if (player == null)
				return;

			PlayerRecorder rec = player.recorder;
			PitcherRecord pitcher = rec != null && rec.opponentPitcher != null ? rec.opponentPitcher.pitcherRecord : null;
			if (rec != null)
			{
				BatterRecord batter = rec.batterRecord;
				switch (type)
				{
					case GameSituationType.HIT: batter.AddRecord(BatterRecord.Type.Hit1); break;
					case GameSituationType.HIT_2B: batter.AddRecord(BatterRecord.Type.Hit2); break;
					case GameSituationType.HIT_3B: batter.AddRecord(BatterRecord.Type.Hit3); break;
					case GameSituationType.HR: batter.AddRecord(BatterRecord.Type.Homerun); break;
					case GameSituationType.BB: batter.AddRecord(BatterRecord.Type.Balls); break;
					case GameSituationType.HBP: batter.AddRecord(BatterRecord.Type.BallD); break;
					case GameSituationType.SO: batter.AddRecord(BatterRecord.Type.StrikeOut); break;
					case GameSituationType.SF:
					case GameSituationType.SAC: batter.AddRecord(BatterRecord.Type.SacrificeHit); break;
					case GameSituationType.SB: batter.AddRecord(BatterRecord.Type.StealTry); batter.AddRecord(BatterRecord.Type.StealSuccess); break;
					case GameSituationType.CS: batter.AddRecord(BatterRecord.Type.StealTry); break;
					case GameSituationType.CHANGE_OUT: rec.isOut = true; break;
				}
				if (pitcher != null)
				{
					switch (type)
					{
						case GameSituationType.HIT:
						case GameSituationType.HIT_2B:
						case GameSituationType.HIT_3B: pitcher.AddRecord(PitcherRecord.Type.PHit); inningRecord.hits++; break;
						case GameSituationType.HR: pitcher.AddRecord(PitcherRecord.Type.PHit); pitcher.AddRecord(PitcherRecord.Type.PHomerun); inningRecord.hits++; break;
						case GameSituationType.BB: pitcher.AddRecord(PitcherRecord.Type.BallD); inningRecord.walks++; break;
						case GameSituationType.SO: pitcher.AddRecord(PitcherRecord.Type.PStrikeOut); break;
						case GameSituationType.SF:
						case GameSituationType.SAC: pitcher.AddRecord(PitcherRecord.Type.SacrificeHit); break;
					}
				}
			}

			if (gameMgr == null || gameMgr.gameSituation == null)
				return;
			GameSituationInfo info = new GameSituationInfo();
			info.inning = gameMgr.gameInfo.inning;
			info.inningType = gameMgr.gameInfo.inningType;
			info.playerID = player.playerID;
			info.situation = type;
			info.enchant = player.playerBase.playerEnchant;
			info.rank = player.playerBase.rank;
			info.position = player.position;
			info.index = player.slotIndex;
			info.overall = player.gameOverall;
			info.extraValue = extraValue;
			gameMgr.gameSituation.Happend(info);
			if (gameMgr.sendSituation != null)
				gameMgr.sendSituation.Add(info);
		}

		/// <summary> An out recorded by the pitcher on the mound. </summary>
		public static void OnPitcherOut(Player pitcher, int count = 1)
		{
			if (pitcher != null && pitcher.recorder != null)
				pitcher.recorder.pitcherRecord.AddRecord(PitcherRecord.Type.Outs, count);
		}

		/// <summary>
		/// The score changed: when a side takes the lead, its pitcher on the mound stands to win and
		/// the other side's to lose. At the end of the match the decision is written, and the last
		/// pitcher of the winners saves a lead of three runs or less when he is not the winner.
		/// </summary>
		public void ChangeScore()
		{
			GameInfo info = gameMgr.gameInfo;
			FieldType now = info.awayScore > info.homeScore ? FieldType.Away : info.awayScore < info.homeScore ? FieldType.Home : FieldType.Max;
			if (now != leader)
			{
				leader = now;
				if (now == FieldType.Max)
				{
					winPitcherUID = losePitcherUID = 0;
				}
				else
				{
					Team win = now == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;
					Team lose = now == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;
					winPitcherUID = win.pitcher.uniqueId;
					losePitcherUID = lose.pitcher.uniqueId;
				}
			}

			if (info.IsGameEnd() && leader != FieldType.Max)
			{
				Team win = leader == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;
				int lead = Mathf.Abs(info.awayScore - info.homeScore);
				if (win.pitcher.uniqueId != winPitcherUID && lead <= 3)
					savePitcherUID = win.pitcher.uniqueId;
			}
		}
	}
}
