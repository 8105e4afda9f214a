/*
 * Shows a club member's daily points for the current and previous week, split into acquisition and
 * donation, alongside a member control item. The static Open activates the popup through MainUI
 * and calls Apply. Apply sets the frame text, stores the member, and passes the weekly infos to
 * every WeekInfo box. Each box resets itself to zero and then fills in the value for its
 * configured day. Init resets every box and wires the control item's callback; each choice that
 * callback handles sends a request or opens another box, then hides this popup.
 */
using UnityEngine;
using System;
using System.Text;
using Net;
using Club;

public class ClubDetailMemberInfoBoxUI : UIBase
{
    /// <summary>
    /// One weekday slot, configured in the inspector by which value it shows, which weekday it
    /// covers and which week's list it reads.
    /// </summary>
    [System.Serializable]
    public class WeekInfo
    {
        [SerializeField] UILabel    label_Point;
        [SerializeField] UILabel    label_WeekName;

        [SerializeField] UIType     uiType;
        [SerializeField] DayOfWeek  dayOfWeek;
        [SerializeField] WeekType   weekType;

        public enum UIType
        {
            Acquistion,
            Donation,
        }

        public enum WeekType
        {
            Current,
            Previous
        }

        public void Init()
        {
            Reset();
        }

        /// <summary>
        /// Apply calls this first, so a box with no matching entry shows zero rather than a value
        /// left over from the member shown before.
        /// </summary>
        public void Reset()
        {
            UIUtil.SetLabel(label_WeekName, GetWeekName(dayOfWeek));
            UIUtil.SetLabel(label_Point, Manage.Utility.GetMoneyText(0));
        }

        public void Apply(Net.GProtocol.MemberWeeklyInfos infos)
        {
            Reset();

            if (infos == null)
                return;

            // For a current-week box, a null or empty current list leaves the zero from Reset in
            // place.
            if (weekType == WeekType.Current && null == infos.currWeeklyInfo)
                return;

            if (weekType == WeekType.Current && 0 >= infos.currWeeklyInfo.Count)
                return;

            // Only one week's list is read per box. A box for the previous week does not depend
            // on the current-week list.
            if (weekType == WeekType.Current)
            {
                // The first entry whose day matches wins, and later duplicates are ignored. For
                // example, a Wednesday box given Monday and Wednesday entries shows the Wednesday
                // value; given only Monday, it stays at zero.
                foreach(var info in infos.currWeeklyInfo)
                {
                    if (info.dayOfWeek != dayOfWeek)
                        continue;

                    UIUtil.SetLabel(label_Point, Manage.Utility.GetMoneyText(GetPoint(info)));
                    return;
                }
                return;
            }

            // A previous-week box reads only prevWeeklyInfo; a null or empty list leaves zero.
            if (null == infos.prevWeeklyInfo)
                return;

            if (0 < infos.prevWeeklyInfo.Count)
            {
                foreach (var info in infos.prevWeeklyInfo)
                {
                    if (info.dayOfWeek != dayOfWeek)
                        continue;

                    UIUtil.SetLabel(label_Point, Manage.Utility.GetMoneyText(GetPoint(info)));
                    return;
                }
            }
        }

