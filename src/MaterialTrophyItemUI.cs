/*
 * Fills a material slot that shows either a trophy or a plain item with an icon, a count label and
 * a tooltip unit. Three Apply overloads cover a TrophyMaterial with register status, a bare trophy
 * ID with a count, and an item ID with required and owned amounts. SetBackgroundActive switches
 * between the trophy and item backgrounds. Only the TrophyMaterial overload stores its argument,
 * which RefreshTrophy needs, and the Refresh methods rewrite just the count label.
 */
using Manage;
using UnityEngine;

public class MaterialTrophyItemUI : UIBase
{
    [SerializeField] UISprite sprite_TrophyBackground;
    [SerializeField] UISprite sprite_ItemBackground;
    [SerializeField] UITexture texture_Item;
    [SerializeField] UILabel label_ItemCount;
    [SerializeField] Unit.ItemUnitUI itemUI;

    TrophyMaterial trophyInfo = null;
    public void Apply(TrophyMaterial info)
    {
        // A null info, or -1 in trophyUID or value, hides the slot.
        if (info != null && info.trophyUID != -1 && info.value != -1)
        {
            SetActive(true);
            trophyInfo = info;
            var data = TrophyTBL.GetData(trophyInfo.trophyUID);
            SetBackgroundActive(true);
            UIUtil.SetTexture(texture_Item, Utility.GetTrophyIcon(data.iconName), false);
            // Registered and unregistered trophies use different count formats, both given the
            // stack count and the required value.
            UIUtil.SetLabel(label_ItemCount, (trophyInfo.bRegister) ? Utility.GetStringFormat(940019, trophyInfo.stackCount, trophyInfo.value) : Utility.GetStringFormat(940020, trophyInfo.stackCount, trophyInfo.value));
            itemUI.SetTrophyUID(trophyInfo.trophyUID);
            itemUI.SetToolTip(ItemToolTip.Inst);
        }
        else
        {
            SetActive(false);
        }
    }
    public void Apply(int trophyUID, int itemCount)
    {
        if (trophyUID != -1 && itemCount != -1)
        {
            SetActive(true);
            var data = TrophyTBL.GetData(trophyUID);
            SetBackgroundActive(true);
            UIUtil.SetTexture(texture_Item, Utility.GetTrophyIcon(data.iconName), false);
            UIUtil.SetLabel(label_ItemCount, Utility.GetStringFormat(940230, itemCount));
            itemUI.SetTrophyUID(trophyUID);
            itemUI.SetToolTip(ItemToolTip.Inst);
        }
        else
        {
            SetActive(false);
        }
    }
    /// <summary>
    /// Unlike the trophy overloads, this one never shows or hides the slot itself. A count of zero
    /// or below picks the other format, e.g. itemCount 0 with itemValue 5 gives format 940020 with
    /// (0, 5).
    /// </summary>
    public void Apply(int itemID, int itemValue, int itemCount)
    {
        SetBackgroundActive(false);
        UIUtil.SetTexture(texture_Item, Utility.GetItemIcon(itemID), false);
        UIUtil.SetLabel(label_ItemCount, (itemCount <= 0) ? Utility.GetStringFormat(940020, itemCount, itemValue) : Utility.GetStringFormat(940019, itemCount, itemValue));
        // The trophy UID is reset to 0 before the item unit is set on the shared itemUI.
        itemUI.SetTrophyUID(0);
        itemUI.SetItemUnit(new ItemUnit(itemID, itemCount));
        itemUI.SetToolTip(ItemToolTip.Inst);
    }

    /// <summary>
    /// Does nothing until the TrophyMaterial overload has stored a trophy; then it shows value over
    /// value, i.e. the requirement as fully met.
    /// </summary>
    public void RefreshTrophy()
    {
        if (trophyInfo == null)
            return;
        UIUtil.SetLabel(label_ItemCount, Utility.GetStringFormat(940019, trophyInfo.value, trophyInfo.value));
    }

    public void RefreshItem(int itemValue)
    {
        UIUtil.SetLabel(label_ItemCount, Utility.GetStringFormat(940019, itemValue, itemValue));
    }
    /// <summary>
    /// Uses the same label rule as the item Apply overload, without touching the icon or tooltip.
    /// </summary>
    public void RefreshContractItem(int itemValue, int itemCount)
    {
        UIUtil.SetLabel(label_ItemCount, (itemCount <= 0) ? Utility.GetStringFormat(940020, itemCount, itemValue) : Utility.GetStringFormat(940019, itemCount, itemValue));
    }
    void SetBackgroundActive(bool bActive)
    {
        UIUtil.SetActive(sprite_TrophyBackground, bActive);
        UIUtil.SetActive(sprite_ItemBackground, !bActive);
    }

}
