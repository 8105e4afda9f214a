/*
 * Drives the pitch marker overlay during a match. As the game state changes it shows or hides a
 * picker sprite, a timing sprite, a batting guide and a result panel, and places them by
 * projecting ball positions from world space into NGUI space. The match calls OnEnter, OnUpdate
 * and OnExit for each state. OnEnter first runs SetActive(state), which decides visibility from
 * the hit result, and stops early when the UI ends up hidden. During Throw, OnUpdate rescales the
 * batting guide every frame and, depending on the pitch release, resizes the timing sprite or
 * moves the picker. Init reads season-level flags that decide whether the guide appears under auto
 * or manual tracking.
 */
using UnityEngine;

public class MatchBallPickerUI : UIBase, Match.IGameStateUI
{
    private enum BallState
    {
        Start,
        Move,
        Invisible,
        End
    }

    [SerializeField]
    private UISprite sprite_Picker;
    [SerializeField]
    private UISprite sprite_Timing;
    [SerializeField]
    private GameObject object_Result;
    [SerializeField]
    private UILabel label_BallType;
    [SerializeField]
    private UILabel label_BallSpeed;

    [SerializeField]
    private UISprite sprite_BattingGuide;

    /// <summary>
    /// Chooses whether the batting guide may show: this flag applies when gameMgr.isAutoTracking is
    /// true and the next one applies otherwise. Both stay false unless Init finds a season table
    /// row.
    /// </summary>
    bool autoBattingGuide = false;
    bool manualBattingGuide = false;

