/*
 * Builds three scrollable pickers (type, year and team) whose rows all come from one pool of list
 * items, each list's value range read from a MarketSearchTBL row. Init must run first, because
 * every Set method adds rows through goPool. When a row is centred, its UICenterOnChild hands it
 * to SelectType, SelectYear or SelectTeam, which pass the row's value to the matching public
 * callback. The AL and NL toggles rebuild the team list, showing either both leagues or one, and
 * selectLeague records which.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionDetailSearchWrapUI : UIBase
{
	[SerializeField]
	private UIWrapContent wrap_Type;
	[SerializeField]
	private UIWrapContent wrap_Year;
	[SerializeField]
	private UIWrapContent wrap_Team;
	[SerializeField]
	private UIScrollView sv_Team;
	[SerializeField]
	private UIGrid grid_Team;
	[SerializeField]
	private UIToggle toggle_AL;
	[SerializeField]
	private UIToggle toggle_NL;
	[SerializeField]
	private GameObject projectCYVERA_goTeam;
	[SerializeField]
	private GameObject projectOther_goTeam;

	/// <summary>
	/// SetWrapTeam skips constraining and recentring the team panel on its first run, then clears
	/// this flag so that later rebuilds (both toggles on) recentre the scroll view.
	/// </summary>
	public bool isFirstSort = true;
	
	public GameObjectPool goPool { get; private set; }
	public dgOnUIEventArg1 onCenterType { get; set; }
	public dgOnUIEventArg1 onCenterYear { get; set; }
	public dgOnUIEventArg1 onCenterTeam { get; set; }
	/// <summary>
	/// Holds 0 while both leagues are listed; otherwise it holds the league passed to RefreshTeam,
	/// which is 1 from OnClickAL or 2 from OnClickNL.
	/// </summary>
	public int selectLeague { get; private set; }
	
	public override void Init()
	{
		base.Init();
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("AuctionDetailSearchListItemUI")), 30, 30);
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	public void SetWrapType()
	{
		int valMin = 0;
		int valMax = 0;
		// Kind ids in the range that have no kind data are skipped, so the list can be shorter
		// than max - min + 1.
		GetTBLValue("search_wraptype_type", out valMin, out valMax);

		for (int i = valMin; i <= valMax; i++)
		{
			var data = PlayerDefineKindTBL.GetKindData(i);

			if (null == data)
				continue;
			
			var go = goPool.AddChild(wrap_Type.gameObject);
			
			if (null != go)
			{
				SetListItem(go, data.kindID, Manage.Utility.GetString(data.stringID));
			}
		}

		wrap_Type.GetComponent<UICenterOnChild>().onCenter = SelectType;
		wrap_Type.SortAlphabetically();
	}

	public void SetWrapYear()
	{
		int min = 0;
		int max = 0;
		GetTBLValue("search_wraptype_01", out min, out max);
		// A leading "top" row with value 0 comes before the year rows, so centring it reports 0 to
		// onCenterYear.
		SetFirstListItem(wrap_Year.gameObject);

		for (int i = min; i <= max; i++)
		{
			var go = goPool.AddChild(wrap_Year.gameObject);

			if (null != go)
				SetListItem(go, i, i.ToString());
		}

		wrap_Year.GetComponent<UICenterOnChild>().onCenter = SelectYear;
		wrap_Year.SortAlphabetically();
	}

	public void SetWrapTeam()
	{
		selectLeague = 0;
		toggle_AL.value = true;
		toggle_NL.value = true;

		int index = 0;
		int max = 0;
		GetTBLValue("search_wraptype_03", out index, out max);

		// topGo is the value-0 row that the list is centred on once it has been rebuilt.
		var topGo = SetFirstListItemForTeam(wrap_Team.gameObject);
		grid_Team.Reposition();

		for (; index <= max; index++)
		{
			TeamGroupData data = Manage.Utility.GetTeamGroupData(index);

			if (null != data)
			{
				var go = goPool.AddChild(wrap_Team.gameObject);

				if (null != go)
				{
					// League builds label the team with the plain short name, while CYVERA uses the
					// variant looked up with 1.
					if (Config.isSYVIZO || Config.isCPBL)
						SetListItem(go, data.teamGroupNo, Manage.Utility.GetString(data.teamNameShortNo));
					else if (Config.isCYVERA)
						SetListItem(go, data.teamGroupNo, Manage.Utility.GetString(data.teamNameShortNo, 1));
				}
			}

			grid_Team.Reposition();
		}

		// Skipped on the first build, as the isFirstSort note above explains.
		if (!isFirstSort)
		{
			grid_Team.ConstrainWithinPanel();
			sv_Team.contentPivot = UIWidget.Pivot.Center;
			sv_Team.UpdatePosition();
		}

		wrap_Team.SortAlphabetically();

		wrap_Team.GetComponent<UICenterOnChild>().onCenter = SelectTeam;
		wrap_Team.GetComponent<UICenterOnChild>().CenterOn(topGo.transform);

		isFirstSort = false;

		// Only one of the two team header objects is active, and which one depends on the build
		// flag, matching the label choice above.
		if (Config.isSYVIZO || Config.isCPBL)
		{
			UIUtil.SetActive(projectCYVERA_goTeam, false);
			UIUtil.SetActive(projectOther_goTeam, true);
		}
		else if (Config.isCYVERA)
		{
			UIUtil.SetActive(projectCYVERA_goTeam, true);
			UIUtil.SetActive(projectOther_goTeam, false);
		}
	}

	private void SelectType(GameObject center)
	{
		var item = center.GetComponent<AuctionDetailSearchListItemUI>();

		if (null != onCenterType)
			onCenterType(item.value);
	}

	private void SelectYear(GameObject center)
	{
		var item = center.GetComponent<AuctionDetailSearchListItemUI>();

		if (null != onCenterYear)
			onCenterYear(item.value);
	}

	private void SelectTeam(GameObject center)
	{
		var item = center.GetComponent<AuctionDetailSearchListItemUI>();

		if (null != onCenterTeam)
			onCenterTeam(item.value);
	}

	private void SetFirstListItem(GameObject root)
	{
		AuctionDetailSearchListItemUI item;

		var go = goPool.AddChild(root);
		if (null != go)
		{
			go.name = "top";
			item = go.GetComponent<AuctionDetailSearchListItemUI>();

			if (null != item)
				item.Apply(0, Manage.Utility.GetString(900401));
		}
	}

	private GameObject SetFirstListItemForTeam(GameObject root)
	{
		AuctionDetailSearchListItemUI item;

		var go = goPool.AddChild(root);
		if (null != go)
		{
			go.name = "topTeam";
			item = go.GetComponent<AuctionDetailSearchListItemUI>();

			if (null != item)
				item.Apply(0, Manage.Utility.GetString(900401));

			return item.gameObject;
		}

		return null;
	}
	
	private void SetListItem(GameObject go, int value, string name)
	{
		// Pads the value to ten digits so that name order matches numeric order for non-negative
		// values: 7 becomes "forSort0000000007" and 12 becomes "forSort0000000012", so 7 sorts
		// first.
		go.name = "forSort" + value.ToString("D10");
		
		var item = go.GetComponent<AuctionDetailSearchListItemUI>();
		
		if (null != item)
		{
			item.Apply(value, name);
			
			UIUtil.SetActive(item, true);
		}
	}
	/// <summary>
	/// RefreshTeam uses this overload, which also passes the team's league to the item. It does not
	/// call SetActive as the other overload does.
	/// </summary>
	private void SetListItem(GameObject go, int value, int league, string name)
	{
		go.name = "ForSort" + value.ToString("D10");

		var item = go.GetComponent<AuctionDetailSearchListItemUI>();

		if (null != item)
		{
			item.Apply(value, league, name);
		}
	}

	private void GetTBLValue(string tblName, out int min, out int max)
	{
		// A missing row leaves the range at 0..0, so the callers' loops still run once with value
		// 0.
		MarketSearchData data = MarketSearchTBL.GetData(tblName);

		min = 0;
		max = 0;

		if (null != data)
		{
			min = data.minRange;
			max = data.maxRange;
		}
	}

	public void OnClickAL()
	{
		CheckToggle(toggle_AL, toggle_NL, 1, 2);
	}

	public void OnClickNL()
	{
		CheckToggle(toggle_NL, toggle_AL, 2, 1);
	}

	/// <summary>
	/// select.value is already the state after the click. If both toggles are on, the full list is
	/// rebuilt. If only select is on, only its league is shown. If only the other toggle is on,
	/// only the other league is shown. If both are off, select is switched back on and the list
	/// stays as it was. For example, switching AL off while NL is on calls RefreshTeam with 2.
	/// </summary>
	void CheckToggle(UIToggle select, UIToggle other, int selectLeague, int otherLeague)
	{
		if (select.value)
		{//둘다 활성화
			if (other.value)	
			{
				//둘다 활성화로 새로고침
				goPool.Remove(wrap_Team.gameObject);
				SetWrapTeam();
				return;
			}
			
			//아니면 다른 리그를 비활성화
			RefreshTeam(wrap_Team.gameObject, selectLeague);
		}
		else
		{
			if (other.value)
			{
				RefreshTeam(wrap_Team.gameObject, otherLeague);
				return;
			}

			//아니면 기존 토글을 활성화
			select.value = true;
		}
	}

	void RefreshTeam(GameObject obj, int league)
	{
		selectLeague = league;
		// Clears the team rows back into the pool before rebuilding, so rows from the earlier
		// league do not remain.
		goPool.Remove(obj);
		GameObject topGo = SetFirstListItemForTeam(obj);
		grid_Team.Reposition();
		
		var teamList = TeamGroupTBL.GetTeamListByLeague(league);

		foreach (var value in teamList)
		{
			TeamGroupData data = value;
			var go = goPool.AddChild(obj);

			if (null != go)
			{
				// Team names here always use the lookup with 1, whatever the build flag, unlike
				// SetWrapTeam.
				SetListItem(go, data.teamGroupNo, data.teamLeague, Manage.Utility.GetString(data.teamNameShortNo, 1));
			}

			grid_Team.Reposition();
		}

		grid_Team.ConstrainWithinPanel();
		sv_Team.contentPivot = UIWidget.Pivot.Center;
		sv_Team.UpdatePosition();

		wrap_Team.SortAlphabetically();
		wrap_Team.GetComponent<UICenterOnChild>().onCenter = SelectTeam;
		wrap_Team.GetComponent<UICenterOnChild>().CenterOn(topGo.transform);
	}
}
