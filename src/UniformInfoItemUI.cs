using UnityEngine;

/// <summary>
/// A team's uniform: the team's colours and the uniform item's icon and name. Item 0 is no
/// uniform.
/// </summary>
public class UniformInfoItemUI : UIBase
{
	[SerializeField] private Unit.TeamInfoUI unit_TeamInfo;
	[SerializeField] private UITexture texture_Icon;
	[SerializeField] private UILabel label_Name;

	public void Apply(int wsTeamID, int wsItemID)
	{
		if (unit_TeamInfo != null)
			unit_TeamInfo.SetTeamColorFromTeamID(wsTeamID, 1f);

		bool hasItem = (0 < wsItemID);

		if (texture_Icon != null)
		{
			texture_Icon.mainTexture = hasItem ? Manage.Utility.GetItemIcon(wsItemID) : null;
			UIUtil.SetActive(texture_Icon, hasItem);
		}

		UIUtil.SetLabel(label_Name, hasItem ? Manage.Utility.GetItemName(wsItemID) : string.Empty);
	}
}
