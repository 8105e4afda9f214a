/*
 * A pop-up for versus-mode history with two tabs: rank and record. The static OpenRank and
 * OpenRecord helpers fetch the instance through MainUI.ActiveUI, activate it and fill it.
 * CloseDialog and RefreshTeamRank reach the same instance the same way. Child panels report tab,
 * rank-page and lineup clicks through callbacks set in Init, and this class forwards them to its
 * public delegates. modeType is set when data is applied, and later refresh and forwarding calls
 * read it.
 */
using System;
using Versus;

public class VersusHistoryBoxUI : UIBase
{
    /// <summary>
    /// RankTab is 0 and RecordTab is 1.
    /// </summary>
    public enum eTabType
    {
        RankTab = 0,
        RecordTab,
    }

    /// <summary>
    /// Set only in Apply and ApplyHistory. RefreshTeamRank, OnChangeTab and OnClickChangeRankTag
    /// read it, so they act on whichever mode was applied last.
    /// </summary>
    public Versus.eModeType modeType { get; private set; }
    public int pageNum { get; private set; }
    public eTabType selectTab { get; private set; }
    public VersusManager versusMgr { get { return VersusManager.Inst; } }
    public DataGlobalProtocol globalProtocol { get { return DataGlobalProtocol.Inst; } }

    [UnityEngine.SerializeField]
    HistoryCommonInfoUI uiCommonInfo;
    [UnityEngine.SerializeField]
    HistoryRankTabUI uiRankTab;
    [UnityEngine.SerializeField]
    HistoryRecordTabUI uiRecordTab;

    BoxBaseFrameUI uiBoxFrame;

    public dgOnRankChange onChangeRankTab;
    public dgOnPlayType onChangeClubTag;
    public dgOnModeType onClickHistory;
    public System.Action<int, byte> onLineupView;


    public delegate void dgOnPlayType(Match.PlayType eMode, bool bVsReward = false);
    public delegate void dgOnModeType(Versus.eModeType eMode);
    public delegate void dgOnRankChange(Match.PlayType eMode, Versus.eRankType eRank, int pageNum);
    public delegate void dgOnIndexEvent(int index);

    public static VersusHistoryBoxUI OpenRank(Versus.UserRankList vsUserRankList, Versus.eRankKind eKind)
    {
        // Every static helper passes the same UI id and resource path, so they all reach the same
        // instance. Only RefreshTeamRank passes a different third argument.
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(
            UI.VersusHistoryBox,
            new UIResc("UI/Versus/VersusHistoryBoxUI"),
            false, false);

        if (null != ui)
        {
            // The instance is activated before its data is applied.
            ui.Open();
            ui.Apply(vsUserRankList, eTabType.RankTab, eKind);
        }

        return ui;
    }

    public static VersusHistoryBoxUI OpenRecord(Versus.eModeType _modeType)
    {
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(
            UI.VersusHistoryBox,
            new UIResc("UI/Versus/VersusHistoryBoxUI"),
            false, false);

        if (null != ui)
        {
            ui.Open();

            ui.ApplyHistory(_modeType);
        }

        return ui;
    }

    public static void CloseDialog()
    {
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(
            UI.VersusHistoryBox,
            new UIResc("UI/Versus/VersusHistoryBoxUI"),
            false, false);
                
        if (null != ui)
        {
            ui.Close();
        }
    }

    public static void RefreshTeamRank(Versus.TeamRankList rankInfos, int myTeamID)
    {
        // The rank panel is refreshed with the VersusInfo for the last applied modeType, not for a
        // mode chosen by the caller.
        VersusHistoryBoxUI ui = MainUI.ActiveUI<VersusHistoryBoxUI>(
            UI.VersusHistoryBox,
            new UIResc("UI/Versus/VersusHistoryBoxUI"),
            true, false);

        if (null != ui)
        {
            ui.uiRankTab.Apply(ui.versusMgr.GetVersusInfo(ui.modeType), rankInfos, myTeamID);
        }
    }

