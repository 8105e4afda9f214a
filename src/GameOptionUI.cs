/*
 * Each toggle handler flips one stored play option in GameSetting, then Refresh copies all four
 * stored options back onto the toggles. The toggles therefore always show what GameSetting holds,
 * not their own click state. OnOpen refreshes before showing the window for the same reason.
 */
using UnityEngine;

/// <summary>
/// The in-match settings window the play screens open from their menu (OnOpen). Its toggles
/// write the play options to GameSetting; the match keeps running behind it.
/// </summary>
public class GameOptionUI : UIBase
{
	[SerializeField] private UIToggle toggle_AutoTracking;
	[SerializeField] private UIToggle toggle_CatcherLead;
	[SerializeField] private UIToggle toggle_AutoThrow;
	[SerializeField] private UIToggle toggle_AutoRunning;

	public void OnOpen()
	{
		Refresh();
		SetActive(true);
	}

	public void OnClose()
	{
		SetActive(false);
	}

	/// <summary>
	/// Closing is always done here, and true reports the request as handled.
	/// </summary>
	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	private void Refresh()
	{
		// A toggle left unassigned in the inspector is skipped rather than throwing.
		if (toggle_AutoTracking != null) toggle_AutoTracking.value = GameSetting.IsPlayOptionAutoTracking;
		if (toggle_CatcherLead != null) toggle_CatcherLead.value = GameSetting.IsPlayOptionCatcherLead;
		if (toggle_AutoThrow != null) toggle_AutoThrow.value = GameSetting.IsPlayOptionAutoThrow;
		if (toggle_AutoRunning != null) toggle_AutoRunning.value = GameSetting.IsPlayOptionAutoRunning;
	}

	public void OnAutoTracking()
	{
		// The new value is the negation of the stored one, so pressing twice returns the option to
		// where it started.
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, !GameSetting.IsPlayOptionAutoTracking);
		Refresh();
	}

	public void OnCatcherLead()
	{
		GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, !GameSetting.IsPlayOptionCatcherLead);
		Refresh();
	}

	public void OnAutoThrow()
	{
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoThrow, !GameSetting.IsPlayOptionAutoThrow);
		Refresh();
	}

	public void OnAutoRunning()
	{
		GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, !GameSetting.IsPlayOptionAutoRunning);
		Refresh();
	}
}
