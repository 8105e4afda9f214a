/*
 * Popup showing how many of a configured season item the player holds against the required count.
 * Open activates it and fills the label. Init sets the fixed texts and subscribes to shop-close
 * refreshes so the count stays current, and Clear unsubscribes. On confirm with enough items, it
 * shows a message, hides itself and broadcasts a Season_Remove_Limit refresh.
 */
using Unit;
using UnityEngine;
using System.Collections.Generic;
using System;

public class SeasonRemoveLimitBoxUI : UIBase
{
    [SerializeField] StringUIs uiStrings;
    [SerializeField]
    UILabel label_ItemInfo;

    public static SeasonRemoveLimitBoxUI Open()
    {
        SeasonRemoveLimitBoxUI ret = MainUI.ActiveUI<SeasonRemoveLimitBoxUI>(UI.SeasonRemoveLimitBoxUI, new UIResc("ui/season/removelimitbox"), true, false);
        // The count is filled only when activation returned an instance; otherwise null is
        // returned unchanged.
        if (ret != null)
            ret.Apply();

        return ret;
    }

    public override void Init()
    {
        base.Init();

        StringUIs.SetLabel(uiStrings, 0, 911248);
        StringUIs.SetLabel(uiStrings, 1, 911249);
        StringUIs.SetLabel(uiStrings, 2, 911250);
        StringUIs.SetLabel(uiStrings, 3, 911252);
        StringUIs.SetLabel(uiStrings, 4, 900081);
        StringUIs.SetLabel(uiStrings, 5, 900082);

        // Registered under the type name, the same key Clear passes to Remove; it recounts items
        // after a shop closes.
        RefreshUI.Register(GetType().Name, RefreshType.Shop_Close, SetItemInfo, false);
    }

    public override void Clear()
    {
        RefreshUI.Remove(GetType().Name);
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0, 0);
        OnClose();
        return true;
    }

    public void Apply()
    {
        SetItemInfo();
    }

    private void SetItemInfo()
    {
        int itemId = GameCommonTBL.GetData(GameCommonData.SEASON_CREATE_ITEM_ID);
        int nedCount = GameCommonTBL.GetData(GameCommonData.SEASON_CREATE_ITEM_COUNT);
        int haveCount = 0;
        ItemData item = ItemManager.Inst.GetItemByItemID(itemId);
        if (item != null)
            haveCount = item.nStackCount;

        // Example: holding 2 of 5 needed shows the 2 in red, while holding 5 or more stays
        // uncoloured.
        string haveStr = (haveCount < nedCount) ? haveCount.ToString().UITextToColor("Red") : haveCount.ToString();
        UIUtil.SetLabel(label_ItemInfo, string.Format(UIManager.Inst.GetTextFormat(911251), haveStr, nedCount));
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void OnOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);

        // Recounts from the item manager instead of trusting the label, which may be stale.
        int itemId = GameCommonTBL.GetData(GameCommonData.SEASON_CREATE_ITEM_ID);
        int nedCount = GameCommonTBL.GetData(GameCommonData.SEASON_CREATE_ITEM_COUNT);
        int haveCount = 0;
        ItemData item = ItemManager.Inst.GetItemByItemID(itemId);
        if (item != null)
            haveCount = item.nStackCount;

        // Too few items: no sound beyond the click, no message, and the popup stays open.
        if (haveCount < nedCount)
            return;

        MessageUI.Active(911254, -1f, true, false, null, true);
        SetActive(false);
        // Raised after hiding; this class does not listen for this refresh type itself.
        RefreshUI.Action(RefreshType.Season_Remove_Limit);
    }
}
