/*
 * Keeps the season's Team objects in one list and finds them by a linear scan on teamID, on the
 * ranking in each team's rankInfo, or on seedNo; each lookup returns the first match in list
 * order, or null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class TeamManager
    {
        public List<Team> teams { get; private set; }
        public int teamCount { get { return teams.Count; } }
        public bool isValid { get { return 0 < teams.Count ? true : false; } }

        public TeamManager(int capacity = 0)
        {
            // The starting capacity is at least 10: capacity 0 gives 10, capacity 24 gives 24.
            teams = new List<Team>(Mathf.Max(10, capacity));
        }

        public void Clear()
        {
            teams.Clear();
        }

        public void AddTeam(Team team)
        {
            if(team == null) return;
            // Duplicates are not checked, so a team added twice stays listed twice.
            teams.Add(team);
        }

        public void RemoveTeam(Team team)
        {
            if (team == null) return;
            teams.Remove(team);
        }

        public Team FindTeam(int tID)
        {
            if (teams == null) return null;
            foreach (var team in teams)
            {
                if (team.teamID == tID) return team;
            }
            return null;
        }

        /// <summary>
        /// 순위로 팀을 찾기
        /// </summary>
        public Team FindTeamByRank(int rank)
        {
            if (teams == null) return null;
            foreach (var team in teams)
            {
                // Every new TeamRankInfo starts at ranking 1, so before rankings are applied, rank
                // 1 returns the first listed team.
                if (team.rankInfo.ranking == rank) return team;
            }
            return null;
        }

        /// <summary>
        /// SeedNo로 팀을 찾기
        /// </summary>
        public Team FindTeamBySeedNo(int seedNo)
        {
            if (teams == null) return null;
            foreach (var team in teams)
            {
                if (team.seedNo == seedNo) return team;
            }
            return null;
        }
    }
}
