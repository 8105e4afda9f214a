using UnityEngine;

/// <summary>
/// Team tab of the season records: the user team's games, wins, losses, draws, win rate, games
/// behind, streak and ranking, and the standings of its league and division.
/// </summary>
public class SeasonMainTeamRecordUI : UIBase
{
	[SerializeField] UILabel label_Game;
	[SerializeField] UILabel label_Win;
	[SerializeField] UILabel label_Lose;
	[SerializeField] UILabel label_Draw;
	[SerializeField] UILabel label_WinRate;
	[SerializeField] UILabel label_GameBehind;
	[SerializeField] UILabel label_WinContinue;
	[SerializeField] UILabel label_Ranking;
	[SerializeField] SeasonMainTeamRankUI uiTeamRank;

	public override void Init()
	{
		base.Init();
		uiTeamRank.Init();
	}

	public void Apply(SeasonManager seasonMgr)
	{
		uiTeamRank.Apply();

		Season.Team team = seasonMgr.userTeam;
		if (team == null || team.rankInfo == null)
			return;

		Season.TeamRankInfo info = team.rankInfo;
		UIUtil.SetLabel(label_Game, info.gameCount.ToString());
		UIUtil.SetLabel(label_Win, info.winCount.ToString());
		UIUtil.SetLabel(label_Lose, info.loseCount.ToString());
		UIUtil.SetLabel(label_Draw, info.drawCount.ToString());
		UIUtil.SetLabel(label_WinRate, info.winRate.ToString("0.000"));
		UIUtil.SetLabel(label_GameBehind, info.gameBehind.ToString("0.0"));
		UIUtil.SetLabel(label_WinContinue, info.winContinue.ToString());
		UIUtil.SetLabel(label_Ranking, info.ranking.ToString());
	}
}
