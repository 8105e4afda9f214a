/*
 * Topbar piece that shows the versus season title, the time until the next refresh, the ticket
 * count with its refill time, and a friend button. Init fills the fixed titles from string-table
 * ids. ApplyDateInfo and ApplyTicketInfo fill the changing labels from a VersusDescInfo. The
 * public UpdateTime lets a caller set the countdown from split values. OnClickFriend loads the
 * friend scene.
 */
using UnityEngine;

/// <summary>
/// Description : 메인화면 대전 정보 조각들 (Topbar UI 의 일부 조각)
/// </summary>
public class VersusTopbarBoxUI : UIBase
{
    [SerializeField]
    UILabel label_DateTitle;
    [SerializeField]
    UILabel Label_RefreshTitle;
    [SerializeField]
    UILabel label_TimeSec;
    [SerializeField]
    UILabel label_TimeMinute;
    [SerializeField]
    UILabel label_TimeHour;
    [SerializeField]
    UILabel label_TicketTitle;
    [SerializeField]
    UILabel label_TicketCount;
    [SerializeField]
    GameObject go_TimeGroup;

    [SerializeField]
    UILabel label_TicketTime;

    [SerializeField]
    UILabel label_Friend;

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    void SetDefaultUI()
    {
        UIUtil.SetLabel(Label_RefreshTitle, 912003);      // 다음 갱신 시간
        UIUtil.SetLabel(label_TicketTitle, 912008);       // 보유 중인 티켓
        UIUtil.SetLabel(label_Friend, 912200);            // 친구
    }


	#region ApplyData
    public void ApplyDateInfo(VersusDescInfo vsDescInfo)
    {
        System.DateTime dtNow = System.DateTime.Now;
        // The year comes from the local clock, and the season number comes from the info object.
        UIUtil.SetLabel(label_DateTitle, string.Format(Manage.Utility.GetString(912002), dtNow.Year, vsDescInfo.seasonNo));      // {0}년 {1}차 시즌
        UpdateTime(vsDescInfo.seasonExpireTime.remainTime);
    }

    public void ApplyTicketInfo(VersusDescInfo vsDescInfo, bool bActive = true)
    {
        UIUtil.SetLabel(label_TicketCount, string.Format("{0} / {1}", vsDescInfo.ticketCount, Versus.Utility.maxTicketCount));      // {0} / {1}
        // Whole minutes are shown with seconds padded to two digits, so 5 min 7 s shows "5:07".
        // Minutes are never split into hours, so 75 minutes shows "75:00".
        UIUtil.SetLabel(label_TicketTime, string.Format("다음 충전 시간 ( {0}:{1:00} )", (int)vsDescInfo.ticketRefillTime.totalMinutes, vsDescInfo.ticketRefillTime.seconds));      // 다음 충전 시간 ( {0}:{1:00} )
        // bActive shows or hides the time group, and it defaults to shown.
        go_TimeGroup.SetActive(bActive);
    }
	#endregion

    void UpdateTime(System.TimeSpan dt)
    {
        UIUtil.SetLabel(label_TimeSec, string.Format(Manage.Utility.GetString(912004), dt.Seconds));

        UIUtil.SetLabel(label_TimeMinute , string.Format(Manage.Utility.GetString(912005), dt.Minutes));

        // Above 24 hours the hour label uses days plus leftover hours: 30 h 15 m gives 1 day, 6
        // hours, and 15 minutes in its own label. Exactly 24 h takes the else branch and shows 24
        // hours.
        if (dt.TotalHours > 24)
        {
            UIUtil.SetLabel(label_TimeHour , string.Format(Manage.Utility.GetString(912006), (int)dt.TotalDays,dt.Hours));
        }
        else
        {
            UIUtil.SetLabel(label_TimeHour, string.Format(Manage.Utility.GetString(912007), (int)dt.TotalHours));
        }
    }

    /// <summary>
    /// Takes already split values and always uses the hours-only format, with no day form, so a
    /// caller passing 30 shows 30 hours.
    /// </summary>
    public void UpdateTime(int hour, int minute, int second)
    {
        UIUtil.SetLabel(label_TimeSec, string.Format(Manage.Utility.GetString(912004), second));
        UIUtil.SetLabel(label_TimeMinute, string.Format(Manage.Utility.GetString(912005), minute));
        UIUtil.SetLabel(label_TimeHour, string.Format(Manage.Utility.GetString(912007), hour));
    }
	#region Events
    public void OnClickFriend()
    {
        AppScene.Load(SceneType.FriendScene);
    }
	#endregion
}
