/*
 * Team picker carousel built from a fixed set of items in a wrap content. Apply gives the items
 * alternating teams, the user's team and the opposing all-star team. The previous and next buttons
 * cycle an index and center the view on that item, and the center-finished callback records the
 * centered team, raising onChangeTeam only when it differs from the current one.
 */
using UnityEngine;
using Manage;
using Season;

public class SeasonAllStarTeamSelectUI : UIBase 
{
	public dgOnUIEvent onChangeTeam;

	[SerializeField]
	UIScrollView uiScrollView;

	[SerializeField]
	UIWrapContent uiWrapContent;

	[SerializeField]
	SeasonAllStarTeamSelectItemUI[] uiAllStarTeamItem;

	int selectedTeamID;
	int selectedItemIndex;

	AllStarFactory asFactory{
		get{
			return Singleton<SeasonManager>.Inst.asFactory;
		}
	}

	void Start()
	{
		uiWrapContent.GetComponent<UICenterOnChild>().onFinished = OnSelectedTeam;
		// Odd indices hold the user's team, so starting at 1 matches the selection Apply makes.
		selectedItemIndex = 1;
	}

	public void Apply()
	{
		// Setting selectedTeamID here means that centering on a user-team item later raises no
		// change event.
		int teamID = selectedTeamID = asFactory.userTeamID;
		// The opposing team is B when the user is team A, and A otherwise.
		int otherTeamID = teamID == asFactory.aTeamID ? asFactory.bTeamID : asFactory.aTeamID;

		for(int i = 0; i < uiAllStarTeamItem.Length; i++)
		{
			int itemTeamID;
			// With 4 items, indices 1 and 3 get the user's team and indices 0 and 2 get the other
			// team.
			if((i + 1)%2 == 0)
				itemTeamID = teamID;
			else
				itemTeamID = otherTeamID;

			var asTeamData = TeamListTBL.GetData (itemTeamID);
			if(asTeamData != null)
				uiAllStarTeamItem[i].SetTeamInfo(itemTeamID, asTeamData.teamEmblem);
		}
	}

	public void OnChangePrevTeam()
	{
		selectedItemIndex--;
		// Wraps from the first item to the last.
		if(selectedItemIndex == -1)
			selectedItemIndex = uiAllStarTeamItem.Length - 1;

		uiWrapContent.GetComponent<UICenterOnChild>().CenterOn(uiAllStarTeamItem[selectedItemIndex].transform);
	}

	public void OnChangeNextTeam()
	{
		// Wraps from the last item back to the first.
		if(uiAllStarTeamItem.Length - 1 == selectedItemIndex)
			selectedItemIndex = 0;
		else
			selectedItemIndex++;

		uiWrapContent.GetComponent<UICenterOnChild>().CenterOn(uiAllStarTeamItem[selectedItemIndex].transform);
	}

	public void OnSelectedTeam()
	{	
		var targetObject = uiScrollView.centerOnChild.centeredObject.GetComponent<SeasonAllStarTeamSelectItemUI>();
		if(targetObject == null)
			return;
	
		if(selectedTeamID != targetObject.TEAM_ID)
		{
			selectedTeamID = targetObject.TEAM_ID;

			if(onChangeTeam != null)
				onChangeTeam();
		}
	}
}
