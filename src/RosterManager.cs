/*
 * Exposes one shared RosterList through a singleton, and roster calls pass straight through to it.
 * Each player or staff lookup first finds the roster by its number, returns null when none exists,
 * and otherwise delegates to that Roster. Initialize and Destroy both empty the list, so rosters
 * must be built again after either call.
 */
using System.Collections.Generic;
using UnityEngine;

public class RosterManager : Singleton<RosterManager>
{
	/// <summary>
	/// Starts with room for two rosters and grows as more are built.
	/// </summary>
	private RosterList rosters = new RosterList(2);

	public int rosterCount { get { return rosters.rosterCount; } }
	/// <summary>
	/// True once at least one roster has been built.
	/// </summary>
	public bool isValid { get { return 0 < rosterCount ? true : false; } }

	/// <summary>
	/// The index is a list position in build order, not a roster number.
	/// </summary>
	public Roster this[int index] { get { return rosters[index]; } }


	public RosterManager() { }


	public bool Initialize()
	{
		// Clears any rosters left from a previous run, and the result is always true.
		rosters.Cleanup();
		return true;
	}

	public void Destroy()
	{
		// Drops every roster, but the manager can still build new ones afterwards.
		rosters.Cleanup();
	}

	public bool IsValidRoster(int rosterNo)
	{
		return rosters.IsValidRoster(rosterNo);
	}

	/// <summary>
	/// If the number is already taken, the existing roster is returned and an error is logged.
	/// </summary>
	public Roster BuildRoster(int rosterNo)
	{
		return rosters.BuildRoster(rosterNo);
	}

	public Roster FindRoster(int rosterNo)
	{
		return rosters.FindRoster(rosterNo);
	}

	public Roster NextRoster(int rosterNo, bool isRotation = true)
	{
		// With rotation, the roster after the last one wraps to the first; without rotation, null
		// is returned.
		return rosters.NextRoster(rosterNo, isRotation);
	}

	// player

	public PlayerBase GetLineupPitcher(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		return roster != null ? roster.GetLineupPitcher(uID) : null;
	}

	public PlayerBase GetLineupBatter(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		PlayerBase batter = roster != null ? roster.GetLineupBatter(uID) : null;
		return batter;
	}

	/// <summary>
	/// The starter value is passed to Roster unchanged, and its meaning is decided there.
	/// </summary>
	public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		PlayerBase batter = roster != null ? roster.GetLineupBatter(uID, starter) : null;
		return batter;
	}

	public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);
		PlayerBase pitcher = roster != null ? roster.GetLineupPitcherByIndex(index) : null;
		return pitcher;
	}

	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);
		PlayerBase batter = roster != null ? roster.GetLineupBatterByIndex(index) : null;
		return batter;
	}

	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		PlayerBase batter = roster != null ? roster.GetLineupBatterByIndex(index, starter) : null;
		return batter;
	}

	public List<PlayerBase> GetLineupPitchers(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		List<PlayerBase> lineupPitchers = roster != null ? roster.GetLineupPitchers() : null;
		return lineupPitchers;
	}

	public List<PlayerBase> GetLineupBatters(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		List<PlayerBase> lineupBatters = roster != null ? roster.GetLineupBatters() : null;
		return lineupBatters;
	}

	public List<PlayerBase> GetLineupBatters(int rosterNo, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		List<PlayerBase> lineupBatters = roster != null ? roster.GetLineupBatters(starter) : null;
		return lineupBatters;
	}

	public List<PlayerBase> GetLineupPlayer(int rosterNo)
	{
		// Builds a fresh list, so adding to it does not change the roster's own lists.
		List<PlayerBase> lineupList = new List<PlayerBase>();
		List<PlayerBase> pitchers = GetLineupPitchers(rosterNo);   // 투수
		List<PlayerBase> batters = GetLineupBatters(rosterNo);     // 타자

		// Pitchers come first, then batters, each in the order Roster returns them; for example, 2
		// pitchers and 9 batters give 11 entries, with batters at positions 2 to 10.
		for (int p = 0; p < pitchers.Count; p++)
			lineupList.Add(pitchers[p]);
		for (int b = 0; b < batters.Count; b++)
			lineupList.Add(batters[b]);
		return lineupList;
	}

	// staff

	public StaffBase GetLineupManager(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		StaffBase staff = roster != null ? roster.GetLineupManager(uID) : null;
		return staff;
	}

	public StaffBase GetLineupBatterStaff(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		StaffBase staff = roster != null ? roster.GetLineupBatterStaff(uID) : null;
		return staff;
	}

	public StaffBase GetLineupPitcherStaff(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		StaffBase staff = roster != null ? roster.GetLineupPitcherStaff(uID) : null;
		return staff;
	}

	public List<StaffBase> GetLineupStaffs(int rosterNo)
	{
		// A missing roster yields null rather than an empty list.
		Roster roster = FindRoster(rosterNo);
		List<StaffBase> staffs = roster != null ? roster.GetLineupStaffs() : null;
		return staffs;
	}
}
