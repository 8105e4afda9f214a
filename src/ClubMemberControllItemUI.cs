/*
 * Shows one club member as a list row: the member unit with weekly and accumulated experience, the
 * rank, a last-login label and a per-row control menu. Init wires the menu once. Apply stores the
 * user, fills the labels and hands the viewer and the user to the menu, which decides which
 * actions are visible. A chosen action comes back through OnMenuControll, which adds the stored
 * user's key before raising onControll, so Apply must run before any action is picked.
 */
using System;
using UnityEngine;
using Club;

public class ClubMemberControllItemUI : UIBase
{
    /// ↑ After unifying class names ↑ ///

    public System.Action<ClubMemberControllMenuType, int> onControll;
    //해당 UserKey, 컨트롤 타입



    /// ↑ Global Variable ↑ ///



    public Unit.ClubMemberUI unit_ClubMember;
    public ClubMemberControllMenuUI uiControllMenu;


    [SerializeField]
    private UILabel label_memberRanking;
    [SerializeField]
    private UILabel label_LoginDate;


    /// ↑ Component ↑ ///


    private bool isInit;



    /// ↑ Save ↑ ///



    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    public Club.User currUser { get; private set; }



    /// ↑ property ↑ ///



    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        // The guard keeps the menu from being initialised and rewired a second time.
        if (isInit)
            return;

        base.Init();

        if (uiControllMenu != null)
        {
            uiControllMenu.Init();
            uiControllMenu.onControll = OnMenuControll;
        }

        SetStaticUI();

        isInit = true;
    }


    public void SetStaticUI()
    {
        UIUtil.SetLabel(label_memberRanking, 970300);
        UIUtil.SetLabel(label_LoginDate, 970301);
    }


    /// <summary>
    /// 멤버 정보 넣기
    /// </summary>
    public void Apply(Club.User myInfo, Club.User user)
    {
        currUser = user;
        unit_ClubMember.Apply(user);
        unit_ClubMember.SetUserExp(user.weekEXP, user.accExp);

        uiControllMenu.Apply(myInfo, user);
        SetMemberRanking(user);
        SetLoginDate(user);
    }


    /// <summary>
    /// 멤버 정보 넣기
    /// </summary>
    public void Apply(Club.User user)
    {
        // The viewer defaults to the club manager's own member info, which the menu uses to
        // compare identity and authority.
        Apply(clubMgr.myMemberInfo, user);
    }


    /// <summary>
    /// 멤버 랭킹 세팅
    /// </summary>
    private void SetMemberRanking(Club.User user)
    {
        // A rank of 0 or below counts as unranked and shows a constant string; a rank of 3 shows
        // "3".
        UIUtil.SetLabel(label_memberRanking, user.rank > 0 ? user.rank.ToString() : StringMgr.GetConst((int)ConstKeyCode.IDC_CLUB_NONE_RANK));
    }


    /// <summary>
    /// 접속 시간 세팅
    /// </summary>
    private void SetLoginDate(Club.User user)
    {
        // Logged-in users and a negative remaining-seconds value both get the fixed text; only the
        // remaining case formats elapsed time.
        if (user.isLogin || user.lastExpireTime.seconds < 0)
            UIUtil.SetLabel(label_LoginDate, 970066);
        else
            SetLoginDate(user.lastExpireTime);

        // The colour test is the exact negation of the branch above, so the first colour marks an
        // elapsed-time label and the second marks the fixed text.
        UIUtil.SetColor(label_LoginDate, !user.isLogin && user.lastExpireTime.seconds >= 0 ? new UIColor(130 / 255f, 135 / 255f, 154 / 255f) : new UIColor(0, 166 / 255f, 81 / 255f));
    }


    private void SetLoginDate(ExpireTimer expireTime)
    {
        // The checks run from the smallest unit up: hours 0 and minutes 45 shows 45 with the
        // minute format, hours 5 and days 0 shows 5 with the hour format, and days 2 shows 2 with
        // the day format.
        if (expireTime.hours < 1)
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(970064, expireTime.minutes));
            return;
        }

        if (expireTime.days < 1)
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(970063, expireTime.hours));
            return;
        }

        UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(970062, expireTime.days));
    }


    /// <summary>
    /// 컨트롤 메뉴 열때
    /// </summary>
    public void OnOpenControllMenu()
    {
        if (uiControllMenu == null)
            return;

        uiControllMenu.OnOpen();
    }


    /// <summary>
    /// 컨드롤 메뉴 닫을때
    /// </summary>
    public void OnCloseControllMenu()
    {
        if (uiControllMenu == null)
            return;

        uiControllMenu.OnClose();
    }


    /// <summary>
    /// 메뉴 컨트롤
    /// </summary>
    private void OnMenuControll(ClubMemberControllMenuType menuType)
    {
        if (onControll != null)
            onControll(menuType, currUser.userKey);
    }
}
