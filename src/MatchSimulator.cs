using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a match out with no models and no input: each at-bat is decided pitch by pitch from the
/// batter's and the pitcher's stats by the rates of AISimulationDataTBL, the AI managers make
/// their substitutions by the AI tables, runners move base by base, and the score, counts, outs,
/// innings and records are kept as in a played match.
/// </summary>
public class MatchSimulator
{
	/// <summary>
	/// The runners of the simulated match: who stands on first, second and third, where the play
	/// of the turn sends them, and who scored in it.
	/// </summary>
	public class RunnerManager
	{
		private Match.Player[] bases = new Match.Player[3];
		private Match.Player[] next = new Match.Player[3];
		private readonly List<Match.Player> scored = new List<Match.Player>();

		public int scoreCount { get { return scored.Count; } }
		public Match.Player GetScored(int index) { return scored[index]; }
		public int runnerCount { get { int n = 0; for (int i = 0; i < 3; ++i) if (bases[i] != null) ++n; return n; } }

		public Match.Player GetRunner(int index) { return bases[index]; }

		public void Clear()
		{
			for (int i = 0; i < 3; ++i)
				bases[i] = next[i] = null;
			scored.Clear();
		}

		/// <summary> The play starts from the runners as they stand. </summary>
		public void Begin()
		{
			for (int i = 0; i < 3; ++i)
				next[i] = bases[i];
			scored.Clear();
		}

		/// <summary> Moves the runner standing on a base (0 first .. 2 third) by count bases; past third he scores. </summary>
		public void Move(int from, int count)
		{
			Match.Player runner = next[from];
			if (runner == null || count <= 0)
				return;
			next[from] = null;
			int to = from + count;
			if (to >= 3)
				scored.Add(runner);
			else
				next[to] = runner;
		}

		/// <summary> Moves every runner by count bases, the lead runner first. </summary>
		public void MoveAll(int count)
		{
			for (int i = 2; i >= 0; --i)
				Move(i, count);
		}

		/// <summary> A walk: the batter takes first and only the runners forced move up. </summary>
		public void Force(Match.Player batter)
		{
			if (next[0] != null)
			{
				if (next[1] != null)
					Move(2, 1);
				Move(1, 1);
				Move(0, 1);
			}
			next[0] = batter;
		}

		public void PutBatter(Match.Player batter, int reachBase)
		{
			if (reachBase >= 4)
				scored.Add(batter);
			else
				next[reachBase - 1] = batter;
		}

		public void Out(int from)
		{
			next[from] = null;
		}

		/// <summary> A pinch runner takes the base of the runner he runs for. </summary>
		public void Replace(Match.Player outPlayer, Match.Player inPlayer)
		{
			for (int i = 0; i < 3; ++i)
			{
				if (bases[i] == outPlayer)
					bases[i] = next[i] = inPlayer;
			}
		}

		public bool IsOn(int index) { return next[index] != null; }

		/// <summary> The play is over: with bApply the runners stand where it sent them. </summary>
		public void TurnEnd(bool bApply)
		{
			if (bApply)
			{
				Match.Player[] tmp = bases;
				bases = next;
				next = tmp;
			}
			for (int i = 0; i < 3; ++i)
				next[i] = bases[i];
		}

		/// <summary> The runs of the turn have been counted. </summary>
		public void RunEnd()
		{
			scored.Clear();
		}
	}

	protected enum AtBatResult
	{
		Walk,
		HitByPitch,
		StrikeOut,
		Single,
		Double,
		Triple,
		Homerun,
		GroundOut,
		FlyOut,
	}

	protected SimulationResult simResult = SimulationResult._NONE;
	protected bool bSteal = false;
	/// <summary> Whether the fielders misplayed the ball in play (set by CalcError). </summary>
	protected bool bError = false;
	protected int turnCount = 0;
	protected RunnerManager runnerMgr = new RunnerManager();

	protected Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	protected Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
	protected Match.Team attackTeam { get { return gameMgr.attackTeam; } }
	protected Match.Team defenseTeam { get { return gameMgr.defenseTeam; } }

