/*
 * Shown only on entering GameEnd, where it writes the final score and TurnVersusManager's grade
 * point; entering any other state hides it and leaves the labels as they were.
 */
using UnityEngine;

/// <summary>
/// Turn versus result: the final score and the grade points, when the game ends.
/// </summary>
public class GameTurnVersusResultUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_Score;
    [SerializeField] private UILabel label_GradePoint;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void OnEnter(Match.StateType state)
    {
        bool value = (state == Match.StateType.GameEnd);
        SetActive(value);

        if (value)
        {
            Match.GameScore score = gameMgr.gameInfo.gameScore;
            // Away comes first, so away 3 and home 5 show as "3 : 5".
            UIUtil.SetLabel(label_Score, string.Format("{0} : {1}", score.awayScore, score.homeScore));
            UIUtil.SetLabel(label_GradePoint, Singleton<TurnVersusManager>.Inst.gradePoint.ToString());
        }
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
