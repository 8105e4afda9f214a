/*
 * Shows one row of a mission package list, either as a title row (name, emblem, price or reward
 * progress, and a live countdown) or as a mission row for one step (reward item, goal, progress
 * and lock). ApplyTitle or ApplyMission stores the package data, shows one group object and hides
 * the other, then passes the data to the nested TitleGroupUI or MissionGroupUI, which fill their
 * widgets once. Unity's Update forwards each frame to the title group so only the countdown is
 * redrawn. Clicks go back to the owner through onPurchase or onComplete, and MissionPackageManager
 * decides whether a step can pay out.
 */
using System;
using UnityEngine;

public class MissionPackageListItemUI : UIBase 
{
    /// <summary>
    /// Widgets of the title row, set in the inspector; Apply fills them once and Update then
    /// redraws the remaining-time label every frame.
    /// </summary>
    [Serializable]
    public class TitleGroupUI
    {
        public UISprite     sprite_PackageEmblem    =null;
        public UISprite     sprite_TimeImage        =null;
        public UILabel      label_PackageTitle      =null;
        public UILabel      label_VaildDay          =null;
        public UILabel      label_RemainTime        =null;
        public UILabel      label_PackageDesc       =null;
        public UISprite     sprite_ProgressBG       =null;
        public UILabel      label_PackageProgress   =null;
        public GoodsPriceUI uiPrice                 =null;

        MissionPackageData  packageData             =null; 
        /// <summary>
        /// Keeps Update from reading packageData before Apply has stored it; it is never reset
        /// afterwards.
        /// </summary>
        bool                isSetData               =false;

        //===================================================
        // Method
        //===================================================
        public void Apply(MissionPackageData data)
        {
            // The data must be stored before the setters run, because each of them reads
            // packageData.
            packageData = data;
            SetPackageBaseInfo();
            SetCostInfo();
            isSetData = true;
        }
        public void Update()
        {
            if (isSetData)
                SetRemainTime();
        }
        /// <summary>
        /// Sets the title, description and emblem from the package's table definition; the
        /// description set here is replaced with a fixed string by SetRemainTime once the package
        /// is purchased.
        /// </summary>
        private void SetPackageBaseInfo()
        {
            UIUtil.SetLabel(label_PackageTitle, Manage.Utility.GetString(packageData.defineTBLData.packageNameStringID));
            UIUtil.SetLabel(label_PackageDesc, Manage.Utility.GetString(packageData.defineTBLData.missionTextStringID));
            AppAtlas.Utility.SetMissionPackageEmblemAtlas(sprite_PackageEmblem, packageData.defineTBLData.packageEmblemName);
        }
        /// <summary>
        /// Runs every frame through Update, so a change in purchase state shows up here without a
        /// new Apply, unlike the price/progress part set by SetCostInfo.
        /// </summary>
        private void SetRemainTime()
        {
            string   strTimePrint   =string.Empty;
            TimeSpan remain         =new TimeSpan();

            if (packageData.purchaseData.isPurchased)
            {
                UIUtil.SetActive(label_VaildDay, false);
                UIUtil.SetActive(label_RemainTime, true);
                UIUtil.SetActive(sprite_TimeImage, true);

                strTimePrint    =string.Empty;
                remain          =packageData.purchaseData.expireTime.remainTime;

                if (1 > remain.Days || remain.TotalSeconds <= 0)            // 하루이하, 시간분으로 표기
                {
                    if (1 > remain.Hours || remain.TotalSeconds <= 0)       // 1시간도 남지 않았다.
                    {
                        if (remain.Seconds > 0 || remain.Minutes > 0)
                            strTimePrint = Manage.Utility.GetStringFormat(936419, remain.Minutes, remain.Seconds);
                        else                                                // 끝났다.
                            strTimePrint = Manage.Utility.GetStringFormat(936420);
                    }
                    else
                        strTimePrint = Manage.Utility.GetStringFormat(936418, remain.Hours, remain.Minutes);
                }
                else                                    // 하루이상 일수로 표기
                    strTimePrint = Manage.Utility.GetStringFormat(936411, remain.Days, remain.Hours);
                
                // Once purchased, the description label is overwritten with a fixed string every
                // frame.
                UIUtil.SetLabel(label_PackageDesc, 936421);
                UIUtil.SetLabel(label_RemainTime, strTimePrint);
            }
            else
            {
                UIUtil.SetActive(label_RemainTime, false);
                UIUtil.SetActive(sprite_TimeImage, false);
                UIUtil.SetActive(label_VaildDay, true);
                // Before purchase, the valid-day label is built from the table's format string ID
                // and its day count.
                UIUtil.SetLabel(label_VaildDay, Manage.Utility.GetStringFormat(packageData.defineTBLData.packageValidDayStringID, packageData.defineTBLData.packageValidDay));
            }
        }
        /// <summary>
        /// Runs only from Apply, so a purchase made after Apply is not reflected in price/progress
        /// until Apply is called again.
        /// </summary>
        private void SetCostInfo()
        {
            string  strProgress     =string.Empty;
            UIColor progressColor   =null;
            UIColor sliderColor     =null;

            if (packageData.purchaseData.isPurchased == false)
            {
                UIUtil.SetActive(uiPrice, true);
                UIUtil.SetActive(label_PackageProgress, false);

                // Only the first slot of the goods data is used for the price.
                uiPrice.Apply(packageData.goodsData, packageData.goodsData.slotData[0]);
                uiPrice.bgColor     =new UIColor(6,17,131);
            }
            else
            {
                UIUtil.SetActive(uiPrice, false);
                UIUtil.SetActive(label_PackageProgress, true);

                // Shows rewards received out of the number of steps in the table. For example, 2
                // of 5 received gives format 936415 with (2, 5) on an amber bar, and 5 of 5
                // switches to format 936417 on a green bar.
                if (packageData.purchaseData.btCurrentRecvCount != packageData.lstTBLData.Count)
                {
                    strProgress     =Manage.Utility.GetStringFormat(936415, packageData.purchaseData.btCurrentRecvCount, packageData.lstTBLData.Count);
                    progressColor   =CustomColor.Color_08;
                    sliderColor     =new UIColor(255, 192,0);
                }
                else
                {
                    strProgress     =Manage.Utility.GetStringFormat(936417);
                    progressColor   =CustomColor.Color_08;
                    sliderColor     =new UIColor(77, 182, 64);
                }

                UIUtil.SetLabel(label_PackageProgress, strProgress);
                label_PackageProgress.color =progressColor;
                sprite_ProgressBG.color     =sliderColor;
            }
        }
    }