    /// <summary>
    /// These properties resolve through Match.Instance on every access, so they always follow
    /// whatever managers the singleton holds at call time.
    /// </summary>
    public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public BallManager ballMgr { get { return gameMgr.ballMgr; } }
    public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    public Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    public override void Init()
    {
        base.Init();

        // The timing sprite starts hidden; only a Fail release in the Throw state turns it back
        // on.
        if (sprite_Timing != null)
            UIUtil.SetActive(sprite_Timing, false);

        // If there is no season mode info, or no table row for its level, both guide flags keep
        // their false defaults and the guide never appears.
        var select = dataMgr.GetGameModeInfo<SeasonModeInfo>();

        if (select != null)
        {
            var tbl = SeasonBattingGuideTBL.GetData(select.seasonLevel);

            if (tbl != null)
            {
                autoBattingGuide = tbl.autoBattingGuide;
                manualBattingGuide = tbl.manualBattingGuide;
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Flattens z to 0 so the element lies on the UI plane. It moves the picker and the result
    /// panel together, so the result shows where the picker last was.
    /// </summary>
    private void SetPosition(Vector3 position)
    {
        Vector3 pos = Match.GameUtil.WorldToNGUIWorld(position);
        pos.z = 0f;

        if (sprite_Picker != null)
            sprite_Picker.transform.position = pos;

        if (object_Result != null)
            object_Result.transform.position = pos;
    }

    /// <summary>
    /// Scales the guide by the ball's current z divided by the z at spline parameter 0. For
    /// example, a start z of 20 and a current z of 10 give a scale of 0.5. When either z is zero or
    /// negative, or the ratio falls below 0.17, the scale is left as it was, so the guide stays at
    /// its last size.
    /// </summary>
    private void SetBattingGuide()
    {
        if (sprite_BattingGuide != null)
        {
            float distance = 0f;

            var pos = ballMgr.splineBall.FindPosition(0f);

            distance = pos.z;

            Vector3 curpos = ballMgr.GetBallPos();

            float cur = curpos.z;

            if (distance > 0f && cur > 0f)
            {
                float div = cur / distance;

                if (div >= 0.17)
                {
                    sprite_BattingGuide.transform.localScale = new Vector3(div, div, div);
                }
            }
        }

    }

    /// <summary>
    /// Keeps the colour's RGB but always forces alpha to 150/255, about 0.59.
    /// </summary>
    private void SetColor(Color color)
    {
        if (sprite_Picker != null)
            UIUtil.SetColor(sprite_Picker, color.r, color.g, color.b, 150f / 255f);
    }

    void SetBall()
    {
        if (label_BallType != null)
        {
            // A negative pitchID clears the label; otherwise Config.isSYVIZO chooses between the
            // localized and the English pitch-type string.
            if (gameInfo.pitchID < 0)
                UIUtil.SetLabel(label_BallType, string.Empty);
            else if (Config.isSYVIZO)
                UIUtil.SetLabel(label_BallType, Manage.Utility.GetPitchTypeString(gameInfo.pitchID));
            else
                UIUtil.SetLabel(label_BallType, Manage.Utility.GetPitchTypeEngString(gameInfo.pitchID));
        }

        if (label_BallSpeed != null)
        {
            int speed = Match.GameUtil.CalcPitchSpeedForUI(gameMgr.gameInfo.ballSpeed);

            // In CYVERA builds the speed goes through ConvertMileToKM and uses string 910060 as its
            // suffix. Other builds use 910126.
            if (Config.isCYVERA == true)
            {
                speed = Match.GameUtil.ConvertMileToKM(speed);
                UIUtil.SetLabel(label_BallSpeed, string.Format("{0}{1}", speed, Manage.Utility.GetString(910060)));
            }
            else
            {
                UIUtil.SetLabel(label_BallSpeed, string.Format("{0}{1}", speed, Manage.Utility.GetString(910126)));
            }
        }
    }

    public void OnEnter(Match.StateType state)
    {
        // Visibility is settled first; when the whole UI is hidden, none of the child objects are
        // touched.
        SetActive(state);

        if (!isActive)
            return;

        switch (state)
        {
            case Match.StateType.ThrowStart:

                if (object_Result != null)
                    UIUtil.SetActive(object_Result, false);

                // On ThrowStart the picker shows only when the defending team is the local
                // player's team.
                if (sprite_Picker != null)
                    UIUtil.SetActive(sprite_Picker, gameMgr.defenseTeam.isMyTeam);

                if (sprite_BattingGuide != null)
                    UIUtil.SetActive(sprite_BattingGuide, false);

                // Fail, Normal and Power put the picker at the spline start in Color_15, and Best
                // puts it at the pitch indicator in Color_07. Any other release leaves position
                // and colour unchanged.
                switch (gameInfo.pitchRelease)
                {
                    case Match.PitchRelease.Fail:
                    case Match.PitchRelease.Normal:
                    case Match.PitchRelease.Power:
                        SetPosition(gameMgr.ballMgr.splineZeroPos);
                        SetColor(CustomColor.Color_15);
                        break;

                    case Match.PitchRelease.Best:
                        SetPosition(gameInfo.pitchIndicatorPos);
                        SetColor(CustomColor.Color_07);
                        break;
                }

                break;

            case Match.StateType.Throw:
                {
                    // During Throw the picker shows for either side.
                    if (sprite_Picker != null)
                        UIUtil.SetActive(sprite_Picker, true);

                    // The guide shows only when the flag for the current tracking mode is set and
                    // the ball type is BATTER. It starts at the spline start, and OnUpdate then
                    // rescales it every frame.
                    bool battingGuide = gameMgr.isAutoTracking ? autoBattingGuide : manualBattingGuide;

                    if (battingGuide && sprite_BattingGuide != null && ballMgr.ballType == BallType.BATTER)
                    {
                        UIUtil.SetActive(sprite_BattingGuide, true);

                        Vector3 guidePos = Match.GameUtil.WorldToNGUIWorld(ballMgr.splineZeroPos);
                        sprite_BattingGuide.transform.position = guidePos;
                    }

                    switch (gameInfo.pitchRelease)
                    {
                        case Match.PitchRelease.Fail:

                            // The timing sprite shows only when the attacking team is the local
                            // player's team.
                            if (sprite_Timing != null)
                                UIUtil.SetActive(sprite_Timing, gameMgr.attackTeam.isMyTeam);

                            SetPosition(gameMgr.ballMgr.splineZeroPos);
                            SetColor(CustomColor.Color_15);
                            break;

                        case Match.PitchRelease.Normal:
                        case Match.PitchRelease.Power:
                            SetPosition(gameMgr.ballMgr.splineZeroPos);
                            SetColor(CustomColor.Color_15);
                            break;

                        case Match.PitchRelease.Best:

                            // If GetBallPickingPosition returns false, the picker keeps its
                            // previous position. The colour is not set in this case, so the colour
                            // set earlier stays.
                            Vector3 pos;

                            if (Match.GameUtil.GetBallPickingPosition(gameInfo.pitchIndicatorPos, gameMgr.ballMgr.splineZeroPos, out pos))
                            {
                                SetPosition(pos);
                            }

                            break;
                    }
                }
                break;

            // Both end states hide the live markers, show the result panel with the pitch type and
            // speed, and reset the picker to the spline start in Color_15.
            case Match.StateType.ThrowEnd:
            case Match.StateType.TurnEnd:

                if (sprite_Timing != null)
                    UIUtil.SetActive(sprite_Timing, false);

                if (sprite_Picker != null)
                    UIUtil.SetActive(sprite_Picker, false);

                if (sprite_BattingGuide != null)
                    UIUtil.SetActive(sprite_BattingGuide, false);

                if (object_Result != null)
                    UIUtil.SetActive(object_Result, true);

                SetBall();

                SetPosition(gameMgr.ballMgr.splineZeroPos);
                SetColor(CustomColor.Color_15);
                break;
        }
    }

    public void OnUpdate(Match.StateType state)
    {
        // Only the Throw state gets per-frame work.
        if (state != Match.StateType.Throw)
            return;

        SetBattingGuide();

        Match.PitchRelease type = gameInfo.pitchRelease;

        switch (type)
        {
            case Match.PitchRelease.Fail:

                if (sprite_Timing != null)
                {
                    // Absolute values are rounded, so a negative size component still gives a
                    // positive width or height.
                    Vector2 timingSize = Match.GameUtil.CalcBatterTimingSize();

                    sprite_Timing.width = Mathf.RoundToInt(Mathf.Abs(timingSize.x));
                    sprite_Timing.height = Mathf.RoundToInt(Mathf.Abs(timingSize.y));
                }
                break;

            case Match.PitchRelease.Best:
                Vector3 pos;
                if (Match.GameUtil.GetBallPickingPosition(gameInfo.pitchIndicatorPos, gameMgr.ballMgr.splineZeroPos, out pos))
                {
                    SetPosition(pos);
                }
                break;
        }
    }

    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// ThrowStart and Throw are visible unless hitResult is Balls. ThrowEnd is visible only for
    /// Ball or Strike. Every other state hides the UI, except TurnEnd.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool isActive = false;

        switch (state)
        {
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:

                if (gameInfo.hitResult == Match.HitResult.Balls)
                    isActive = false;
                else
                    isActive = true;

                break;

            case Match.StateType.ThrowEnd:

                if (gameInfo.hitResult == Match.HitResult.Ball)
                    isActive = true;
                else if (gameInfo.hitResult == Match.HitResult.Strike)
                    isActive = true;
                else
                    isActive = false;

                break;

            case Match.StateType.TurnEnd:
                // this.isActive reads the inherited flag rather than the local variable, so
                // TurnEnd keeps whatever visibility ThrowEnd left.
                isActive = this.isActive;
                break;

            default:
                isActive = false;
                break;
        }

        SetActive(isActive);
    }
}
