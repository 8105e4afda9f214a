/*
 * Popup naming a newly opened season difficulty. Open activates it, Apply sets the name, and every
 * way out goes through OnClickOk.
 */
using UnityEngine;

/// <summary>
/// Tells the user that a new season difficulty has opened, naming it.
/// </summary>
public class SeasonNewLevelOpenBoxUI : UIBase
{
	[SerializeField] UILabel label_LevelName;

	public override bool Shuts()
	{
		// Back and close go through OnClickOk, so they play the OK sound rather than a cancel
		// sound.
		OnClickOk();
		return true;
	}

	public void Apply(int level)
	{
		SeasonSettingDifficult data = Season.Utility.GetSeasonDifficultData(level);
		// Shows the level number when the level has no difficulty data.
		UIUtil.SetLabel(label_LevelName, (data != null) ? Manage.Utility.GetString(data.nameStringID) : level.ToString());
	}

	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Close();
	}

	public static SeasonNewLevelOpenBoxUI Open(int level)
	{
		SeasonNewLevelOpenBoxUI ui = MainUI.ActiveUI<SeasonNewLevelOpenBoxUI>(UI.SeasonNewLevelOpenBoxUI, new UIResc("ui/season/newlevelopenbox"), true, false);
		if (ui != null)
			ui.Apply(level);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonNewLevelOpenBoxUI>(UI.SeasonNewLevelOpenBoxUI);
	}
}
