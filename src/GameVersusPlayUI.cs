/*
 * Shown in every state but None and GameExit. Each state entry rewrites the team names and the
 * away : home score, so the score shown changes at the next state change, not every frame.
 */
using UnityEngine;

/// <summary>
/// Versus play: the two teams and the score over a network match.
/// </summary>
public class GameVersusPlayUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_AwayTeam;
    [SerializeField] private UILabel label_HomeTeam;
    [SerializeField] private UILabel label_Score;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void Refresh()
    {
        Match.GameScore score = gameMgr.gameInfo.gameScore;

        UIUtil.SetLabel(label_AwayTeam, gameMgr.awayTeam.teamInfo.teamName);
        UIUtil.SetLabel(label_HomeTeam, gameMgr.homeTeam.teamInfo.teamName);
        UIUtil.SetLabel(label_Score, string.Format("{0} : {1}", score.awayScore, score.homeScore));
    }

    public void OnEnter(Match.StateType state)
    {
        bool value = false;
        switch (state)
        {
            // Only these two states hide the panel, and they skip the refresh, so the match data
            // is not read then.
            case Match.StateType.None:
            case Match.StateType.GameExit:
                break;

            default:
                value = true;
                break;
        }

        SetActive(value);
        if (value)
            Refresh();
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