	public MatchSimulator()
	{
	}

	public Match.Player GetRunner(int index) { return runnerMgr.GetRunner(index); }

	/// <summary> Plays on with the runners of another simulator of the match. </summary>
	public void ShareRunners(MatchSimulator other) { runnerMgr = other.runnerMgr; }

	/// <summary> Plays the whole match at once, from the first pitch to the last out. </summary>
	public void Start()
	{
		GameStart();
		SimulationTurnResult result;
		while (GameUpdate(out result) && result != SimulationTurnResult._GAME_END)
		{
		}
		GameFinish();
	}

	public virtual void GameStart()
	{
		turnCount = 0;
		bSteal = false;
		simResult = SimulationResult._NONE;
		runnerMgr.Clear();
		// A pitcher comes into the match rested.
		foreach (Match.Team team in new Match.Team[] { gameMgr.homeTeam, gameMgr.awayTeam })
		{
			foreach (Match.Player pitcher in team.pitchers)
			{
				if (pitcher.StaminaValue <= 0f)
					pitcher.StaminaValue = 100f;
			}
		}
		InitDefender();
		InitBatter();
	}

	/// <summary> One turn: an at-bat or a steal. False when the match is over. </summary>
	public virtual bool GameUpdate(out SimulationTurnResult result)
	{
		result = BatterCalc();

		if (result == SimulationTurnResult._NEXT_BATTER || result == SimulationTurnResult._SCORE || result == SimulationTurnResult._INNING_CHANGE || result == SimulationTurnResult._GAME_END)
		{
			attackTeam.IncBattingOrder();
			InitBatter();
		}

		if (result == SimulationTurnResult._INNING_CHANGE)
		{
			gameMgr.gameRecorder.ChangeScore();
			gameInfo.ChangeInning();
			runnerMgr.Clear();
			Match.GameRecorder.InningPitcherRecord().Reset();
			bSteal = false;
			InitDefender();
			InitBatter();
		}

		if (result == SimulationTurnResult._GAME_END)
			return false;

		if (result != SimulationTurnResult._STEAL_BASE)
			CheckChangePlayer();
		return true;
	}

	/// <summary> The fielding side takes the field with its players' match status refreshed. </summary>
	public virtual void InitDefender()
	{
		foreach (Match.Player player in defenseTeam.defender.Values)
		{
			if (player != null && player.playerStatus != null)
				player.playerStatus.RefreshStatus();
		}
	}

	/// <summary> The batter of the current batting order steps in with a clean count. </summary>
	public virtual void InitBatter()
	{
		gameInfo.SetStrikeCount(0);
		gameInfo.SetBallCount(0);
		gameInfo.ResetResult();
	}

	protected int Stat(Match.Player player, PlayerAddStat type)
	{
		return player.playerBase.GetStat(type);
	}

	protected float Chance(float value, float min, float max)
	{
		return Mathf.Clamp(value, min, max);
	}

	/// <summary> A rate of the simulation table, in the column of the mode being played (season or versus). </summary>
	protected static float Rate(AISimulationDataType type)
	{
		return AISimulationDataTBL.GetData(type);
	}

	/// <summary> The chance named by the table's rows: its base, plus its slope for each point of value, within its bounds. </summary>
	protected static float Chance(AISimulationDataType baseType, AISimulationDataType slopeType, float value, AISimulationDataType minType, AISimulationDataType maxType)
	{
		return Mathf.Clamp(Rate(baseType) + Rate(slopeType) * value, Rate(minType), Rate(maxType));
	}

	/// <summary> An unbounded chance of the table: its base plus its slope for each point of value. </summary>
	protected static float Chance(AISimulationDataType baseType, AISimulationDataType slopeType, float value)
	{
		return Mathf.Clamp01(Rate(baseType) + Rate(slopeType) * value);
	}

