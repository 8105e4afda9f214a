/*
 * Drives the homerun header: a date title built from the year and weekly index, a countdown to the
 * ranking refresh split into hour, minute and second labels, and the ticket count. Init writes the
 * fixed titles. ApplyBaseInfo caches the manager's base info and then fills the date and ticket
 * parts. ApplyDateInfo and ApplyTicketInfo do nothing until that cache is set. The public
 * UpdateTime overload takes already split parts and uses its own string IDs.
 */
using System;
using UnityEngine;
using Unit;

public class HomerunTopInfoUI : UIBase
{
    [SerializeField] UILabel label_DateTitle;
    [SerializeField] UILabel label_RefreshTitle;
    [SerializeField] UILabel label_TimeSec;
    [SerializeField] UILabel label_TimeMinute;
    [SerializeField] UILabel label_TimeHour;

    [SerializeField] UILabel label_TicketTitle;
    [SerializeField] UILabel label_TicketCount;

    Homerun.BaseInfo baseInfo;

    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    void SetDefaultUI()
    {
        UIUtil.SetLabel(label_RefreshTitle, 914001);

        UIUtil.SetLabel(label_TicketTitle, 914002);
    }

    public void ApplyBaseInfo(HomerunManager hMgr)
    {
        baseInfo = hMgr.GetBaseInfo();

        if(baseInfo != null)
        {
            ApplyDateInfo();

            ApplyTicketInfo();
        }
    }

    public void ApplyDateInfo()
    {
        if(baseInfo == null) return;

        // The year comes from the local device clock, while the week index comes from the cached
        // base info.
        DateTime today = DateTime.Now;

        UIUtil.SetLabel(label_DateTitle, 
            string.Format(Manage.Utility.GetString(912002), today.Year, baseInfo.weeklyIndex));

        UpdateTime(baseInfo.rankRemainTime.remainTime);
    }

    void UpdateTime(TimeSpan dt)
    {
        UIUtil.SetLabel(label_TimeSec, string.Format(Manage.Utility.GetString(912004), dt.Seconds));//912004
        UIUtil.SetLabel(label_TimeMinute, string.Format(Manage.Utility.GetString(912005), dt.Minutes));//912005

        // Over 24 hours, the hour label shows whole days plus the hour remainder, so 1 day 3 h 5
        // min gives (1, 3). At exactly 24 h or below, it shows total hours, so 24 h 0 min gives 24
        // and 10 h 30 min gives 10.
        if(dt.TotalHours > 24)
        {
            UIUtil.SetLabel(label_TimeHour, string.Format(Manage.Utility.GetString(912006),  (int)dt.TotalDays, dt.Hours));//912006
        }
        else
        {
            UIUtil.SetLabel(label_TimeHour, string.Format(Manage.Utility.GetString(912007), (int)dt.TotalHours));//912007
        }
    }

    /// <summary>
    /// Values are shown as passed, with no normalising of minutes or seconds into larger units.
    /// </summary>
    public void UpdateTime(int hour, int minute, int second)
    {
        UIUtil.SetLabel(label_TimeSec, string.Format(Manage.Utility.GetString(912504), second));
        UIUtil.SetLabel(label_TimeMinute, string.Format(Manage.Utility.GetString(912505), minute));
        UIUtil.SetLabel(label_TimeHour, string.Format(Manage.Utility.GetString(912506), hour));
    }

    public void ApplyTicketInfo()
    {
        if(baseInfo == null) return;

        // The displayed count adds owned ticket items and free tickets, so 2 items and 1 free give
        // 3. A fixed 5 is passed as the second format argument.
        int itemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket);
        int freeCount = baseInfo.freeTicketCount;

        string text = string.Format(Manage.Utility.GetString(904502), 
            itemCount + freeCount, 5);

        UIUtil.SetLabel(label_TicketCount, text);
    }
}
