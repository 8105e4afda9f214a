/*
 * Holds rosters in build order, keyed by roster number: lookups scan linearly for the number,
 * BuildRoster appends only numbers not yet present, and NextRoster walks that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class RosterList
{
	public List<Roster> rosters { get; private set; } = null;
	public int rosterCount { get { return rosters.Count; } }

	/// <summary>
	/// The index is a position in the list, not a roster number.
	/// </summary>
	public Roster this[int index] { get { return rosters[index]; } }


	/// <summary>
	/// The capacity is clamped to at least 1, so 0 or a negative value becomes 1.
	/// </summary>
	public RosterList(int capacity = 2) { rosters = new List<Roster>(Mathf.Max(1, capacity));}


	public void Cleanup()
	{
		rosters.Clear();
	}

	public bool IsValidRoster(int rosterNo)
	{
		return FindRoster(rosterNo) != null ? true : false;
	}

	public Roster BuildRoster(int rosterNo)
	{
		// A duplicate number keeps and returns the existing roster instead of adding a second one.
		Roster roster = FindRoster(rosterNo);
		if (roster == null)
		{
			rosters.Add(roster = new Roster(rosterNo));
			Debug.LogFormat("{0} : Roster added", rosterNo);
		}
		else
			Debug.LogErrorFormat("{0} : it's already exists.", rosterNo);
		Debug.DebugBreak();

		return roster;
	}

	public Roster FindRoster(int rosterNo)
	{
		for (int rost = 0; rost < rosters.Count; rost++)
			if (rosters[rost].rosterNo == rosterNo)
				return rosters[rost];

		return null;
	}

	public Roster NextRoster(int rosterNo, bool isRotation = true)
	{
		int rost = 0;
		for (rost = 0; rost < rosters.Count; rost++)
		{
			if (rosters[rost].rosterNo == rosterNo)
			{
				rost++;
				break;
			}
		}

		// For example, with rosters 5 and 7, asking after 7 leaves rost at 2, which wraps to
		// roster 5 with rotation and gives null without it; an unknown number also ends at Count,
		// so it gives the first roster or null.
		if (isRotation)
			rost %= rosters.Count;
		else
			if (rost >= rosters.Count)
				return null;

		return rosters[rost];
	}
}
