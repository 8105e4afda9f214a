/*
 * Fills a Homerun ranking panel with the player's rank, record value and the rewards for that
 * rank. Init fixes the static labels and sets up the item slots once. After that, each Apply call
 * first writes the rank and record labels, then looks up the reward table by rank. The panel
 * switches between the reward view and the empty view depending on both the rank and whether the
 * table has a row for it.
 */
using static Homerun;
using Unit;
using UnityEngine;

public class HomerunRankRewardInfoUI : UIBase
{
    [SerializeField] private StringUIs stringUIs;

    [SerializeField] private GameObject goNoneReward; // Empty
    [SerializeField] private GameObject goReward; // goReward
    [SerializeField] private UILabel label_RankValue; // rankValue
    [SerializeField] private UILabel label_RecordValue; // recordValue

    [SerializeField] private UIGrid grid_Item;
    [SerializeField] private ItemUnitUX[] uxItemUnits;

    public override void Init()
    {
        base.Init();

        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Always returns true. Each ItemUnitUX slot must be initialised here, with the 64-size item
    /// prefab and the shared tooltip, before SetReward applies items to it.
    /// </summary>
    public bool Initialize()
    {
        StringUIs.SetLabel(stringUIs, 0, 914007);
        StringUIs.SetLabel(stringUIs, 1, 914006);
        StringUIs.SetLabel(stringUIs, 2, 954018);
        StringUIs.SetLabel(stringUIs, 3, 912242);


        for (int i = 0; i < uxItemUnits.Length; ++i)
            uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), ItemToolTip.Inst);

        return true;
    }

    /// <summary>
    /// The order matters: SetRankValue turns the reward view on for any positive rank, and
    /// SetInfoReward, running after it, can turn it off again when the table has no row for that
    /// rank.
    /// </summary>
    public void Apply(RankRecordInfo info)
    {
        SetInfoValue(info);
        SetInfoReward(info);
    }

    private void SetInfoValue(Homerun.RankRecordInfo info)
    {
        SetRankValue(info.rank);
        SetRecordValue(info.value);
    }

    /// <summary>
    /// Any rank of zero or below counts as unranked: the panel shows the "nothing" text and the
    /// empty view. For example, rank 3 shows as a formatted number in Color_20 with the reward view
    /// active.
    /// </summary>
    private void SetRankValue(int value)
    {
        if (value <= 0)
        {
            SetActiveReward(false);
            UIUtil.SetLabel(label_RankValue, UnitySource._Nothing);
        }
        else
        {            
            SetActiveReward(true);
            UIUtil.SetLabel(label_RankValue, Manage.Utility.GetMoneyText(value), CustomColor.Color_20);
        }
    }

    /// <summary>
    /// A record of zero or below shows the "nothing" text instead of a number, so an empty record
    /// never shows as "0".
    /// </summary>
    private void SetRecordValue(long value)
    {
        if (value <= 0)
        {
            UIUtil.SetLabel(label_RecordValue, UnitySource._Nothing);
            return;
        }

        UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(value));
    }

    /// <summary>
    /// The rank is checked again because SetInfoReward does its own lookup, which needs a positive
    /// rank.
    /// </summary>
    private void SetInfoReward(Homerun.RankRecordInfo info)
    {
        if (info.rank <= 0)
        {
            SetActiveReward(false);
            return;
        }

        HomerunWeeklyResultRewardData data = HomerunWeeklyResultRewardTBL.GetRewardItemData(info.rank);
        if (data == null)
        {
            SetActiveReward(false);
            return;
        }

        SetReward(data);

    }

    /// <summary>
    /// The slots are filled in a fixed order: slot 0 always gets an empty default item, slot 1 gets
    /// gold with rewardMoney, slot 2 gets rewardItem and slot 3 gets rewardItem2. Each slot is
    /// guarded by the array length, so a shorter slot array silently skips the later rewards.
    /// </summary>
    private void SetReward(HomerunWeeklyResultRewardData data)
    {
        ItemUnit emptyItem = default(ItemUnit);
        ItemUnit Item2 = new ItemUnit(data.rewardItem2, data.rewardItem2_Value);
        ItemUnit Item = new ItemUnit(data.rewardItem, data.rewardItem_Value);
        ItemUnit tempItem = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), data.rewardMoney);

        if (0 < uxItemUnits.Length)
            uxItemUnits[0].Apply(emptyItem, true);
        if (1 < uxItemUnits.Length)
            uxItemUnits[1].Apply(tempItem, true);
        if (2 < uxItemUnits.Length)
            uxItemUnits[2].Apply(Item, true);
        if (3 < uxItemUnits.Length)
            uxItemUnits[3].Apply(Item2, true);

        // The grid is repositioned after every slot is applied, so its layout reflects the new
        // contents.
        grid_Item.Reposition();
    }
    
    /// <summary>
    /// The two objects are always set as opposites, so exactly one of the reward view and the empty
    /// view is shown.
    /// </summary>
    private void SetActiveReward(bool isActive)
    {
        UIUtil.SetActive(goReward, isActive);
        UIUtil.SetActive(goNoneReward, !isActive);
    }

}