    /// <summary>
    /// Widgets for a single mission step of a package; Apply fills them once and nothing updates
    /// them per frame.
    /// </summary>
    [Serializable]
    public class MissionGroupUI
    {
        public Unit.ItemUnitUI  uiItemUnit      =null;
        public UILabel          label_ItemName  =null;
        public UILabel          label_MissionName=null;
        public UILabel          label_MissionState=null;
        public UISprite         sprite_Complete =null;

        public UISprite         sprite_StateBG  =null;
        public UISprite         sprite_StateLine=null;

        public UISprite         sprite_Lock     =null;

        //===================================================
        MissionPackageData      packageData     =null;
        /// <summary>
        /// 1-based step number within packageData.lstTBLData.
        /// </summary>
        byte                    missionStep     =0;

        private MissionPackageManager   mgr => Singleton<MissionPackageManager>.Inst;
        /// <summary>
        /// Returns the table row for missionStep, read as a 1-based index, so step 1 gives
        /// lstTBLData[0]; a step beyond the list's Count returns null.
        /// </summary>
        private ShopDirectListData      missionData
        {
            get
            {
                if (packageData.lstTBLData.Count < missionStep)
                    return null;

                return packageData.lstTBLData[(int)missionStep - 1];
            }
        }

        /// <summary>
        /// The step has to be stored before the setters run, because each of them reads
        /// missionData.
        /// </summary>
        public void Apply(MissionPackageData data, byte step)
        {
            packageData =data;
            missionStep =step;

            SetLock();
            SetItemName();
            SetMissionName();
            SetMissionProgressState();
        }
        /// <summary>
        /// A step is locked while the package is unpurchased, or while the package is not complete
        /// and the manager reports Lock for this step; a completed package never shows locks.
        /// </summary>
        private void SetLock()
        {
            bool bLock  =false;

            if (packageData.purchaseData.isPurchased == false)
                bLock  =true;
            else if (packageData.isCompletedMission == false &&
                     mgr.IsEnableTakeMissionReward(packageData.UID, missionStep) == MissionPackage_StepState.Lock)
                bLock  =true;

            UIUtil.SetActive(sprite_Lock, bLock);
        }
        private void SetItemName()
        {
            // The item widget is optional; if it is missing, the row simply shows no reward icon.
            if (uiItemUnit != null)
            {
                uiItemUnit.SetToolTip(null);
                uiItemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
                uiItemUnit.Apply(new ItemUnit(missionData.missionRewardItemID, missionData.missionRewardItemCount), true);
            }
        }
        private void SetMissionName()
        {
            // The mission name is a format string filled with the step's clear condition.
            UIUtil.SetLabel(label_MissionName, Manage.Utility.GetStringFormat(missionData.missionNameStringID, missionData.missionClearCondition));
        }
        private void SetMissionProgressState()
        {
            // Compares the step's cumulative target with the package's achievement count to choose
            // one of four states, then applies the text and three colors together at the end.
            int     nowClearCondition   =missionData.missionAddClearCondition;
            int     finishStep          =packageData.purchaseData.nCurrentAchievementCount;
            bool    isComplete          =false;
            string  strState            =string.Empty;
            UIColor label_Color         =null;
            UIColor sprite_BgColor      =null;
            UIColor sprite_LineColor    =null;

            if (packageData.purchaseData.isPurchased == false)      // 구매하기 전
            {
                strState        =Manage.Utility.GetStringFormat(Module_Mission.StringTable.PACKAGE_MISSION_PROGRESS, 0, missionData.missionClearCondition);
                label_Color     =CustomColor.Color_11;
                sprite_BgColor  =CustomColor.Color_06;
                sprite_LineColor=CustomColor.Color_07;
            }
            else if (nowClearCondition > finishStep) // 수행하다 말았다.
            {
                // Counts progress inside this step. For example, with a step goal of 10, a
                // cumulative target of 30 and 25 achieved, 10 - (30 - 25) = 5, shown as 5/10. With
                // 15 achieved the result is -5, which is clamped to 0.
                int nowFinishCount  =missionData.missionClearCondition - (nowClearCondition - finishStep);

                strState        =Manage.Utility.GetStringFormat(Module_Mission.StringTable.PACKAGE_MISSION_PROGRESS, (nowFinishCount >= 0 ? nowFinishCount : 0), missionData.missionClearCondition);
                label_Color     =CustomColor.Color_11;
                sprite_BgColor  =CustomColor.Color_06;
                sprite_LineColor=CustomColor.Color_07;
            }
            else if (missionStep > packageData.purchaseData.btCurrentRecvCount)  // 완료했으나 보상은 받지 않았다.
            {
                strState        =Manage.Utility.GetString(936408);

                label_Color     =CustomColor.Color_08;
                sprite_BgColor  =new UIColor(1f, 0.7529412f, 0f);
                sprite_LineColor=new UIColor(1f, 0.95686275f, 0.32156864f);
            }
            else                                                            // 완료했고 보상을 받았다.
            {
                // Only this final state shows the complete sprite.
                isComplete      =true;
                strState        =Manage.Utility.GetString(936014);
                label_Color     =CustomColor.Color_11;
                sprite_BgColor  =CustomColor.Color_08;
                sprite_LineColor=CustomColor.Color_01;
            }

            UIUtil.SetActive(sprite_Complete, isComplete);
            UIUtil.SetLabel(label_MissionState, strState, label_Color);
            UIUtil.SetColor(sprite_StateBG, sprite_BgColor);
            UIUtil.SetColor(sprite_StateLine, sprite_LineColor);
        }
    }
    
