using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily event window's check-in tab: one gift a day of the player's term, the days already
/// received marked as checked.
/// </summary>
public class NewDailyCheckUI : UIBase
{
	[SerializeField]	UILabel[]		label_DayGift;
	[SerializeField]	GameObject[]	goDayCheck;

	List<NewDailyGiftTBLData> lstData;

	NewDailyData dailyData { get { return Singleton<UserBase>.Inst.newDailyData; } }

	public override void Init()
	{
		base.Init();
		lstData = Singleton<NewDailyGiftTBL>.Inst.GetListData(dailyData.term, dailyData.userCase);
	}

	public void Apply()
	{
		for (int i = 0; i < label_DayGift.Length && i < lstData.Count; ++i)
			UIUtil.SetLabel(label_DayGift[i], string.Format("{0} x{1}", Manage.Utility.GetItemName(lstData[i].nItemUID), lstData[i].nItemValue));
		AdjustCheck(dailyData.attendRecvCount);
	}

	/// <summary>
	/// Days 1..today show as checked.
	/// </summary>
	public void AdjustCheck(int today)
	{
		for (int i = 0; i < goDayCheck.Length; ++i)
			UIUtil.SetActive(goDayCheck[i], i < today);
	}

	/// <summary>
	/// True while a check effect plays and the window must not close; this tab marks its days
	/// without one.
	/// </summary>
	public bool ActiveEffectCheck()
	{
		return false;
	}
}
