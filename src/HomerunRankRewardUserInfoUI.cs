/*
 * Shows the player's rank, record and reward items in the result panel. A rank with a reward table
 * row shows its money and item rewards. A rank without one resets the labels to 0 and hides every
 * reward item, so values from an earlier call do not linger.
 */
using static Homerun;
using UnityEngine;

public class HomerunRankRewardUserInfoUI : UIBase
{
    [SerializeField] private UILabel        label_TitleRank         ; // TitleRank
    [SerializeField] private UILabel        label_TitleRewarType    ; // TitleRewarType
    [SerializeField] private UILabel        label_RankValue         ; // RankValue
    [SerializeField] private UILabel        label_RewardTypeValue   ; // RewardTypeValue
    [SerializeField] private UIGrid         uiGrid;

    [SerializeField] private HomerunRankRewardItem[]    rewardItem;
    
    public void Apply(RankRecordInfo info)
    {
        HomerunWeeklyResultRewardData data = HomerunWeeklyResultRewardTBL.GetRewardItemData(info.rank);

        // 랭킹이 아니면 이전의 정보가 남아있을수도 있으니 초기화 하자.
        if (data == null)
        {
            SetDefaultUserInfo();
            return;
        }

        // 받을 아이템이 있으면 아이템정보 보여주자.
        SetActiveRewardItem(true);
        // The rank title uses the same text ID as in SetDefaultUserInfo, so it reads the same in
        // both branches.
        UIUtil.SetLabel(label_TitleRank, 914035);
        SetUserInfo(info);
        SetUserItemList(data);        
    }

    private void SetUserInfo(RankRecordInfo info)
    {
        SetRewardType();
        // The rank and the record value go to the labels as raw numbers, without the money
        // formatting used elsewhere.
        UIUtil.SetLabel(label_RankValue, info.rank);
        UIUtil.SetLabel(label_RewardTypeValue, info.value);
        
    }

    private void SetRewardTitle(int stringID)
    {
        UIUtil.SetLabel(label_TitleRewarType, stringID);
    }

    private void SetRewardType()
    {
        SetRewardTitle(914001);
    }

    /// <summary>
    /// The slots are indexed by HomerunRankRewardListItem.IconType, so rewardItem needs at least
    /// three entries. The money slot uses a fixed item ID and passes false for bNameMark. Each
    /// HomerunRankRewardItem hides itself for IDs of zero or below, so an empty reward slot stays
    /// hidden even after SetActiveRewardItem(true).
    /// </summary>
    private void SetUserItemList(HomerunWeeklyResultRewardData data)
    {
        int itemTableID = 49900001;

        rewardItem[(int)HomerunRankRewardListItem.IconType.Money].Apply(itemTableID, data.rewardMoney, false);
        rewardItem[(int)HomerunRankRewardListItem.IconType.Item].Apply(data.rewardItem, data.rewardItem_Value, true);
        rewardItem[(int)HomerunRankRewardListItem.IconType.Item2].Apply(data.rewardItem2, data.rewardItem2_Value, true);

        uiGrid.Reposition();
    }

    private void SetDefaultUserInfo()
    {
        UIUtil.SetLabel(label_TitleRank, 914035); // default
        SetActiveRewardItem(false);
        UIUtil.SetLabel(label_RankValue, 0);
        SetRewardType(); // default
        UIUtil.SetLabel(label_RewardTypeValue, 0);        
    }

    /// <summary>
    /// This toggles every entry in rewardItem, not only the three indexed slots.
    /// </summary>
    private void SetActiveRewardItem(bool bActive)
    {
        for(int i = 0; i < rewardItem.Length; ++i)
        {
            UIUtil.SetActive(rewardItem[i], bActive);
        }
    }
}
