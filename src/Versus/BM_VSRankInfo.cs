/*
 * Describes one user's leaderboard entry and a page of such entries, tagged with a mode, a rank
 * type and a page number. Entries are appended with AddUserRankInfo, and Sort then orders them by
 * ascending ranking through CompareByRanking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Versus
{
    public class UserRankInfo
    {
        public int ranking;     		// 랭킹     
        public int rankPoint;   		// 랭킹 점수
        public int prevRanking;     	// 이전 랭킹
        public int userIndex;           // 유저 index
        public int userDevision;		// 유저 계급
        public int userTeamNo;			// 유저 팀 번호
        public int userNational;	    // 유저 국가
        public string userTeamName;	    // 유저 팀이름
        

		/// <summary>
		/// Orders by ascending ranking, so rank 1 comes before rank 2. Equal rankings return 0, and
		/// because List.Sort is not stable, their relative order may change.
		/// </summary>
		public static int CompareByRanking(UserRankInfo left, UserRankInfo right)
		{
			if (left.ranking < right.ranking) return -1;
			else if (left.ranking > right.ranking) return 1;
			else return 0;
		}
    }



    public class UserRankList
    {
        public eModeType modeType { get; private set; }     // enum VersusManager.eModeType
        public eRankType rankType { get; private set; }     // enum User.eRankingType
        public int pageNumber { get; private set; }
        public List<UserRankInfo> userRankList { get; private set; }

        /// <summary>
        /// Defaults to Action mode, RankPoint ranking, page 0 and an empty list.
        /// </summary>
        public UserRankList()
        {
            modeType = eModeType.Action;
            rankType = eRankType.RankPoint;
            pageNumber = 0;
            userRankList = new List<UserRankInfo>();
        }

        /// <summary>
        /// capacity only sets the list's initial size; the list still grows past it.
        /// </summary>
        public UserRankList(eModeType mType, eRankType rType, int pageNo, int capacity = 20)
        {
            modeType = mType;
            rankType = rType;
            pageNumber = pageNo;
            userRankList = new List<UserRankInfo>(capacity);
        }

        public void AddUserRankInfo(UserRankInfo rankInfo)
        {
            userRankList.Add(rankInfo);
        }

        /// <summary>
        /// Empty or null lists are left as they are; otherwise entries are reordered in place by
        /// ranking.
        /// </summary>
        public void Sort()
        {
            if (userRankList != null)
            {
                if (0 < userRankList.Count)
                {
                    userRankList.Sort(UserRankInfo.CompareByRanking);
                }
            }
        }
    }
}
