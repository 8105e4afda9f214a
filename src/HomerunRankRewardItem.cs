/*
 * Shows one reward as an icon with its formatted count, and hides itself for item IDs of zero or
 * below.
 */
using UnityEngine;
using Unit;

public class HomerunRankRewardItem : UIBase
{
    [SerializeField] private UITexture              texture_Icon    ; // Icon
    [SerializeField] private UILabel                label_IconName  ;

    public void Apply(int itemUID, int itemCount, bool bNameMark)
    {
        if( itemUID <= 0)
        {
            SetActive(false);
            return;
        }

        SetActive(true);

        // Both the icon and the count come from the table entry's uID and the given count; the
        // count passes through the money formatter.
        ItemTBLData data = ItemTBL.GetData(itemUID);
        UIUtil.SetTexture(texture_Icon, Manage.Utility.GetItemIcon(data.uID), false);
        UIUtil.SetLabel(label_IconName, Manage.Utility.GetMoneyText(itemCount));
    }
}