	/// <summary>
	/// The at-bat of the current batter against the pitcher on the mound, pitch by pitch: the
	/// pitcher's control puts the ball in the zone, the batter's eye lays off balls, his contact
	/// (against the pitcher's hand) puts it in play and his power against the pitcher's power
	/// decides how hard. The runners then move and the turn is closed.
	/// </summary>
	protected virtual SimulationTurnResult BatterCalc()
	{
		++turnCount;
		Match.Player batter = attackTeam.curBatter;
		Match.Player pitcher = defenseTeam.pitcher;
		runnerMgr.Begin();

		if (bSteal == false && TrySteal())
			return CalcAITurnEnd(false);

		Match.GameRecorder.OnEnterAtBat(batter, pitcher);

		bool leftPitcher = pitcher.playerBase.IsLeftThrowHand(true);
		float control = Stat(pitcher, PlayerAddStat.P_Control);
		float movement = Stat(pitcher, PlayerAddStat.P_Movement);
		float pitchPower = Stat(pitcher, PlayerAddStat.P_Power);
		float pitchSpeed = Stat(pitcher, PlayerAddStat.P_Speed);
		float contact = Stat(batter, leftPitcher ? PlayerAddStat.B_LContact : PlayerAddStat.B_RContact);
		float power = Stat(batter, PlayerAddStat.B_Power);
		float eye = Stat(batter, PlayerAddStat.B_Eye);
		float speed = Stat(batter, PlayerAddStat.B_Speed);
		float mid = Rate(AISimulationDataType.Stat_Mid);
		// A tired pitcher loses his control and his stuff.
		float tired = pitcher.StaminaValue < Rate(AISimulationDataType.Tired_Stamina) ? Rate(AISimulationDataType.Tired_Penalty) : 0f;

		AtBatResult atBat;
		while (true)
		{
			++pitcher.playerBase.pitchCount;
			// The more stamina, the less each pitch takes of it.
			pitcher.StaminaValue = Mathf.Max(0f, pitcher.StaminaValue - Chance(Rate(AISimulationDataType.Stamina_Pitch_Max) - Stat(pitcher, PlayerAddStat.P_Stamina) * Rate(AISimulationDataType.Stamina_Pitch_Slope), Rate(AISimulationDataType.Stamina_Pitch_Min), Rate(AISimulationDataType.Stamina_Pitch_Max)));

			if (Random.value < Rate(AISimulationDataType.HitByPitch_Rate))
			{
				atBat = AtBatResult.HitByPitch;
				break;
			}

			bool inZone = Random.value < Chance(AISimulationDataType.InZone_Base, AISimulationDataType.InZone_Slope, control - tired - mid, AISimulationDataType.InZone_Min, AISimulationDataType.InZone_Max);
			bool swing = Random.value < (inZone
				? Chance(AISimulationDataType.SwingInZone_Base, AISimulationDataType.SwingInZone_Slope, eye - mid, AISimulationDataType.SwingInZone_Min, AISimulationDataType.SwingInZone_Max)
				: Chance(AISimulationDataType.SwingOutZone_Base, AISimulationDataType.SwingOutZone_Slope, eye - mid, AISimulationDataType.SwingOutZone_Min, AISimulationDataType.SwingOutZone_Max));
			if (swing == false)
			{
				if (inZone)
					gameInfo.IncStrikeCount();
				else
					gameInfo.IncBallCount();
			}
			else
			{
				float contactRate = Chance(AISimulationDataType.Contact_Base, AISimulationDataType.Contact_Slope, contact - (movement + pitchSpeed) * 0.5f + tired, AISimulationDataType.Contact_Min, AISimulationDataType.Contact_Max) * (inZone ? 1f : Rate(AISimulationDataType.Contact_OutZone_Rate));
				if (Random.value >= contactRate)
					gameInfo.IncStrikeCount();
				else if (Random.value < Rate(AISimulationDataType.Foul_Rate))
				{
					// A foul is a strike only before the second.
					if (gameInfo.strikeCount < 2)
						gameInfo.IncStrikeCount();
				}
				else
				{
					atBat = BallInPlay(contact, power, speed, pitchPower - tired, inZone);
					break;
				}
			}

			if (gameInfo.ballCount >= 4)
			{
				atBat = AtBatResult.Walk;
				break;
			}
			if (gameInfo.strikeCount >= 3)
			{
				atBat = AtBatResult.StrikeOut;
				break;
			}
		}

		return ApplyAtBat(batter, pitcher, atBat);
	}

