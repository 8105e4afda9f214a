/*
 * Fills the homerun info panel. Init sets the fixed captions once. ApplyBaseInfo then caches the
 * manager's base info and fills the date, event and ticket groups from it. The date and event
 * groups both split a remaining TimeSpan into second, minute and hour labels, and past 24 hours
 * the hour label switches to a day-and-hour format. The date and ticket methods return early until
 * ApplyBaseInfo has stored a non-null base info; the event group instead reads the special ball
 * info from the HomerunManager singleton.
 */
using UnityEngine;

public class HomerunBaseInfoUI : UIBase
{
	//날짜 그룹
	[SerializeField]
	UILabel			label_DateTitle;
	[SerializeField]
	UILabel			label_RefreshDesc;
	[SerializeField]
	UILabel			label_RefreshTimeSec;
	[SerializeField]
	UILabel			label_RefreshTimeMin;
	[SerializeField]
	UILabel			label_RefreshTimeHour;

	//티켓 그룹
	[SerializeField]
	UILabel			label_TicketTitle;
	[SerializeField]
	UILabel			label_TicketCountInfo;
	[SerializeField]
	UIButton		btn_ChargeTicket;

	//기본 상태 그룹
	[SerializeField]
	UILabel			label_BaseDesc;
	[SerializeField]
	UILabel			label_RewardDesc;	// 보상보너스 변경 안내 문구 추가
	
	//이벤트 상황 그룹
	[SerializeField]
	GameObject		go_EventGroup;
	[SerializeField]
	UILabel			label_EventDesc;
	[SerializeField]
	UILabel			label_EventRemainTitle;
	[SerializeField]
	UILabel			label_EventTimeSec;
	[SerializeField]
	UILabel			label_EventTimeMin;
	[SerializeField]
	UILabel			label_EventTimeHour;


	/// <summary>
	/// Set by ApplyBaseInfo. It is null before that or when the manager returned none, and while
	/// null the date and ticket methods return early.
	/// </summary>
	Homerun.BaseInfo		baseInfo = null;

	public override void Init()
	{
		base.Init();

		// The event group starts hidden here, and only ApplyEventGroupInfo shows it again.
		SetDefaultUI();
	}
	public override void Clear()
	{
		base.Clear();
	}


	//====================================================================================
	// Private Methods.
	//====================================================================================

	void SetDefaultUI()
	{
		// 날짜 그룹
		UIUtil.SetLabel(label_RefreshDesc, 914007);

		// 티켓 그룹
		UIUtil.SetLabel(label_TicketTitle, 914008);

		// 기본 상태 그룹
		UIUtil.SetLabel(label_BaseDesc, 914011);
		UIUtil.SetLabel(label_RewardDesc, 914042);	// 보상보너스 변경 안내 문구 추가

		// 이벤트 상황 그룹
		go_EventGroup.SetActive(false);
		UIUtil.SetLabel(label_EventRemainTitle, 931018);
	}

