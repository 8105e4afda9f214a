/*
 * Shows the result popup for an equipment upgrade attempt. Open fetches the shared instance, fills
 * it through Apply and stores the EXP-restore callback. Apply shows the original item, then either
 * the success item with before-and-after stats or the fail item, and starts a timer that Update
 * polls before enabling the touch screen and, after a failure below full EXP, the restore button.
 * Restore asks for confirmation with the cost, and on Ok the callback gets the target's uniqueID
 * and transcend value; closing resets all animation state.
 */
using System;
using UnityEngine;

public class EquipUpgradeResultBoxUI : UIBase
{
    /// <summary>
    /// Invoked with the target's uniqueID and transcend byte only when the restore confirmation
    /// returns Ok.
    /// </summary>
    public Action<int, Byte> onRestoreEXP;

    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private Animation ani_Main;
    [SerializeField]
    private Animation ani_Success;
    [SerializeField]
    private Animation ani_Fail;
    [SerializeField]
    private Unit.ItemUnitUI uiItemUnit_Org;
    [SerializeField]
    private Unit.ItemUnitUI uiItemUnit_Success_Result;
    [SerializeField]
    private Unit.ItemUnitUI uiItemUnit_Fail;
    [SerializeField]
    private UILabel label_SucPrevStat;
    [SerializeField]
    private UILabel label_SucCurrStat;
    [SerializeField]
    private UILabel label_FailPrevStat;
    [SerializeField]
    private UILabel label_FailCurrStat;
    [SerializeField]
    private UIButton button_RestoreEXP;
    [SerializeField]
    private GameObject goTouchScreen;

    /// <summary>
    /// Kept across Apply calls when orgData is null; read by the stat, button and restore code.
    /// </summary>
    private EquipBase targetData = null;
    private ExpireTimer aniTimer = new ExpireTimer();
    /// <summary>
    /// True from Apply until the timer expires or ResetUI runs; Update only checks the timer while
    /// it is set.
    /// </summary>
    private bool isActiveAni = false;
    private bool isSuccess = false;
    
    public static EquipUpgradeResultBoxUI Open(bool isSuccess
                                               , EquipBase orgData
                                               , int orgItemID
                                               , int resultItemID
                                               , Action<int, Byte> onRestoreEXP)
    {
        EquipUpgradeResultBoxUI instance = MainUI.ActiveUI<EquipUpgradeResultBoxUI>(UI.EquipUpgradeResultBoxUI, new UIResc(AppPath.sDefaultPrefabPath + "MessageBoxUI"), true, false);
        
        if (instance != null)
        {
            instance.Apply(isSuccess, orgData, orgItemID, resultItemID);
            instance.onRestoreEXP = onRestoreEXP;
            instance.SetActive(true);
        }
        
        return instance;
    }

    public static void Close()
    {
        // Looks the instance up the same way as Open, then closes it if one is found.
        EquipUpgradeResultBoxUI instance = MainUI.ActiveUI<EquipUpgradeResultBoxUI>(UI.EquipUpgradeResultBoxUI, new UIResc(AppPath.sDefaultPrefabPath + "MessageBoxUI"), true, false);
        
        if (instance != null)
        {
            instance.OnClose();
        }
    }
    
    public override void Init()
    {
        base.Init();

        SetStaticUI();

        UIUtil.SetActive(ani_Success.gameObject, false);
        UIUtil.SetActive(ani_Fail.gameObject, false);

        aniTimer = new ExpireTimer();
    }

    public override void Clear()
    {
        base.Clear();
    }
    
