/*
 * Drives one roster slot row that shows the uniform equipped on a roster number: its buff text,
 * icon and remaining time, or a locked placeholder. Apply loads the slot's state from ItemManager
 * and sets which groups are visible. Update then keeps the time label current and reports expiry
 * through onEndItem. Clicks toggle the selection or pass an unequip request to the owner through
 * the public callbacks, so the row itself never changes item data.
 */
using System;
using UnityEngine;

public class RosterUniformUI : UIBase
{
    [SerializeField]
    private GameObject group_select;
    [SerializeField]
    private UILabel label_roster;

    [SerializeField]
    private UILabel label_time;
    [SerializeField]
    private GameObject group_uniform;
    [SerializeField]
    private UITexture texture_uniform;
    [SerializeField]
    private UILabel label_uniform;
    [SerializeField]
    private UILabel label_buffValue;
    [SerializeField]
    private UIButton button_unequip;

    [SerializeField]
    private GameObject group_none;
    [SerializeField]
    private UILabel label_noneDesc;

    public Action onSelect;
    public Action<int, int> onUnEquip;
    public Action<ItemData> onEndItem;

    private ItemManager itemMgr
    {
        get { return Singleton<ItemManager>.Inst; }
    }
    public bool isUsed { get; private set; }
    public int rosterNo { get; private set; }
    public ItemData itemData { get; private set; }

    /// <summary>
    /// Yields 0 when no item is held, so 0 stands for an empty slot; OnClickUnEquip asserts a
    /// positive value.
    /// </summary>
    public int invenID
    {
        get { return (itemData != null) ? itemData.nUniqueID : 0; }
    }

    public bool isSelect { get; private set; }


    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// isLock true marks the slot unusable: itemData is cleared, the none group is shown, unequip
    /// is disabled and the roster label is greyed; isSelect is reset to true on every call, so an
    /// unlocked row always starts selected.
    /// </summary>
    public void Apply(int rosterNo, bool isLock = false)
    {
        isUsed = !isLock;

        this.rosterNo = rosterNo;
        itemData = !isLock ? itemMgr.GetUniformItemByRosterNo(rosterNo) : null;
        isSelect = true;

        SetRosterName();

        if (isUsed)
        {
            UIUtil.SetActive(group_select, isSelect);
            UIUtil.SetActive(group_uniform, true);
            UIUtil.SetActive(group_none, false);
            UIUtil.SetButtonEnable(button_unequip, true);
            label_roster.color = Color.white;

            SetUniformInfo();
        }
        else
        {
            UIUtil.SetActive(group_select, false);
            UIUtil.SetActive(group_uniform, false);
            UIUtil.SetActive(group_none, true);
            UIUtil.SetLabel(label_noneDesc, StringTBL._929015);
            UIUtil.SetButtonEnable(button_unequip, false);
            // 66/255 is about 0.26 on each channel, a dark grey.
            label_roster.color = new Color(66f/255f, 66f/255f, 66f/255f);
        }
    }

    void SetRosterName()
    {
        // The default roster number gets the Team locale text; every other number gets the Player
        // text, both in the same format string.
        if (rosterNo == Roster.defRosterNo)
        {
            UIUtil.SetLabel(label_roster, Manage.Utility.GetStringFormat(StringTBL._929002, Module.GetLocaleValue(StringTBL._LocaleId.Team)));
        }
        else
        {
            UIUtil.SetLabel(label_roster, Manage.Utility.GetStringFormat(StringTBL._929002, Module.GetLocaleValue(StringTBL._LocaleId.Player)));
        }
    }

    void SetUniformInfo()
    {
        // Buff text uses one of two format strings depending on buffInfo.isCondition, filled with
        // buffInfo.Value.
        if (itemData != null)
        {
            var buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);

            UIUtil.SetLabel(label_buffValue, Manage.Utility.GetStringFormat(buffInfo.isCondition ? StringTBL._929010 : StringTBL._929146, buffInfo.Value));
            UIUtil.SetLabel(label_uniform, buffInfo.GetName());
            UIUtil.SetTexture(texture_uniform, Manage.Utility.GetItemIcon(itemData.nItemID));
            UIUtil.SetButtonEnable(button_unequip, true);
        }
        else
        {
            UIUtil.SetLabel(label_uniform, StringTBL._929054);
            UIUtil.SetTexture(texture_uniform, Manage.Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon));
            UIUtil.SetLabel(label_buffValue, StringTBL._929086);
            UIUtil.SetLabel(label_time, StringTBL._929003);
            UIUtil.SetButtonEnable(button_unequip, false);
        }
    }

    void Update()
    {
        if (itemData != null)
        {
            // needExpire stays false for a locked row, so only used rows can raise onEndItem.
            bool needExpire = false;
            if (isUsed)
            {
                UIUtil.SetLabel(label_time, itemMgr.GetRemainString(itemData.nUniqueID, out needExpire));
            }

            // Fires on every Update that reports expiry, until a later Apply replaces itemData.
            if (needExpire)
            {
                if(onEndItem != null)
                    onEndItem(itemData);
            }
        }
    }

    public void OnClickUnEquip()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        App.Utility.Assert(0 < invenID);

        if (onUnEquip != null)
        {
            onUnEquip(rosterNo, invenID);
        }
    }

    public void OnClickSelect()
    {
        // An active none group means a locked slot: a message box is shown and the selection stays
        // unchanged.
        if (group_none.activeSelf)
        {
            MessageBoxUI.Open(MsgType.Ok, StringTBL._929069);
            return;
        }

        // onSelect carries no arguments, so listeners must read isSelect after the toggle.
        isSelect = !isSelect;
        UIUtil.SetActive(group_select, isSelect);

        if (onSelect != null)
            onSelect();
    }
}
