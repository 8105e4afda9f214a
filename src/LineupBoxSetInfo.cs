using System.Collections.Generic;

/// <summary>
/// What a lineup view box shows: which contents it serves, which roster, pitchers or batters, with
/// or without DH, the starting pitcher, and the players picked on it (by the id the box passes).
/// </summary>
public class LineupBoxSetInfo
{
	public enum LineupType
	{
		Pitcher = 0,
		Batter,
	}

	/// <summary>
	/// None picks nothing, Only keeps one picked player, MultyToggle toggles each player in and out.
	/// </summary>
	public enum SelectType
	{
		None = 0,
		Only,
		MultyToggle,
	}

	public LineupBoxSetInfo(LineupView.ContentsType type, bool bDH = false, SelectType selType = SelectType.None)
	{
		contentsType = type;
		isDH = bDH;
		selectType = selType;
		rosterNo = Roster.defRosterNo;
		lineupType = LineupType.Pitcher;
	}

	public LineupView.ContentsType contentsType { get; private set; }
	public int rosterNo { get; private set; }
	public LineupType lineupType { get; private set; }
	public bool isPitcherType { get { return lineupType == LineupType.Pitcher; } }
	public bool isDH { get; private set; }
	public int starterNo { get; private set; }
	public SelectType selectType { get; private set; }
	public List<int> selPlayers { get; private set; } = new List<int>();
	public bool isSelPlayer { get { return 0 < selPlayers.Count; } }

	public void SetContentsType(LineupView.ContentsType type)
	{
		contentsType = type;
	}

	public void SetRosterNo(int no)
	{
		rosterNo = no;
	}

	public void SetLineupType(LineupType type)
	{
		lineupType = type;
	}

	public void SetDHType(bool bDH)
	{
		isDH = bDH;
	}

	/// <summary>
	/// DH follows the team's league. With checkConfig, a game that plays every match with DH
	/// (Config.isWithoutDH off) always uses it.
	/// </summary>
	public void SetDHTypeByTeamNo(int teamNo, bool checkConfig = true)
	{
		if (checkConfig && !Config.isWithoutDH)
		{
			isDH = true;
			return;
		}

		TeamGroupData data = TeamGroupTBL.GetData(teamNo);
		isDH = (data == null) ? true : data.teamIsWithDH;
	}

	public void SetStarterNo(int no)
	{
		starterNo = no;
	}

	/// <summary>
	/// A new select type drops the picks made under the old one.
	/// </summary>
	public void SetSelectType(SelectType type)
	{
		selectType = type;
		selPlayers.Clear();
	}

	/// <summary>
	/// Picks id as the select type says: Only replaces the pick, MultyToggle adds or removes it,
	/// None ignores it.
	/// </summary>
	public void SetPlayer(int id)
	{
		switch (selectType)
		{
		case SelectType.Only:
			selPlayers.Clear();
			selPlayers.Add(id);
			break;
		case SelectType.MultyToggle:
			if (!selPlayers.Remove(id))
				selPlayers.Add(id);
			break;
		}
	}

	public void SelPlayersClear()
	{
		selPlayers.Clear();
	}
}