    public override bool Shuts()
    {
        // Closing is handled here in every case, so true is returned to report the shut as done.
        OnClose();
        return true;
    }
    
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // Resetting before hiding clears the pending timer flag, so a box closed mid-animation
        // will not show its buttons later.
        ResetUI();
        SetActive(false);
    }

    private void Update()
    {
        if (isActiveAni)
        {
            if (aniTimer.isExpire)
            {
                // Once the timer started in SetActiveAnimation expires, the buttons are shown once
                // and polling stops.
                SetButtonUI(true);

                isActiveAni = false;
            }
        }
    }

    private void SetStaticUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 929184);

        Unit.StringUIs.SetLabel(stringUIs, 1, 929185);
        Unit.StringUIs.SetLabel(stringUIs, 2, 925626);
        Unit.StringUIs.SetLabel(stringUIs, 3, 925626);
        Unit.StringUIs.SetLabel(stringUIs, 4, 929187);
    }

    public void ResetUI()
    {
        SetButtonUI(false);
        
        UIUtil.SetActive(goTouchScreen, false);
        UIUtil.SetActive(ani_Success.gameObject, false);
        UIUtil.SetActive(ani_Fail.gameObject, false);
        UIUtil.SetActive(ani_Main.gameObject, false);
        
        isActiveAni = false;
        isSuccess = false;
        // A fresh timer drops any countdown left from the previous result.
        aniTimer = new ExpireTimer();
    }
    
    public void Apply(bool isSuccess, EquipBase orgData, int orgItemID, int resultItemID)
    {
        this.isSuccess = isSuccess;
        
        // A null orgData keeps the previously stored target, which the failure stats and the
        // restore button still read.
        if(orgData != null)
        {
            targetData = orgData;
        }
        
        SetDefaultItemInfo(orgItemID);

        if (isSuccess == true)
        {
            SetSuccessInfo(orgItemID, resultItemID);
        }
        else
        {
            SetFailInfo(orgItemID);
        }

        SetActiveAnimation();
    }

    private void SetDefaultItemInfo(int orgItemID)
    {
        UIUtil.SetActive(ani_Main.gameObject, true);

        if (uiItemUnit_Org != null)
        {
            uiItemUnit_Org.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0f));
            uiItemUnit_Org.Apply(new ItemUnit(orgItemID), true);
            uiItemUnit_Org.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
        }
    }

    private void SetSuccessInfo(int orgItemID, int resultItemID)
    {
        UIUtil.SetActive(ani_Success.gameObject, true);

        if (uiItemUnit_Success_Result != null)
        {
            uiItemUnit_Success_Result.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0f));
            uiItemUnit_Success_Result.Apply(new ItemUnit(resultItemID), true);
            uiItemUnit_Success_Result.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
        }

        SetStatInfo(true, orgItemID);
    }

    private void SetFailInfo(int orgItemID)
    {
        UIUtil.SetActive(ani_Fail.gameObject, true);

        if (uiItemUnit_Fail != null)
        {
            uiItemUnit_Fail.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0f));
            uiItemUnit_Fail.Apply(new ItemUnit(orgItemID), true);
            uiItemUnit_Fail.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
        }
        SetStatInfo(false, orgItemID);
    }

    private void SetStatInfo(bool isSuccess, int orgItemID)
    {
        if (isSuccess == false)
        {
            // On failure both labels show the stat of the target's current equipID, so they match.
            UIUtil.SetLabel(label_FailPrevStat, GetStatInfo(targetData.equipID), null);
            UIUtil.SetLabel(label_FailCurrStat, GetStatInfo(targetData.equipID), null);
        }
        else
        {
            // On success the original item's itemEffectValue is used as an equip ID; the labels
            // show its stat and that of the next upgrade ID from Equip.Utility. A missing item row
            // leaves both labels unchanged.
            ItemTBLData itemTbldata = ItemTBL.GetData(orgItemID);
            if (itemTbldata != null)
            {
                int resultEquipID = itemTbldata.itemEffectValue;
                UIUtil.SetLabel(label_SucPrevStat, GetStatInfo(resultEquipID), null);
                UIUtil.SetLabel(label_SucCurrStat, GetStatInfo(Equip.Utility.GetUpgradeNextEquipID(resultEquipID)), null);
            }
        }
    }
    
    private string GetStatInfo(int equipID)
    {
        PlayerEquipData originData = EquipListTBL.GetData(equipID);
        
        if (originData == null)
        {
            return string.Empty;
        }

        // Only the first addStat entry is formatted; a missing table row yields an empty string.
        return string.Format(Module_IDs.Str248060, Manage.Utility.GetAddStatName(originData.addStat[0].statType), originData.addStat[0].statValue);
    }
    
    private void SetActiveAnimation()
    {
        // The buttons stay hidden until this timer, started with 7, is seen as expired in Update.
        aniTimer.Active(7f);
        isActiveAni = true;
    }

    private void SetButtonUI(bool isActive)
    {
        // Deactivating hides both the restore button and the touch screen; activating shows the
        // touch screen and shows restore only after a failure where expPrecent is not 100.
        bool isRestorable = true;

        if (isActive)
        {
            if (targetData.expPrecent == 100 || isSuccess)
            {
                isRestorable = false;
            }
        }

        UIUtil.SetActive(button_RestoreEXP, isActive == false ? false : isRestorable);
        UIUtil.SetActive(goTouchScreen, isActive);
    }

    private void OnMsgRestoreExp(MsgID id)
    {
        if(id == MsgID.Ok)
        {
            if(onRestoreEXP != null)
            {
                onRestoreEXP(targetData.uniqueID, targetData.transcend);
            }
        }

        // The box closes whether the player confirmed or cancelled.
        OnClose();
    }
    
    public void OnRestoreEXP()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        int costItemID = 0;
        long costItemCount = -1;

        // Both starting values are replaced, since out parameters must be assigned by the callee.
        Equip.Utility.GetUpgradeRestoreCostInfo(targetData.grade, targetData.equipType, out costItemID, out costItemCount);

        // The cost count goes into one of two display slots depending on whether the cost item ID
        // is 102 or 101, and every other ID passes -1 to both; for example, costItemID 101 with
        // count 500 passes -1 and then 500.
        MessageBoxUI.Open(MsgType.OkCancel, OnMsgRestoreExp, NotiType.Notification, 929187, 929186, 0, 0, (costItemID == 102) ? costItemCount : -1, (costItemID == 101) ? costItemCount : -1, -1);
    }
}
