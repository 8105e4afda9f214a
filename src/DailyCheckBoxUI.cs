/*
 * Runs a tabbed daily check-in popup with five tabs: daily check, accumulated/continuous
 * attendance, new or returning-user check-in, a weekly event and a period event. The nested
 * RemainTime helper shows the countdown for the last three tabs. Init must run first; it labels
 * the tabs, initializes every content group and resets tapType. A tab choice reaches OnClickTap,
 * which stores tapType and raises onClickToggle; SetPage then shows only the matching group and
 * fills it. AdjustCheck and CloseCheck act on the stored tapType, and while the object is enabled
 * a coroutine refreshes the countdown every second.
 */
using System;
using System.Collections;
using UnityEngine;

public class DailyCheckBoxUI : UIBase
{
	public DailyCheckBoxTapType tapType { get; private set; }

	/// <summary>
	/// Read fresh from newDailyData on every access. Init casts it to RemainTime.UserType, so 1
	/// means NEW and 2 means RETURN, matching the checks in Init_TapName.
	/// </summary>
	public int userCase
	{
		get
		{
			return Singleton<UserBase>.Inst.newDailyData.userCase;
		}
	}

	[SerializeField]
	private UIGrid uiGrid;
	[SerializeField]
	private UIToggle[] toggleGroup = new UIToggle[5];

	[SerializeField]
	private UILabel label_DailyCheck;
	[SerializeField]
	private UILabel label_Accumulate_Attend;
	[SerializeField]
	private UILabel label_NewDailyCheck_new;
	[SerializeField]
	private UILabel label_Event_1;
	[SerializeField]
	private UILabel label_Event_2;

	public dgOnUIEvent onClickClose;
	public dgOnUIEventArg1 onClickToggle;
	public dgOnUIEventArg1 onClickAddAtendance;

	#region 남은 시간
    [Serializable]
	public class RemainTime
    {
		public enum UserType
		{
			BASIC = 0,
			NEW,
			RETURN,
		}

		public enum TimeType
        {
			NEW_RETURN = 0,
			EVENT1,
			EVENT2,
			MAX,
        }

        [SerializeField] private GameObject goDailyGroup;
        [SerializeField] private UILabel label_DailyTitle;
        [SerializeField] private UILabel label_DailyValue;

        [SerializeField] private GameObject goNewDailyGroup;
        [SerializeField] private UILabel label_NewDailyTitle;
        [SerializeField] private UILabel label_NewDailyValue;

        private UserType userType;
        /// <summary>
        /// Starts at MAX, which neither event branch nor the NEW_RETURN branch matches, so a
        /// Refresh before SetType uses endDate with string ID 0.
        /// </summary>
        private TimeType timeType = TimeType.MAX;

        /// <summary>
        /// Only NEW and RETURN set the new-daily title; BASIC leaves that label unchanged. The
        /// daily value is formatted with two empty arguments.
        /// </summary>
        public void Initialize(UserType type)
        {
            if (type == UserType.NEW)
            {
                UIUtil.SetLabel(label_NewDailyTitle, 936007);
            }
            else if (type == UserType.RETURN)
            {
                UIUtil.SetLabel(label_NewDailyTitle, 936032);
            }

            UIUtil.SetLabel(label_DailyTitle, 936004);
            UIUtil.SetLabel(label_DailyValue, string.Format(Manage.Utility.GetString(936005), /*일일 12:03*/ "", "" /*남음*/));
        }

        public void ActiveDailyGroup(bool active)
        {
            UIUtil.SetActive(goDailyGroup, active);
        }

        public void ActiveNewDailyGroup(bool active)
        {
            UIUtil.SetActive(goNewDailyGroup, active);
        }

        /// <summary>
        /// The int is cast to TimeType without a range check. SetPage passes 0, 1 or 2 and the
        /// label refreshes at once.
        /// </summary>
        public void SetType (int timeType)
        {
            this.timeType = (TimeType)timeType;
            Refresh();
        }

