/*
 * Shows the recommended team power for a season difficulty level: Init sets the title label, and
 * Apply looks up that level's difficulty data and hands its recommendTeamPower to the team power
 * widget, leaving the widget untouched when no data exists.
 */
using UnityEngine;

public class SeasonRecommendInfoUI : UIBase
{
	[SerializeField]
	private UILabel label_Title = null;

	[SerializeField]
	private Unit.TeamPowerUnitUI uiTeamPower = null;

	public override void Init()
	{
		base.Init();

		// StringUIs
		{
			UIUtil.SetLabel(label_Title, Manage.Utility.GetString(911238));
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(int level)
	{
		var data = Season.Utility.GetSeasonDifficultData(level);
		if (data != null)
		{
			SetTeamPower(data.recommendTeamPower);
		}
	}

	private void SetTeamPower(int teamPower)
	{
		if (uiTeamPower != null)
		{
			uiTeamPower.SetTeamPowerInfo(teamPower);
		}
	}
}
