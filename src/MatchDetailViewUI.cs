/*
 * Shows pitcher and batter detail panels during a match, driven by game-state callbacks. Each
 * OnEnter picks a visibility flag for the new state, and pitch-related states also refresh both
 * panels from the defending pitcher and current batter. SetActive then plays an in or out
 * animation, and EndEffect hides the object once an out animation has run. Init must run before
 * any state callback, because it fetches the widget and animation the later calls use.
 */
using UnityEngine;

public class MatchDetailViewUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    private Animation animation;

    [SerializeField]
    private GameObject group_DetailExtend;

    [SerializeField]
    private MatchDetailViewPlayerUI pitcherDetailView;

    [SerializeField]
    private MatchDetailViewPlayerUI batterDetailView;

    /// <summary>
    /// Visibility chosen for the current state; SetActive only honours it while the base isActive
    /// flag is true.
    /// </summary>
    private bool bActive = false;
    private bool lateUpdate = false;
    private UIWidget widget;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
    private Match.Team attackTeam   { get { return gameMgr.attackTeam; } }
    private Match.Team defenseTeam  { get { return gameMgr.defenseTeam; } }

    public override void Init()
    {
        base.Init();

        widget = gameObject.GetComponent<UIWidget>();
        // The widget stays faint until EndEffect sets alpha to 1.
        widget.alpha = 0.1f;

        UIUtil.SetActive(gameObject, false);

        // Replaces any serialized reference with the Animation on this same object.
        animation = gameObject.GetComponent<Animation>();

        EffectAniCheck aniCheck = gameObject.GetComponent<EffectAniCheck>();
        // EndEffect is passed as a string, so the private method must keep that name.
        aniCheck.AddEvent(this, "EndEffect");
    }

    public override void Clear()
    {
        // After Clear, the null checks in Apply skip both panels.
        group_DetailExtend = null;
        pitcherDetailView = null;
        batterDetailView = null;

        base.Clear();
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
    }

    public void Apply()
    {
        if (pitcherDetailView != null)
        {
            pitcherDetailView.Apply(defenseTeam.pitcher, defenseTeam);
        }

        if (batterDetailView != null)
        {
            batterDetailView.Apply(attackTeam.curBatter, attackTeam);
        }
    }

    /// <summary>
    /// At TurnEnd the panel shows only at three or more outs, so an outCount of 2 hides it. In
    /// other states it hides for Nothing or Ball and shows for Strike or any other hit result.
    /// </summary>
    private bool GetActiveByState(Match.StateType state)
    {
        if (state == Match.StateType.TurnEnd)
        {
            if (3 > gameMgr.gameInfo.outCount)
            {
                return false;
            }
        }
        else
        {
            if (gameMgr.gameInfo.hitResult == Match.HitResult.Nothing)
            {
                return false;                
            }

            if (gameMgr.gameInfo.hitResult == Match.HitResult.Strike)
            {
                return true;
            }
            
            if (gameMgr.gameInfo.hitResult == Match.HitResult.Ball)
            {
                return false;
            }            
        }

        return true;
    }

    public void OnEnter(Match.StateType state)
    {
        switch (state)
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
                bActive = false;
                break;
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
                {
                    // Panels are refreshed even when hidden, so they hold current data when they
                    // next animate in.
                    bActive = GetActiveByState(state);

                    Apply();
                }
                break;
            case Match.StateType.TurnEnd:
                // No Apply here, so the panels keep the players from the last pitch.
                bActive = GetActiveByState(state);
                break;
            case Match.StateType.Hold:
                bActive = false;
                break;
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
                bActive = false;
                break;
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                bActive = false;
                break;
            default:
                // Unlisted states keep the previous bActive.
                break;
        }

        SetActive();
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
    }

    public void SetActive()
    {
        // When the base flag is off, the out animation plays whatever bActive holds, and the
        // object is not reactivated.
        if (isActive)
        {
            UIUtil.SetActive(gameObject, true);

            // Alpha drops back on every call, even if a previous effect had raised it.
            widget.alpha = 0.1f;

            if (bActive)
            {
                animation.Play(Anim.eDetailView_In);
            }
            else
            {
                animation.Play(Anim.eDetailView_Out);
            }
        }
        else
        {
            animation.Play(Anim.eDetailView_Out);
        }
    }

    private void EndEffect()
    {
        widget.alpha = 1f;

        // Only the out animation hides the object; after the in animation it stays shown at full
        // alpha.
        if (animation.IsPlaying(Anim.eDetailView_Out))
        {
            UIUtil.SetActive(gameObject, false);
            return;
        }
    }
}