    //===================================================
    // Injector
    //===================================================
    #region Injector
    public Action<MissionPackageData>       onPurchase      =null;  // 구매버튼 onClick event
    /// <summary>
    /// Receives the current step's table row when a step in the Ready_Reward state is clicked.
    /// </summary>
    public Action<ShopDirectListData>       onComplete      =null;  // 완료버튼 onClick event
    #endregion

    //===================================================
    // Field
    //===================================================
    [SerializeField]
    UISprite                sprite_PackageImage     = null;
    /// <summary>
    /// Shared image for both modes; SetPackageImage dims it for mission rows.
    /// </summary>
    [SerializeField]
    GameObject              go_TitleGroup           = null;
    [SerializeField]
    GameObject              go_MissionGroup         = null;
    #region Group UI
    [SerializeField]
    TitleGroupUI            ui_TitleGroup           = null;
    [SerializeField]
    MissionGroupUI          ui_MissionGroup         = null;
    #endregion
    
    //===================================================
    // Data
    //===================================================
    #region Data
    private MissionPackageData  packageData =null;
    private byte                missionStep =0;
    /// <summary>
    /// Selects the behaviour of OnClickPackage and the image alpha; set by whichever Apply method
    /// ran last.
    /// </summary>
    private  bool               isTitleGroup=false;
    #endregion
    #region Property
    private MissionPackageManager   packageMgr  =>Singleton<MissionPackageManager>.Inst;
    /// <summary>
    /// Same lookup as MissionGroupUI.missionData: 1-based step, null when the step exceeds the
    /// list's Count.
    /// </summary>
    private ShopDirectListData      missionData 
    {
        get
        {
            if (packageData.lstTBLData.Count < missionStep)
                return null;

            return packageData.lstTBLData[(int)missionStep - 1];
        }
    }
    /// <summary>
    /// Read from the package definition, so it needs packageData to have been set by ApplyTitle or
    /// ApplyMission.
    /// </summary>
    public int  UID =>packageData.defineTBLData.packageUID;
    public byte STEP=>missionStep;
    #endregion

