using System;
using UnityEngine;

/// <summary>
/// The turn-versus screen: the week's active point and record, the running matches (whose turn,
/// the score) and the finished ones, the active point rewards, and the week's settlement.
/// </summary>
public class TurnVersusSceneUI : UIBase
{
	[SerializeField] UILabel				label_ActivePoint;
	[SerializeField] UILabel				label_WeeklyRecord;
	[SerializeField] UILabel				label_RemainTime;
	[SerializeField] UILabel				label_MatchList;
	[SerializeField] UILabel				label_HistoryList;
	[SerializeField] UILabel				label_WeeklyResult;
	[SerializeField] TurnVersusActiveInfo	uiActiveInfo;

	public Action<uint>	onClickMatch;
	public Action<uint>	onClickPlay;

	TurnVersusManager turnVsMgr;

	public override void Init()
	{
		base.Init();
		if (uiActiveInfo != null)
			uiActiveInfo.Init();
		UIUtil.SetActive(label_WeeklyResult, false);
	}

	void Update()
	{
		if (turnVsMgr == null)
			return;
		ExpireTimer timer = turnVsMgr.weeklyInfo.remainTimer;
		UIUtil.SetLabel(label_RemainTime, string.Format("{0}:{1:00}:{2:00}", (int)timer.totalHours, timer.minutes, timer.seconds));
	}

	public void Apply(TurnVersusManager mgr)
	{
		turnVsMgr = mgr;

		TurnVersus.WeeklyInfo weekly = mgr.weeklyInfo;
		UIUtil.SetLabel(label_ActivePoint, Manage.Utility.GetMoneyText(weekly.activePoint));
		UIUtil.SetLabel(label_WeeklyRecord, string.Join(" / ", Array.ConvertAll(weekly.weeklyRecord, x => x.ToString())));
		UIUtil.SetLabel(label_MatchList, MakeList(mgr.matchInfos, true));
		UIUtil.SetLabel(label_HistoryList, MakeList(mgr.historyMatchInfos, false));

		if (uiActiveInfo != null)
			uiActiveInfo.Apply();
	}

	/// <summary>
	/// One line a match: its id, the opponent, the user's and the opponent's score, and for a
	/// running match the inning and whose turn it is.
	/// </summary>
	string MakeList(System.Collections.Generic.List<TurnVersus.MatchInfo> infos, bool isRunning)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (TurnVersus.MatchInfo info in infos)
		{
			sb.AppendFormat("{0} {1} {2}:{3}", info.matchIDx, info.otherTeamName, info.userScore, info.otherScore);
			if (isRunning)
				sb.AppendFormat(" {0}{1} {2}", info.inning, info.inningType, info.isUserTurn ? "MyTurn" : "Wait");
			sb.Append('\n');
		}
		return sb.ToString().TrimEnd('\n');
	}

	/// <summary>
	/// Shows the settlement of the week that ended; null hides it.
	/// </summary>
	public void ApplyWeeklyResult(TurnVersus.WeeklyResult result)
	{
		UIUtil.SetActive(label_WeeklyResult, result != null);
		if (result == null)
			return;

		UIUtil.SetLabel(label_WeeklyResult, string.Format("{0} {1} {2} {3}", result.weeklyNo, result.activePoint, result.rewardGold, result.rewardItems.Count));
	}

	public void OnClickMatch(uint matchIDx)
	{
		if (onClickMatch != null)
			onClickMatch(matchIDx);
	}

	public void OnClickPlay(uint matchIDx)
	{
		if (onClickPlay != null)
			onClickPlay(matchIDx);
	}
}
