/*
 * Shows the inning change banner as a match state listener: it appears on entering the inning
 * change state and hides on entering any other. Refresh writes the inning and both scores from the
 * game manager's current game info.
 */
using UnityEngine;

/// <summary>
/// The inning change: which inning begins, top or bottom, and the score so far.
/// </summary>
public class GameActionInningChangeUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_Inning;
    [SerializeField] private UILabel label_AwayScore;
    [SerializeField] private UILabel label_HomeScore;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    public void Refresh()
    {
        Match.GameScore score = gameInfo.gameScore;

        // Inning 3 gives "3 " followed by the inning type's name.
        UIUtil.SetLabel(label_Inning, string.Format("{0} {1}", gameInfo.inning, gameInfo.inningType));
        UIUtil.SetLabel(label_AwayScore, score.awayScore.ToString());
        UIUtil.SetLabel(label_HomeScore, score.homeScore.ToString());
    }

    public void OnEnter(Match.StateType state)
    {
        bool value = (state == Match.StateType.ChangeInning);
        // Entering any other state hides the banner, which is why OnExit can stay empty.
        SetActive(value);

        if (value)
            Refresh();
    }

    /// <summary>
    /// Nothing is redrawn while the state lasts, so the scores show their values from the moment
    /// the banner appeared.
    /// </summary>
    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
