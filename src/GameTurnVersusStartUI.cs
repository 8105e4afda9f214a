/*
 * Visible only on entering MatchInfo, when it writes the away and home team names; every other
 * state hides it without touching the labels.
 */
using UnityEngine;

/// <summary>
/// Turn versus start: the two teams while the match is introduced.
/// </summary>
public class GameTurnVersusStartUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_AwayTeam;
    [SerializeField] private UILabel label_HomeTeam;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void OnEnter(Match.StateType state)
    {
        bool value = (state == Match.StateType.MatchInfo);
        SetActive(value);

        if (value)
        {
            // The away team goes on its own label, and the home team's name goes on the other.
            UIUtil.SetLabel(label_AwayTeam, gameMgr.awayTeam.teamInfo.teamName);
            UIUtil.SetLabel(label_HomeTeam, gameMgr.homeTeam.teamInfo.teamName);
        }
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
