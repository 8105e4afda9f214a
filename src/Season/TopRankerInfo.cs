/*
 * Ranks records for a leaderboard. TopRankerInfo pairs one record with its ranking and whether it
 * belongs to the user's team, and TopRankers<T> collects these for one record type. Callers Add
 * entries, call Sort, then read them through At or GetFirstRanker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	public class TopRankerInfo
	{
		public TopRankerInfo(UnitEnum.PlayerRecord _type, IRecord _record, int _ranking, bool _isUserTeam)
		{
			this.recType	= _type;
			this.record		= _record;
			this.ranking	= _ranking;
			this.isUserTeam	= _isUserTeam;
		}

		public UnitEnum.PlayerRecord	recType		{ get; private set; }
		public IRecord					record		{ get; private set; }
		public int						ranking { get; private set; }
		public bool						isUserTeam	{ get; private set; }

		public bool isValid
		{
			get { return this.record != null; }
		}

		public int uniqueID
		{
			// Dereferences record, so check isValid first on entries built directly rather than
			// through Add.
			get { return this.record.uID; }
		}
		public int teamID
		{
			get { return this.record.teamID; }
		}

		/// <summary>
		/// Ascending ranking, with ties broken so user-team entries come first; two entries both
		/// ranked 1 put the user's one ahead.
		/// </summary>
		public static int CompareByRanking(TopRankerInfo left, TopRankerInfo right)
		{
			if (left.ranking < right.ranking) return -1;
			else if (left.ranking > right.ranking) return 1;
			else
			{
				if (left.isUserTeam && !right.isUserTeam) return -1;
				else if (!left.isUserTeam && right.isUserTeam) return 1;
				else return 0;
			}
		}
	}

	public class TopRankers<T> where T : IRecord
	{
		public TopRankers(UnitEnum.PlayerRecord _type, bool _isRequire, Comparison<T> _comparison)
		{
			this.recType	= _type;
			this.rankers	= new List<TopRankerInfo>(10);

			this.isRequire	= _isRequire;
			this.comparison = _comparison;
		}

		public UnitEnum.PlayerRecord		recType		{ get; private set; }
		public List<TopRankerInfo>			rankers		{ get; private set; }
		public bool							isRequire	{ get; private set; }
		public Comparison<T>				comparison	{ get; private set; }

		public void Add(IRecord record, int ranking, int userTeamID)
		{
			if (record == null) return;

			// Null records are dropped, so every stored entry is valid; isUserTeam is fixed from
			// the team ID given at add time.
			this.rankers.Add(new TopRankerInfo(this.recType, record, ranking, record.teamID == userTeamID));
		}
		public void Clear()
		{
			this.rankers.Clear();
		}
		public void Sort()
		{
			this.rankers.Sort(TopRankerInfo.CompareByRanking);
		}

		public TopRankerInfo At(int index)
		{
			// Returns null past the end instead of throwing.
			return index < this.rankers.Count ? this.rankers[index] : null;
		}
		public TopRankerInfo GetFirstRanker()
		{
			return this.rankers.Count >= 1 ? this.rankers[0] : null;
		}
		/// <summary>
		/// Assumes Sort has run. With a positive userTeamID and another team on top, it scans
		/// entries still tied at ranking 1 for the user's team, e.g. [1 team 3, 1 team 5, 2 team 5]
		/// with user 5 gives the second entry.
		/// </summary>
		public TopRankerInfo GetFirstRanker(int userTeamID)
		{
			if (this.rankers.Count < 1) return null;

			TopRankerInfo temp = this.rankers[0];
			if (0 < userTeamID && temp.teamID != userTeamID)
			{
				for (int i = 1; i < this.rankers.Count; ++i)
				{
					var candidate = this.rankers[i];

					if (1 < candidate.ranking) break;

					if (candidate.teamID == userTeamID)
					{
						temp = candidate;
						break;
					}
				}
			}

			return temp;
		}
	}
}
