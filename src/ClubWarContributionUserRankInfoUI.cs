/*
 * Shows the current user's own contribution rank, total points and the reward tier those points
 * reach. Init prepares the item slots and the tooltip text. Apply looks the user up by nUserKey in
 * the war contribution info. It then passes the points to SetItemReward, which picks the tier
 * through ClubBattlePointRewardTBL.GetData.
 */
using Unit;
using UnityEngine;

public class ClubWarContributionUserRankInfoUI : UIBase
{
    #region Variables
    [SerializeField]    private UILabel label_Rank;
    [SerializeField]    private UILabel label_PointTotal;
    [SerializeField]    private ToolTip tooltip_Point;
    [SerializeField] private Unit.ItemUnitUX[] uxItemUnits;
    [SerializeField] private GameObject go_RewardEmpty;

    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    #endregion

    #region Base Function
    public void Init()
    {
        for (int i = 0; i < uxItemUnits.Length; ++i)
        {
            if (uxItemUnits[i].gcItemUnit == null)
            {
                uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
                uxItemUnits[i].goItemRoot.SetActive(false);
            }
        }

        if (tooltip_Point != null)
            tooltip_Point.SetString(Manage.Utility.GetStringFormat(970571));
    } 
    #endregion

    #region UI Func
    public void Apply()
    {
        // These stay 0 when the user has no ranking entry, which shows string 901790 in place of a
        // rank, along with zero points.
        int rank = 0;

        long point = 0;


        Club.ClubWarMemberInfo memberInfo = clubMgr.clubWarInfo.warContributionInfo.GetMemberRankingInfo(Singleton<UserBase>.Inst.nUserKey);
        if (memberInfo != null)
        {
            rank = memberInfo.clubMemerRank;
            point = memberInfo.clubMemerPoint;
        }

        UIUtil.SetLabel(label_Rank, 0 < rank ? rank.ToString() : Manage.Utility.GetString(901790));
        // The point total is formatted through GetMoneyText before it is placed in string 970537.
        UIUtil.SetLabel(label_PointTotal, Manage.Utility.GetStringFormat(970537, Manage.Utility.GetMoneyText(point)));

        SetItemReward(point);
    }

    void SetItemReward(long point)
    {
        ClubBattlePointRewardData data = ClubBattlePointRewardTBL.GetData(point);
        bool bEmpty = true;
        if (data != null)
        {
            if (data.RewardItem != null)
            {
                for(int i = 0; i < data.RewardItem.Length; ++i)
                {
                    // Negative item ids are skipped without clearing their slot, and a slot uses
                    // the same index as its reward entry.
                    if (0 > data.RewardItem[i])
                        continue;

                    ItemUnit itemUnit = new ItemUnit(data.RewardItem[i], data.RewardItemValue[i]);
                    uxItemUnits[i].Apply(itemUnit, true);

                    bEmpty = false;
                }
            }
        }
        // The empty marker shows when no tier matches the points or when every reward id in the
        // tier is negative.
        UIUtil.SetActive(go_RewardEmpty, bEmpty);
    } 
    #endregion

}
