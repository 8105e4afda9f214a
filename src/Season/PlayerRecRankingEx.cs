/*
 * Keeps one PlayerRecRanking per distinct league found among a TeamManager's teams, and passes
 * clear and refresh calls on to each of them. Init creates the entries, so GetRecRanking finds a
 * league only after Init has seen it, and Clear empties the list until Init runs again.
 */
namespace Season
{
	using System;
	using System.Collections.Generic;
	using Season;
	using UnityEngine;

	public class PlayerRecRankingEx
	{
		private List<PlayerRecRanking> recRankings;
		public int leagueCount
		{
			get { return this.recRankings.Count; }
		}

		/// <summary>
		/// Returns null instead of throwing when index is outside 0..leagueCount-1.
		/// </summary>
		public PlayerRecRanking this[int index]
		{
			get
			{
				if (index >= 0 && index < this.recRankings.Count) {
					return this.recRankings[index];
				}
				return null;
			}
		}

		public PlayerRecRankingEx(int capacity = 0)
		{
			// Mathf.Max raises a capacity of 0 or less to 1.
			this.recRankings = new List<PlayerRecRanking>(Mathf.Max(1, capacity));
		}

		public void Init(TeamManager tMgr, int topRanking)
		{
			foreach (Team current in tMgr.teams) {
				PlayerRecRanking recRanking = this.GetRecRanking(current.league);
				// Teams sharing a league reuse its first entry, so teams in leagues 1, 1 and 2
				// yield two rankings.
				if (recRanking == null) {
					recRanking = new PlayerRecRanking(current.league);
					recRanking.Init(tMgr, topRanking);
					this.recRankings.Add(recRanking);
				}
			}
		}

		public void Clear()
		{
			for (int i = 0; i < this.recRankings.Count; i++) {
				this.recRankings[i].Clear();
			}
			this.recRankings.Clear();
		}

		/// <summary>
		/// Unlike Clear, this keeps the per-league entries in the list.
		/// </summary>
		public void ClearPlayerRecRanking()
		{
			for (int i = 0; i < this.recRankings.Count; i++) {
				this.recRankings[i].ClearPlayerRecRanking();
			}
		}

		public void RefreshPlayerRecRanking(int userTeamID, bool isForce = false)
		{
			for (int i = 0; i < this.recRankings.Count; i++) {
				this.recRankings[i].RefreshPlayerRecRanking(userTeamID, isForce);
			}
		}

		public PlayerRecRanking GetRecRanking(int league)
		{
			// A linear search that returns the first match, or null when no league matches.
			for (int i = 0; i < this.recRankings.Count; i++) {
				if (this.recRankings[i].league == league) {
					return this.recRankings[i];
				}
			}
			return null;
		}
	}
}
