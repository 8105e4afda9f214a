/*
 * A panel that shows the user's daily club check-in guide and today's two reward items. Init sets
 * a fixed heading, clears the guide, and sets up each item slot with a tooltip, an icon prefab and
 * a viewer. Apply then writes the team name into the guide and fills the slots from today's gift
 * table entry, which is looked up by the current local month and day.
 */
using UnityEngine;
using Manage;
using Utility = Manage.Utility;
using System;
using Unit;

public class ClubMyDailyCheckUI : UIBase
{
    #region Variables

    #region Inspector

    [SerializeField]
    private UILabel label_Guide = null;

    [SerializeField]
    private UILabel label_MyCheck = null;
    

    /// <summary>
    /// Apply_Item writes to indexes 0 and 1, so at least two slots are needed. The first gets the
    /// reward item and the second gets the experience reward.
    /// </summary>
    [SerializeField]
    private ItemUnitUI[] itemUIs = new ItemUnitUI[2];

    #endregion

    /// <summary>
    /// Every read runs a fresh table lookup, so Apply_Item looks the entry up once for the null
    /// check and again for each field.
    /// </summary>
    private ClubDailyGiftData giftData { get { return GetGiftData(); } }

    #endregion

    #region Methods

    #region Init

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_MyCheck, Utility.GetString(970409));
        UIUtil.SetLabel(label_Guide, string.Empty);
        Init_Item();
    }

    void Init_Item()
    {
        if (itemUIs == null)
            return;

        for(int i = 0; i < itemUIs.Length; i++)
        {
            itemUIs[i].SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUIs[i].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUIs[i].SetViewer(new ItemUnitUI.Viewer(true));
        }
    }


    #endregion

    #region Interface

    public void Apply()
    {
        UIUtil.SetLabel(label_Guide, string.Format(Utility.GetString(970406), Singleton<UserBase>.Inst.TeamName));
        Apply_Item();
    }

    void Apply_Item()
    {
        // With no gift entry for today, the item slots keep whatever they showed before.
        if (giftData == null)
            return;

        itemUIs[0].Apply(new ItemUnit(giftData.rewardItem, giftData.rewardItemCount));
        itemUIs[1].Apply(new ItemUnit(giftData.expUID, giftData.expCount));
    }

    ClubDailyGiftData GetGiftData()
    {
        DateTime now = DateTime.Now;

        return ClubDailyGiftTBL.GetReward(now.Month, DateTime.Now.Day);
    }

    #endregion

    #endregion
}
