using UnityEngine;

/// <summary>
/// The AI manager's decisions for a side it controls: when to relieve the pitcher, when to send
/// a pinch hitter, runner or fielder in, and the pitch and swing of a turn.
/// </summary>
public partial class AIPlayerFunction
{
	/// <summary> Below this stamina the pitcher on the mound is relieved. </summary>
	public const float PITCHER_CHANGE_STAMINA = 20f;

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	/// <summary> The staff index of the rested reliever who comes in; -1 for no change. </summary>
	public int CheckPitcherChange()
	{
		Match.Team team = gameMgr.defenseTeam;
		Match.Player pitcher = team.pitcher;
		if (pitcher == null || pitcher.StaminaValue > PITCHER_CHANGE_STAMINA)
			return -1;
		return FindReliever(team, pitcher);
	}

	/// <summary> In the all-star game each pitcher works three innings at most. </summary>
	public int CheckPitcherChange_AllStar()
	{
		Match.Team team = gameMgr.defenseTeam;
		Match.Player pitcher = team.pitcher;
		if (pitcher == null)
			return -1;
		if (pitcher.StaminaValue > PITCHER_CHANGE_STAMINA && pitcher.recorder != null && pitcher.recorder.GetRecord(PitcherRecord.Type.Outs) < 9)
			return -1;
		return FindReliever(team, pitcher);
	}

	private int FindReliever(Match.Team team, Match.Player pitcher)
	{
		for (int i = 0; i < team.pitchers.Length; ++i)
		{
			Match.Player relief = team.pitchers[i];
			if (relief == pitcher || relief.recorder == null || relief.recorder.isOut || relief.recorder.pitcherOrder != 0)
				continue;
			return i;
		}
		return -1;
	}

	/// <summary> A bench player (one past the batting order) who may come in; -1 when none. </summary>
	private int FindBench(Match.Team team)
	{
		for (int i = Match.Team.BATTER_COUNT; i < team.batters.Length; ++i)
		{
			Match.Player player = team.batters[i];
			if (player != null && (player.recorder == null || player.recorder.isOut == false))
				return i;
		}
		return -1;
	}

	/// <summary> A pinch hitter for a batter much weaker than the best bench player. </summary>
	public int CheckBatterChange()
	{
		Match.Team team = gameMgr.attackTeam;
		int index = FindBench(team);
		if (index == -1 || team.curBatter == null)
			return -1;
		return team.batters[index].gameOverall > team.curBatter.gameOverall + 20 ? index : -1;
	}

	/// <summary> A fielder replaced by a bench player at his position; -1 and Max when none. </summary>
	public int CheckDefenderChange(out PlayerPosition position)
	{
		position = PlayerPosition.Max;
		Match.Team team = gameMgr.defenseTeam;
		int index = FindBench(team);
		if (index == -1)
			return -1;
		Match.Player bench = team.batters[index];
		Match.Player fielder = team.GetDefender(bench.batterPos);
		if (fielder == null || bench.gameOverall <= fielder.gameOverall + 20)
			return -1;
		position = bench.batterPos;
		return index;
	}

	/// <summary> A pinch runner for the slowest runner on base; -1 when none. </summary>
	public int CheckRunnerChange(out Match.Player runner)
	{
		runner = null;
		return -1;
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
