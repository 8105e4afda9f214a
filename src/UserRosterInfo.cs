/*
 * Holds one user's identity and the rosters built for that user, stored in a list created for two
 * entries. Identity values are fixed in the constructor, and Initialize or Destroy empty the
 * rosters. Lineup queries look up a roster by its number and then hand the request to that roster,
 * returning null when no roster has the number.
 */
using System.Collections.Generic;

public class UserRosterInfo
{
	UserRosterList rosters = new UserRosterList(2);

	public int userIndex { get; private set; }
	public string userName { get; private set; }
	public int userTeamNo { get; private set; }
	public int userNation { get; private set; }
    public int userDivision { get; private set; }

	public int rosterCount
	{
		get { return rosters.rosterCount; }
	}

	public bool isValid
	{
		get { return 0 < rosterCount; }
	}

	/// <summary>
	/// Indexes by position in build order, not by roster number; use FindRoster to look one up by
	/// number.
	/// </summary>
	public Roster this[int index]
	{
		get { return rosters[index]; }
	}

	public UserRosterInfo(int _userIndex, int _userDivision, string _userName, int _userTeamNo, int _userNation)
	{
		userIndex = _userIndex;
        userDivision = _userDivision;
		userName = _userName;
		userTeamNo = _userTeamNo;
		userNation = _userNation;
	}

	/// <summary>
	/// Empties any rosters built earlier and always returns true, so isValid stays false until
	/// BuildRoster adds one.
	/// </summary>
	public bool Initialize()
	{
		rosters.Cleanup();

		return true;
	}

	public void Destroy()
	{
        rosters.Cleanup();
	}

	public bool IsValidRoster(int rosterNo)
	{
		return rosters.IsValidRoster(rosterNo);
	}

	public Roster BuildRoster(int rosterNo)
	{
		return rosters.BuildRoster(rosterNo);
	}

	public Roster BuildRoster(Roster _roster)
	{
		return rosters.BuildRoster(_roster);
	}

	public Roster FindRoster(int rosterNo)
	{
		return rosters.FindRoster(rosterNo);
	}

	/// <summary>
	/// Wraps the roster list's NextRoster, so with rotation on the last roster wraps round to the
	/// first.
	/// </summary>
	public Roster NextRoster(int rosterNo, bool isRotation = true)
	{
		return rosters.NextRoster(rosterNo, isRotation);
	}

	/// <summary>
	/// Each lineup accessor below follows this pattern: find the roster by number and return null
	/// if it is absent, otherwise delegate to the Roster.
	/// </summary>
	public PlayerBase GetLineupPitcher(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupPitcher(uID) : null;
	}

	public PlayerBase GetLineupBatter(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupBatter(uID) : null;
	}

	public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupBatter(uID, starter) : null;
	}

	public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupPitcherByIndex(index) : null;
	}

	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupBatterByIndex(index) : null;
	}

	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupBatterByIndex(index, starter) : null;
	}

	public List<PlayerBase> GetLineupPitchers(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupPitchers() : null;
	}

	public List<PlayerBase> GetLineupBatters(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupBatters() : null;
	}

	public List<PlayerBase> GetLineupBatters(int rosterNo, int starter)
	{
		Roster roster = FindRoster(rosterNo);

		return roster != null ? roster.GetLineupBatters(starter) : null;
	}

	/// <summary>
	/// Builds a new list with the pitchers first and then the batters, each in the order the roster
	/// returns them; for example, 2 pitchers and 9 batters give 11 entries with the pitchers at
	/// positions 0 and 1.
	/// </summary>
	public List<PlayerBase> GetLineupPlayer(int rosterNo)
	{
		List<PlayerBase> lsPitcher;
		List<PlayerBase> lsBatter;

		List<PlayerBase> players = new List<PlayerBase>();

		lsPitcher = GetLineupPitchers(rosterNo);
		lsBatter = GetLineupBatters(rosterNo);

		for (int i = 0; i < lsPitcher.Count; i++)
			players.Add(lsPitcher[i]);

		for (int i = 0; i < lsBatter.Count; i++)
			players.Add(lsBatter[i]);

		return players;
	}
}