        public void Refresh()
        {
			UIUtil.SetLabel(label_NewDailyValue, GetNewDailyRemainTime());
		}

		/// <summary>
		/// Chooses the time span and wrapper string by timeType: EVENT1 and EVENT2 use the event
		/// remainTime with 936067. NEW_RETURN uses newDailyData.endDate with 936066, or 936065 when
		/// userCase is 1.
		/// </summary>
		string GetNewDailyRemainTime()
		{
			string text = string.Empty;

			TimeSpan timeSpan = Singleton<UserBase>.Inst.newDailyData.endDate;

            int stringID = 0;

            TimeType type = this.timeType;
            

            // 이벤트 기간 종료
            if (timeType == TimeType.EVENT1)
            {
                timeSpan = Singleton<UserBase>.Inst.eventDailyData.weeklyData.remainTime;
                stringID = 936067;
            }
            if (timeType == TimeType.EVENT2)
            {
                timeSpan = Singleton<UserBase>.Inst.eventDailyData.periodData.remainTime;
                stringID = 936067;
            }

			if (type == TimeType.NEW_RETURN)
            {
                // 신규, 복귀 체크인 기간 종료
                timeSpan = Singleton<UserBase>.Inst.newDailyData.endDate;
                stringID = 936066;
                if (Singleton<UserBase>.Inst.newDailyData.userCase == 1)
                {
                    stringID = 936065;
                }
            }

			text = string.Empty;
			UIUtil.SetActive(label_NewDailyValue, true);

			// Tests the Seconds component of the span; when it is negative the value label is
			// hidden and an empty string is returned.
			if (timeSpan.Seconds < 0)
			{
				UIUtil.SetActive(label_NewDailyValue, false);
				return text;
			}

			// Under one day shows hours and minutes, for example 0d 3h 20m formats 936325 with (3,
			// 20). Otherwise it shows days and hours, so 1d 5h formats 936337 with (1, 5). The
			// result is then wrapped by stringID.
			if (timeSpan.Days < 1)
            {
				text = string.Format(Manage.Utility.GetString(936325), timeSpan.Hours, timeSpan.Minutes);
			}
            else
            {
				text = string.Format(Manage.Utility.GetString(936337), timeSpan.Days, timeSpan.Hours);
			}

			return Manage.Utility.GetStringFormat(stringID, text);
		}
    }

	[SerializeField]
	private RemainTime remainTime;
	#endregion 남은 시간

	#region 일일 출석체크
	[SerializeField] private DailyCheckUI dailyCheckGroup;
	#endregion

	#region 누적 연속 출석
	[SerializeField] private DailyAccum_ContinuousUI dailyAccum_ContinuousGroup;
	#endregion

	#region 신규 출석체크
	[SerializeField] private NewDailyCheckMainUI newDailyCheckMainGroup;
    #endregion

    #region 주간 이벤트
    [SerializeField] private Event7DayDailyCheckUI eventDailyWeekly;
    #endregion

    #region 기간 이벤트
    [SerializeField] private EventDailyCheckUI eventDailyPeriod;
    #endregion

    public override void Init()
	{
		base.Init();
        // Resetting to None keeps the first OnClickTap from being ignored as a repeat of the
        // current tab.
        tapType = DailyCheckBoxTapType.None;

		Init_TapName();
		dailyCheckGroup.Init();
        newDailyCheckMainGroup.Init();
        dailyAccum_ContinuousGroup.Init();
        eventDailyWeekly.Init();
        eventDailyPeriod.Init();


        // Must run after the tab labels are set up; relies on userCase matching the UserType
        // ordering.
        remainTime.Initialize((RemainTime.UserType)userCase);
    }

