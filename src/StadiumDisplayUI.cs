/*
 * Rewrites all five labels from the match GameManager each time a game state is entered. Updates
 * and exits within a state change nothing.
 */
using UnityEngine;

/// <summary>
/// The stadium's score display: the teams, their scores and the count, refreshed on each state.
/// </summary>
public class StadiumDisplayUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_AwayTeam;
    [SerializeField] private UILabel label_HomeTeam;
    [SerializeField] private UILabel label_AwayScore;
    [SerializeField] private UILabel label_HomeScore;
    [SerializeField] private UILabel label_Count;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void Refresh()
    {
        Match.GameInfo gameInfo = gameMgr.gameInfo;
        Match.GameScore score = gameInfo.gameScore;

        UIUtil.SetLabel(label_AwayTeam, gameMgr.awayTeam.teamInfo.teamName);
        UIUtil.SetLabel(label_HomeTeam, gameMgr.homeTeam.teamInfo.teamName);
        UIUtil.SetLabel(label_AwayScore, score.awayScore.ToString());
        UIUtil.SetLabel(label_HomeScore, score.homeScore.ToString());
        // The count is shown as balls, strikes, outs in that order. For example, 2 balls, 1 strike
        // and 1 out shows "B2 S1 O1".
        UIUtil.SetLabel(label_Count, string.Format("B{0} S{1} O{2}", gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount));
    }

    public void OnEnter(Match.StateType state)
    {
        Refresh();
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
