using UnityEngine;

/// <summary>
/// The AI manager's decisions for a side it controls: when to relieve the pitcher, when to send
/// a pinch hitter, runner or fielder in, and the pitch and swing of a turn.
/// </summary>
public partial class AIPlayerFunction
{
	/// <summary> Below this stamina an all-star pitcher is relieved before his three innings. </summary>
	public const float PITCHER_CHANGE_STAMINA = 20f;

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	/// <summary> A condition of the AI tables: -1 takes any value. </summary>
	private static bool Any(int condition, int value) { return condition == -1 || condition == value; }

	/// <summary> A least-count condition of the AI tables: -1 takes any value. </summary>
	private static bool AtLeast(int condition, int value) { return condition == -1 || value >= condition; }

	/// <summary> Whether side leads, is tied with or trails the other (AISituationTBL.ScoreType), and by how much. </summary>
	private AISituationTBL.ScoreType ScoreOf(Match.Team team, out int gap)
	{
		Match.GameInfo info = gameMgr.gameInfo;
		gap = team == gameMgr.homeTeam ? info.homeScore - info.awayScore : info.awayScore - info.homeScore;
		return gap > 0 ? AISituationTBL.ScoreType.Win : gap < 0 ? AISituationTBL.ScoreType.Lose : AISituationTBL.ScoreType.Draw;
	}

	/// <summary> The situation of a change row (AISituationTBL): 0 is any situation. </summary>
	private bool IsSituation(int situationID, Match.Team team)
	{
		if (situationID <= 0)
			return true;
		int gap;
		AISituationTBL.ScoreType type = ScoreOf(team, out gap);
		return gameMgr.IsEqualSituation(situationID, (int)type, gap);
	}

	/// <summary>
	/// The staff index of the reliever who comes in; -1 for no change. The pitcher on the mound
	/// is relieved by the first row of AIPlayerChangeConstTBL whose conditions all hold (mode,
	/// his role, from the inning, the count, the runners, the score and what he has given up,
	/// his stamina at or below); the row's pitcherType lists the roles that may relieve him, the
	/// first with a rested pitcher comes in.
	/// </summary>
	public int CheckPitcherChange()
	{
		Match.Team team = gameMgr.defenseTeam;
		Match.Player pitcher = team.pitcher;
		if (pitcher == null || pitcher.recorder == null)
			return -1;

		Match.GameInfo info = gameMgr.gameInfo;
		PitcherRecord record = pitcher.recorder.pitcherRecord;
		Match.GameRecorder.InningRecord inning = Match.GameRecorder.InningPitcherRecord();
		int gap;
		AISituationTBL.ScoreType score = ScoreOf(team, out gap);
		foreach (AIPlayerChangeData data in AIPlayerChangeConstTBL.GetData())
		{
			if (!Any(data.mode, (int)AISimulationDataTBL.simulType) || !Any(data.position, (int)pitcher.pitcherPos)
				|| !AtLeast(data.inning, info.inning) || !Any(data.outCount, info.outCount)
				|| !Any(data.strikeCount, info.strikeCount) || !Any(data.ballCount, info.ballCount)
				|| !Any(data.runnerState, (int)gameMgr.playerMgr.runnerMgr.GetBaseRunnerState())
				|| !Any(data.lead, (int)score) || (data.scoreGap != -1 && Mathf.Abs(gap) > data.scoreGap)
				|| !AtLeast(data.hits, record.GetRecord(PitcherRecord.Type.PHit))
				|| !AtLeast(data.homerun, record.GetRecord(PitcherRecord.Type.PHomerun))
				|| !AtLeast(data.BSD, record.GetRecord(PitcherRecord.Type.BallD))
				|| (data.stamina != -1f && pitcher.StaminaValue > data.stamina)
				|| !AtLeast(data.inningRuns, inning.runs)
				|| !AtLeast(data.runs, record.GetRecord(PitcherRecord.Type.PRuns))
				|| !AtLeast(data.outs, record.GetRecord(PitcherRecord.Type.Outs)))
				continue;

			foreach (int type in data.pitcherType)
			{
				if (type == -1)
					break;
				int index = FindReliever(team, pitcher, (PlayerPosition)type);
				if (index != -1)
					return index;
			}
		}
		return -1;
	}