	/// <summary> Where a ball put in play goes: a hit of some length or an out on the ground or in the air. </summary>
	protected AtBatResult BallInPlay(float contact, float power, float speed, float pitchPower, bool inZone)
	{
		float mid = Rate(AISimulationDataType.Stat_Mid);
		float hitRate = Chance(AISimulationDataType.Hit_Base, AISimulationDataType.Hit_Slope, contact - pitchPower, AISimulationDataType.Hit_Min, AISimulationDataType.Hit_Max) - (inZone ? 0f : Rate(AISimulationDataType.Hit_OutZone_Penalty));
		if (Random.value < hitRate)
		{
			float r = Random.value;
			float hr = Chance(AISimulationDataType.Homerun_Base, AISimulationDataType.Homerun_Slope, power - mid, AISimulationDataType.Homerun_Min, AISimulationDataType.Homerun_Max);
			float triple = Chance(AISimulationDataType.Triple_Base, AISimulationDataType.Triple_Slope, speed - mid);
			float dbl = Chance(AISimulationDataType.Double_Base, AISimulationDataType.Double_Slope, power - mid);
			if (r < hr) return AtBatResult.Homerun;
			if (r < hr + triple) return AtBatResult.Triple;
			if (r < hr + triple + dbl) return AtBatResult.Double;
			return AtBatResult.Single;
		}
		return Random.value < Chance(AISimulationDataType.FlyOut_Base, AISimulationDataType.FlyOut_Slope, power - mid) ? AtBatResult.FlyOut : AtBatResult.GroundOut;
	}

	/// <summary> A runner on first (with second open) may try to steal second on the catcher's arm. </summary>
	protected bool TrySteal()
	{
		Match.Player runner = runnerMgr.GetRunner(0);
		if (runner == null || runnerMgr.GetRunner(1) != null || gameInfo.outCount >= 2)
			return false;
		float runSpeed = Stat(runner, PlayerAddStat.B_Speed);
		if (runSpeed < Rate(AISimulationDataType.Steal_Speed_Min) || Random.value >= Rate(AISimulationDataType.Steal_Try_Rate))
			return false;

		bSteal = true;
		if (IsStealSafe(runner))
		{
			runnerMgr.Move(0, 1);
			Match.GameRecorder.OnSituation(Match.GameSituationType.SB, runner, 0);
			simResult = SimulationResult._STEAL_12BASE;
		}
		else
		{
			runnerMgr.Out(0);
			gameInfo.IncOutCount();
			Match.GameRecorder.OnPitcherOut(defenseTeam.pitcher);
			Match.GameRecorder.OnSituation(Match.GameSituationType.CS, runner, 0);
			simResult = SimulationResult._STEAL_12BASE_FAIL;
		}
		return true;
	}

	/// <summary> A steal is judged on the runner's speed against the catcher's arm: true when he is safe. </summary>
	protected bool IsStealSafe(Match.Player runner)
	{
		Match.Player catcher = defenseTeam.catcher;
		float arm = catcher != null ? Stat(catcher, PlayerAddStat.B_Throw) : Rate(AISimulationDataType.Stat_Mid);
		return Random.value < Chance(AISimulationDataType.Steal_Base, AISimulationDataType.Steal_Slope, Stat(runner, PlayerAddStat.B_Speed) - arm);
	}

