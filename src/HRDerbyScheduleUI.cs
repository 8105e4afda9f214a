/*
 * Shows the derby's current and next round numbers and passes the derby rounds to a child round
 * display created from a prefab under root_RoundUIs. Init must run before Apply, or the round
 * display is never filled.
 */
using Manage;
using Match;
using Unit;
using UnityEngine;
using Utility = Manage.Utility;

public class HRDerbyScheduleUI : UIBase
{
    [SerializeField]
    private UILabel label_RoundNo;


    [SerializeField]
    private UILabel label_NextRoundNo;

    [SerializeField]
    private GameObject root_RoundUIs;

    [SerializeField]
    private GameObject prefab_RoundUIs;

    private HRDerbyRoundUIs uiRoundUIs;

    public GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    public HRDerby hrDerby { get { return dataMgr.hrDerby; } }

    //---------------------------------------------------
    // Event Message
    //---------------------------------------------------
    private dgMsgInvoke onMessage { get; set; }

    /// <summary>
    /// Read live from the derby each time, so the labels match whatever round the data holds when
    /// Apply runs.
    /// </summary>
    public int roundNumber { get { return hrDerby.GetRoundNumber(); } }
    /// <summary>
    /// For example, round 2 gives 3.
    /// </summary>
    public int nextNoRound { get { return roundNumber + 1; } }

    public override void Init()
    {
        base.Init();

        // The created child is kept in uiRoundUIs; if MakeUI returns null, SetRounds skips the
        // round display.
        uiRoundUIs = MakeUI<HRDerbyRoundUIs>(root_RoundUIs,
            new UIResc(Info.TB.GetStr(_.HRDerbyRoundUIs_HRBallUIs), prefab_RoundUIs != null), true, false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Always reports true, for every caller.
    /// </summary>
    public override bool Shuts()
    {
        return true;
    }

    /// <summary>
    /// Labels are set before the rounds, and isAnim only selects which ApplyRounds call is made.
    /// </summary>
    public void Apply(bool isAnim)
    {
        SetRoundNo();
        SetRounds(hrDerby.rounds, isAnim);
    }

    private void SetRounds(HRDerbyRounds rounds, bool isAnim)
    {
        if (uiRoundUIs != null)
        {
            // The animated call queues the finished rounds' results; otherwise true shows them at once.
            if (isAnim)
                uiRoundUIs.ApplyRounds(hrDerby.rounds);
            else
                uiRoundUIs.ApplyRounds(hrDerby.rounds, true);
        }
    }

    private void SetRoundNo()
    {
        // Both labels use string-table formats, with the round number as the only argument.
        UIUtil.SetLabel(label_RoundNo, Utility.GetStringFormat(910110, roundNumber));
        UIUtil.SetLabel(label_NextRoundNo, Utility.GetStringFormat(910111, nextNoRound));
    }
}
