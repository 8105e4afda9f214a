/*
 * Runs a daily attendance popup. Open activates the UI, builds a controller, wires its click
 * callbacks, picks a tab and stores the controller in the static inst, so outside code can forward
 * check and mission updates to its UI. Choosing a tab builds page data, and only the daily check
 * tab gets any. Adding attendance compares cash with the cost and then either confirms, shows a
 * message or offers the shop. Closing removes the refresh registrations and clears inst.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyCheckBox
{
    public abstract class ListData
    {
        public abstract void Apply(UIBase page);
    }

    public class DailyCheckListData : ListData
    {
        public DailyGiftList data;
        /// <summary>
        /// These three are read from shared user and notice state on every access, so Apply passes
        /// current values rather than those from construction time.
        /// </summary>
        public int          loginMonth{ get { return Singleton<UserBase>.Inst.dailyData.GetLoginMonth(); }}
        public int          loginCount{ get { return Singleton<UserBase>.Inst.dailyData.GetLoginCount(); }}
        public bool         firstOpen { get { return Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance); }}
        public DailyCheckListData()
        {
            // The gift list for the login month; when none exists Adjust is skipped, and Apply
            // still passes the null list on.
            data  = DailyGiftTBL.GetDataList(loginMonth);
            if(data != null)
                data.Adjust( loginCount );
        }
        override public void Apply(UIBase page)
        {
            var pageDaily = page as DailyCheckUI;

            // Pages that are not a DailyCheckUI are ignored.
            if(pageDaily == null)
                return;

            pageDaily.Apply(loginMonth, loginCount, data, firstOpen, true);
        }
    }



    public DailyCheckBoxUI  ui{ get; private set; }



    void Setup(DailyCheckBoxUI ui, DailyCheckBoxTapType type)
    {
        this.ui                     = ui;

        if(ui != null)
        {
            ui.onClickClose             = OnClickClose;
            ui.onClickToggle            = OnClickToggle;
            ui.onClickAddAtendance    = OnClickAddAtendance;

            // A userCase of 0 shows the tabs in their off state and forces toggle 0, ignoring the
            // requested type; any other value shows them on and selects that type.
            if(Singleton<UserBase>.Inst.newDailyData.userCase == 0)
            {
                ui.SetTapState(false);
                ui.SetToggle( 0 );
            }
            else
            {
                ui.SetTapState(true);
                ui.SetToggle( (int)type );
            }
        }

        // Registered on every Setup. OnClickClose removes it, and so does the cancel branch of
        // OnShopPopup.
        string key      = "RefreshDia";
        RefreshType rt  = RefreshType.Dia;
        RefreshUI.Register(key, rt, ()=>MainTopUI.RefreshMyMoney());
    }

    public void OnClickClose()
    {
        RefreshUI.Remove("RefreshDia");
        RefreshUI.Remove("DailyUIOpen");
        // With inst cleared, Adjust_CheckElement and Adjust_NewDailyMission do nothing until Open
        // runs again.
        inst = null;
        UIUtil.SetActive(ui, false);
    }

    public void OnClickToggle(int type)
    {
        var tapType = (DailyCheckBoxTapType)type;
        
        switch(tapType)
        {
        // Only this tab gets page data, rebuilt on each toggle. Values outside these five cases do
        // nothing.
        case DailyCheckBoxTapType.DailyCheck:               ui.SetPage(type, new DailyCheckListData()    );  break;
        case DailyCheckBoxTapType.Accumulate_Attend:        ui.SetPage(type, null                        );  break;
        case DailyCheckBoxTapType.NewDailyCheck:            ui.SetPage(type, null                        );  break;
        case DailyCheckBoxTapType.Event_1:                  ui.SetPage(type, null                        );  break;
        case DailyCheckBoxTapType.Event_2:                  ui.SetPage(type, null                        );  break;
        }
    }

    public void OnClickAddAtendance(int cost)
    {
        DailyData myData = Singleton<UserBase>.Inst.dailyData;

        // With a cost of 100 and 150 cash, this branch runs. With 50 cash, the else branch offers
        // the shop instead.
        if(Singleton<UserBase>.Inst.GetMoney( E_GAME_MONEY.eGM_CASH) >= cost)
        {
            // If CheckAddDay returns true, only a timed message is shown.
            if( myData.CheckAddDay())
            {
                MessageUI.Active( 936026, 2.0f, true, false );
                return;
            }

            string strContent = Manage.Utility.GetString(936025);
            MessageBoxUI.Open( MsgType.OkCancel, OnClick_AddCheckOk, NotiType.Question,
                                Manage.Utility.GetString(936006), strContent, null, null, cost );


            // When the shop closes, ReOpenByRefreshUI calls Show to bring this popup back.
            RefreshUI.Register("Shop_Close", RefreshType.Shop_Close, ReOpenByRefreshUI);
        }
        else
            MessageBoxUI.Open( MsgType.OkCancel, OnShopPopup, NotiType.Question, 936006, 936022, 0, 0, cost );
    }

    public void OnClick_AddCheckOk(MsgID id)
    {

    }

    public void OnShopPopup(MsgID id)
    {
        // Ok closes the popup and opens the shop. Any other answer only drops the currency
        // refresh.
        if(MsgID.Ok == id)
        {
            Close();
            ShopPopUp.Open( 6 );
        }
        else
            RefreshUI.Remove("RefreshDia");
    }

    void ReOpenByRefreshUI()
    {
        Show();
    }



    static public DailyCheckBox     inst            { get; private set; }

    static public DailyCheckBox     Open(DailyCheckBoxTapType type = DailyCheckBoxTapType.DailyCheck)
    {
        // A null UI means no controller is built, inst stays as it was, and null is returned.
        DailyCheckBoxUI ui = MainUI.ActiveUI<DailyCheckBoxUI>(UI.DailyCheckBox, new UIResc("UI/DailyCheckBox/DailyCheckBox"), true, false);

        if(ui != null)
        {
            var checkBox    = new DailyCheckBox();
            checkBox.Setup(ui, type);
            inst            = checkBox;

            return checkBox;
        }
        return null;
    }

    static public void              Show()
    {
        // Reactivates an existing UI. If none exists, Open builds a new controller on the daily
        // check tab.
        var ui = MainUI.GetUI<DailyCheckBoxUI>(UI.DailyCheckBox);

        if(ui == null)
        {
            DailyCheckBox.Open(DailyCheckBoxTapType.DailyCheck);
            return;
        }
        ui.SetActive(true);
    }

    static public void              Close()
    {
        MainUI.InactiveUI<DailyCheckBoxUI>(UI.DailyCheckBox);
    }


    /// <summary>
    /// Both forward to the current controller's UI and do nothing when inst is null.
    /// </summary>
    static public void Adjust_CheckElement(int day = 0)
    {
        if(inst != null)
            inst.ui.AdjustCheck(day);
    }

    static public void Adjust_NewDailyMission(int missionStep, int recvRewardCnt)
    {
        if(inst != null)
            inst.ui.AdjustNewDailyMission(missionStep, recvRewardCnt);
    }
}
