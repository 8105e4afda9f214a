/*
 * Builds and queries season leaderboards: for each configured batting and pitching record type it
 * keeps the top entries taken from a PlayerRecRanking. Init must run first to create one
 * TopRankers per record type with its comparison. RefreshTopRankers then empties every board and
 * refills it from freshly sorted lists through ApplyTopRankers. The getters afterwards read those
 * boards by record type, by player unique ID or by team ID, and isValid reports whether a refresh
 * has completed since the last reset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
    public class RecordTopRankers
    {
        //-- data method
        public void Init(int ranking)
        {
            // The boards are rebuilt empty here, so any previous refresh no longer counts until
            // RefreshTopRankers runs again.
            isValid = false;
            // topRanking is the lowest rank number ApplyTopRankers admits; tied entries at or
            // above it are all kept, so a board can hold more than topRanking entries.
            topRanking = ranking;

            //-- batter
            topBattersList = new List<TopRankers<BatterRecord>>(8);
            // Each board pairs a record type with the isRequire flag that RefreshTopRankers passes
            // on to the ranking source, and with the comparison ApplyTopRankers uses to detect
            // ties; the flag is true here for AVG, OBP and SLG and false for the counting stats.
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_AVG   , true , BatterRecord.CompareByAVG));   
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_HIT   , false, BatterRecord.CompareByHIT));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Homerun, false, BatterRecord.CompareByHomerun));      
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_StealSuccess, false, BatterRecord.CompareByStealSuccess));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_RBI   , false, BatterRecord.CompareByRBI));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Runs  , false, BatterRecord.CompareByRuns));
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_OBP   , true , BatterRecord.CompareByOBP));    
            topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_SLG   , true , BatterRecord.CompareBySLG));   

            //-- pitcher
            topPitchersList = new List<TopRankers<PitcherRecord>>(7);
            // The pitcher boards follow the same pattern, with the flag set only for ERA and WHIP.
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Win , false, PitcherRecord.CompareByWin)); 
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Hold , false, PitcherRecord.CompareByHold));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Save, false, PitcherRecord.CompareBySave));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_ERA , true, PitcherRecord.CompareByERA));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_WHIP, true, PitcherRecord.CompareByWHIP));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Inning, false, PitcherRecord.CompareByInning));
            topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_PStrikeOut, false, PitcherRecord.CompareByPStrikeOut));
        }

        public void Clear()
        {
            isValid = false;
            // Dropping the lists means ClearTopRankers, RefreshTopRankers and every getter will
            // throw NullReferenceException until Init is called again.
            topBattersList = null;
            topPitchersList = null;
        }

        /// <summary>
        /// Empties each board in place but keeps the lists and their record types, so a following
        /// refresh reuses the same board objects.
        /// </summary>
        public void ClearTopRankers()
        {
            isValid = false;
            for (int i = 0; i < topBattersList.Count; i++) 
            {
                topBattersList[i].Clear();
            }
            for (int i = 0; i < topPitchersList.Count; i++)
            {
                topPitchersList[i].Clear();
            }
        }

        public bool RefreshTopRankers(PlayerRecRanking recRanking, int userTeamID)
        {
            // Clearing first keeps the new results from being appended to the old ones, since
            // ApplyTopRankers only adds.
            ClearTopRankers();
            foreach (var itBatter in topBattersList)
            {
                // The last argument is passed as false for every batter and pitcher board alike.
                ApplyTopRankers(itBatter, recRanking.GetBatterRecordRanking(itBatter.recType, itBatter.isRequire, false)
                               ,userTeamID);
            }
            foreach (var itPitcher in topPitchersList)
            {
                ApplyTopRankers(itPitcher, recRanking.GetPitcherRecordRanking(itPitcher.recType, itPitcher.isRequire, false)
                               ,userTeamID);
            }

            Debug.Log("<color=yellow> Complete RefreshTopRaker </color>");
            // The method has no failure path of its own, so it always returns true and sets
            // isValid only when it completes.
            isValid = true;
            return true;
        }

        //-- member
        private int topRanking {
            get;
            set;
        }
        private List<TopRankers<BatterRecord>> topBattersList {
            get;
            set;
        }

        private List<TopRankers<PitcherRecord>> topPitchersList {
            get;
            set;
        }
        public bool isValid {
            get;
            private set;
        }

        //-- local method
        private void ApplyTopRankers<T>(TopRankers<T> topRankers, List<T> sorted, int userTeamID) where T : IRecord
        {
            // A null or empty sorted list leaves the board empty rather than failing.
            if(sorted != null && sorted.Count > 0)
            {
                int nextRanking = 1;
                T next = sorted[0];
                // The first entry is always added at rank 1, even if topRanking is below 1.
                topRankers.Add(next, nextRanking, userTeamID);

                int nextIndex = 1;
                int nextOrder = 1;
                while(nextIndex < sorted.Count)
                {
                    nextOrder++;
                    // Each entry is compared with the one before it: a tie keeps the previous
                    // rank, and a difference jumps the rank to the entry's position. For values
                    // 10, 10, 8 with topRanking 2, the ranks come out 1, 1, and then 3, which
                    // stops the loop.
                    if(topRankers.comparison(next, sorted[nextIndex]) != 0)
                    {
                        nextRanking = nextOrder;
                    }
                    // Because the check follows the tie test, entries tied at a rank within
                    // topRanking are all added, and the first entry whose rank exceeds it ends the
                    // loop.
                    if(nextRanking > topRanking)
                    {
                        break;
                    }
                    next = sorted[nextIndex];
                    topRankers.Add(next, nextRanking, userTeamID);
                    nextIndex++;
                }

                // Sort is called on the board only when the user team ID is positive.
                if(userTeamID > 0)
                {
                    topRankers.Sort();
                }
            }
        }

        /// <summary>
        /// Linear search by record type; returns null when Init created no board for that type.
        /// </summary>
        private TopRankers<BatterRecord> GetTopRankBatters(UnitEnum.PlayerRecord recType)
        {
            int nextIndex = 0;
            while(nextIndex < topBattersList.Count)
            {
                if(topBattersList[nextIndex].recType == recType)
                {
                    return topBattersList[nextIndex];
                }
                nextIndex++;
            }
            return null;
        }

        private TopRankers<PitcherRecord> GetTopRankPitchers(UnitEnum.PlayerRecord recType)
        {
            int nextIndex = 0;
            while(nextIndex < topPitchersList.Count)
            {
                if(topPitchersList[nextIndex].recType == recType)
                {
                    return topPitchersList[nextIndex];
                }
                nextIndex++;
            }
            return null;
        }

        /// <summary>
        /// Collects every entry with the given unique ID from all batter boards, so one player can
        /// appear once per category where they placed.
        /// </summary>
        public List<TopRankerInfo> GetTopRankInfoOfBatter(int uID)
        {
            List<TopRankerInfo> result = new List<TopRankerInfo>();
            int nextIndex = 0;
            while (nextIndex < topBattersList.Count)
            {
                TopRankers<BatterRecord> nextRankers = topBattersList[nextIndex];
                int localIndex = 0;
                while(localIndex < nextRankers.rankers.Count)
                {
                    if(nextRankers.rankers[localIndex].uniqueID == uID)
                    {
                        result.Add(nextRankers.rankers[localIndex]);
                    }
                    localIndex++;
                }
                nextIndex++;
            }
            return result;
        }

        public List<TopRankerInfo> GetTopRankInfoOfPitcher(int uID)
        {
            List<TopRankerInfo> result = new List<TopRankerInfo>();
            int nextIndex = 0;
            while (nextIndex < topPitchersList.Count)
            {
                TopRankers<PitcherRecord> nextRankers = topPitchersList[nextIndex];
                int localIndex = 0;
                while(localIndex < nextRankers.rankers.Count)
                {
                    if(nextRankers.rankers[localIndex].uniqueID == uID)
                    {
                        result.Add(nextRankers.rankers[localIndex]);
                    }
                    localIndex++;
                }
                nextIndex++;
            }
            return result;
        }

        /// <summary>
        /// With the default limitRanking of 1, this returns only the first-place entries held by
        /// the team, ties included; the same player can appear in several categories.
        /// </summary>
        public List<TopRankerInfo> GetTopRankBattersOfTeam(int tID, int limitRanking = 1)
        {
            List<TopRankerInfo> result = new List<TopRankerInfo>();
            int nextIndex = 0;
            while(nextIndex < topBattersList.Count)
            {
                TopRankers<BatterRecord> nextRankers = topBattersList[nextIndex];
                int localIndex = 0;
                while(localIndex < nextRankers.rankers.Count)
                {
                    TopRankerInfo nextInfo = nextRankers.rankers[localIndex];
                    if(nextInfo.teamID == tID && nextInfo.ranking <= limitRanking)
                    {
                        result.Add(nextInfo);
                    }
                    localIndex++;
                }
                nextIndex++;
            }
            return result;
        }

        /// <summary>
        /// Works like the batter version, but reads the pitcher boards.
        /// </summary>
        public List<TopRankerInfo> GetTopRankPitchersOfTeam(int tID, int limitRanking = 1)
        {
            List<TopRankerInfo> result = new List<TopRankerInfo>();
            int nextIndex = 0;
            while(nextIndex < topPitchersList.Count)
            {
                TopRankers<PitcherRecord> nextRankers = topPitchersList[nextIndex];
                int localIndex = 0;
                while(localIndex < nextRankers.rankers.Count)
                {
                    TopRankerInfo nextInfo = nextRankers.rankers[localIndex];
                    if(nextInfo.teamID == tID && nextInfo.ranking <= limitRanking)
                    {
                        result.Add(nextInfo);
                    }
                    localIndex++;
                }
                nextIndex++;
            }
            return result;            
        }
//---------------------------
//-- batter getter function
//---------------------------
        public TopRankerInfo GetFirstRankBatter(UnitEnum.PlayerRecord recType)
        {
            TopRankers<BatterRecord> target = GetTopRankBatters(recType);
            if(target == null)
            {
                // An unknown record type is logged and Debug.Break pauses the editor before null
                // is returned, so callers must still handle null.
                Debug.LogError("<color=red> Fail GetTopRankBatter </color>");
                Debug.Break();
                return null;
            }
            return target.GetFirstRanker();
        }

        public TopRankerInfo GetFirstRankPitcher(UnitEnum.PlayerRecord recType)
        {
            TopRankers<PitcherRecord> target = GetTopRankPitchers(recType);
            if(target == null)
            {
                // Unlike the batter version, the error text here includes the record type that
                // failed.
                Debug.LogErrorFormat("<color=red> Fail GetTopRankPitcher recType : {0} </color> ", recType);
                Debug.Break();
                return null;
            }
            return target.GetFirstRanker();
        }

        public List<TopRankerInfo> GetTopRankBattersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
        {
            // A negative rankerCount makes this List constructor throw ArgumentOutOfRangeException
            // before the type is even checked.
            List<TopRankerInfo> result = new List<TopRankerInfo>(rankerCount);
            
            TopRankers<BatterRecord> targetRank = GetTopRankBatters(recType);
            if(targetRank == null)
            {
                Debug.LogError("<color=red> Fail GetTopRankBatter </color>");
                Debug.Break();
                return null;
            }

            // Positions that At returns as null are skipped, so the result can be shorter than
            // rankerCount when the board holds fewer entries.
            for(int i = 0; i < rankerCount; i++)
            {
                TopRankerInfo info = targetRank.At(i);
                if(info != null)
                {
                    result.Add(info);
                }
            }
            return result;
        }

        public List<TopRankerInfo> GetTopRankPitchersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
        {
            // As with the batter version, a missing type returns null rather than an empty list,
            // which callers must tell apart.
            List<TopRankerInfo> result = new List<TopRankerInfo>(rankerCount);

            TopRankers<PitcherRecord> targetRank = GetTopRankPitchers(recType);
            if(targetRank == null)
            {
                Debug.LogError("<color=red> Fail GetTopRankPitcher </color>");
                Debug.Break();
                return null;
            }

            // The list holds at most rankerCount entries in board order, even when ties at the
            // cutoff would allow more.
            for(int i = 0; i < rankerCount; i++)
            {
                TopRankerInfo info = targetRank.At(i);
                if(info != null)
                {
                    result.Add(info);
                }
            }
            return result;            
        }
    }
}
