/*
 * Keeps per-team standings and turns them into ranks. Teams are appended to a TeamRankList, then
 * ApplyTeamRanking sorts them with TeamRankInfo.Compare and writes a zero-based rank into each
 * entry. Ranks are only valid after every team has been added and ApplyTeamRanking has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Versus
{
    public class TeamRankInfo
    {
        public int teamNo;              // 팀 번호
        public int winCount;            // 승
        public float winRate;           // 승률
        public int ranking;             // 순위

		/// <summary>
		/// Returns negative when left should come first, so List.Sort puts the higher winRate first
		/// and breaks ties by the higher winCount; a full tie returns 0.
		/// </summary>
		public static int Compare(TeamRankInfo left, TeamRankInfo right)
		{
			// 승률은 높을수록 좋음
			if (left.winRate < right.winRate) return 1;
			else if (left.winRate > right.winRate) return -1;

			// 승수
			else if (left.winCount < right.winCount) return 1;
			else if (left.winCount > right.winCount) return -1;

			return 0;
		}
    }



    public class TeamRankList
    {
        public eModeType modeType { get; private set; }
        public List<TeamRankInfo> teamRankList { get; private set; }     // 팀순위 정보 리스트

        public TeamRankList(eModeType mType, int capacity = 10)
        {
            modeType = mType;
            teamRankList = new List<TeamRankInfo>(capacity);
        }

        public void AddTeamRankInfo(TeamRankInfo rankInfo)
        {
            teamRankList.Add(rankInfo);
        }

        /// <summary>
        /// Teams with equal winRate share the index of the first team in their group, even if their
        /// winCount differs. For example, rates 0.8, 0.8, 0.5 give ranks 0, 0, 2. An empty list
        /// returns false and is left untouched.
        /// </summary>
        public bool ApplyTeamRanking()
        {
            if (teamRankList.Count == 0)
                return false;

            teamRankList.Sort(TeamRankInfo.Compare);

            int i = 0;
            int ranking = 0;
            // -1 makes the first item start a new rank group, as long as no team has a win rate of
            // exactly -1.
            float winRate = -1f;
            foreach (var item in teamRankList)
            {
                if (winRate != item.winRate)
                {
                    winRate = item.winRate;
                    ranking = i;
                }
                item.ranking = ranking;
                ++i;
            }

            return true;
        }
    }
}
