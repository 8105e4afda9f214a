/*
 * Draws one row of the weekly reward table. The row shows its rank label or range, a background
 * coloured by the range's upper bound, up to three reward icons, and a marker when the row holds
 * the player's rank.
 */
using UnityEngine;
using Unit;

public class HomerunRankRewardListItem : UIBase
{
    [SerializeField] private UILabel        label_Rank  ; // Rank
    [SerializeField] private UISprite       sprite_RankBG; // RankBG
    [SerializeField] private UISprite       sprite_UserRank;
    [SerializeField] private UIGrid         uiGrid;

    [SerializeField] private ItemUnitUX[]   uxRewardItems;

    public void Apply(HomerunWeeklyResultRewardData data, bool isUserRank)
    {
        SetRank(data.rankingMIN, data.rankingMAX);
        SetRankBG(data.rankingMAX);

        SetRewardItem(data);

        SetUserRankBG(isUserRank);
    }
    /// <summary>
    /// A single-rank tier shows just the number, so tier 1–1 shows "1". A wider tier such as 4–10
    /// passes both bounds to a format string.
    /// </summary>
    private void SetRank(int rankMin, int rankMax)
    {
        if (rankMin == rankMax)
        {
            UIUtil.SetLabel(label_Rank, rankMax.ToString());
            return;
        }
        UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(914038, rankMin, rankMax));
    }

    private void SetRankBG(int rank)
    {
        // The colour is chosen by rankingMAX alone, so tiers that share an upper bound get the
        // same background.
        UIUtil.SetColor(sprite_RankBG, Manage.Utility.GetColorByRankBG(rank));
    }

    /// <summary>
    /// Every slot is re-initialised with the 42-size prefab on each Apply. The IconType indices
    /// then require at least three slots.
    /// </summary>
    private void SetRewardItem(HomerunWeeklyResultRewardData data)
    {
        int idx = 0;

        for (; idx < uxRewardItems.Length; ++idx)
            uxRewardItems[idx].Init(new UIResc(AppResc.uiItemUnit42R), ItemToolTip.Inst);

        SetItemIcon(uxRewardItems[(int)IconType.Money].gcItemUnit, Manage.App.Utility.GetDefaultGoldItemID(), data.rewardMoney);
        SetItemIcon(uxRewardItems[(int)IconType.Item].gcItemUnit, data.rewardItem, data.rewardItem_Value);
        SetItemIcon(uxRewardItems[(int)IconType.Item2].gcItemUnit, data.rewardItem2, data.rewardItem2_Value);

        uiGrid.Reposition();
    }
    
    private void SetItemIcon(ItemUnitUI itemIcon, int itemID, int itemCount)
    {
        if(itemID == 0) // 보상이 없으면 안보이게..
        {
            itemIcon.SetActive(false);
            return;
        }
        itemIcon.SetActive(true);
        // The viewer, icon prefab and item are set in that order on each visible slot before the
        // item is applied.
        itemIcon.SetViewer(new ItemUnitUI.Viewer(true, true, 0));
        itemIcon.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon42));
        itemIcon.Apply(new ItemUnit(itemID, itemCount));
    }

    private void SetUserRankBG(bool isUser)
    {
        UIUtil.SetActive(sprite_UserRank, isUser);
    }

    /// <summary>
    /// These values index the reward slots here and in HomerunRankRewardUserInfoUI. Money is 0,
    /// Item is 1 and Item2 is 2; None and Max lie outside that range.
    /// </summary>
    public enum IconType
    {
        None = -1,
        Money,
        Item,
        Item2,
        Max
    }
}
