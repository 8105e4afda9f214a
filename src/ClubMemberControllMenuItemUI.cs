/*
 * Represents one entry of a member's control menu, bound to a single ClubMemberControllMenuType
 * set in the inspector. Init hooks the child button to OnControll and sets the entry's label from
 * that type. Apply shows or hides the entry by running the rule for the type against the viewer
 * (baseInfo) and the listed member (user). A click raises onControll with the entry's type, which
 * the menu UI relays upward.
 */
using System;
using Club;
using UnityEngine;

public class ClubMemberControllMenuItemUI : UIBase
{
    /// ↑ After unifying class names ↑ ///



    public System.Action<ClubMemberControllMenuType> onControll;


    [SerializeField]
    private UILabel label_Name;

    
    /// <summary>
    /// Read by Init for the label and by every Apply for visibility; the label is set only in Init,
    /// so changing the type later leaves the old name showing.
    /// </summary>
    public ClubMemberControllMenuType controllType;


    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        UIButtonEx btn = GameObjectUtil.FindChildInComponent<UIButtonEx>(transform);
        if (btn != null)
        {
            // Clearing first keeps repeated Init calls from registering OnControll more than once
            // on the same button.
            btn.onClick.Clear();
            EventDelegate.Add(btn.onClick, OnControll);
        }

        SetName();
    }

    private Club.User myInfo { get { return Singleton<ClubManager>.Inst.myMemberInfo; } }


    /// <summary>
    /// 해당 아이템 활성화 여부 세팅
    /// </summary>
    public void Apply(Club.User baseInfo, Club.User user)
    {
        SetActive(IsCheckActive(baseInfo, user));
    }


    /// <summary>
    /// 각 메뉴타입 별 예외처리
    /// </summary>
    private bool IsCheckActive(Club.User baseInfo, Club.User user)
    {
        // Detail and LineupView are always shown; any type not listed falls through to false and
        // stays hidden.
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail:         return true;
            case ClubMemberControllMenuType.LineupView:     return true;
            case ClubMemberControllMenuType.Withdraw:       return IsWithdraw(baseInfo, user);
            case ClubMemberControllMenuType.ModifyAuth:     return IsModifyAuth(baseInfo, user);
            case ClubMemberControllMenuType.FriendRequest:  return IsFriendRequest(baseInfo, user);
            case ClubMemberControllMenuType.FriendVersus:   return IsFriendVersus(baseInfo, user);
        }

        return false;
    }


    /// <summary>
    /// 탈퇴 가능 아지
    /// </summary>
    private bool IsWithdraw(Club.User baseInfo, Club.User user)
    {
        // Acting on oneself is never allowed, and this check comes before the null and rank
        // checks.
        if (IsEqualsInfo(baseInfo, user))
            return false;

        if (baseInfo == null)
            return false;


        // A viewer at authority level 0 can never withdraw anyone.
        if ((int)baseInfo.authLevel == 0)
            return false;


        // The viewer's level must be strictly lower in value than the target's: viewer 1 against
        // target 2 passes on to the permission check, while 2 against 2 or 3 against 2 returns
        // false.
        if ((int)baseInfo.authLevel >= (int)user.authLevel)
            return false;


        // A suitable level is not enough on its own; the viewer's level must also grant the
        // withdraw permission.
        if (!Club.Utility.IsAuth(ClubAuthority.isWithdraw, baseInfo.authLevel))
            return false;

        return true;
    }


    /// <summary>
    /// 권한 수정 가능 여부
    /// </summary>
    private bool IsModifyAuth(Club.User baseInfo, Club.User user)
    {
        // Same sequence as IsWithdraw, differing only in the permission asked for at the end.
        if (IsEqualsInfo(baseInfo, user))
            return false;

        if (baseInfo == null)
            return false;


        if ((int)baseInfo.authLevel == 0)
            return false;


        if ((int)baseInfo.authLevel >= (int)user.authLevel)
            return false;


        if (!Club.Utility.IsAuth(ClubAuthority.isModifyAuth, baseInfo.authLevel))
            return false;

        return true;
    }


    /// <summary>
    /// 친구 신청 가능 여부
    /// </summary>
    private bool IsFriendRequest(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user))
            return false;

        if (user == null)
            return false;

        // Already being friends hides the request entry.
        if (user.isFriend)
            return false;

        return true;
    }


    /// <summary>
    /// 친구 대전 가능 여부
    /// </summary>
    private bool IsFriendVersus(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user))
            return false;

        if (user == null)
            return false;

        // A friend match needs the member to be both online and already a friend.
        if (!user.isLogin)
            return false;

        if (!user.isFriend)
            return false;

        return true;
    }


    /// <summary>
    /// 유저 정보 같은지
    /// </summary>
    private bool IsEqualsInfo(Club.User baseInfo, Club.User user)
    {
        // Returns false when either side is null, which leaves null handling to each caller's own
        // later checks.
        return baseInfo != null && user != null && baseInfo.userKey == user.userKey;
    }


    /// <summary>
    /// 이름 세팅
    /// </summary>
    private void SetName()
    {
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail:         UIUtil.SetLabel(label_Name, 970302); break;
            case ClubMemberControllMenuType.LineupView:     UIUtil.SetLabel(label_Name, 970303); break;
            case ClubMemberControllMenuType.Withdraw:       UIUtil.SetLabel(label_Name, 970304); break;
            case ClubMemberControllMenuType.ModifyAuth:     UIUtil.SetLabel(label_Name, 970305); break;
            case ClubMemberControllMenuType.FriendRequest:  UIUtil.SetLabel(label_Name, 970306); break;
            case ClubMemberControllMenuType.FriendVersus:   UIUtil.SetLabel(label_Name, 970307); break;
        }
    }


    /// <summary>
    /// 컨트롤 했을때
    /// </summary>
    public void OnControll()
    {
        if (onControll != null)
            onControll(controllType);
    }



}
