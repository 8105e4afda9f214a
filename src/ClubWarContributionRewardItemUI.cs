/*
 * Shows one contribution reward tier as a row: a point-range label and that tier's reward items.
 * Init creates and hides each item slot's view once. Apply stores the tier and fills the label and
 * slots, so Init must run first.
 */
using Unit;
using UnityEngine;
using Manage;
using Utility = Manage.Utility;

[RequireComponent(typeof(UIDragScrollView))]
public class ClubWarContributionRewardItemUI : UIBase
{
    #region Variables
    [SerializeField] private UILabel label_Point;
    [SerializeField] private Unit.ItemUnitUX[] uxItemUnits;

    private ClubBattlePointRewardData rewardData;
    #endregion


    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();
        InitItem();
    }

    public override void Clear() 
    {
        base.Clear();
    }

    #region Control
    void InitItem()
    {
        for (int i = 0; i < uxItemUnits.Length; ++i)
        {
            if (uxItemUnits[i].gcItemUnit == null)
            {
                uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit42R), Singleton<ItemToolTip>.Inst);
                uxItemUnits[i].goItemRoot.SetActive(false);
            }
        }
    } 
    #endregion

    #region UI Func
    public void Apply(ClubBattlePointRewardData data)
    {
        if (data == null)
            return;

        rewardData = data;

        SetPointInfo();
        SetItemReward();
    } 
    #endregion

    void SetPointInfo()
    {

        string label = string.Empty;

        // When pointMax is 999999999 or more, the upper bound stays empty, so an open-ended top
        // tier shows only its minimum in format 970518.
        if (rewardData.pointMax < 999999999)
            label = rewardData.pointMax.ToString();

        UIUtil.SetLabel(label_Point, Utility.GetStringFormat(970518, rewardData.pointMin, label));
    }

    void SetItemReward()
    {
        // Slot i shows reward i, so RewardItem must be no longer than uxItemUnits, and
        // RewardItemValue must be at least as long as RewardItem.
        for (int i = 0; i < rewardData.RewardItem.Length; ++i)
        {
            ItemUnit itemUnit = new ItemUnit(rewardData.RewardItem[i], rewardData.RewardItemValue[i]);
            uxItemUnits[i].Apply(itemUnit, true);
        }
    }
}
