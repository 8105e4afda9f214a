/*
 * Holds the client-side club data models: a timer wrapper, daily and weekly mission entries with
 * their reward state, the mission lists, and the daily check-in reward. Each mission entry loads
 * its definition from a table by uID, then derives its state from its progress count and received
 * flag. Mission keeps the two lists and looks up, refreshes, sorts and collects claimable entries
 * by type. DailyCheck fills its exp and reward fields from the gift table for a given month and
 * day.
 */
using System;
using System.Collections.Generic;

namespace Club
{
    #region Timer
    /// <summary>
    /// Thin wrapper over ExpireTimer.
    /// </summary>
    public class Timer
    {
        /// <summary>
        /// Reads the remaining time straight from the wrapped ExpireTimer; nothing is cached here.
        /// </summary>
        public TimeSpan remainTime
        {
            get { return expireTimer.remainTime; }
        }

        /// <summary>
        /// Write-only: assigning seconds forwards them to ExpireTimer.Active, so both Active and
        /// Reset go through this setter.
        /// </summary>
        public int expireTime { set { expireTimer.Active(value); } }
        public ExpireTimer expireTimer = new ExpireTimer();

        public Timer() { }

        public void Active(int second)
        {
            expireTime = second;
        }

        public void Reset()
        {
            // Resetting is expressed as activating the timer with zero seconds.
            expireTime = 0;
        }
    }
    #endregion

    #region Mission
    public class MissionReward
    {
        public int uID;
        public int count;

        /// <summary>
        /// Looked up on every read; a uID of zero or less skips the table and yields null.
        /// </summary>
        public ItemTBLData item { get { return 0 < uID ? ItemTBL.GetData(uID) : null; } }
        public MissionReward(int _uID, int _count)
        {
            uID = _uID;
            count = _count;
        }

        public void Setting(int _uID, int _count)
        {
            uID = _uID;
            count = _count;
        }

        /// <summary>
        /// True only when uID is positive and the item table has an entry for it.
        /// </summary>
        public bool IsVaild()
        {
            return item != null;
        }
    }

    public class MissionDailyData : IMission
    {
        public int uID { get; set; }
        public int condition { get; set; }
        public byte btRecv { get; set; }
        public MissionClubData data;
        public MissionState state { get; set; }
        /// <summary>
        /// Only a value of exactly 1 counts as received; any other byte reads as not received.
        /// </summary>
        public bool isRecv { get { return 1 == btRecv ? true : false; } }
        public bool isVaild { get { return null != data; } }

        /// <summary>
        /// Loads the table row and then derives state; returns false and leaves state untouched
        /// when no row exists for uID.
        /// </summary>
        public bool Setting()
        {
            SetTBLData();
            if (isVaild)
            {
                SetState();
            }
            return isVaild;
        }

        /// <summary>
        /// Stores the received flag as 1 or 0 and recomputes state only when a table row is loaded.
        /// </summary>
        public void RefreshState(bool isRecv)
        {
            if (isRecv) btRecv = 1;
            else btRecv = 0;
            if (isVaild) SetState();
        }

        public void SetTBLData()
        {
            // A failed lookup keeps any row loaded earlier instead of clearing it.
            MissionClubData data = MissionClubDailyTBL.GetData(uID);
            if (data != null)
            {
                this.data = data;
            }
        }

        /// <summary>
        /// Requires data to be set. Example: with a table condition of 5, progress 5 or more gives
        /// Reward until received, then Complete; progress 3 gives Doing.
        /// </summary>
        public void SetState()
        {
            if (data.condition <= condition)
            {
                if (!isRecv)
                {
                    state = MissionState.Reward;
                }
                else
                {
                    state = MissionState.Complete;
                }
            }
            else
            {
                state = MissionState.Doing;
            }
        }
    }

    public class MissionWeeklyData : IMission
    {
        public int uID { get; set; }
        public int condition { get; set; }
        public byte btRecv { get; set; }
        public MissionClubWeeklyData data;
        public MissionState state { get; set; }
        public bool isRecv { get { return 1 == btRecv ? true : false; } }
        public bool isVaild { get { return null != data; } }
        public bool Setting()
        {
            SetTBLData();
            if (isVaild)
            {
                SetState();
            }
            return isVaild;
        }
        public void RefreshState(bool isRecv)
        {
            if (isRecv) btRecv = 1;
            else btRecv = 0;
            if (isVaild) SetState();
        }

        public void SetTBLData()
        {
            MissionClubWeeklyData data = MissionClubWeeklyTBL.GetData(uID);
            if (data != null)
            {
                this.data = data;
            }
        }

