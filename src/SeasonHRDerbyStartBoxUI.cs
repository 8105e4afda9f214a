/*
 * Runs the home-run derby start box. Open activates the box through MainUI and, if that works,
 * calls Apply. Apply stores the reply callback, hides the auto-mode toggle and fills the round
 * list from the derby manager. The Ok and Cancel buttons each play a sound and hide the box, then
 * send their MsgID to the stored callback. Closing the box through Shuts counts as Cancel.
 */
using App;
using DG.Tweening;
using UnityEngine;

public class SeasonHRDerbyStartBoxUI : UIBase
{
    [SerializeField]
    Unit.StringUIs unit_strings;
    [SerializeField]
    GameObject root_RoundUIs;
    [SerializeField]
    GameObject prefab_RoundUIs;
    [SerializeField]
    UIToggle toggle_AutoMode;

    HRDerbyRoundUIs uiRoundUIs;


    // Main
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public static SeasonHRDerbyStartBoxUI Open(dgMsgInvoke onMsg)
    {
        // If ActiveUI returns null, Apply is skipped and null goes back to the caller.
        SeasonHRDerbyStartBoxUI ui = MainUI.ActiveUI<SeasonHRDerbyStartBoxUI>(UI.SeasonHRDerbyStartBoxUI,
            new UIResc(AppQuest.commonBox));

        if (ui != null) ui.Apply(onMsg);

        return ui;
    }

    SeasonManager  seasonMgr { get { return SeasonManager.Inst; } }
    dgMsgInvoke    onMessage { get; set; }


    // Event
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public override void Init()
    {
        base.Init();

        // The second UIResc argument is true only when prefab_RoundUIs is assigned.
        uiRoundUIs = MakeUI<HRDerbyRoundUIs>(root_RoundUIs, new UIResc(92004, prefab_RoundUIs != null));

        SmallBoxBaseFrameUI box = GetComponent<SmallBoxBaseFrameUI>();
        if (box != null)
            box.SetTitleString(911706);

        // Fills string slots 0 to 2 of unit_strings in order.
        unit_strings.Apply(0, 911707);
        unit_strings.Apply(1, 911708);
        unit_strings.Apply(2, 911709);
    }

    public override void Clear()
    {
        base.Clear();
    }


    public override bool Shuts()
    {
        // Closing the box sends Cancel to the callback and plays the cancel sound, just like the
        // button.
        OnCancel();
        return true;
    }


    // Event
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public void OnOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMessage(MsgID.Ok);
    }

    public void OnCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Cancel);
    }

    void OnMessage(MsgID msgID)
    {
        // The box is hidden before the callback runs.
        SetActive(false);

        if (onMessage != null)
            onMessage(msgID);
    }


    // Function
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public void Apply(dgMsgInvoke onMessage)
    {
        // Each Apply replaces the stored callback, so only the latest Open gets the reply.
        this.onMessage = onMessage;

        SetAutoMode();

        // Skipped when Init did not create the round list.
        if (uiRoundUIs != null)
            uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds);
    }

    void SetAutoMode()
    {
        // The toggle is hidden on every Apply.
        UIUtil.SetActive(toggle_AutoMode, false);
    }

    public void OnAutoMode()
    {
    }
}