        /// <summary>
        /// Picks the field from the box's uiType: Acquistion gives accExp and Donation gives
        /// donate. Any other value gives 0.
        /// </summary>
        private long GetPoint(Net.GProtocol.MemberWeeklyInfo info)
        {
            UIType uiType = this.uiType;
            switch(uiType)
            {
                case UIType.Acquistion:
                    return info.accExp;

                case UIType.Donation:
                    return info.donate;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps the weekday to a localized string id. The default case only covers a value cast
        /// outside the seven defined days, and it leaves the label empty.
        /// </summary>
        private string GetWeekName(DayOfWeek week)
        {
            switch(week)
            {
                case DayOfWeek.Monday:      return Manage.Utility.GetString(970321);
                case DayOfWeek.Tuesday:     return Manage.Utility.GetString(970322);
                case DayOfWeek.Wednesday:   return Manage.Utility.GetString(970323);
                case DayOfWeek.Thursday:    return Manage.Utility.GetString(970324);
                case DayOfWeek.Friday:      return Manage.Utility.GetString(970325);
                case DayOfWeek.Saturday:    return Manage.Utility.GetString(970326);
                case DayOfWeek.Sunday:      return Manage.Utility.GetString(970327);
                default:                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Holds the two sets of weekday boxes, one for acquired points and one for donations, and
    /// forwards calls to each of them.
    /// </summary>
    [System.Serializable]
    public class WeeksUI
    {
        [SerializeField] WeekInfo[] pointInfos;
        [SerializeField] WeekInfo[] donateInfos;

        /// <summary>
        /// A null array is skipped, so a set left unassigned in the inspector does not stop the
        /// other set from resetting.
        /// </summary>
        public void Init()
        {
            if(null != pointInfos)
            {
                var arr = pointInfos;
                for (int i = 0; i < arr.Length; ++i)
                {
                    WeekInfo info = arr[i];
                    info.Init();
                }
            }

            if(null != donateInfos)
            {
                var arr2 = donateInfos;
                for (int k = 0; k < arr2.Length; ++k)
                {
                    WeekInfo info = arr2[k];
                    info.Init();
                }
            }
        }

        /// <summary>
        /// Every box gets the same infos, and each picks its own week and day from them.
        /// </summary>
        public void Apply(Net.GProtocol.MemberWeeklyInfos infos)
        {
            var arr = pointInfos;
            for (int i = 0; i < arr.Length; ++i)
            {
                WeekInfo info = arr[i];
                info.Apply(infos);
            }

            var arr2 = donateInfos;
            for (int k = 0; k < arr2.Length; ++k)
            {
                WeekInfo info = arr2[k];
                info.Apply(infos);
            }
        }
    }

    /// <summary>
    /// Null-checked in SetBoxFrame, so the popup still works without a frame.
    /// </summary>
    [SerializeField] ClubBoxBaseFrameUI     uiBoxFrame;
    [SerializeField] ClubMemberControllItemUI   myUserItem;
    [SerializeField] WeeksUI                weekItems;

    /// <summary>
    /// Set by SetUserItem during Apply. OnMemeberControll reads it to name the target of each
    /// member action.
    /// </summary>
    public Club.User user { get; private set; }

    //------------------------------------------------------------------------------
    // <summary>
    // 초기화.
    // </summary>
    public override void Init()
    {
        base.Init();

        myUserItem.Init();
        // Routes the member item's menu choices to this popup.
        myUserItem.onControll   = OnMemeberControll;

        weekItems.Init();

        SetStaticUI();
    }

    //------------------------------------------------------------------------------
    // <summary>
    // 나가기
    // </summary>
    public override bool Shuts()
    {
        // Plays the cancel sound, then hides the registered instance through the static Close. It
        // returns true.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        Close();
        return true;
    }

    //------------------------------------------------------------------------------
    // <summary>
    // 정적인 UI 설정
    // </summary>
    private void SetStaticUI()
    {
        // Each label is found by its child name under this transform and given a fixed string id.
        // Nothing here depends on the member.
        UIUtil.SetLabel(this.transform, "LabelTitle", 970319);
        UIUtil.SetLabel(this.transform, "LabelCancel", 970320);
        UIUtil.SetLabel(this.transform, "LabelOk", 970328);

        UIUtil.SetLabel(this.transform, "LabelWeeklyTitle", 970329);
        UIUtil.SetLabel(this.transform, "LabelWeekDay", 970328);
        UIUtil.SetLabel(this.transform, "LabelDailyTitle", 970329);
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// 요청한 정보를 설정한다.
    /// </summary>
    public void Apply(Net.GProtocol.MemberWeeklyInfos infos)
    {
        // infos.user is read first, so infos must not be null here. The frame and user item are
        // set before the weekly boxes are filled.
        SetBoxFrame(infos.user);
        SetUserItem(infos.user);
        weekItems.Apply(infos);
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// 박스 프레임 요청
    /// </summary>
    /// <param name="_user"></param>
    public void SetBoxFrame(Club.User _user)
    {
        // Sets fixed title and button text ids only when a frame is assigned.
        if (null != uiBoxFrame)
        {
            uiBoxFrame.SetTitle(970302);
            uiBoxFrame.SetCancelButtonName(900082);
            uiBoxFrame.SetOKButtonName(970330);
        }
    }

    //		------------------------------------------------------------------------------
    /// <summary>
    /// 유저 정보
    /// </summary>
    public void SetUserItem(Club.User _user)
    {
        // 유저 정보 설정
        user = _user;

        // Refreshes the control item with the stored member, so its menu acts on the same member
        // as the handlers below.
        myUserItem.Apply(user);
    }
    //------------------------------------------------------------------------------
    public void OnClose()
    {
        // Hides the popup rather than destroying it, so the next Open can reuse the instance.
        SetActive(false);
    }

    //		------------------------------------------------------------------------------
    /// <summary>
    /// 단원 관리 메뉴
    /// </summary>
    private void OnMemeberControll(ClubMemberControllMenuType type, int userKey)
    {
        // Each handled choice acts on the stored user and then hides this popup. Withdraw hides it
        // only after Ok, and menu types not listed here do nothing.
        switch (type)
        {
            // 정보보기
            case ClubMemberControllMenuType.Detail:
            // 라인업 보기
            case ClubMemberControllMenuType.LineupView:
                {
                    // Detail and LineupView both request the member's lineup, with divisionNo
                    // narrowed to a byte.
                    if (user != null)
                        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(user.userKey, (byte)user.divisionNo);
                    OnClose();
                }
                break;

            // 탈퇴
            case ClubMemberControllMenuType.Withdraw:
                {
                    string strMsg = Manage.Utility.GetStringFormat(970332, user.userName);
                    // The table value is added as a second line of the message only when it is
                    // positive. A value of 0 leaves just the confirmation text.
                    float tollPoint = ClubDefineTBL.GetData(ClubDefine.DailyKick_CP);
                    if (0f < tollPoint)
                        strMsg = string.Format("{0}\n{1}", strMsg, Manage.Utility.GetStringFormat(970261, tollPoint));
                    // Only Ok expels the member and hides the popup; Cancel leaves it open.
                    MessageBoxUI.Open(MsgType.OkCancel, strMsg, (MsgID msgID) =>
                    {
                        if (msgID == MsgID.Ok)
                        {
                            ClubInterface.OnClubMemberExpel(user.userKey);
                            OnClose();
                        }
                    });
                }
                break;

            // 임명권한 설정
            case ClubMemberControllMenuType.ModifyAuth:
                {
                    // Hands the stored member to the authority box, then hides this one.
                    ClubMemberAuthBoxUI.SetInfo setInfo = new ClubMemberAuthBoxUI.SetInfo();
                    setInfo.user = user;
                    ClubMemberAuthBoxUI.Open(setInfo);
                    OnClose();
                }
                break;

            // 친구 요청
            case ClubMemberControllMenuType.FriendRequest:
                {
                    Net.GProtocol.OnSend_R_FRIEND_REQUEST(user.userName);
                    OnClose();
                }
                break;

            case ClubMemberControllMenuType.FriendVersus:
                {
                    // Sends an exercise invite using both the key and the name of the stored
                    // member.
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(user.userKey, user.userName);
                    OnClose();
                }
                break;
        }
    }

    #region Static Method
    /// <summary>
    /// Activates or creates the popup from the prefab path and fills it only if an instance came
    /// back. The returned value can be null.
    /// </summary>
    static public ClubDetailMemberInfoBoxUI Open(Net.GProtocol.MemberWeeklyInfos infos)
    {
        ClubDetailMemberInfoBoxUI ui = MainUI.ActiveUI<ClubDetailMemberInfoBoxUI>(UI.ClubDetailMemberInfoBoxUI, new UIResc("02.UI_Prefab/10.Contents/06.Club/04.Popup/UI_ClubDetailMemberInfoBox"), true, false);
        if(null != ui)
        {
            ui.Apply(infos);
        }
        return ui;
    }

    /// <summary>
    /// Looks up the registered instance and hides it. It does nothing if none is found.
    /// </summary>
    static public void Close()
    {
        ClubDetailMemberInfoBoxUI ui = MainUI.GetUI<ClubDetailMemberInfoBoxUI>(UI.ClubDetailMemberInfoBoxUI);
        if(null != ui)
        {
            ui.OnClose();
        }
    }

    #endregion
}
