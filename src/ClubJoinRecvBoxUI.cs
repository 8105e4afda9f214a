/*
 * Shows a club's incoming join requests as a paged list and lets the user accept, reject or
 * inspect each applicant. Open shows the panel and Apply stores a SetInfo and rebuilds the list,
 * labels and page buttons. Main mode shows the list and Member mode shows one applicant's details;
 * closing from Member returns to Main instead of hiding the panel. Page moves, accepts, rejects
 * and lineup views are all sent as ClubInterface requests, and accepts and rejects are first
 * confirmed through an OK/Cancel message box. The static helpers act on the open instance and do
 * nothing when none is found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubJoinRecvBoxUI : UIBase
{
    [SerializeField] ClubBoxBaseFrameUI frame_BoxUI;
    [SerializeField] Unit.StringUIs unit_Strings;
    [SerializeField] GameObject go_MainGroup;
    [SerializeField] Unit.ScrollViewUI unit_ScrollView;
    [SerializeField] GameObject go_DetailGroup;
    [SerializeField] Unit.ClubMemberUI unit_MemberUI;
    [SerializeField] UILabel label_Introduce;
    [SerializeField] UILabel label_Page;
    [SerializeField] UIButtonEx button_Prev;
    [SerializeField] UIButtonEx button_Next;
    [SerializeField] UIButtonEx button_PageReject;

    /// <summary>
    /// Colour for the current page number in the page label; maxPageColor colours the page total.
    /// </summary>
    private UIColor curPageColor = new UIColor(230, 230, 230);
    private UIColor maxPageColor = new UIColor(130, 135, 153);

    // static

    public static ClubJoinRecvBoxUI Open(SetInfo setInfo)
    {
        var ui = MainUI.ActiveUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI, new UIResc(StringTable.ClubJoinRecvBoxResc), true, false);
        if (ui != null)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    public static void Refresh()
    {
        var ui = MainUI.GetUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI);
        if (ui != null)
        {
            // The waiting count is re-read first so the page clamp below uses the updated
            // total. For example, 15 waiting gives maxPageNO 2, so page index 1 is still
            // requested.
            ui.setInfo.waitingCount = Singleton<ClubManager>.Inst.joinRecvCount;
            // Keeps the current page, never below 0, unless it is now past the last page, in
            // which case the last page is requested instead. For example, pageNO 2 becomes 1.
            ui.setInfo.pageNO = Mathf.Max(0, Mathf.Min(ui.setInfo.pageNO, ui.setInfo.maxPageNO - 1));
            if ((ui.setInfo.pageNO + 1) <= ui.setInfo.maxPageNO)
            {
                ClubInterface.OnClubJoinRecvList(ui.setInfo.pageNO);
            }
        }
    }

    /// <summary>
    /// Returns the open panel's own SetInfo object rather than a copy, so changes to it affect the
    /// panel's next refresh; null when the panel isn't open.
    /// </summary>
    public static SetInfo GetSetInfo()
    {
        var ui = MainUI.GetUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI);
        if (ui != null)
        {
            return ui.setInfo;
        }
        return null;
    }

    public static void Close()
    {
        var ui = MainUI.GetUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI);
        if (ui != null)
        {
            ui.OnClose();
        }
    }

    // property

    SetInfo setInfo { get; set; }
    int startLength { get { return 5; } }
    Club.User selectedUser { get; set; }
    Mode curMode { get; set; }

    /// <summary>
    /// One expanded-menu flag per waitingUsers entry, matched by index. ApplyScrollView rebuilds it
    /// with every entry false.
    /// </summary>
    List<bool> isOpened { get; set; }

    public class SetInfo
    {
        /// <summary>
        /// Only read by ApplyPage, where it can disable Next even when the count-based page total
        /// says more pages remain.
        /// </summary>
        public bool isLastPage { get; set; }
        public int pageNO { get; set; }
        public int waitingCount { get; set; }
        public Club.Users waitingUsers;

        /// <summary>
        /// Assumes ten users per page and rounds up, so 21 waiting gives 3 pages. With no one
        /// waiting it still gives 1, so the label reads page 1 of 1.
        /// </summary>
        public int maxPageNO { get { return 0 < waitingCount ? Mathf.CeilToInt(waitingCount / 10f) : 1; } }
    }

    // Overrides

    public override void Init()
    {
        base.Init();
        if (unit_ScrollView != null)
        {
            unit_ScrollView.Init();
            unit_ScrollView.isEnableReset = false;
        }
    }

    public override void Clear()
    {
        unit_ScrollView.Clear();
        base.Clear();
    }

    public override bool Shuts()
    {
        // Goes through OnClose, so a back action in Member mode returns to the list and the panel
        // stays open.
        OnClose();
        return true;
    }

    // implements

    public void Apply(SetInfo setInfo)
    {
        // A null argument leaves the previous SetInfo and display unchanged.
        if (setInfo == null)
        {
            return;
        }

        this.setInfo = setInfo;
        RefreshUI();
    }

    public void RefreshUI()
    {
        // Any refresh drops back to the list view, even if a member's details were showing.
        ActiveMode(Mode.Main);

        ApplyMain();
        ApplyScrollView();
        ApplyStrings();
        ApplyPage();
    }

    void ApplyMain()
    {
        if (frame_BoxUI == null)
        {
            return;
        }

        frame_BoxUI.SetTitle(970119);
        frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);
    }

    void ApplyMember()
    {
        if (frame_BoxUI == null)
        {
            return;
        }

        // Needs selectedUser to be set, which OnIntroduce does before it switches to Member mode.
        frame_BoxUI.SetTitle(Manage.Utility.GetStringFormat(970137, new object[] { selectedUser.userName }));
        frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
        frame_BoxUI.SetOKButtonName(970139);
        frame_BoxUI.SetCancelButtonName(970138);

        if (unit_MemberUI != null)
        {
            unit_MemberUI.Apply(selectedUser);
        }

        if (label_Introduce != null)
        {
            UIUtil.SetLabel(label_Introduce, selectedUser.introduce, null);
        }
    }

    void ApplyStrings()
    {
        // Slot 0 carries the total waiting count; the other slots get fixed string-table ids.
        Unit.StringUIs.SetLabel(unit_Strings, 0, Manage.Utility.GetStringFormat(970120, new object[] { setInfo.waitingCount }));
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970121);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970046);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 970054);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 970141);
        Unit.StringUIs.SetLabel(unit_Strings, 5, 970057);
        Unit.StringUIs.SetLabel(unit_Strings, 6, 970058);
        Unit.StringUIs.SetLabel(unit_Strings, 7, 970256);
    }

    void ApplyPage()
    {
        if (label_Page != null)
        {
            // pageNO is zero-based but shown one-based. For example, pageNO 0 with 3 pages shows
            // "1" in the current colour and "3" in the total colour.
            var page = string.Format(StringTable.PageFormat, curPageColor.ToString(setInfo.pageNO + 1), setInfo.maxPageNO, maxPageColor.ToString());
            UIUtil.SetLabel(label_Page, page);
        }

        if (button_Prev != null)
        {
            UIUtil.SetButtonEnable(button_Prev, 0 < setInfo.pageNO);
        }

        if (button_Next != null)
        {
            // Both conditions must hold. For example, pageNO 1 with maxPageNO 2 disables Next
            // because index 2 would be past the last page.
            UIUtil.SetButtonEnable(button_Next, !setInfo.isLastPage && setInfo.pageNO + 1 < setInfo.maxPageNO);
        }

        if (button_PageReject != null)
        {
            // Enabled by the club-wide waiting count, although the bulk reject only sends the
            // users on the current page.
            UIUtil.SetButtonEnable(button_PageReject, 0 < setInfo.waitingCount);
        }
    }

    void ApplyScrollView()
    {
        if (unit_ScrollView != null)
        {
            unit_ScrollView.RemoveAll();

            if (setInfo.waitingUsers != null)
            {
                isOpened = new List<bool>();
                for (int i = 0; i < setInfo.waitingUsers.length; i++)
                {
                    isOpened.Add(false);
                }

                ClubJoinRecvListItemUI item;
                for (int i = 0; i < setInfo.waitingUsers.length; i++)
                {
                    item = unit_ScrollView.AddItem<ClubJoinRecvListItemUI>();

                    if (item != null)
                    {
                        item.onIntroduce = new Action<Club.User>(OnIntroduce);
                        item.onLineup = new Action<Club.User>(OnLineup);
                        item.onMenu = new Action<int, ClubJoinRecvListItemUI>(OnMenu);
                        item.onConfirm = new Action<int>(OnConfirm);
                        item.onReject = new Action<List<int>>(OnReject);

                        // Rows whose Apply returns false are removed from the list. isOpened still
                        // keeps a slot for them, so its indexes stay aligned with waitingUsers and
                        // not with the visible rows.
                        if (!item.Apply(setInfo.waitingUsers[i], isOpened[i]))
                        {
                            unit_ScrollView.RemoveItem<ClubJoinRecvListItemUI>(item);
                        }
                    }
                }
            }

            // Runs even when waitingUsers is null, so a list emptied by RemoveAll is also
            // repositioned.
            Reposition();
        }
    }

    void Reposition()
    {
        if (unit_ScrollView != null)
        {
            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }
    }

    void ActiveMode(Mode mode)
    {
        curMode = mode;
        if (go_MainGroup != null)
        {
            UIUtil.SetActive(go_MainGroup, mode == Mode.Main);
        }
        if (go_DetailGroup != null)
        {
            UIUtil.SetActive(go_DetailGroup, mode == Mode.Member);
        }

        if (unit_ScrollView != null)
        {
            unit_ScrollView.UpdatePosition();
        }

        if (mode == Mode.Main)
        {
            ApplyMain();
        }
        else if (mode == Mode.Member)
        {
            ApplyMember();
        }
    }

    public void OnClose()
    {
        switch (curMode)
        {
            case Mode.Member:
                // Leaving Member mode only switches back to the list; the panel stays visible.
                ActiveMode(Mode.Main);
                return;

            case Mode.Main:
            default:
                // Main mode, or any other mode, hides the whole panel.
                SetActive(false);
                return;
        }
    }

    public void OnClickNext()
    {
        // Only sends the page request and leaves pageNO unchanged; the shown page changes only
        // when a new SetInfo is passed to Apply.
        ClubInterface.OnClubJoinRecvList(setInfo.pageNO + 1);
    }

    public void OnClickPrev()
    {
        ClubInterface.OnClubJoinRecvList(setInfo.pageNO - 1);
    }

    public void OnClickConfirm()
    {
        // Acts on the applicant shown in Member mode.
        OnConfirm(selectedUser.userKey);
    }

    public void OnClickReject()
    {
        List<int> userKeys = new List<int>();
        userKeys.Add(selectedUser.userKey);
        OnReject(userKeys);
    }

    public void OnClickLineup()
    {
        OnLineup(selectedUser);
    }

    public void OnClickPageReject()
    {
        List<int> userKeys = new List<int>();
        // Collects only the users on the current page, so later pages need their own bulk reject.
        for (int i = 0; i < setInfo.waitingUsers.length; i++)
        {
            userKeys.Add(setInfo.waitingUsers[i].userKey);
        }

        OnReject(userKeys);
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    void OnConfirm(int userKey)
    {
        // Only an Ok answer sends the accept request; Cancel does nothing.
        MessageBoxUI.Open(MsgType.OkCancel, 970174, (msgID) =>
        {
            if (msgID == MsgID.Ok)
            {
                ClubInterface.OnUserJoinConfirm(userKey);
            }
        });
    }

    void OnReject(List<int> userKeys)
    {
        MessageBoxUI.Open(MsgType.OkCancel, 970175, (msgID) =>
        {
            if (msgID == MsgID.Ok)
            {
                ClubInterface.OnUserJoinReject(userKeys);
            }
        });
    }

    void OnLineup(Club.User user)
    {
        // divisionNo is cast to byte for the request.
        ClubInterface.OnUserLineup(user.userKey, (byte)user.divisionNo);
    }

    void OnIntroduce(Club.User user)
    {
        selectedUser = user;
        ActiveMode(Mode.Member);
    }

    void OnMenu(int userKey, ClubJoinRecvListItemUI item)
    {
        bool b = true;

        for (int i = 0; i < setInfo.waitingUsers.length; i++)
        {
            if (setInfo.waitingUsers[i].userKey == userKey)
            {
                // XOR with true flips the row's flag, so each menu click toggles it open or
                // closed. The row is found by a linear search on userKey, only the first match
                // changes, and an unknown key does nothing.
                isOpened[i] ^= b;
                item.ActiveButtonGroup(isOpened[i]);
                break;
            }
        }
    }

    enum Mode
    {
        Main,
        Member,
    }
}
