/*
 * Holds the team ID for one selectable team item and shows that team's emblem texture.
 */
using UnityEngine;
using Manage;

public class SeasonAllStarTeamSelectItemUI : UIBase
{
	[SerializeField]
	UITexture texture_TeamEmblem;

	int teamID;

	public int TEAM_ID{
		get{
			return teamID;
		}
	}

	public void SetTeamInfo(int teamID, string teamEmblemName)
	{
		this.teamID = teamID;
		var asBTexture = Utility.GetTeamEmblemTexture (teamEmblemName);
		UIUtil.SetTexture (texture_TeamEmblem, asBTexture, true);
	}
}
