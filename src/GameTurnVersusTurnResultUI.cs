/*
 * Visible only on entering ChangeInning, when it writes TurnVersusManager's current inning point
 * and the score as away : home; any other state hides it and leaves the labels unchanged.
 */
using UnityEngine;

/// <summary>
/// Turn versus turn result: the points the inning earned, at the inning change.
/// </summary>
public class GameTurnVersusTurnResultUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_InningPoint;
    [SerializeField] private UILabel label_Score;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void OnEnter(Match.StateType state)
    {
        bool value = (state == Match.StateType.ChangeInning);
        SetActive(value);

        if (value)
        {
            Match.GameScore score = gameMgr.gameInfo.gameScore;
            // The point is read when the state is entered, so it shows whatever value the manager
            // holds at that moment.
            UIUtil.SetLabel(label_InningPoint, Singleton<TurnVersusManager>.Inst.curInningPoint.ToString());
            UIUtil.SetLabel(label_Score, string.Format("{0} : {1}", score.awayScore, score.homeScore));
        }
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