    public override void Init()
    {
        base.Init();

        if (null != uiCommonInfo)
        {
            uiCommonInfo.Init();
            uiCommonInfo.onTabChange = OnChangeTab;
        }

        if (null != uiRankTab)
        {
            // The callbacks are assigned before the child's Init runs.
            uiRankTab.onChangeRankTab = OnClickChangeRankTag;
            uiRankTab.onLineupView = OnClickLineupView;
        }

        if( null != uiRankTab)
        {
            uiRankTab.Init();
        }

        if( null != uiRecordTab)
        {
            uiRecordTab.Init();
        }

        // The frame is optional; SetTitle skips the title when it is missing.
        uiBoxFrame = this.gameObject.GetComponent<BoxBaseFrameUI>();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Hides through OnClose after one cancel sound and returns true. Close would play the sound
    /// itself.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();

        return true;
    }

    public void OnClose()
    {
        this.SetActive(false);
    }

    public void Apply(Versus.UserRankList vsUserRankList, eTabType eTab, Versus.eRankKind eKind)
    {
        // modeType is stored first because the common info, title and later forwarded callbacks
        // all depend on it.
        modeType = vsUserRankList.modeType;

        uiCommonInfo.Apply(modeType);
        uiRankTab.Apply(eKind, vsUserRankList);
        SetTitle(modeType);
        OnSelectToggle(eTab);

    }

    public void ApplyRecord()
    {
        // Selects the record tab through the common info control instead of calling OnSelectToggle
        // directly.
        uiCommonInfo.OnSelectToggle(eTabType.RecordTab);
    }

    /// <summary>
    /// The record data is fetched from VersusManager for the given mode rather than passed in.
    /// </summary>
    private void ApplyHistory( Versus.eModeType _modeType )
    {
        modeType = _modeType;

        uiCommonInfo.Apply(modeType);
        uiRecordTab.Apply(versusMgr.GetVersusInfo(modeType));
        SetTitle(modeType);
        OnSelectToggle(eTabType.RecordTab);
    }

    private void SetTitle(Versus.eModeType eType)
    {
        // Simulation mode gets string id 912012, and every other mode gets 912013. The id is
        // resolved through Manage.Utility.GetString.
        int strTblIdx = 0;

        //전적소 타이틀 변경
        switch (eType)
        {
            case Versus.eModeType.Simulation:
                {
                    strTblIdx = 912012;
                }
                break;
            default:
                {
                    strTblIdx = 912013; // 투타기록실
                }
                break;
        }

        if(null != uiBoxFrame)
        {
            uiBoxFrame.Title.text = Manage.Utility.GetString(strTblIdx);
        }
    }

    private void OnChangeTab(eTabType eTab)
    {
        // Choosing the record tab does not switch panels here. It only raises onClickHistory with
        // the current modeType and leaves the rest to the outside handler. Any other tab is
        // switched locally.
        switch(eTab)
        {
            case eTabType.RecordTab:
                {
                    if (null != onClickHistory)
                        onClickHistory( modeType );
                }
                break;

            default:
                {
                    OnSelectToggle(eTab);
                }
                break;
        }
    }

    private void ChangeTabUI( eTabType eTab )
    {
        // For RankTab or RecordTab, exactly one of the two panels is shown.
        uiRankTab.SetActive(eTabType.RankTab == eTab);
        uiRecordTab.SetActive(eTabType.RecordTab == eTab);
    }

    public void OnSelectToggle(eTabType eTab)
    {
        // The choice is stored before the panels and toggles are updated.
        selectTab = eTab;

        ChangeTabUI(eTab);

        if (null != uiCommonInfo)
            uiCommonInfo.SetToggleUI(eTab);
    }

    //랭크 탭 변경시
    public void OnClickChangeRankTag(int changePage)
    {
        // The page index is cast to eRankKind and converted to a rank type. The rank type and the
        // raw index are both forwarded, with modeType cast to Match.PlayType by its numeric value.
        Versus.eRankType eRank = Versus.Utility.ConvertToRankType((Versus.eRankKind)changePage);

        if (null != onChangeRankTab)
            onChangeRankTab((Match.PlayType)modeType, eRank, changePage);
    }

    //팀 랭킹에서 선택시
    private void OnClickLineupView(int userKey, byte userDevision)
    {
        // Passes the rank panel's user key and division straight through. Nothing happens if no
        // handler is set.
        if (null != onLineupView)
            onLineupView(userKey, userDevision);
    }

    public void Open()
    {
        SetActive( true );
    }
    
    public void Close()
    {
        // The cancel sound plays here, so OnClickClose produces it too.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void OnClickClose()
    {
        Close();
    }
}
