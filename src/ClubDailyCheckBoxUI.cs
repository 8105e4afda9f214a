using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 클럽 출석 박스: who has checked in today, and the daily gift to take.
/// </summary>
public class ClubDailyCheckBoxUI : UIBase
{
	[SerializeField] private ClubTodayCheckUI unit_TodayCheck;
	[SerializeField] private ClubMyDailyCheckUI unit_MyDailyCheck;

	/// <summary>
	/// lstCheckInSeq holds the keys of the members who checked in, in order.
	/// </summary>
	public static ClubDailyCheckBoxUI Open(List<int> lstCheckInSeq)
	{
		ClubDailyCheckBoxUI ui = MainUI.ActiveUI<ClubDailyCheckBoxUI>(UI.ClubDailyCheckBoxUI, new UIResc("Prefabs/UI/Club/ClubDailyCheckBoxUI"), true, false);
		if (ui != null)
			ui.Apply(lstCheckInSeq);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubDailyCheckBoxUI>(UI.ClubDailyCheckBoxUI);
	}

	public override void Init()
	{
		base.Init();
		if (unit_TodayCheck != null)	unit_TodayCheck.Init();
		if (unit_MyDailyCheck != null)	unit_MyDailyCheck.Init();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public void Apply(List<int> lstCheckInSeq)
	{
		if (unit_TodayCheck != null)
			unit_TodayCheck.Apply(lstCheckInSeq ?? new List<int>());
		if (unit_MyDailyCheck != null)
			unit_MyDailyCheck.Apply();
	}

	/// <summary>
	/// 출석 보상 받기.
	/// </summary>
	public void OnClickReceive()
	{
		ClubInterface.OnDailyCheckRecv();
	}
}
