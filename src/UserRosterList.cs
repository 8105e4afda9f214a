/*
 * Keeps a user's rosters in build order and finds them by roster number with a linear scan. Both
 * build methods refuse a second roster with a number already present, keeping roster numbers
 * unique. NextRoster steps from one roster to the one after it and can wrap round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UserRosterList
{
	public List<Roster> rosters { get; private set; }

	public int rosterCount
	{
		get { return rosters.Count; }
	}

	public Roster this[int index]
	{
		get { return rosters[index]; }
	}

	public UserRosterList(int capacity = 2)
	{
		// Mathf.Max raises a capacity of 0 or less to 1.
		rosters = new List<Roster>(Mathf.Max(1, capacity));
	}

	public void Cleanup()
	{
		rosters.Clear();
	}

	public bool IsValidRoster(int rosterNo)
	{
		return FindRoster(rosterNo) != null;
	}

	public Roster BuildRoster(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);

		// A duplicate number logs an error and returns the existing roster unchanged.
		if (roster != null)
		{
			Debug.LogErrorFormat("Roster already exist! rosterNo({0})", rosterNo);
			Debug.DebugBreak();
			return roster;
		}

		rosters.Add(roster = new Roster(rosterNo));
		Debug.LogFormat("Roster built rosterNo({0})", rosterNo);

		return roster;
	}

	/// <summary>
	/// A null argument returns null; otherwise the given instance itself is stored.
	/// </summary>
	public Roster BuildRoster(Roster _roster)
	{
		Roster roster = null;

		if (_roster == null)
			return roster;

		roster = FindRoster(_roster.rosterNo);

		if (roster != null)
		{
			Debug.LogErrorFormat("Roster already exist! rosterNo({0})", _roster.rosterNo);
			Debug.DebugBreak();
			return roster;
		}

		rosters.Add(_roster);
		Debug.LogFormat("Roster built rosterNo({0})", _roster.rosterNo);

		return _roster;
	}

	public Roster FindRoster(int rosterNo)
	{
		for (int i = 0; i < rosters.Count; i++)
		{
			if (rosters[i].rosterNo == rosterNo)
				return rosters[i];
		}

		return null;
	}

	/// <summary>
	/// With rosters numbered 1 and 2, asking for 2 moves i to 2, and rotation gives 2 % 2 = 0, the
	/// first roster; without rotation it gives null. An unknown number leaves i at Count, which
	/// also wraps to the first roster, and an empty list always gives null.
	/// </summary>
	public Roster NextRoster(int rosterNo, bool isRotation = true)
	{
		int i;

		for (i = 0; i < rosters.Count; i++)
		{
			if (rosters[i].rosterNo == rosterNo)
			{
				i++;
				break;
			}
		}

		if (isRotation && 0 < rosters.Count)
			i %= rosters.Count;

		return i < rosters.Count ? rosters[i] : null;
	}
}
