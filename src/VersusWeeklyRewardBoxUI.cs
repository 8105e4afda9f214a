/*
 * Popup that shows a player's weekly versus rewards. Open(vsInfo) fetches the panel through
 * MainUI, applies the data to both child groups, then makes it visible. Every close path goes
 * through OnClose, which opens the grade effect using the stored curInfo.
 */
using UnityEngine;

public class VersusWeeklyRewardBoxUI : UIBase
{
	[SerializeField]
	private RewardSimpleInfoGroupUI uiRewardSimpleInfo;
	[SerializeField]
	private RewardListGroupUI uiRewardListGroup;

	/// <summary>
	/// Holds the info from the last Apply call; it stays null if the panel is closed before any
	/// Apply.
	/// </summary>
	public VersusInfo curInfo { get; private set; }

	public override void Init()
	{
		base.Init();

		if (uiRewardSimpleInfo != null)
			uiRewardSimpleInfo.Init();

		if (uiRewardListGroup != null)
			uiRewardListGroup.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Returning true after OnClose reports the close request as handled.
	/// </summary>
	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		EffectVersusGrade.Open(curInfo, EffectVersusGrade.Type.NewWeek);
		SetActive(false);
	}

	public void Open()
	{
		SetActive(true);
	}

	public void Apply(VersusInfo vsInfo)
	{
		// Stored before the children are filled, so OnClose can pass the same info to
		// EffectVersusGrade.
		curInfo = vsInfo;

		if (uiRewardSimpleInfo != null)
			uiRewardSimpleInfo.Apply(vsInfo);

		if (uiRewardListGroup != null)
			uiRewardListGroup.Apply(vsInfo);
	}

	public static VersusWeeklyRewardBoxUI Open(VersusInfo vsInfo)
	{
		VersusWeeklyRewardBoxUI ui = MainUI.ActiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox, new UIResc("UI/VersusWeeklyRewardBox"), false, false);
		if (ui != null)
		{
			// Data is applied before the panel is shown, so it never appears with stale content.
			ui.Apply(vsInfo);
			ui.Open();
		}
		return ui;
	}

	public static void Close()
	{
		// After deactivating through MainUI, OnClose still runs, which plays the sound and opens
		// the grade effect.
		VersusWeeklyRewardBoxUI ui = MainUI.InactiveUI<VersusWeeklyRewardBoxUI>(UI.VersusWeeklyRewardBox);
		if (ui != null)
			ui.OnClose();
	}
}
