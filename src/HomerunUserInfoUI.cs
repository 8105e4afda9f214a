/*
 * Shows the player's own homerun ranking, meaning rank, score and the rewards for that rank's
 * bracket. Init sets the titles and initialises each reward slot with the item tooltip.
 * ApplyUserInfo fetches the player's rank record from the manager and, when it exists, fills rank,
 * rewards and score. Rewards come from the weekly result reward table. The first row whose
 * inclusive rank range holds the player's rank fills the slots. If no row matches, the
 * empty-reward text is shown and every slot is hidden. If the table list is null, the display is
 * left unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class HomerunUserInfoUI : UIBase
{
    [SerializeField] UILabel label_Title;
    [SerializeField] UILabel label_UserRankTitle;
    [SerializeField] UILabel label_UserRankValue;
    [SerializeField] UILabel label_UserScoreTitle;
    [SerializeField] UILabel label_UserScoreValue;
    [SerializeField] UILabel label_RewardEmptyDesc;
    
    [SerializeField] ItemUnitUX[] uxItemUnits;

    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Title, 914008);

        for(int i = 0; i < uxItemUnits.Length; i++)
        {
            // Each slot uses the 64-pixel item unit resource and the shared ItemToolTip singleton
            // for tooltips.
            uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), (Unit.ItemUnitUI.ToolTip)Singleton<ItemToolTip>.Inst);
        }

        UIUtil.SetLabel(label_UserRankTitle, 914007);
        UIUtil.SetLabel(label_UserScoreTitle, 914006);

        UIUtil.SetLabel(label_RewardEmptyDesc, 914011);
    }

    public void ApplyUserInfo(HomerunManager hMgr)
    {
        Homerun.RankRecordInfo myRankInfo = hMgr.GetMyRankInfo();

        if(myRankInfo != null)
        {
            SetUserRankInfo(myRankInfo);
            SetRewardItemInfo(myRankInfo);
            SetUserScoreInfo(myRankInfo);
        }
    }

    void SetUserRankInfo(Homerun.RankRecordInfo info)
    {
        UIUtil.SetLabel(label_UserRankValue, Manage.Utility.GetStringFormat(900414, info.rank));
    }

    void SetUserScoreInfo(Homerun.RankRecordInfo info)
    {
        // The score goes through the money text formatter, not a plain number format.
        UIUtil.SetLabel(label_UserScoreValue, Manage.Utility.GetMoneyText(info.value));
    }

    void SetRewardItemInfo(Homerun.RankRecordInfo info)
    {
        // This stays false when the table list is null, so neither the empty text nor the slot
        // hiding happens in that case.
        bool removeEmptyItem = false;

        List<HomerunWeeklyResultRewardData> dataList = HomerunWeeklyResultRewardTBL.GetRewardItemDataList();

        if(dataList != null)
        {
            removeEmptyItem = true;

            foreach(HomerunWeeklyResultRewardData data in dataList)
            {
                // Both bounds are inclusive. Rank 5 against rows 1-3 and 4-10 picks the second
                // row, and a rank of exactly 4 would also pick it.
                if(info.rank >= data.rankingMIN && info.rank <= data.rankingMAX)
                {
                    // Once any slot exists, indexes 1 and 2 are used without a further length
                    // check, so the array needs at least three slots.
                    if(0 < uxItemUnits.Length)
                    {
                        // The same keepItem instance goes both to slot 0's keep option and to slot
                        // 3.
                        ItemUnit keepItem = new ItemUnit();

                        // Money is shown as the default gold item with its amount as the count.
                        ItemUnit iu0 = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), data.rewardMoney);
                        ItemUnit iu1 = new ItemUnit(data.rewardItem, data.rewardItem_Value);
                        ItemUnit iu2 = new ItemUnit(data.rewardItem2, data.rewardItem2_Value);

                        // Slot 0 shows the money reward with the keep icon turned on.
                        uxItemUnits[0].Apply(iu0, true, false, new Unit.ItemUnitUI.KeepItem(keepItem, uiUnitKeepState: ItemUnitKeepState.KeepIconOn), false);
                        uxItemUnits[1].Apply(iu1, true, false);
                        uxItemUnits[2].Apply(iu2, true, false);

                        if(3 < uxItemUnits.Length)
                        {
                            uxItemUnits[3].Apply(keepItem, true, false);// < iu3 - 보유 선택 아이템 적용
                            // The lock state is read from the HomerunManager singleton, not from
                            // the manager passed to ApplyUserInfo.
                            if(Singleton<HomerunManager>.Inst.IsKeepItemUnlockState())
                            {
                                uxItemUnits[3].SetKeepUnlock();
                            }
                            else
                            {
                                uxItemUnits[3].SetKeepLock();
                            }
                        }
                    }

                    UIUtil.SetActive(label_RewardEmptyDesc, false);
                    removeEmptyItem = false;
                    // The first matching row wins, and any later overlapping rows are ignored.
                    break;
                }
            }

            if(removeEmptyItem)
            {
                UIUtil.SetActive(label_RewardEmptyDesc, true);

                for(int i = 0; i < uxItemUnits.Length; i++)
                {
                    // The whole item root of each slot is hidden, not just its contents.
                    UIUtil.SetActive(uxItemUnits[i].goItemRoot, false);
                }
            }
        }
    }
}
