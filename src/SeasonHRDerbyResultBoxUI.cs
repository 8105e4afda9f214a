/*
 * Shows the home run derby result box, filled from the season manager's derby state. Init builds
 * the round display and the fixed strings; Apply, called from Open, stores the callback and then
 * fills the rounds and the result label. Closing through Shuts or OnOk plays a cancel sound, hides
 * the box and sends MsgID.Ok to the stored callback.
 */
using UnityEngine;

public class SeasonHRDerbyResultBoxUI : UIBase {
    [SerializeField] private Unit.StringUIs  unit_strings;

    [SerializeField] private UILabel  label_result;

    [SerializeField] private GameObject  root_RoundUIs;

    [SerializeField] private GameObject  prefab_RoundUIs;

    private HRDerbyRoundUIs  uiRoundUIs;


    /// <summary>
    /// Apply runs only when MainUI hands back a usable instance, and that instance is returned
    /// either way.
    /// </summary>
    public static SeasonHRDerbyResultBoxUI Open(dgMsgInvoke onMsg, bool isAnim)
    {
        var ui = MainUI.ActiveUI<SeasonHRDerbyResultBoxUI>(global::UI.SeasonHRDerbyResultBoxUI, new UIResc("UI/Season/SeasonHRDerbyResultBoxUI"));
        if (ui) {
            ui.Apply(onMsg, isAnim);
        }
        return ui;
    }

    private SeasonManager  seasonMgr
    { get {
        return Singleton<SeasonManager>.Inst;
    } }

    private dgMsgInvoke  onMessage
    { get; set; }


    public override void Init()
    {
        base.Init();
        // Built once here; SetRounds returns early until this has run.
        this.uiRoundUIs = UIBase.MakeUI<HRDerbyRoundUIs>(this.root_RoundUIs, new UIResc("UI/Season/HRDerbyRoundUIs", this.prefab_RoundUIs));
        var board = GetComponent<SmallBoxBaseFrameUI>();
        this.unit_strings.Apply(0, 911711);
        if (board)
        {
            board.SetTitleString(911710);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        OnOk();
        return true;
    }


    public void OnOk()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnMessage(MsgID.Ok);
    }
    private void OnMessage(MsgID  msgID)
    {
        // The box hides before calling back, and the callback may be null, as when the season
        // result scene opens the box.
        SetActive(false);
        if (this.onMessage != null) {
            this.onMessage(msgID);
        }
    }


    public void Apply(dgMsgInvoke onMessage, bool isAnim)
    {
        this.onMessage = onMessage;

        SetRounds(seasonMgr.hrDerbyMgr.rounds, isAnim);
        SetResult(seasonMgr.hrDerbyMgr.info.resultRound);
    }
    private void SetRounds(Match.HRDerbyRounds rounds, bool isAnim)
    {
        if (null == this.uiRoundUIs) {
            return;
        }
        // Both branches read the rounds from the season manager rather than from the parameter;
        // when isAnim is false, true is passed as the extra ApplyRounds argument.
        if (isAnim) {
            this.uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds);
        }
        else {
            this.uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds, true);
        }
    }
    private void SetResult(int result)
    {
        var text_id = 0;
        var color   = new UIColor();
        // Ongoing and Continue share text 911712, Default and any unknown value share 911715, and
        // every case uses Color_20.
        switch(result)
        {
            case (int)SeasonHomerunResult.Ongoing:
            case (int)SeasonHomerunResult.Continue:
                text_id = 911712;
                color   = CustomColor.Color_20;
                break;
            case (int)SeasonHomerunResult.NG:
                text_id = 911713;
                color   = CustomColor.Color_20;
                break;
            case (int)SeasonHomerunResult.Cmp:
                text_id = 911714;
                color   = CustomColor.Color_20;
                break;
            case (int)SeasonHomerunResult.Default:
                text_id = 911715;
                color   = CustomColor.Color_20;
                break;
            default:
                text_id = 911715;
                color   = CustomColor.Color_20;
                break;

        }

        UIUtil.SetLabel(this.label_result, text_id, color);
    }

}
