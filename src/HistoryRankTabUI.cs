/*
 * Rank tab of the versus history box, coordinating four child panels: a rank-kind tab strip, the
 * player's rank info, the ranking list and the reward list. Init wires the tab strip's page change
 * and the list's lineup request to this class's handlers. Those handlers forward the events to
 * onChangeRankTab and onLineupView. Apply pushes the same rank kind, VersusInfo and rank list into
 * each child. The list's reward/rank switch calls OnClickListTap, which hides one panel and
 * refreshes the other.
 */
using UnityEngine;

public class HistoryRankTabUI : UIBase
{
    public dgOnIndexEvent                   onChangeRankTab;
    public dgOnUserLineupView               onLineupView;

    [SerializeField] private VersusHistoryRankTabUI             uiHistoryRankTab;
    [SerializeField] private VersusHistoryRankInfoUI            uiHistoryRankInfo;
    [SerializeField] private VersusHistoryRankListUI            uiHistoryRankList;
    [SerializeField] private VersusHistoryRewardListUI          uiHistoryRewardList;

    public int                             pageNumber           { get; private set; }
    private VersusManager                  versusMgr            {  get { return Singleton<VersusManager>.Inst; } }

    public override void Init()
    {
        base.Init();
        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private bool Initialize()
    {
        // Each child is optional during setup, but the Apply overloads call them without null
        // checks, so they must be assigned before Apply runs.
        if(uiHistoryRankTab != null)
        {
            uiHistoryRankTab.Init();
            uiHistoryRankTab.onChangeRankTab = OnClickChangePage;
        }

        if(uiHistoryRankInfo != null)
            uiHistoryRankInfo.Init();

        if(uiHistoryRankList != null)
        {
            uiHistoryRankList.Init();
            uiHistoryRankList.onLineupView   = OnClickLineupView;
        }

        if(uiHistoryRewardList != null)
            uiHistoryRewardList.Init();

        return true;
    }

    public void Apply(Versus.eRankKind eKind, Versus.UserRankList vsUserRankList)
    {
        VersusInfo      vsInfo      = versusMgr.GetVersusInfo(vsUserRankList.modeType);

        uiHistoryRankTab. Apply(eKind);
        uiHistoryRankInfo.Apply(eKind, vsInfo);
        uiHistoryRankList.Apply(eKind, vsInfo, vsUserRankList);
        uiHistoryRankList.onChangeReward = OnClickListTap;
        uiHistoryRewardList.Apply(eKind, vsInfo, vsUserRankList);
    }

    public void Apply(VersusHistoryBoxUI.eTabType eTab, VersusManager vsMgr, Versus.UserRankList vsUserRankList)
    {
        // This overload takes the rank kind from the list's rankType and also records the list's
        // page number. The other user-list overload leaves pageNumber unchanged.
        pageNumber  = vsUserRankList.pageNumber;

        uiHistoryRankTab. Apply(Versus.Utility.ConvertToRankPage(vsUserRankList.rankType));
        uiHistoryRankInfo.Apply(Versus.Utility.ConvertToRankPage(vsUserRankList.rankType), vsMgr.GetVersusInfo(vsUserRankList.modeType));
        uiHistoryRankList.Apply(Versus.Utility.ConvertToRankPage(vsUserRankList.rankType), vsMgr.GetVersusInfo(vsUserRankList.modeType), vsUserRankList);
        uiHistoryRankList.onChangeReward = OnClickListTap;
        uiHistoryRewardList.Apply(Versus.Utility.ConvertToRankPage(vsUserRankList.rankType), vsMgr.GetVersusInfo(vsUserRankList.modeType), vsUserRankList);
    }

    public void Apply(VersusInfo vsInfo, Versus.TeamRankList vsTeamRankList, int myTeamID)
    {
        // For team lists, only the page is reset and the user-rank tab is selected on the tab
        // strip.
        pageNumber  = 0;

        uiHistoryRankTab.Apply(Versus.eRankKind.UserRank);
    }

    private void OnClickListTap(bool isReward)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // When true, the ranking list is hidden and the reward list refreshed; when false, the
        // ranking list is refreshed and the reward list hidden.
        if (isReward)
        {
            UIUtil.SetActive(uiHistoryRankList, false);
            uiHistoryRewardList.Refresh();
        }
        else
        {
            uiHistoryRankList.Refresh();
            UIUtil.SetActive(uiHistoryRewardList, false);
        }
    }

    public void OnClickChangePage(int currPage)
    {
        if (onChangeRankTab != null)
        {
            onChangeRankTab(currPage);
        }
    }

    private void OnClickLineupView(int nUserKey, byte btUserDevision)
    {
        if (onLineupView != null)
        {
            onLineupView(nUserKey, btUserDevision);
        }    
    }

    public delegate void dgOnUserLineupView(int nUserKey, byte btUserDevision);
}
