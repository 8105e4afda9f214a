/*
 * Keeps a list of rankers with at most one entry per userIndex. Add calls IsEquals before
 * appending, so the first entry for a user is kept and later ones are dropped. Sort orders the
 * list by ranking, and Clear empties it, creating a new list if it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Versus
{
    public class RankerListInfo
    {
        public List<UserRankInfo> userRankList { get; private set; }	// 랭커 리스트

        public RankerListInfo()
        {
            userRankList = new List<UserRankInfo>();
        }

        public void Add(UserRankInfo rankerInfo)
        {
            if (userRankList == null)
            {
                userRankList = new List<UserRankInfo>();
            }

            // A duplicate userIndex is ignored rather than replacing the stored entry, so changes
            // to the later ranking are lost.
            if (true == IsEquals(rankerInfo))
            {
                return;
            }

            userRankList.Add(rankerInfo);
        }

        public bool IsEquals(UserRankInfo rankerInfo)
        {
            return IsEquals(rankerInfo.userIndex);
        }

        /// <summary>
        /// Scans the list linearly, so each Add costs O(n) and filling the list with n rankers
        /// costs O(n²).
        /// </summary>
        public bool IsEquals(int userKey)
        {
            if (userRankList != null)
            {
                if (0 < userRankList.Count)
                {
                    foreach (UserRankInfo rankInfo in userRankList)
                    {
                        if (rankInfo.userIndex == userKey)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// After Clear the list is always non-null and empty, so later calls to Add or Sort can
        /// rely on it.
        /// </summary>
        public void Clear()
        {
            if (userRankList == null)
            {
                userRankList = new List<UserRankInfo>();
            }

            userRankList.Clear();
        }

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