    //===================================================
    // Unity
    //===================================================
    #region Unity CallBack
    void Update()
    {
        // Forwarded every frame; the title group does nothing until its own Apply has run.
        if (ui_TitleGroup != null)
            ui_TitleGroup.Update();
    }
    #endregion

    //===================================================
    // Method
    //===================================================
    public void ApplyTitle(MissionPackageData data, UIScrollView sv)
    {
        // If either argument is null, nothing changes and the row keeps its previous contents.
        if (data != null && sv != null)
        {
            packageData     =data;

            isTitleGroup    =true;

            UIUtil.SetActive(go_TitleGroup, true);
            UIUtil.SetActive(go_MissionGroup, false);
                
            ui_TitleGroup.Apply(packageData);

            // Only the title path connects the drag component to the scroll view.
            SetDragScrollView(sv);
            SetPackageImage();
        }
    }
    /// <summary>
    /// Also requires a non-null scroll view, even though this path does not pass it on.
    /// </summary>
    public void ApplyMission(MissionPackageData data, byte step, UIScrollView sv)
    {
        if (data != null && sv != null)
        {
            packageData =data;
            missionStep =step;
            isTitleGroup=false;

            UIUtil.SetActive(go_TitleGroup, false);
            UIUtil.SetActive(go_MissionGroup, true);

            ui_MissionGroup.Apply(packageData, step);

            SetPackageImage();
        }
    }
    private void SetDragScrollView(UIScrollView sv)
    {
        // If no UIDragScrollView is found under this object, the scroll view is left unassigned
        // and nothing else happens.
        UIDragScrollView uiDrag =GameObjectUtil.FindChildInComponent<UIDragScrollView>(gameObject.transform);

        if (uiDrag != null)
        {
            uiDrag.scrollView   =sv;
        }
    }
    private void SetPackageImage()
    {
        AppAtlas.Utility.SetMissionPackageEmblemAtlas(sprite_PackageImage, packageData.defineTBLData.packageImageName);
        // Full opacity for title rows and 0.3 for mission rows.
        sprite_PackageImage.alpha   =(isTitleGroup ? 1f : 0.3f);
    }
    public void OnClickPackage()
    {
        // A title row raises onPurchase only while the package is unpurchased; clicks on a
        // purchased title row are ignored.
        if (isTitleGroup)
        {
            if (packageData.purchaseData.isPurchased == false)
            {
                if (onPurchase != null)
                    onPurchase(packageData);
            }
        }
        else
        {
            // The manager decides from the package UID and step whether this click can claim a
            // reward.
            MissionPackage_StepState    enableState =packageMgr.IsEnableTakeMissionReward(UID, missionStep);

            switch (enableState)
            {
            case MissionPackage_StepState.None:
            case MissionPackage_StepState.NotPurchase:
            case MissionPackage_StepState.Lock:
            case MissionPackage_StepState.Progress:
            case MissionPackage_StepState.Complete:
            case MissionPackage_StepState.Error:
                return;

            case MissionPackage_StepState.Ready_Over:
                // Shows an alert built from two string-table entries and does not raise
                // onComplete.
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetString(936414));
                break;

            // Ready_Reward goes to onComplete with this step's table row. Ready_Over only shows an
            // alert, and every other state ignores the click.
            case MissionPackage_StepState.Ready_Reward:
                if (onComplete != null)
                    onComplete(missionData);
                break;
            }
        }
    }
}
