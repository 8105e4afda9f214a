/*
 * Shows the home-run game's remaining play time as minutes and seconds, and shows a bonus-time
 * label after a long enough home run. The match state machine drives it through OnEnter and
 * OnUpdate, and both redraw the timer. A Hit state with a home run past the bonus distance sets
 * isHomerun. The following TurnEnd clears that flag and shows the bonus label. Visibility is
 * decided per state before anything else runs.
 */
using UnityEngine;

public class GameHRTimerUI : UIBase, Match.IGameStateUI
{

    [SerializeField] UILabel label_Timer;
    [SerializeField] UILabel label_AddTime;

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    /// <summary>
    /// Carries the qualifying home run from the Hit state to TurnEnd, so the bonus label appears
    /// once per home run.
    /// </summary>
    bool isHomerun { get; set; }

    public override void Init()
    {
        base.Init();

        if (label_AddTime != null)
        {
            UIUtil.SetActive(label_AddTime, false);
        }
    }


    public void Apply()
    {
        float fPlayTime = dataMgr.hrDerby.info.playTime;

        // When the play time is zero or less, the timer keeps its last text.
        if (fPlayTime <= 0)
        {
            return;
        }

        // Example: 75.4 seconds gives 1 and 15; 9.7 gives 0 and 9, which picks the warning color.
        int nMin = (int)(fPlayTime / 60);
        int nSec = (int)(fPlayTime % 60);

        UIColor color = (nMin == 0 && nSec <= 10) ? CustomColor.Color_15 : CustomColor.Color_07;

        UIUtil.SetLabel(label_Timer, string.Format(Manage.Utility.GetString(161), nMin, nSec), color);
        UIUtil.MarkAsChanged(label_Timer);
    }

    public void OnAddTime()
    {
        float fAddTime = 0f;

        // Homerun mode is checked before derby; if neither applies the bonus stays 0 and nothing
        // is shown.
        if (gameMgr.isHomerunMode)
        {
            fAddTime = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BonusTime);
        }
        else if (gameMgr.isHomerunDerby)
        {
            fAddTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime);
        }

        if (0f >= fAddTime)
        {
            return;
        }
        UIUtil.SetActive(label_AddTime, true);
        UIUtil.SetLabel(label_AddTime, string.Format(Manage.Utility.GetString(270), (int)fAddTime));
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        // Returning while hidden means isHomerun is never set or cleared in states where the timer
        // is off.
        if (isActive == false)
        {
            return;
        }

        float fBonusTimeDistance = 0f;

        // Unlike OnAddTime, the derby table is checked first here.
        if (gameMgr.isHomerunDerby)
        {
            fBonusTimeDistance = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime_Distance);
        }
        else if (gameMgr.isHomerunMode)
        {
            fBonusTimeDistance = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BonusTimeDistance);
        }

        // The distance must strictly exceed the bonus distance.
        if (state == Match.StateType.Hit
        && fBonusTimeDistance < gameMgr.gameInfo.impactDistance
        && gameMgr.gameInfo.hitResult == Match.HitResult.Homerun)
        {
            isHomerun = true;
        }
        else if (state == Match.StateType.TurnEnd && isHomerun)
        {
            isHomerun = false;

            OnAddTime();
        }

        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {
        Apply();
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch (state)
        {
        case Match.StateType.PitchAndSteal:
        case Match.StateType.ThrowWait:
        case Match.StateType.ThrowStart:
        case Match.StateType.Throw:
        case Match.StateType.Hit:
        case Match.StateType.ThrowEnd:
        case Match.StateType.TurnEnd:
            bActive = true;
            break;

        case Match.StateType.MatchInfo:
            // MatchInfo shows the timer only in homerun mode; any state not listed hides it.
            bActive = gameMgr.isHomerunMode;
            break;
        }

        SetActive(bActive);
    }
}