	/// <summary>
	/// The at-bat's result on the bases, the count of outs, the records and the relay's result;
	/// then the turn is closed. A third out ends the half inning, a winning run ends the match.
	/// </summary>
	protected SimulationTurnResult ApplyAtBat(Match.Player batter, Match.Player pitcher, AtBatResult atBat)
	{
		Match.GameScore score = gameInfo.gameScore;
		Match.BaseRecord attackRecord = gameInfo.inningType == Match.InningType.Top ? score.awayRecord : score.homeRecord;
		bool runnerOn3B = runnerMgr.IsOn(2), runnerOn2B = runnerMgr.IsOn(1), runnerOn1B = runnerMgr.IsOn(0);
		int runnersBefore = runnerMgr.runnerCount;
		int outsBefore = gameInfo.outCount;

		switch (atBat)
		{
		case AtBatResult.Walk:
		case AtBatResult.HitByPitch:
			runnerMgr.Force(batter);
			attackRecord.AddBalls(1);
			Match.GameRecorder.OnSituation(atBat == AtBatResult.Walk ? Match.GameSituationType.BB : Match.GameSituationType.HBP, batter, 0);
			break;
		case AtBatResult.StrikeOut:
			gameInfo.IncOutCount();
			Match.GameRecorder.OnSituation(Match.GameSituationType.SO, batter, 0);
			break;
		case AtBatResult.Single:
			runnerMgr.Move(2, 1);
			// A runner from second scores on a single more often than not.
			runnerMgr.Move(1, Random.value < Rate(AISimulationDataType.Single_2B_Home_Rate) ? 2 : 1);
			runnerMgr.Move(0, 1);
			runnerMgr.PutBatter(batter, 1);
			attackRecord.AddHits(1);
			Match.GameRecorder.OnSituation(Match.GameSituationType.HIT, batter, 0);
			break;
		case AtBatResult.Double:
			runnerMgr.Move(2, 2);
			runnerMgr.Move(1, 2);
			runnerMgr.Move(0, Random.value < Rate(AISimulationDataType.Double_1B_Home_Rate) ? 3 : 2);
			runnerMgr.PutBatter(batter, 2);
			attackRecord.AddHits(1);
			Match.GameRecorder.OnSituation(Match.GameSituationType.HIT_2B, batter, 0);
			break;
		case AtBatResult.Triple:
			runnerMgr.MoveAll(3);
			runnerMgr.PutBatter(batter, 3);
			attackRecord.AddHits(1);
			Match.GameRecorder.OnSituation(Match.GameSituationType.HIT_3B, batter, 0);
			break;
		case AtBatResult.Homerun:
			runnerMgr.MoveAll(3);
			runnerMgr.PutBatter(batter, 4);
			attackRecord.AddHits(1);
			Match.GameRecorder.OnSituation(Match.GameSituationType.HR, batter, 0);
			break;
		case AtBatResult.GroundOut:
			bError = false;
			CalcError();
			if (bError)
			{
				runnerMgr.Force(batter);
				Match.GameRecorder.OnSituation(Match.GameSituationType.E, batter, 0);
				break;
			}
			gameInfo.IncOutCount();
			// With a runner on first and less than two out, the grounder may turn two.
			if (runnerOn1B && outsBefore < 2 && Random.value < Rate(AISimulationDataType.DoublePlay_Rate))
			{
				runnerMgr.Out(0);
				gameInfo.IncOutCount();
				Match.GameRecorder.OnPitcherOut(pitcher);
				Match.GameRecorder.OnSituation(Match.GameSituationType.GDP, batter, 0);
			}
			else
			{
				Match.GameRecorder.OnSituation(Match.GameSituationType.GO, batter, 0);
			}
			if (gameInfo.outCount < 3)
				runnerMgr.MoveAll(1);
			break;
		case AtBatResult.FlyOut:
			bError = false;
			CalcError();
			if (bError)
			{
				runnerMgr.MoveAll(1);
				runnerMgr.PutBatter(batter, 1);
				Match.GameRecorder.OnSituation(Match.GameSituationType.E, batter, 0);
				break;
			}
			gameInfo.IncOutCount();
			// A runner on third tags up and scores on a fly with less than two out.
			if (runnerOn3B && gameInfo.outCount < 3 && Random.value < Rate(AISimulationDataType.SacrificeFly_Rate))
			{
				runnerMgr.Move(2, 1);
				Match.GameRecorder.OnSituation(Match.GameSituationType.SF, batter, 0);
			}
			else
			{
				Match.GameRecorder.OnSituation(Match.GameSituationType.AO, batter, 0);
			}
			break;
		}

		if (gameInfo.outCount > outsBefore)
			Match.GameRecorder.OnPitcherOut(pitcher, gameInfo.outCount - outsBefore);

		// Runs do not count on the play that makes the third out.
		if (gameInfo.outCount >= 3)
			runnerMgr.RunEnd();

		simResult = ToSimulationResult(atBat, runnersBefore, runnerOn1B, runnerOn2B, runnerOn3B, outsBefore);

		int runs = runnerMgr.scoreCount;
		if (runs > 0)
			Match.GameRecorder.OnRunsBattedIn(batter, runs);
		for (int i = 0; i < runs; ++i)
			Match.GameRecorder.OnRunScored(runnerMgr.GetScored(i));

		SimulationTurnResult result = CalcAITurnEnd(true);

		if (gameInfo.IsGameEnd())
			return SimulationTurnResult._GAME_END;
		if (gameInfo.outCount >= 3)
			return SimulationTurnResult._INNING_CHANGE;
		return result;
	}