        public void SetState()
        {
            // Same rules as the daily entry, but the target count comes from the weekly row's
            // defaultData.
            if (data.defaultData.condition <= condition)
            {
                if (!isRecv)
                {
                    state = MissionState.Reward;
                }
                else
                {
                    state = MissionState.Complete;
                }
            }
            else
            {
                state = MissionState.Doing;
            }
        }
    }

    public class Mission
    {
        public enum ClubMissionType
        {
            Daily,
            Weekly,
            Max,
        }

        public Timer dayTimer;
        public Timer weeklyTimer;
        public List<IMission> lstDailyMission;
        public List<IMission> lstWeeklyMisiion;

        public Mission()
        {
            dayTimer = new Timer();
            weeklyTimer = new Timer();
            lstDailyMission = new List<IMission>();
            lstWeeklyMisiion = new List<IMission>();
        }

        public void Clear()
        {
            dayTimer.Reset();
            weeklyTimer.Reset();
            lstDailyMission.Clear();
            lstWeeklyMisiion.Clear();
        }

        public void AddDaily(IMission data)
        {
            if (lstDailyMission == null) return;
            lstDailyMission.Add(data);
        }
        public void AddWeekly(IMission data)
        {
            if (lstWeeklyMisiion == null) return;
            lstWeeklyMisiion.Add(data);
        }

        /// <summary>
        /// Updates every entry in the given list whose uID matches, so duplicates are all
        /// refreshed.
        /// </summary>
        public void RefreshState(int uID, bool isRecv, List<IMission> lst)
        {
            foreach (var item in lst)
            {
                if (uID == item.uID)
                {
                    item.RefreshState(isRecv);
                }
            }
        }

        public List<IMission> GetMissionList(ClubMissionType type)
        {
            // Any type other than Daily, including Max, returns the weekly list.
            return type == ClubMissionType.Daily ? lstDailyMission : lstWeeklyMisiion;
        }

        /// <summary>
        /// Collects uIDs of entries in Reward state, skipping null entries; returns null rather
        /// than an empty list when none qualify.
        /// </summary>
        public List<int> GetClearReward(ClubMissionType type)
        {
            List<IMission> lst = type == ClubMissionType.Daily ? lstDailyMission : lstWeeklyMisiion;
            List<int> lstResult = new List<int>();
            foreach (var item in lst)
            {
                if (item != null && item.state == MissionState.Reward) lstResult.Add(item.uID);
            }
            return 0 < lstResult.Count ? lstResult : null;
        }

        public void SortDailyMission()
        {
            List<IMission> lst = lstDailyMission;
            // Sorts the list in place, so lists handed out earlier see the new order.
            lst.Sort(Utility.CompareClubMission);
        }
        public void SortWeeklyMission()
        {
            List<IMission> lst = lstWeeklyMisiion;
            lst.Sort(Utility.CompareClubMission);
        }
    }
    #endregion
    public class DailyCheck
    {
        public byte month;
        public byte day;
        public int expUID;
        public int expCount;
        public int rewardUID;
        public int rewardCount;
        public int clearMemCount;

        /// <summary>
        /// Both item properties query the table on each read and give null for uIDs of zero or
        /// less.
        /// </summary>
        public ItemTBLData rewardData { get { return 0 < rewardUID ? ItemTBL.GetData(rewardUID) : null; } }
        public ItemTBLData expData { get { return 0 < expUID ? ItemTBL.GetData(expUID) : null; } }
        public bool isVaildReward { get { return rewardData != null; } }
        public bool isVaildExp { get { return expData != null; } }
        public bool isCheck;

        public DailyCheck() { }

        public bool Apply()
        {
            return SetReward();
        }
        /// <summary>
        /// Leaves expUID and clearMemCount as they were.
        /// </summary>
        public void Clear()
        {
            month = 0;
            day = 0;
            expCount = 0;
            rewardUID = 0;
            rewardCount = 0;
            isCheck = false;
        }

        /// <summary>
        /// Returns false when month or day is below 1 or the table has no entry; on false the
        /// fields keep their previous values.
        /// </summary>
        public bool SetReward()
        {
            if (month < 1) return false;
            ClubDailyGiftData reward = ClubDailyGiftTBL.GetReward(month, day);
            // The day check comes after the table lookup, so the lookup also runs for day 0.
            if (day < 1) return false;
            if (reward == null) return false;
            expUID = reward.expUID;
            expCount = reward.expCount;
            rewardUID = reward.rewardItem;
            rewardCount = reward.rewardItemCount;
            return true;
        }

    }
}
