/*
 * Shows the player's home-run derby record: goal points, total points, the latest scored points,
 * home-run count and current and best distance. The values are read live from the data manager's
 * derby data each time they are used, and they fall back to 0 when no round or user player exists.
 * Apply refreshes the labels on Init and on entering PitchAndSteal. When the home-run module's
 * total is positive, Apply plays the score animation and arms a flag that EndEffect uses to show
 * the record effect once.
 */
using UnityEngine;
using Match;

public class GameHRModeRecordUI : UIBase, IGameStateUI
{
    #region Variable
    /// <summary>
    /// Holds four string labels, which ApplyStrings fills at indices 0 to 3.
    /// </summary>
    [SerializeField] private Unit.StringUIs unit_Strings = new Unit.StringUIs(4);

    [SerializeField] UILabel label_GoalPoint;
    [SerializeField] UITweenNumber label_MyPoint;
    [SerializeField] UILabel label_CurrPoint;
    [SerializeField] UILabel label_HRCount;
    [SerializeField] UILabel label_Distance;
    [SerializeField] Animation animation_Score;

    [SerializeField] GameObject eff_HRRecord;

    /// <summary>
    /// Apply sets this when it shows a positive score, and EndEffect clears it after toggling the
    /// record effect.
    /// </summary>
    bool bEffectActive;
    #endregion

    #region Property
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    
    HRDerby hrData { get { return dataMgr.hrDerby; } }
    /// <summary>
    /// Returns null when there is no derby data, and the properties below then turn that null into
    /// 0.
    /// </summary>
    HRDerbyRound playerRound { get { return hrData == null ? null : hrData.GetPlayerRound (); } }
    HRDerbyPlayerEx hrPlayer { get { return playerRound == null ? null : playerRound.GetUserPlayer (); } }

    int myPoint { get { return hrPlayer == null ? 0 : hrPlayer.curPoint; } }
    int bestPoint { get { return hrPlayer == null ? 0 : hrPlayer.maxPoint; } }
    /// <summary>
    /// The goal is looked up from the best score, not the current one, so it changes only when
    /// maxPoint changes.
    /// </summary>
    int goalPoint { get { return HomerunGoalPointTBL.GetGoalPoint (bestPoint); } }
    int hrCount { get { return hrPlayer == null ? 0 : hrPlayer.totalCount; } }
    int curDist { get { return hrPlayer == null ? 0 : (int)hrPlayer.curDistance; } }
    int maxDist { get { return hrPlayer == null ? 0 : (int)hrPlayer.maxDistance; } }
    #endregion

    #region IUIManager
    public override void Init()
	{
        base.Init();

        ApplyStrings();
        Apply();
    }
    #endregion

    #region Apply
    public void Apply()
    {
        if (label_GoalPoint != null)
            UIUtil.SetLabel(label_GoalPoint, GetPointString(goalPoint));
        if (label_MyPoint != null)
            label_MyPoint.Set(myPoint, isCurrency : true);

        // The module-type check guards the cast below, since hrPoint is read from a
        // HomerunModeModule.
        if (!UIUtil.IsNull(label_CurrPoint) && gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
        {
            var module = gameMgr.gameModule.curModule as HomerunModeModule;
            float prevPoint = module.hrPoint.totalPoint;

            // A zero total clears the label instead of showing 0. In that case no animation plays
            // and the effect flag keeps its previous value.
            if (prevPoint > 0f)
            {
                UIUtil.SetLabel(label_CurrPoint, module.hrPoint.totalPoint.ToString());

                if (!UIUtil.IsNull(animation_Score))
                    animation_Score.Play(GameMatchAnimation.HRScoreApply);

                bEffectActive = true;
            }
            else
            {
                UIUtil.SetLabel(label_CurrPoint, string.Empty);
            }
        }

        if (!UIUtil.IsNull(label_HRCount))
            UIUtil.SetLabel(label_HRCount, hrCount.ToString());
        if (!UIUtil.IsNull(label_Distance))
            UIUtil.SetLabel(label_Distance, GetDistanceString());
    }
    /// <summary>
    /// Fills the four fixed labels from string table IDs.
    /// </summary>
    void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910091);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 910092);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 910093);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 910094);
    }
    
    string GetPointString(int point)
    {
        return string.Format ("{0}", point);
    }
    string GetDistanceString()
    {
        // For example, a current distance of 120 and a best of 135 give "120 / 135"; the int casts
        // above drop any fraction.
        return string.Format ("{0} / {1}", curDist, maxDist);
    }

    /// <summary>
    /// Shows the record effect if Apply armed it since the last call and hides it otherwise, then
    /// disarms the flag. If the effect object is missing, the flag stays armed.
    /// </summary>
    public void EndEffect()
    {
        if (UIUtil.IsNull(eff_HRRecord) == false)
        {
            UIUtil.SetActive(eff_HRRecord, bEffectActive);
            bEffectActive = false;
        }
    }
    #endregion

    #region IGameStateUI
    public void OnEnter(StateType state)
    {
        SetActive(state);
        // Values refresh only when PitchAndSteal is entered, once per pitch, so other visible
        // states keep the last values shown.
        if (isActive && state == StateType.PitchAndSteal)
        {
            Apply();
        }
    }
    public void OnUpdate(StateType state)
    {

    }
    public void OnExit(StateType state)
    {

    }
    /// <summary>
    /// The panel is visible from MatchInfo through TurnEnd of each pitch and hidden in every other
    /// state, such as HomeRun, Score or GameEnd.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.MatchInfo:
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
                isActive = true;
                break;
        }
        SetActive(isActive);
    }
    #endregion
}