	public void ApplyBaseInfo(HomerunManager hMgr)
	{
		baseInfo = hMgr.GetBaseInfo();
		// On null nothing is cleared, so the labels keep whatever they last showed.
		if (baseInfo == null) return;

		ApplyDateGroupInfo();
		ApplyEventGroupInfo();
		ApplyTicketGroupInfo();
	}
	public void ApplyDateGroupInfo()
	{
		if (baseInfo == null) return;

		var now = System.DateTime.Now;
		// The year comes from the local clock and the week index from the cached base info, both
		// passed into one format string.
		UIUtil.SetLabel(label_DateTitle, string.Format(Manage.Utility.GetString(912101), now.Year, baseInfo.weeklyIndex));

		UpdateDateGroupTime(baseInfo.rankRemainTime.remainTime);
	}
	private void UpdateDateGroupTime(System.TimeSpan dt)
	{
		// A zero or negative remaining time prints 0 in all three labels instead of negative
		// components.
		if (dt.TotalSeconds <= 0d)
		{
			UIUtil.SetLabel(label_RefreshTimeSec, string.Format(Manage.Utility.GetString(912028), 0));
			UIUtil.SetLabel(label_RefreshTimeMin, string.Format(Manage.Utility.GetString(912029), 0));
			UIUtil.SetLabel(label_RefreshTimeHour, string.Format(Manage.Utility.GetString(912031), 0));
		}
		else
		{
			UIUtil.SetLabel(label_RefreshTimeSec, string.Format(Manage.Utility.GetString(912028), dt.Seconds));
			UIUtil.SetLabel(label_RefreshTimeMin, string.Format(Manage.Utility.GetString(912029), dt.Minutes));
			// Example: 1 day 3h 20m 5s has TotalHours 27.3, so the else branch shows 1 and 3 in
			// the day/hour format. Exactly 24h still takes this branch and shows 24. The minute
			// and second labels show 20 and 5 in either branch.
			if (dt.TotalHours <= 24)  // 1일 전 까지는 시분초
			{
				UIUtil.SetLabel(label_RefreshTimeHour, string.Format(Manage.Utility.GetString(912031), (int)dt.TotalHours));
			}
			else    // 1일전 부터는(>24h) 일/시 표기
			{
				UIUtil.SetLabel(label_RefreshTimeHour, string.Format(Manage.Utility.GetString(912030), (int)dt.TotalDays, dt.Hours));
			}
		}
	}
	/// <summary>
	/// This overload writes the caller's values as given, with no zero clamp and no day format.
	/// </summary>
	public void UpdateDateGroupTime(int hour, int minute, int second)
	{
		UIUtil.SetLabel(label_RefreshTimeSec, string.Format(Manage.Utility.GetString(912028), second));
		UIUtil.SetLabel(label_RefreshTimeMin, string.Format(Manage.Utility.GetString(912029), minute));
		UIUtil.SetLabel(label_RefreshTimeHour, string.Format(Manage.Utility.GetString(912031), hour));
	}
	public void ApplyEventGroupInfo()
	{
		// The info comes from the singleton, not from the manager passed to ApplyBaseInfo.
		var specialInfo = Singleton<HomerunManager>.Inst.GetSpecialBallInfo();

		if (specialInfo == null)
		{
			// With no special info, the event group and the reward label keep their current
			// visibility.
			return;
		}

		if (specialInfo.isActiveEvent)	// 이벤트중 : 이벤트 라벨 보이기 & 시간정보 갱신
		{
			go_EventGroup.SetActive(true);
            UIUtil.SetLabel(label_EventDesc, specialInfo.eventDesc);
            
			// 보상보너스 라벨 안보이기 (문구 겹침 문제)
			label_RewardDesc.gameObject.SetActive(false);

			UpdateEventGroupTime(specialInfo.eventRemainTime.remainTime);
		}
		else
		{
			go_EventGroup.SetActive(false);
			// The reward label and the event group are shown alternately, so the reward label is
			// restored whenever no event is active.
			label_RewardDesc.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Uses the same zero clamp and 24-hour switch as UpdateDateGroupTime, applied to the event
	/// labels.
	/// </summary>
	private void UpdateEventGroupTime(System.TimeSpan dt)
	{
		if (dt.TotalSeconds <= 0d)
		{
			UIUtil.SetLabel(label_EventTimeSec, string.Format(Manage.Utility.GetString(912028), 0));
			UIUtil.SetLabel(label_EventTimeMin, string.Format(Manage.Utility.GetString(912029), 0));
			UIUtil.SetLabel(label_EventTimeHour, string.Format(Manage.Utility.GetString(912031), 0));
		}
		else
		{
			UIUtil.SetLabel(label_EventTimeSec, string.Format(Manage.Utility.GetString(912028), dt.Seconds));
			UIUtil.SetLabel(label_EventTimeMin, string.Format(Manage.Utility.GetString(912029), dt.Minutes));
			if (dt.TotalHours <= 24)
			{
				UIUtil.SetLabel(label_EventTimeHour, string.Format(Manage.Utility.GetString(912031), (int)dt.TotalHours));
			}
			else
			{
				UIUtil.SetLabel(label_EventTimeHour, string.Format(Manage.Utility.GetString(912030), (int)dt.TotalDays, dt.Hours));
			}
		}
	}
	public void ApplyTicketGroupInfo()
	{
		if (baseInfo == null) return;

		int myTicketCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket);
		int playableFreeTicketCount = baseInfo.freeTicketCount;

		// 티켓 정보 (현재 보유 1회 기본 제공 - 최대 기본 제공 5)
		string strTicketCount = string.Format(Manage.Utility.GetString(914010), myTicketCount + playableFreeTicketCount, 5);

		UIUtil.SetLabel(label_TicketCountInfo, strTicketCount);
	}
}
