/*
 * Fills one league list row with a team emblem and a localised team name. The player's own team
 * gets a gradient name and other teams a flat colour.
 */
using UnityEngine;
using Log;
using Manage;
public class TeamLeagueListItemUI : UIBase
{
	[SerializeField]
	private UITexture texture_Team;
	[SerializeField]
	private UILabel label_TeamName;
	public void Apply(string teamLogo, int teamName, bool bMyTeam)
	{
		UIUtil.SetTexture(texture_Team, Utility.GetTeamEmblemTexture(teamLogo));
		UIUtil.SetLabel(label_TeamName, Utility.GetString(teamName));
		if (bMyTeam)
		{
			label_TeamName.applyGradient = true;
			label_TeamName.gradientTop = ContentsColorTBL.GetColor(28);
			label_TeamName.gradientBottom = ContentsColorTBL.GetColor(29);
		}
		else
		{
			// The gradient is switched off explicitly so that styling from an earlier my-team call
			// does not stay on the label.
			label_TeamName.applyGradient = false;
			label_TeamName.color = ContentsColorTBL.GetColor(11);
		}
	}
}
