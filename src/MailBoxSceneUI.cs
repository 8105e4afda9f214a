/*
 * Runs the mailbox tab bar. Init sets the tab titles with counts. The Active and InActive methods
 * open and close the inventory, mail and exchange panels in fixed slots. The tab handlers forward
 * the chosen sub-scene type through stateChangeAction, which its owner must assign. Labels are
 * indexed by TapCategory while toggles and slots use MailBoxSubScene.Type, so the two enums must
 * keep the same Mail, Inventory, Exchange order.
 */
using Manage;
using System;
using UnityEngine;

public class MailBoxSceneUI : UIManager
{
    public enum TapCategory
    {
        Mail,
        Inven,
        Exchange
    }

    [SerializeField]
    private Unit.SceneUnitUI uiSceneUnit;

    [SerializeField]
    private UILabel[] label = new UILabel[3];

    [SerializeField]
    private UIToggle[] toggle = new UIToggle[3];

	public Action<MailBoxSubScene.Type, bool> stateChangeAction;

    public override void Init()
    {
        // Reserves three panel slots, one per sub-scene type, before base initialization.
        base.NewBases(3);
        base.Init();
        if (this.uiSceneUnit != null)
        {
            this.uiSceneUnit.Apply();
            this.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, 0);
            // The inventory tab shows the item count without uniforms; the other tabs start with
            // no count.
            this.SetTapTitle(MailBoxSceneUI.TapCategory.Inven, Singleton<ItemManager>.Inst.GetCountWithOutUniform());
            this.SetTapTitle(MailBoxSceneUI.TapCategory.Exchange, 0);
        }
        else
        {
            this.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, 0);
        }
    }

    public void SetTapTitle(MailBoxSceneUI.TapCategory type, int count = 0)
    {
        switch (type)
        {
            case MailBoxSceneUI.TapCategory.Exchange:
                // Each tab title is a localized string with the count suffix appended.
                this.label[(int)type].SetLabel(Utility.GetString(981033) + this.GetCountString(count), null);
                return;
            case MailBoxSceneUI.TapCategory.Mail:
                this.label[(int)type].SetLabel(Utility.GetString(981009) + this.GetCountString(count), null);
                return;
            case MailBoxSceneUI.TapCategory.Inven:
                this.label[(int)type].SetLabel(Utility.GetString(981002) + this.GetCountString(count), null);
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Builds the count suffix, e.g. 0 gives an empty string, 5 gives " (5)" and 12000 gives
    /// "(9999+)".
    /// </summary>
    private string GetCountString(int count)
    {
        if (count > 0)
        {
            if (count > 9999)
            {
                return "(9999+)";
            }
            return string.Format(" ({0})", count);
        }
        else
        {
            return string.Empty;
        }
    }

	public override bool Shuts()
	{
		return base.Shuts();
	}

    public override void Clear()
    {
        base.Clear();
    }

    public InventoryGroupUI ActiveInventoryUI()
    {
        // Opens the panel in the slot numbered by the sub-scene type, from the given prefab path,
        // then switches its tab on so the tab bar matches.
        InventoryGroupUI item = Active<InventoryGroupUI>((int)MailBoxSubScene.Type.Inventory, new UIResc("NGUI/Inventory/UI_GroupInventory"), gameObject, false, true);
        toggle[(int)MailBoxSubScene.Type.Inventory].value = true;
        return item;
    }

    public void InActiveInventoryUI()
    {
        Inactive<InventoryGroupUI>((int)MailBoxSubScene.Type.Inventory);
    }

    public MailGroupUI ActiveMailUI()
    {
        MailGroupUI item = Active<MailGroupUI>((int)MailBoxSubScene.Type.Mail, new UIResc("NGUI/Contract/UI_GroupMail"), gameObject, false, true);
        toggle[(int)MailBoxSubScene.Type.Mail].value = true;
        return item;
    }

    public void InActiveMailUI()
    {
        Inactive<MailGroupUI>((int)MailBoxSubScene.Type.Mail);
    }

    public ItemExchangeUI ActiveExchangeUI()
    {
        ItemExchangeUI item = Active<ItemExchangeUI>((int)MailBoxSubScene.Type.Exchange, new UIResc("NGUI/Contract/UI_ItemExchange"), gameObject, false, true);
        toggle[(int)MailBoxSubScene.Type.Exchange].value = true;
        return item;
    }

    public void InActiveExchangeUI()
    {
        Inactive<ItemExchangeUI>((int)MailBoxSubScene.Type.Exchange);
    }

	public void OnMail()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		// Sends only the requested type; the switch itself is done by whoever handles
		// stateChangeAction.
		stateChangeAction.Invoke(MailBoxSubScene.Type.Mail, false);
	}

	public void OnInven()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		stateChangeAction.Invoke(MailBoxSubScene.Type.Inventory, false);
	}

	public void OnExchange()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		stateChangeAction.Invoke(MailBoxSubScene.Type.Exchange, false);
	}
}
