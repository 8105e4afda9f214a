/*
 * Shows one entry of the club sale list. Setting blanks the count and cost labels and disables the
 * button. Apply stores the slot index, enables the button and fills in the sale count and price.
 * OnClickItem passes the stored index to onClickItem.
 */
using UnityEngine;
using System;
using Club;
using Manage;
using Utility = Manage.Utility;

/// <summary>
/// 클럽 경매 목록
/// </summary>
public class ClubClickListItemUI : UIBase
{
    public Action<int> onClickItem = null;

    public override void Init ()
    {
        base.Init ();
    }

    public override void Clear ()
    {
        base.Clear ();
    }

    public void Setting ()
    {
        if (toggle != null)
        {
            toggle.Set (false, true);
        }

        UIUtil.SetLabel (label_Count, string.Empty);
        UIUtil.SetLabel (label_Cost, string.Empty);

        UIUtil.SetButton (button, false);
    }

    public void Apply (int idx, GoodsSlotData data)
    {
        // OnClickItem reports this stored index, so until Apply runs a click reports 0.
        slotIdx = idx;

        UIUtil.SetButton (button, true);
        UIUtil.SetLabel (label_Count, Utility.GetStringFormat (970336, data.saleCount));
        // Price is run through GetMoneyText before being placed in the format string.
        UIUtil.SetLabel (label_Cost, Utility.GetStringFormat (970335, Utility.GetMoneyText (data.salePrice)));
    }

    public void OnClickItem()
    {
        if (onClickItem != null)
        {
            onClickItem (slotIdx);
        }
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound (UIEffectSound.MenuSelect);
    }

    // UIs
    [SerializeField]
    UIToggle toggle = null;
    [SerializeField]
    UIButton button = null;
    [SerializeField]
    UILabel label_Count = null;
    [SerializeField]
    UILabel label_Cost = null;

    int slotIdx = 0;
    int count = 0;
    long cost = 0;
}
