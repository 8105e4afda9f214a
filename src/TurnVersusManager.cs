using System.Collections.Generic;
using TurnVersus;

/// <summary>
/// Turn-based versus mode data: the week's record, the user's running matches and their history,
/// the grade point and the points the current match and inning earned.
/// </summary>
public class TurnVersusManager : Singleton<TurnVersusManager>
{
	public int gradePoint;
	public int matchActivePoint;
	/// <summary> The match's active point when it was (re)started, to show what a turn added. </summary>
	public int preMatchActivePoint;
	/// <summary> Only the last inning's gain; gradePoint holds the running total. </summary>
	public int curInningPoint;
	public int weeklyPlayTurnCount;
	public int preWeeklyPlayTurnCount;

	public WeeklyInfo weeklyInfo { get; private set; }
	/// <summary> The last week's settlement until it has been shown; null when there is none. </summary>
	public WeeklyResult weeklyResult { get; private set; }
	/// <summary> The match being played or shown; the packet handlers load it. </summary>
	public Match.DataManager matchDataMgr { get; private set; }
	/// <summary> The last sequence number of the loaded match's events. </summary>
	public int lastSequence { get; private set; }

	public List<MatchInfo> matchInfos { get; private set; }
	public List<MatchInfo> historyMatchInfos { get; private set; }
	private Dictionary<uint, MatchInfoEx> matchInfoExs;

	public void Initialize()
	{
		gradePoint = 0;
		matchActivePoint = 0;
		preMatchActivePoint = 0;
		curInningPoint = 0;
		weeklyPlayTurnCount = 0;
		preWeeklyPlayTurnCount = 0;
		lastSequence = 0;
		weeklyInfo = new WeeklyInfo();
		weeklyResult = null;
		matchDataMgr = new Match.DataManager(Match.GameMode.TurnVersus);
		matchInfos = new List<MatchInfo>();
		historyMatchInfos = new List<MatchInfo>();
		matchInfoExs = new Dictionary<uint, MatchInfoEx>();
	}

	public void RegLoad()
	{
	}

	public void Destroy()
	{
		Initialize();
	}

	public void SetWeeklyResult(WeeklyResult result)
	{
		weeklyResult = result;
	}

	public void ClearWeeklyResult()
	{
		weeklyResult = null;
	}

	public void ClearMatchInfo()
	{
		matchInfos.Clear();
	}

	public void AddMatchInfo(MatchInfo info)
	{
		if (info != null)
			matchInfos.Add(info);
	}

	public void ClearHistoryMatchInfo()
	{
		historyMatchInfos.Clear();
	}

	public void AddHistoryMatchInfo(MatchInfo info)
	{
		if (info != null)
			historyMatchInfos.Add(info);
	}

	/// <summary>
	/// The running match of that id, else the finished one; null when neither list has it.
	/// </summary>
	public MatchInfo GetMatchInfo(uint matchIDx)
	{
		MatchInfo info = matchInfos.Find(x => x.matchIDx == matchIDx);
		if (info == null)
			info = historyMatchInfos.Find(x => x.matchIDx == matchIDx);
		return info;
	}

	/// <summary>
	/// Keeps a match rebuilt from its record; with isOverwrite an older copy of it is replaced.
	/// </summary>
	public void AddMatchInfoEx(MatchInfoEx info, bool isOverwrite)
	{
		if (info == null)
			return;
		if (matchInfoExs.ContainsKey(info.matchIDx) && !isOverwrite)
			return;
		matchInfoExs[info.matchIDx] = info;
	}

	public MatchInfoEx GetMatchInfoEx(uint matchIDx)
	{
		MatchInfoEx info;
		matchInfoExs.TryGetValue(matchIDx, out info);
		return info;
	}

	/// <summary>
	/// Puts the loaded match's events in time order and notes the last sequence, so the next
	/// events continue from it.
	/// </summary>
	public void RefreshSequence(Match.GameSituation situation)
	{
		lastSequence = 0;
		if (situation == null)
			return;
		situation.Sort();
		for (int i = 0; i < situation.count; ++i)
			lastSequence = System.Math.Max(lastSequence, situation[i].sequence);
	}
}
