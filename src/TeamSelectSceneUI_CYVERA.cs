/*
 * Team picker screen that switches between a start panel and a league team list. Picking a league
 * rebuilds the pooled list with that league's teams and centers the first one. Each
 * UICenterOnChild center event makes the centered item the current team: it fills the division,
 * year, league and history labels and scales the items so the centered one stands out. Tapping a
 * team sends its group number through TeamSelectAction, inherited from TeamSelectUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamSelectSceneUI_CYVERA : TeamSelectUI {
	[SerializeField]
	private Unit.StringUIs stringUIs;

	[SerializeField]
	private GameObject[] StateGroup;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private GameObjectPool pool;

	[SerializeField]
	private UIToggle[] toggle_league;

	[SerializeField]
	private UITexture texture_league;
	[SerializeField]
	private UILabel label_league;

	[SerializeField]
	private UILabel label_Year;
	[SerializeField]
	private UILabel label_LeagueGrade;
	[SerializeField]
	private UILabel label_History;	//역사 
	
	/// <summary>
	/// Set by OnCenter or OnSelectTeam. RefreshTeamInfo reads it.
	/// </summary>
	private TeamGroupData CurrentSelectteamData;

	private TeamManage.PlayerTrade.LeagueOption league = TeamManage.PlayerTrade.LeagueOption.AL;

	/// <summary>
	/// The enum values are indexes into StateGroup: Start is 0 and League_Team is 1.
	/// </summary>
	private enum State
	{
		Start,
		League_Team,
		 
	}

	/// <summary>
	/// Set to true so the first onCenter callback is swallowed.
	/// </summary>
	private bool isFirstInit = true;
	/// <summary>
	/// The labels are set before base.Init. onCenter is hooked only after the Start panel is shown.
	/// </summary>
	public override void Init()
	{
		stringUIs.SetLabel(0, 920007);
		stringUIs.SetLabel(1, 920002);
		stringUIs.SetLabel(2, 920001);
		stringUIs.SetLabel(3, 920076);

		base.Init();

		SetState(State.Start);

		grid.GetComponent<UICenterOnChild>().onCenter = OnCenter;
	}

	

	public override bool Shuts()
	{
		return false;
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Only the StateGroup entry whose index equals the enum value stays active. For example,
	/// League_Team (1) shows StateGroup[1] and hides all the others.
	/// </summary>
	private void SetState(State state)
	{
		for (int i = 0; i < StateGroup.Length; ++i)
		{
			StateGroup[i].SetActive(i == (int)state);
		}
	}

	#region press

	public void OnLeagueGroup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		this.SetState(State.League_Team);
	}

	/// <summary>
	/// A teamLeague of 1 counts as AL. An unknown team number gives null data and lands on NL. The
	/// league list is rebuilt before the base call runs.
	/// </summary>
	public override void SetDefaultTeam(int teamNo)
	{
		bool isAL = false;
		var teamGroupData = TeamGroupTBL.GetData(teamNo);
		if (teamGroupData != null)
			isAL = teamGroupData.teamLeague == 1;

		if (isAL)
			this.OnAL();
		else
			this.OnNL();

		base.SetDefaultTeam(teamNo);
	}

	public void OnAL()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		SetState(State.League_Team);

		this.RefreshTeam(TeamManage.PlayerTrade.LeagueOption.AL);
	}

	public void OnNL()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		SetState(State.League_Team);

		this.RefreshTeam(TeamManage.PlayerTrade.LeagueOption.NL);
	}

	#endregion

	private void RefreshTeam(TeamManage.PlayerTrade.LeagueOption _league)
	{
		this.league = _league;

		if (league == TeamManage.PlayerTrade.LeagueOption.AL)
		{
			toggle_league[(int)league - 1].value = true;

			UIUtil.SetTexture(texture_league, Manage.Utility.GetTeamEmblemTexture("a"));
		}
		else
		{
			UIUtil.SetTexture(texture_league, Manage.Utility.GetTeamEmblemTexture("n"));
		}

		RefreshTeamList();
	}

	/*
	 * 팀 목록 갱신(LeagueOption 변경시)
	 * */
	private void RefreshTeamList()
	{
		// Pooled children are returned first, so the grid holds only the newly chosen league's
		// teams.
		pool.Remove(grid.gameObject);

		int index = 0;

		var teamCreateList = TeamCreateListTBL.GetDataList();

		// A team is listed only when its league value equals the selected league's enum value.
		// ++index numbers the listed teams from 1, so three matches become 1, 2 and 3 whatever
		// their table positions are.
		for (int i = 0; i < teamCreateList.Count; ++i)
		{
			var teamData = TeamGroupTBL.GetData(teamCreateList[i].teamNo);

			if (teamData.teamLeague == (int)league)
			{
				var obj = pool.AddChild(grid.gameObject);

				obj.GetComponent<TeamCreateListItem>().Apply(++index, teamData, OnSelectTeam, teamCreateList[i].teamlogo);
			}
		}

		// Layout order: reposition, reset the scroll, let the wrap content sort, then center.
		// Centering raises OnCenter, which fills the info labels.
		grid.Reposition();

		scroll.ResetPosition();
		
		grid.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();

		this.SelectDefaultTeam();
        
	}

	/// <summary>
	/// With an empty list there is no child to center on, so it falls back to Recenter.
	/// </summary>
	private void SelectDefaultTeam()
	{
		Transform child = grid.GetChild(0);

		if (child != null)
		{
			grid.GetComponent<UICenterOnChild>().CenterOn(child);
		}
		else
		{
			grid.GetComponent<UICenterOnChild>().Recenter();
		}
	}

	/// <summary>
	/// If no create-list row matches the team, the three labels keep their previous text.
	/// </summary>
	private void RefreshTeamInfo()
	{
		var teamCreatData = TeamCreateListTBL.GetData(CurrentSelectteamData.teamGroupNo);
		if (teamCreatData != null)
		{//013.연도
			UIUtil.SetLabel(label_Year, Manage.Utility.GetStringFormat(920077, teamCreatData.year));
			//005.창단리그
			UIUtil.SetLabel(label_LeagueGrade, Manage.Utility.GetStringFormat(920078, Manage.Utility.GetString(teamCreatData.leagueGrade)));
			//007.구단역사
			UIUtil.SetLabel(label_History, Manage.Utility.GetString(teamCreatData.historyDesc_01));
		}
	}

	// 가운데 아이템 
	private void CalcScaleListItem(TeamCreateListItem currItem, TeamCreateListItem centerItem)
	{
		// An item is uncentered and shrunk to 0.9 only when a centered item exists.
		if (currItem != null)
		{
			if (centerItem != null)
			{
				currItem.Center(false);

				currItem.transform.localScale = new Vector3(0.9F, 0.9F, 1.0F);
			}
		}
	}

	public void OnToggle_AL()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		RefreshTeam(TeamManage.PlayerTrade.LeagueOption.AL);
	}

	public void OnToggle_NL()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		RefreshTeam(TeamManage.PlayerTrade.LeagueOption.NL);
	}

	public void OnCenter(GameObject centeredObject)
	{
		// The first callback selects nothing. It re-centers on the first item so that the next
		// callback does the selecting.
		if(isFirstInit)
		{
			isFirstInit = false;
			
			this.SelectDefaultTeam();

			return;
		}

		CurrentSelectteamData = centeredObject.GetComponent<TeamCreateListItem>().teamData;

		UIUtil.SetLabel(label_league, Manage.Utility.GetDivisionString(CurrentSelectteamData.teamDivision));

		RefreshTeamInfo();

		// This loop also shrinks the centered item. It is restored to 1.0 just below.
		for (int i = 0; i < grid.transform.childCount; ++i)
		{			
			CalcScaleListItem(grid.GetChild(i).GetComponent<TeamCreateListItem>(), centeredObject.GetComponent<TeamCreateListItem>());
		}

		centeredObject.GetComponent<TeamCreateListItem>().Center(true);
		centeredObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}


	/// <summary>
	/// TeamSelectAction must already be assigned by the owner, since it is invoked without a null
	/// check.
	/// </summary>
	public void OnSelectTeam(TeamGroupData data)
	{
		CurrentSelectteamData = data;

		TeamSelectAction(CurrentSelectteamData.teamGroupNo);
	}
}