	/// <summary> How the relay names the play. </summary>
	protected SimulationResult ToSimulationResult(AtBatResult atBat, int runnersBefore, bool on1B, bool on2B, bool on3B, int outsBefore)
	{
		int runs = runnerMgr.scoreCount;
		switch (atBat)
		{
		case AtBatResult.Walk:
		case AtBatResult.HitByPitch:	return runs > 0 ? SimulationResult._BALLS_1POINT : SimulationResult._BALLS;
		case AtBatResult.StrikeOut:		return SimulationResult._STRIKE_OUT;
		case AtBatResult.Single:		return runs >= 2 ? SimulationResult._HIT_2POINT : runs == 1 ? SimulationResult._HIT_1POINT : SimulationResult._HIT;
		case AtBatResult.Double:		return runs >= 3 ? SimulationResult._HIT_2BASE_3POINT : runs == 2 ? SimulationResult._HIT_2BASE_2POINT : runs == 1 ? SimulationResult._HIT_2BASE_1POINT : SimulationResult._HIT_2BASE;
		case AtBatResult.Triple:		return runs >= 3 ? SimulationResult._HIT_3BASE_3POINT : runs == 2 ? SimulationResult._HIT_3BASE_2POINT : runs == 1 ? SimulationResult._HIT_3BASE_1POINT : SimulationResult._HIT_3BASE;
		case AtBatResult.Homerun:		return SimulationResult._HOMERUN_1RUNNER + Mathf.Min(runnersBefore, 3);
		case AtBatResult.FlyOut:
			if (runs > 0) return SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT;
			return SimulationResult._OUTFIELD_F_OUT;
		case AtBatResult.GroundOut:
			if (gameInfo.outCount - outsBefore >= 2) return runs > 0 ? SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT : SimulationResult._INFIELD_B_2OUT;
			if (runs > 0) return SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT;
			if (on1B) return SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT;
			if (on2B) return SimulationResult._INFIELD_B_2BASE_2_3BASE_OUT;
			return SimulationResult._INFIELD_B_OUT;
		}
		return SimulationResult._NONE;
	}

	/// <summary> The runs that crossed the plate in this turn. </summary>
	protected int GetScore()
	{
		return runnerMgr.scoreCount;
	}

	/// <summary> Closes the turn: runners take their bases and the runs count. </summary>
	protected virtual SimulationTurnResult CalcAITurnEnd(bool bIncBatting)
	{
		runnerMgr.TurnEnd(true);

		SimulationTurnResult result;
		int score = GetScore();
		if (bIncBatting == false)
			result = SimulationTurnResult._STEAL_BASE;
		else if (score > 0)
		{
			gameInfo.AddScore(score);
			result = SimulationTurnResult._SCORE;
		}
		else
			result = SimulationTurnResult._NEXT_BATTER;

		runnerMgr.RunEnd();
		return result;
	}

