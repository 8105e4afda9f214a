/*
 * Hosts two tabbed panels, daily check and daily mission, and keeps active only the one that
 * matches the selected type, then applies it. The tab clicks change the type, and Apply refreshes
 * the current panel. Init and Clear pass through to both panels, and each Adjust method forwards
 * progress to one panel.
 */
using UnityEngine;

public class NewDailyCheckMainUI : UIBase
{
	public enum NewDailyType
	{
		DailyCheck,
		DailyMission,
		Max
	}

	[SerializeField]
	public NewDailyCheckUI newDailyCheckUI;

	[SerializeField]
	private NewDailyMissionUI newDailyMissionUI;

	[SerializeField]
	private UIToggle toggle_DailyCheck;

	[SerializeField]
	private UIToggle toggle_DailyMission;

	[SerializeField]
	private UILabel label_DailyCheck;

	[SerializeField]
	private UILabel label_DailyMission;

	[SerializeField]
	private UILabel label_Guide;

	[SerializeField]
	private UILabel label_RemainTime;

	/// <summary>
	/// Defaults to DailyCheck, the first enum value. Clear does not reset it, so a reopened view
	/// keeps the last chosen tab.
	/// </summary>
	private NewDailyCheckMainUI.NewDailyType type;

	public override void Init()
	{
		base.Init();
		if (this.newDailyCheckUI != null)
		{
			this.newDailyCheckUI.Init();
		}
		if (this.newDailyMissionUI != null)
		{
			this.newDailyMissionUI.Init();
		}
		// The tab and guide labels are set only here; Apply does not refresh them.
		this.SetLabel();
	}

	private void SetLabel()
	{
		UIUtil.SetLabel(this.label_DailyCheck, 936057, null);
		UIUtil.SetLabel(this.label_DailyMission, 936058, null);
		UIUtil.SetLabel(this.label_Guide, 936059, null);
	}

	public override void Clear()
	{
		base.Clear();
		if (this.newDailyCheckUI != null)
		{
			this.newDailyCheckUI.Clear();
		}
		if (this.newDailyMissionUI != null)
		{
			this.newDailyMissionUI.Clear();
		}
	}

	public void Apply()
	{
		this.SetActiveByType();
	}

	public void AdjustCheck(int today)
	{
		this.newDailyCheckUI.AdjustCheck(today);
	}

	public void AdjustMission(int missionStep, int recvRewardCnt)
	{
		this.newDailyMissionUI.Adjust(missionStep, recvRewardCnt);
	}

	public void OnClickDailyCheck()
	{
		this.type = NewDailyCheckMainUI.NewDailyType.DailyCheck;
		this.SetActiveByType();
	}

	public void OnClickDailyMission()
	{
		this.type = NewDailyCheckMainUI.NewDailyType.DailyMission;
		this.SetActiveByType();
	}

	private void SetActiveByType()
	{
		UIUtil.SetActive(this.newDailyCheckUI, this.type == NewDailyCheckMainUI.NewDailyType.DailyCheck);
		UIUtil.SetActive(this.newDailyMissionUI, this.type == NewDailyCheckMainUI.NewDailyType.DailyMission);
		// Max matches neither branch, so it would hide both panels and apply neither.
		if (this.type == NewDailyCheckMainUI.NewDailyType.DailyCheck)
		{
			this.newDailyCheckUI.Apply();
		}
		else if (this.type == NewDailyCheckMainUI.NewDailyType.DailyMission)
		{
			this.newDailyMissionUI.Apply();
		}
	}
}