	/// <summary> In the all-star game each pitcher works three innings at most. </summary>
	public int CheckPitcherChange_AllStar()
	{
		Match.Team team = gameMgr.defenseTeam;
		Match.Player pitcher = team.pitcher;
		if (pitcher == null)
			return -1;
		if (pitcher.StaminaValue > PITCHER_CHANGE_STAMINA && pitcher.recorder != null && pitcher.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.Outs) < 9)
			return -1;
		return FindReliever(team, pitcher, PlayerPosition.Max);
	}

	/// <summary> A rested pitcher of the staff in that role (Max: any role) who has not pitched yet. </summary>
	private int FindReliever(Match.Team team, Match.Player pitcher, PlayerPosition role)
	{
		for (int i = 0; i < team.pitchers.Length; ++i)
		{
			Match.Player relief = team.pitchers[i];
			if (relief == pitcher || relief.recorder == null || relief.recorder.isOut || relief.recorder.pitcherOrder != 0)
				continue;
			if (role != PlayerPosition.Max && relief.pitcherPos != role)
				continue;
			return i;
		}
		return -1;
	}

	/// <summary>
	/// The bench player (past the batting order) still in the game who is best at stat, and plays
	/// position when it is not Max; -1 when none.
	/// </summary>
	private int FindBench(Match.Team team, PlayerAddStat stat, PlayerPosition position)
	{
		int best = -1;
		for (int i = Match.Team.BATTER_COUNT; i < team.batters.Length; ++i)
		{
			Match.Player player = team.batters[i];
			if (player == null || (player.recorder != null && player.recorder.isOut))
				continue;
			if (position != PlayerPosition.Max && player.playerBase.mainPosition != position)
				continue;
			if (best == -1 || player.playerBase.GetStat(stat) > team.batters[best].playerBase.GetStat(stat))
				best = i;
		}
		return best;
	}

	/// <summary>
	/// A pinch hitter for the batter up; -1 for none. By the first row of AIBatterChangeConstTBL
	/// for batters that holds (from the inning, in its situation, the batter with no more hits
	/// today than hitCondition), the bench player best at the row's stat comes in when he is
	/// better at it than the batter (and, with positionMatching, plays the batter's position).
	/// </summary>
	public int CheckBatterChange()
	{
		Match.Team team = gameMgr.attackTeam;
		Match.Player batter = team.curBatter;
		if (batter == null || batter.recorder == null)
			return -1;

		Match.GameInfo info = gameMgr.gameInfo;
		BatterRecord record = batter.recorder.batterRecord;
		int hits = record.GetRecord(BatterRecord.Type.Hit1) + record.GetRecord(BatterRecord.Type.Hit2) + record.GetRecord(BatterRecord.Type.Hit3) + record.GetRecord(BatterRecord.Type.Homerun);
		foreach (AIBatterChangeData data in AIBatterChangeConstTBL.GetData())
		{
			if (data.batter == false || !AtLeast(data.inning, info.inning) || (data.hitCondition != -1 && hits > data.hitCondition) || !IsSituation(data.situationID, team))
				continue;
			PlayerAddStat stat = (PlayerAddStat)data.statType;
			int index = FindBench(team, stat, data.positionMatching ? batter.batterPos : PlayerPosition.Max);
			if (index != -1 && team.batters[index].playerBase.GetStat(stat) > batter.playerBase.GetStat(stat))
				return index;
		}
		return -1;
	}

	/// <summary>
	/// A fielder replaced by a bench player; -1 and Max when none. By the first row of
	/// AIDefenseChangeConstTBL that holds (its position, from the inning, in its situation), the
	/// bench player best at the row's stat comes in when he is better at it than the fielder.
	/// </summary>
	public int CheckDefenderChange(out PlayerPosition position)
	{
		position = PlayerPosition.Max;
		Match.Team team = gameMgr.defenseTeam;
		Match.GameInfo info = gameMgr.gameInfo;
		foreach (AIDefenseChangeData data in AIDefenseChangeConstTBL.GetData())
		{
			Match.Player fielder = team.GetDefender((PlayerPosition)data.position);
			if (fielder == null || fielder == team.pitcher || !AtLeast(data.inning, info.inning) || !IsSituation(data.situationID, team))
				continue;
			PlayerAddStat stat = (PlayerAddStat)data.statType;
			int index = FindBench(team, stat, data.positionMatching ? (PlayerPosition)data.position : PlayerPosition.Max);
			if (index != -1 && team.batters[index].playerBase.GetStat(stat) > fielder.playerBase.GetStat(stat))
			{
				position = (PlayerPosition)data.position;
				return index;
			}
		}
		return -1;
	}

	/// <summary>
	/// A pinch runner for the slowest runner on base; -1 when none. By the first row of
	/// AIRunnerChangeConstTBL that holds (from the inning, in its situation), the slowest runner
	/// on the row's base (-1: any base) whose speed gives him no chance to steal from there (the
	/// band of AIRunnerConditionTBL for his base with stealChance 0) is run for by the bench player
	/// best at the row's stat, when he is better at it than the runner (and, with
	/// positionMatching, plays the runner's position).
	/// </summary>
	public int CheckRunnerChange(out Match.Player runner)
	{
		runner = null;
		Match.Team team = gameMgr.attackTeam;
		Match.GameInfo info = gameMgr.gameInfo;
		foreach (AIRunnerChangeData data in AIRunnerChangeConstTBL.GetData())
		{
			if (!AtLeast(data.inning, info.inning) || !IsSituation(data.situationID, team))
				continue;
			PlayerAddStat stat = (PlayerAddStat)data.statType;
			Match.Player slowest = null;
			for (int runnerBase = 1; runnerBase <= 3; ++runnerBase)
			{
				Match.Player onBase = GetRunner(runnerBase);
				if (onBase == null || !Any(data.runnerBase, runnerBase) || !IsNoStealChance(onBase, runnerBase))
					continue;
				if (slowest == null || onBase.playerBase.GetStat(PlayerAddStat.B_Speed) < slowest.playerBase.GetStat(PlayerAddStat.B_Speed))
					slowest = onBase;
			}
			if (slowest == null)
				continue;
			int index = FindBench(team, stat, data.positionMatching ? slowest.batterPos : PlayerPosition.Max);
			if (index != -1 && team.batters[index].playerBase.GetStat(stat) > slowest.playerBase.GetStat(stat))
			{
				runner = slowest;
				return index;
			}
		}
		return -1;
	}

	/// <summary> The runner on base 1 to 3: the simulated match's, else the one on the field. </summary>
	private Match.Player GetRunner(int runnerBase)
	{
		if (Match.Instance.matchSimulator != null)
			return Match.Instance.matchSimulator.GetRunner(runnerBase - 1);
		return gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + (runnerBase - 1));
	}

	/// <summary> Whether the runner's speed lies in the band of AIRunnerConditionTBL that gives no steal chance from his base. </summary>
	private static bool IsNoStealChance(Match.Player runner, int runnerBase)
	{
		AIRunnerConditionData condition = AIRunnerConditionTBL.GetData(runnerBase, 0);
		int speed = runner.playerBase.GetStat(PlayerAddStat.B_Speed);
		return condition != null && condition.runnerSpeedMin <= speed && speed <= condition.runnerSpeedMax;
	}

	/// <summary>
	/// Whether the runner on base 1 to 3 tries a steal on this pitch: the row of
	/// AIRunnerConditionTBL for his base and speed band gives his chance (0: none) and the range
	/// his try rate is drawn from.
	/// </summary>
	public bool CalcSteal(int runnerBase)
	{
		Match.Player runner = GetRunner(runnerBase);
		AIRunnerConditionData condition = runner != null ? AIRunnerConditionTBL.GetDataBySpeed(runnerBase, runner.playerBase.GetStat(PlayerAddStat.B_Speed)) : null;
		return condition != null && condition.stealChance > 0 && Random.value < Random.Range(condition.stealTryMin, condition.stealTryMax);
	}

	/// <summary> An AI pitcher throws his pitch at full effort, aimed by his control. </summary>
	public void CalcPitching(Match.Player pitcher, bool isUser)
	{
		Match.GameInfo info = gameMgr.gameInfo;
		info.pitchRelease = Match.PitchRelease.Normal;
		info.releaseRate = 1f;
		float control = pitcher.playerStatus.GetPitchControlAVG() / Singleton<GameGlobal>.Inst.maxStatusLimit;
		info.pitchPos = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * (1.5f - control);
	}

	/// <summary> An AI batter swings at a pitch he judges a strike; the better his eye, the surer. </summary>
	public void CalcBatting(Match.Player batter, Match.GameInfo info)
	{
		float eye = batter.playerStatus.GetStatus(Match.PlayerStatusType.B_BattingEye) / Singleton<GameGlobal>.Inst.maxStatusLimit;
		bool strike = Mathf.Abs(info.pitchPos.x) <= 1f && Mathf.Abs(info.pitchPos.y) <= 1f;
		info.aiSwing = Random.value < (strike ? 0.5f + eye * 0.4f : 0.4f - eye * 0.3f);
		info.aiBunt = false;
	}
}
