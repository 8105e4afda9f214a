using UnityEngine;

/// <summary>
/// Popup of one part of the season's progress; ActionPoint shows the action point track and its
/// step rewards.
/// </summary>
public class SeasonProgressBoxUI : UIBase
{
	public enum Type
	{
		ActionPoint,
	}

	[SerializeField] SeasonActionPointInfoUI uiActionPointInfo;

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
		return true;
	}

	public void Apply(Type type)
	{
		SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
		if (uiActionPointInfo != null)
		{
			uiActionPointInfo.gameObject.SetActive(type == Type.ActionPoint);
			if (type == Type.ActionPoint)
				uiActionPointInfo.Apply(seasonMgr.seasonInfo);
		}
	}

	public void OnClickClose()
	{
		Shuts();
	}

	public static SeasonProgressBoxUI Open(Type type)
	{
		SeasonProgressBoxUI ui = MainUI.ActiveUI<SeasonProgressBoxUI>(UI.SeasonProgressBoxUI, new UIResc("ui/season/progressbox"), true, false);
		if (ui != null)
			ui.Apply(type);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonProgressBoxUI>(UI.SeasonProgressBoxUI);
	}
}
