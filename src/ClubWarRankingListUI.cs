/*
 * Pages through the club war ranking list. Init resets to page 1 and reads the page size from
 * ClubBattleDefineTBL. Apply(pageIndex) rebuilds that page's rows from the ranking info, then
 * sorts them and updates the page label and the prev/next buttons. Page clicks only raise
 * onClickPrev or onClickNext with the current page number. The owner then chooses the page and
 * calls Apply again.
 */
using Unit;
using UnityEngine;
using Club;
using System;
using System.Collections.Generic;
using Utility = Manage.Utility;

public class ClubWarRankingListUI : UIBase
{
    #region delegate
    public System.Action onClickDetail;
    public System.Action<int> onClickPrev;
    public System.Action<int> onClickNext;
    #endregion

    #region Variables
    [SerializeField]	private ScrollViewUI uiScrollView;
	[SerializeField]	private ClubWarMemberToolTipUI uiToolTip;
    [SerializeField] private UIToggle tog_Detail;
    [SerializeField] private UIButton btn_Prev;
    [SerializeField] private UIButton btn_Next;
    [SerializeField] private UILabel label_Page;


    /// <summary>
    /// One-based page number, the last value passed to Apply.
    /// </summary>
    private int currPageNo;
    private byte pageMaxCount;
    #endregion

    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    #region Base Function
    public void Init()
	{
		uiScrollView.MakeGameObjectPool( 10, 5 );
        if (uiToolTip != null)
        {
            uiToolTip.OnDisable();
            uiToolTip.Init();
        }
        if (tog_Detail != null)
            tog_Detail.value = false;

        currPageNo = 1;
        pageMaxCount = (byte)ClubBattleDefineTBL.GetData(ClubBattleDefine.RankingPage_CountMax);
    }

    /// <param name="pageIndex">클럽은 페이지 번호가 1부터 시작하게 변경</param>
    public void Apply(int pageIndex)
    {
        if (uiToolTip != null)
            uiToolTip.Apply();

        uiScrollView.RemoveAll();

        // Set before the null checks, so the page events report the requested page even when there
        // is no ranking data and the list stays empty.
        currPageNo = pageIndex;

        if (clubMgr.clubWarInfo == null)
            return;

        if (clubMgr.clubWarInfo.warRankingInfo == null) return;
        List<Club.ClubWarClubInfo> items = clubMgr.clubWarInfo.warRankingInfo.GetRankingListByPage(currPageNo, pageMaxCount);
        foreach (Club.ClubWarClubInfo info in items)
        {
            ApplyItem(info);
        }
        RefreshScrollViewUI();

        SetPageInfo(currPageNo, items.Count);
    }

    public void SetDetailToggleState(bool isDetail)
    {
        UIUtil.SetToggle(tog_Detail, true, isDetail);


        // Pushes the detail state to rows already shown; rows added later take it from
        // tog_Detail.value in ApplyItem.
        for (int i = 0; i < uiScrollView.grid.transform.childCount; ++i)
        {
            ClubWarTopRankItemUI detailUI = uiScrollView.grid.GetChild(i).GetComponent<ClubWarTopRankItemUI>();
            detailUI.RefreshDetailInfo(isDetail);
        }
    }

    void ApplyItem(Club.ClubWarClubInfo info)
    {
        //모집 중인 클럽에 대한 랭킹 정보는 날아 오지 않음, 이에 대한 예외처리
        ClubWarTopRankItemUI listItem = uiScrollView.AddItem<ClubWarTopRankItemUI>();
        if (null != listItem)
        {
            listItem.Apply(info, tog_Detail.value);
            // Rank 0 becomes TopRank00 and other ranks are padded to two digits. This lets the
            // alphabetical sort order rows by rank up to 99, with rank 0 first.
            listItem.name = string.Format("TopRank{0}", (info.clubWarRank == 0) ? "00" : info.clubWarRank.ToString("00"));
            listItem.Init();
        }
    }

    void RefreshScrollViewUI()
    {
        uiScrollView.SortAlphabetically();
        uiScrollView.ResetPosition();
        uiScrollView.Reposition();

        // Scrolling is enabled only when the page holds more than 10 rows.
        uiScrollView.scrollView.enabled = uiScrollView.grid.transform.childCount > 10;
    }

    void SetPageInfo(int pageIndex, int lstCount)
    {
        //총 랭킹 리스트
        int totalListCount = clubMgr.clubWarInfo.warRankingInfo.lstCountAll;
        // Ceiling division: with 23 clubs and 10 per page, 23/10 is 2 remainder 3, giving 3 pages.
        int remainder = totalListCount % pageMaxCount;
        int totalPageMax = totalListCount / pageMaxCount;

        if (remainder > 0)
            totalPageMax++;


        //현재 리스트를 제외하고, 더보이게 될 리스트
        int remainListCount = totalListCount - ((pageMaxCount * (pageIndex - 1)) + lstCount);

        UIUtil.SetButtonEnable(btn_Prev, 1 < pageIndex);

        bool btnNextEnable = false;
        if (0 < remainListCount)
            btnNextEnable = true;

        UIUtil.SetButtonEnable(btn_Next, btnNextEnable);

        UIUtil.SetLabel(label_Page, Utility.GetStringFormat(970536, pageIndex, totalPageMax));
    }
    #endregion

    #region OnClick
    ///<Des> OnClick / UI에서 Event</Des>
    public void OnClick_Detail()
    {
        if (onClickDetail != null)
            onClickDetail();
    }
    public void OnClick_PrevPage()
    {
        if (onClickPrev != null)
            onClickPrev(currPageNo);
    }
    public void OnClick_NextPage()
    {
        if (onClickNext != null)
            onClickNext(currPageNo);
    }
    /// <summary>
    /// Raises the same onClickNext event as OnClick_NextPage.
    /// </summary>
    public void OnClick_NextStep()
    {
        if (onClickNext != null)
            onClickNext(currPageNo);
        
    }
    #endregion
}