	void Init_TapName()
	{
		UIUtil.SetLabel(label_DailyCheck, 936001);
		UIUtil.SetLabel(label_Accumulate_Attend, 936045);

		if (userCase == 1)
        {
			UIUtil.SetLabel(label_NewDailyCheck_new, 936046);
		}
        else if (userCase == 2)
        {
			UIUtil.SetLabel(label_NewDailyCheck_new, 936047);
		}

		UIUtil.SetLabel(label_Event_1, 936048);
		// 누적 수령 기간 표기
		UIUtil.SetLabel(label_Event_2, Manage.Utility.GetStringFormat(936049, Singleton<EventGiftTBL>.Inst.periodCnt.ToString()));
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Sends the close through OnClickClose so the sound, CloseCheck and the onClickClose callback
	/// all run; returns false in every case.
	/// </summary>
	public override bool Shuts()
	{
		base.Shuts();

		OnClickClose();

		return false;
	}

	/// <summary>
	/// The first two tabs are always shown. The third follows isNew and the last two follow each
	/// event's bActive flag. The grid is repositioned after the visibility changes.
	/// </summary>
	public void SetTapState(bool isNew)
	{
		if (toggleGroup == null)
			return;

		bool isNewWeek = Singleton<UserBase>.Inst.eventDailyData.weeklyData.bActive;
		bool isNewPeriod = Singleton<UserBase>.Inst.eventDailyData.periodData.bActive;

		UIUtil.SetActive(toggleGroup[0], true);
		UIUtil.SetActive(toggleGroup[1], true);
		UIUtil.SetActive(toggleGroup[2], isNew);
		UIUtil.SetActive(toggleGroup[3], isNewWeek);
		UIUtil.SetActive(toggleGroup[4], isNewPeriod);

		uiGrid.Reposition();
    }

    /// <summary>
    /// Does nothing when the index is past the array or the slot is empty. Otherwise it sets the
    /// toggle and runs the same path as a click.
    /// </summary>
    public void SetToggle(int type)
    {
		if (toggleGroup != null)
        {
			if (type < toggleGroup.Length && toggleGroup[type] != null)
			{
				toggleGroup[type].value = true;
				OnClickTap(type);
			}
		}
	}

	/// <summary>
	/// Shows only the group for this type, then fills it. Only DailyCheck receives the attendance
	/// callback and the list data. The countdown is hidden on the first two tabs and set to the
	/// matching TimeType on the rest.
	/// </summary>
	public void SetPage(int type, DailyCheckBox.ListData listData)
    {
		SetActiveByType((DailyCheckBoxTapType)type);

		switch ((DailyCheckBoxTapType)type)
        {
			case DailyCheckBoxTapType.DailyCheck:
				dailyCheckGroup.onClickAddAtendance = this.onClickAddAtendance;
				listData.Apply(dailyCheckGroup);
				remainTime.ActiveNewDailyGroup(false);
				break;
			case DailyCheckBoxTapType.Accumulate_Attend:
				dailyAccum_ContinuousGroup.Apply();
				remainTime.ActiveNewDailyGroup(false);
					break;
			case DailyCheckBoxTapType.NewDailyCheck:
				newDailyCheckMainGroup.Apply();
				remainTime.ActiveNewDailyGroup(true);
                remainTime.SetType(0);
				break;
			case DailyCheckBoxTapType.Event_1:
				eventDailyWeekly.Apply();
				remainTime.ActiveNewDailyGroup(true);
                remainTime.SetType(1);
				break;
			case DailyCheckBoxTapType.Event_2:
				eventDailyPeriod.Apply();
				remainTime.ActiveNewDailyGroup(true);
                remainTime.SetType(2);
				break;
		}
	}

	void SetActiveByType(DailyCheckBoxTapType type)
    {
		UIUtil.SetActive(dailyCheckGroup, type == DailyCheckBoxTapType.DailyCheck);
		UIUtil.SetActive(dailyAccum_ContinuousGroup, type == DailyCheckBoxTapType.Accumulate_Attend);
		UIUtil.SetActive(newDailyCheckMainGroup, type == DailyCheckBoxTapType.NewDailyCheck);
		UIUtil.SetActive(eventDailyWeekly, type == DailyCheckBoxTapType.Event_1);
		UIUtil.SetActive(eventDailyPeriod, type == DailyCheckBoxTapType.Event_2);
	}

	/// <summary>
	/// Dispatches on the stored tapType, not on the argument, so nothing happens while tapType is
	/// None. The accumulate tab ignores the day.
	/// </summary>
	public void AdjustCheck(int day)
    {
		switch (tapType)
        {
			case DailyCheckBoxTapType.DailyCheck:
				dailyCheckGroup.AdjustCheck(day);
				break;
			case DailyCheckBoxTapType.Accumulate_Attend:
				dailyAccum_ContinuousGroup.Adjust();
				break;
			case DailyCheckBoxTapType.NewDailyCheck:
				newDailyCheckMainGroup.AdjustCheck(day);
				break;
            case DailyCheckBoxTapType.Event_1:
                eventDailyWeekly.Adjust(day);
                break;
            case DailyCheckBoxTapType.Event_2:
                eventDailyPeriod.Adjust(day);
                break;
        }
	}

    public void AdjustNewDailyMission(int missionStep, int recvRewardCnt)
    {
        newDailyCheckMainGroup.AdjustMission(missionStep, recvRewardCnt);
	}

	/// <summary>
	/// Starts a new countdown coroutine on each enable.
	/// </summary>
	private void OnEnable()
	{
		if (remainTime != null)
		{
			StartCoroutine(RefreshRemainTime());
		}
	}

	private void OnDestroy()
    {
		// Sets the tutorial retry flag only when the tutorial manager has been created.
		if (Singleton<TutorialManager>.Inst.bCreate)
		{
			Singleton<TutorialManager>.Inst.bForceTutorialTry = true;
		}
	}

	#region 신규 출석 체크 남은 시간
	IEnumerator RefreshRemainTime()
    {
		if (remainTime == null)
			yield break;

		// The loop runs on newDailyData.endDate even when an event countdown is shown. It stops
		// once that end date reaches zero or below, refreshing once per second until then.
		while (0d < Singleton<UserBase>.Inst.newDailyData.endDate.TotalSeconds)
        {
			remainTime.Refresh();

			yield return new WaitForSeconds(1f);
        }
    }
    #endregion

    #region 닫기
    /// <summary>
    /// When CloseCheck fails, tapType is left unchanged so the current tab stays recorded.
    /// </summary>
    public void OnClose()
	{
        if (CloseCheck() == false)
            return;

        tapType = DailyCheckBoxTapType.None;
	}

	public bool CloseCheck()
	{
		// Blocks closing only while the daily or new-daily check effect is active; every other tab
		// always allows it.
		switch (tapType)
        {
			case DailyCheckBoxTapType.DailyCheck:
				if (dailyCheckGroup.ActiveEffectCheck())
					return false;
				break;
			case DailyCheckBoxTapType.NewDailyCheck:
				if (newDailyCheckMainGroup.newDailyCheckUI.ActiveEffectCheck())
					return false;
				break;
		}

		return true;
	}

	public void OnClickClose()
	{
        AppSound.PlayUISound(UIEffectSound.Ok);

        OnClose();

        // Invoked whether or not OnClose reset tapType.
        if (onClickClose != null)
            onClickClose();
    }

    public void OnClickTap(int type)
    {
        // The sound plays even when the same tab is clicked again.
        AppSound.PlayUISound(UIEffectSound.Ok);

		// A repeated tab returns early, so onClickToggle fires only when the tab changes.
		if (tapType == (DailyCheckBoxTapType)type)
			return;

		tapType = (DailyCheckBoxTapType)type;

        if (onClickToggle != null)
            onClickToggle(type);
    }
    #endregion
}