	/// <summary>
	/// Whether the fielders misplay the ball (bError): the surer the fielding side's defense, the
	/// rarer. An error is charged to the fielding side.
	/// </summary>
	protected virtual void CalcError()
	{
		float defense = 0f;
		int count = 0;
		foreach (Match.Player player in defenseTeam.defender.Values)
		{
			if (player == null)
				continue;
			defense += Stat(player, PlayerAddStat.B_Defense);
			++count;
		}
		float mid = Rate(AISimulationDataType.Stat_Mid);
		defense = count > 0 ? defense / count : mid;
		if (Random.value >= Chance(AISimulationDataType.Error_Base, AISimulationDataType.Error_Slope, defense - mid))
			return;

		bError = true;
		Match.GameScore score = gameInfo.gameScore;
		(gameInfo.inningType == Match.InningType.Top ? score.homeRecord : score.awayRecord).AddErrors(1);
	}

	/// <summary>
	/// The AI managers' substitutions as a played match makes them (GameManager.CheckPlayerChange):
	/// a reliever, then a fielder, then a pinch hitter, then a pinch runner, each by the AI tables,
	/// put through the change manager and applied at once. At most one a turn; true when one was made.
	/// </summary>
	protected virtual bool CheckChangePlayer()
	{
		AIPlayerFunction ai = gameMgr.aiPlayerFunc;
		int index = gameMgr.isAllStar ? ai.CheckPitcherChange_AllStar() : ai.CheckPitcherChange();
		if (index != -1)
		{
			Match.Player pitcher = defenseTeam.pitcher;
			Match.Player relief = defenseTeam.pitchers[index];
			int order = pitcher.recorder != null ? pitcher.recorder.pitcherOrder + 1 : 2;
			if (ChangePlayer(defenseTeam, relief, pitcher, false))
			{
				relief.recorder.pitcherOrder = order;
				return true;
			}
		}

		PlayerPosition position;
		index = ai.CheckDefenderChange(out position);
		if (index != -1 && position != PlayerPosition.Max && ChangePlayer(defenseTeam, defenseTeam.batters[index], defenseTeam.defender[position], false))
			return true;

		index = ai.CheckBatterChange();
		if (index != -1 && ChangePlayer(attackTeam, attackTeam.batters[index], attackTeam.curBatter, true))
			return true;

		Match.Player runner;
		index = ai.CheckRunnerChange(out runner);
		if (index != -1 && runner != null)
		{
			Match.Player pinchRunner = attackTeam.batters[index];
			if (ChangePlayer(attackTeam, pinchRunner, runner, true))
			{
				runnerMgr.Replace(runner, pinchRunner);
				return true;
			}
		}
		return false;
	}

	/// <summary> inPlayer comes in for outPlayer on team's side, through the change manager. </summary>
	protected bool ChangePlayer(Match.Team team, Match.Player inPlayer, Match.Player outPlayer, bool attack)
	{
		List<Match.ChangeData> data;
		gameMgr.changeMgr.Start(attack);
		if (!gameMgr.changeMgr.Change(inPlayer.playerID, outPlayer.playerID) || !gameMgr.changeMgr.ChangeComplete(out data))
			return false;
		gameMgr.ChangePlayer(team.teamInfo.fieldType, data, null);
		Match.GameRecorder.OnSituation(Match.GameSituationType.CHANGE_OUT, outPlayer, 0);
		Match.GameRecorder.OnSituation(Match.GameSituationType.CHANGE_IN, inPlayer, 0);
		return true;
	}

	/// <summary> The match is over: the decisions are written and the result gathered. </summary>
	public virtual void GameFinish()
	{
		gameMgr.gameRecorder.ChangeScore();
		Match.GameResult result = new Match.GameResult();
		result.GatherBy(gameMgr);
		gameMgr.dataMgr.gameResult = result;
		Debug.LogFormat("[MatchSimulator] final {0}-{1} after {2} {3} ({4} turns)", gameInfo.awayScore, gameInfo.homeScore, gameInfo.inning, gameInfo.inningType, turnCount);
	}
}
