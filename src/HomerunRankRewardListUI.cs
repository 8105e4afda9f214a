/*
 * Builds the scrolling list of weekly reward tiers from the reward table. It adds one row per
 * table entry and marks the row whose rank range holds the player's own rank.
 */
using UnityEngine;
using Unit;
using static Homerun;
using System.Collections.Generic;

public class HomerunRankRewardListUI : UIBase
{
    [SerializeField] private UILabel label_Rank;
    [SerializeField] private UILabel label_Reward;
    [SerializeField] private ScrollViewUI uiRewardList; // Scroll View

    public override void Init()
    {
        base.Init();

        // The object pool is created once at Init; Apply then draws its rows from it.
        uiRewardList.MakeGameObjectPool(10, 5);

        SetDefaultUI();
    }

    public void Reset()
    {
        uiRewardList.RemoveAll();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Rank, 914003);
        UIUtil.SetLabel(label_Reward, 914039); 
    }

    /// <summary>
    /// If the scroll view or the table list is missing, Apply returns before clearing, so any rows
    /// already shown stay in place.
    /// </summary>
    public void Apply(HomerunManager hMgr)
    {
        bool isUserGroup = false;
        int ranking = 0;
        RankRecordInfo myInfo = null;
        List<HomerunWeeklyResultRewardData> dataList = null;
        HomerunWeeklyResultRewardData item = null;
        HomerunRankRewardListItem weeklyItemUI = null;


        if (uiRewardList == null)
            return;

        myInfo = hMgr.GetMyRankInfo();
        dataList = HomerunWeeklyResultRewardTBL.GetRewardItemDataList();

        if (dataList == null)
            return;

        // Without personal rank info the rank stays 0, so no row is marked unless some tier's
        // range includes 0.
        ranking = 0;

        if (myInfo != null)
            ranking = myInfo.rank;

        // Existing rows are removed first so that repeated Apply calls do not stack duplicate
        // rows.
        uiRewardList.RemoveAll();

        foreach(var item1 in dataList)
        {
            item = item1;
            weeklyItemUI = uiRewardList.AddItem<HomerunRankRewardListItem>();

            if (weeklyItemUI == null)
            {
                continue;
            }

            isUserGroup = false;

            // Both bounds are inclusive: rank 7 falls in tier 4–10, and so do ranks 4 and 10.
            if (item.rankingMIN <= ranking && ranking <= item.rankingMAX)
            {
                isUserGroup = true;
            }

            weeklyItemUI.Apply(item, isUserGroup);
        }

        // The scroll position is reset and the layout rebuilt only after all rows are added.
        uiRewardList.ResetPosition();

        uiRewardList.Reposition();
    }
}
