/*
 * Shows a warning or penalty popup only in the Network and NetworkView play modes. On
 * PlayerStatusView or PitchAndSteal it reads gameInterface.paneltyType, and a value of 1 or 2 that
 * differs from the one last shown fills the labels, starts closeTimer and shows the panel.
 * OnUpdate advances the timer while it runs, the end of SetActive(StateType) stops it after 3
 * seconds, and OnClose stops it and hides the panel.
 */
using Match;
using UnityEngine;

public class MatchMessageUI : UIBase, IGameStateUI
{
    /// <summary>
    /// Values are explicit so that paneltyType 1 and 2 cast directly to Warning and Panelty.
    /// </summary>
    private enum type : int
    {
        None = 0,
        Warning,
        Panelty,
        MessageMax,
    }

    [SerializeField]
    private UILabel label_Title;

    [SerializeField]
    private UILabel label_Message;

    [SerializeField]
    private UILabel label_Touch;

    [SerializeField]
    private float closeTime;

    /// <summary>
    /// preType holds the last value read from the game interface and curType the one last shown;
    /// the popup is shown again only when the read value changes.
    /// </summary>
    private type preType = type.None;

    private type curType = type.None;

    private CustomTimer closeTimer;

    private GameManager gameMgr
    {
        get
        {
            return Match.Instance.gameMgr;
        }
    }

    private GameInterface gameInterface
    {
        get
        {
            return gameMgr.gameInterface;
        }
    }

    public override void Init()
    {
        base.Init();
        closeTimer = new CustomTimer();
        SetStatic();
        SetActive(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetMessage();
    }

    void SetStatic()
    {
        UIUtil.SetLabel(label_Touch, 910375);
    }

    void SetMessage()
    {
        int titleStringID = -1;
        int messageStringID = -1;
        Color color = default(Color);
        // This local copies preType and hides the curType field, so the labels follow the latest
        // read value; for None both string IDs stay -1 and the colour stays default.
        type curType = preType;

        switch (curType)
        {
            case type.Warning:
                titleStringID = 910371;
                messageStringID = 910373;
                color = ContentsColorTBL.GetColor(12);
                break;

            case type.Panelty:
                titleStringID = 910372;
                messageStringID = 910374;
                color = ContentsColorTBL.GetColor(15);
                break;
        }

        UIUtil.SetLabel(label_Title, titleStringID, color);
        UIUtil.SetLabel(label_Message, messageStringID);
    }

    public void OnClose()
    {
        // Stops the timer and hides the panel.
        if (closeTimer.Active)
        {
            closeTimer.Active = false;
        }

        SetActive(false);
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
    }

    public void OnUpdate(StateType state)
    {
        if (closeTimer != null)
        {
            if (closeTimer.Active)
            {
                closeTimer.AddDeltaTime();
            }
        }
    }

    public void OnExit(StateType state)
    {

    }

    public void SetActive(StateType state)
    {
        bool bActive = true;
        // Hides while nothing has been shown yet, but does not return, so the checks below still
        // run.
        if (curType == type.None)
        {
            SetActive(false);
        }

        // Outside network play the popup is always hidden and nothing else is checked.
        if (gameMgr.curModuleType != PlayModuleType.Network && gameMgr.curModuleType != PlayModuleType.NetworkView)
        {
            bActive = false;
            SetActive(bActive);
            return;
        }

        switch (state)
        {
            case StateType.StartWait:
            case StateType.Wait:
            case StateType.MatchInfo:
            case StateType.AttackLineupInfo:
            case StateType.DefenseLineupInfo:
                {
                    SetActive(false);
                    break;
                }

            // Admission states leave the current visibility unchanged.
            case StateType.PitcherAdmission:
            case StateType.BatterAdmission:
                {
                    break;
                }

            case StateType.PlayerStatusView:
            case StateType.PitchAndSteal:
                {
                    // Other paneltyType values are ignored and keep preType as it was.
                    if (gameInterface.paneltyType == 1 || gameInterface.paneltyType == 2)
                    {
                        preType = (type)gameInterface.paneltyType;
                        if (curType != preType && preType != type.None)
                        {
                            curType = preType;
                            bActive = true;
                            Apply();

                            if (!closeTimer.Active)
                            {
                                closeTimer.Active = true;
                            }

                            SetActive(bActive);
                        }
                    }
                    break;
                }
        }

        // Once 3 seconds have built up, this only stops the timer; the panel stays visible until
        // OnClose or a state that hides it.
        if (closeTimer.Time >= 3.0f && bActive)
        {
            closeTimer.Active = false;
        }
    }
}
