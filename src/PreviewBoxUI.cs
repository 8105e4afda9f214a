using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A look at a team that is not the user's (the all-star teams): its name and its line-up cards,
/// batters or pitchers, without records and without picking. Back closes it.
/// </summary>
public class PreviewBoxUI : UIBase
{
	[SerializeField] UILabel label_TeamName;
	[SerializeField] LineupViewPlayerListUI uiLineupList;

	public LineupBoxSetInfo setInfo { get; private set; }
	public Match.TeamInfo teamInfo { get; private set; }

	public static PreviewBoxUI Open(Match.TeamInfo team)
	{
		PreviewBoxUI ui = MainUI.ActiveUI<PreviewBoxUI>(UI.PreviewBoxUI, new UIResc("PreviewBoxUI"));
		if (ui != null)
			ui.Apply(team);

		return ui;
	}

	public override void Init()
	{
		base.Init();

		setInfo = new LineupBoxSetInfo(LineupView.ContentsType.Season, false, LineupBoxSetInfo.SelectType.None);

		if (uiLineupList != null)
			uiLineupList.Init();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void Apply(Match.TeamInfo team)
	{
		teamInfo = team;
		if (team == null)
			return;

		UIUtil.SetLabel(label_TeamName, team.teamName);

		if (uiLineupList != null)
		{
			List<PlayerBase> players = new List<PlayerBase>(setInfo.isPitcherType ? team.GetLineupPitchers() : team.GetLineupBatters());
			List<StaffBase> staffs = new List<StaffBase>(team.staffs ?? new StaffBase[0]);
			uiLineupList.Apply(setInfo, players, staffs, (TeamRecord)null, true, false);
		}
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}
}
