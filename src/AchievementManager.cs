/*
 * Keeps one progress record per mission-achievement table row, keyed by the table's ID, and
 * derives each record's state from its clear level and progress. InitAchievementList must run
 * first, because every other method reads m_achieveList. ApplyAchievementData writes progress and
 * recomputes state through CheckComplete. CheckCompleteCount then refreshes the public counters
 * from the stored states. The group queries filter records by nMission_Group, where index 0 is the
 * large group and index 1 the middle group, and the Reward and Complete checks build on them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchievementManager : Singleton<AchievementManager>
{
    public Dictionary<int, AchievementData> m_achieveList;

    /// <summary>
    /// Number of stage clears possible across all records, five per record; set only by
    /// InitAchievementList.
    /// </summary>
    public int TotalCount;
    public int CompelteCount;
    public int RewardableCount;

	public void InitAchievementList()
    {
        TotalCount = 0;

        m_achieveList = new Dictionary<int, AchievementData>();

        Dictionary<int, MissionAchievementData> datalist = MissionAchievementTBL.GetDataList();

        foreach (var data in datalist)
        {
            m_achieveList.Add(data.Key, new AchievementData(data.Value));

            TotalCount++;
        }

        // Each record has five levels, so 12 table rows give TotalCount 60, which lines up with
        // the summed clear levels in CompelteCount.
        TotalCount = TotalCount * 5; // 다섯단계로 카운팅.
    }

    /// <summary>
    /// Recomputes the counters from the states already stored, so it should run after any
    /// ApplyAchievementData calls.
    /// </summary>
    public void CheckCompleteCount()
    {
        KeyValuePair<int, AchievementData> pair;
        AchievementData value;

        CompelteCount = 0;
        RewardableCount = 0;

        using (Dictionary<int, AchievementData>.Enumerator e = m_achieveList.GetEnumerator())
        {
            while (e.MoveNext())
            {
                pair = e.Current;
                value = pair.Value;

                // Clear levels are added rather than counting records, so a record at level 3 adds
                // 3 toward TotalCount.
                CompelteCount += value.nClearLevel;

                if(value.state != AchievementState.Progress)
                {
                    if(value.state == AchievementState.Complete)
                    {

                    }
                    else
                    {
                        // Counts records whose state is neither Progress nor Complete.
                        RewardableCount++;
                    }
                }
            }
        }
    }

    public void ApplyAchievementData(int nUID, int nProgress, int nLevel)
    {
        AchievementData data = null;

        // An unknown UID is ignored without any error.
        if (m_achieveList.TryGetValue(nUID, out data))
        {
            data.nProgress = nProgress;
            data.nClearLevel = nLevel;
            data.state = CheckComplete(data);
        }
    }

    public void ApplyAchievementData(AchievementData data)
    {
        data.state = CheckComplete(data);
    }

    public AchievementData GetAchievementData(int nUID)
    {
        AchievementData data = null;

        // Returns null when the UID is not in the list.
        m_achieveList.TryGetValue(nUID, out data);

        return data;
    }

    public AchievementState CheckComplete(AchievementData data)
    {
        // A clear level of 5 or more means all five levels are done, so the condition array is not
        // read.
        if (data.nClearLevel >= 5)
        {
            return AchievementState.Complete;
        }

        // Example: at level 2 with nMission_Condition[2] = 100, a progress of 120 gives Reward and
        // a progress of 80 gives Progress.
        if (data.missionAchieveData.nMission_Condition[data.nClearLevel] <= data.nProgress) // 달성조건은 검사중인 레벨의 달성조건을 검사한다.
        {
            return AchievementState.Reward;
        }

        return AchievementState.Progress;
    }

    public AchievementData GetAhievementData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroup_Large, int nGroup_Middle)
    {
        AchievementData searchData = null;
        AchievementData tempData = null;
        foreach (KeyValuePair<int, AchievementData> data in m_achieveList)
        {
            // The loop does not break on a match, so Small and Middle return the last matching
            // record in dictionary order.
            if (groupType == ELEMENT_ACHIEVEMENT_TYPE.Small)
            {
                if (nGroup_Large != data.Value.missionAchieveData.nMission_Group[0])
                    continue;

                if (nGroup_Middle != data.Value.missionAchieveData.nMission_Group[1])
                    continue;

                searchData = data.Value;
            }
            else if(groupType == ELEMENT_ACHIEVEMENT_TYPE.Middle)
            {
                if (nGroup_Large != data.Value.missionAchieveData.nMission_Group[0])
                    continue;

                searchData = data.Value;

                tempData = searchData;
            }
            else // Large
            {
                tempData = searchData;

                break;
            }
        }

        if (groupType == ELEMENT_ACHIEVEMENT_TYPE.Middle)
            return tempData;
        else
            return searchData;
    }

    /// <summary>
    /// Always returns a new list. An entry is skipped when the list already holds one whose group
    /// at index (int)groupType equals this entry's group at the same index, so the first one in
    /// dictionary order stands for that value.
    /// </summary>
    public void GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE groupType, int nLargeGroup, int nMiddleGroup, out List<AchievementData> dataList)
    {
        dataList = new List<AchievementData>();

        foreach (KeyValuePair<int, AchievementData> data in m_achieveList)
        {
            // Every grouping level is limited to the given large group; Small also requires the
            // middle group to match.
            if (nLargeGroup != data.Value.missionAchieveData.nMission_Group[0])
                continue;

            if (groupType == ELEMENT_ACHIEVEMENT_TYPE.Small)
            {
                if (nMiddleGroup != data.Value.missionAchieveData.nMission_Group[1])
                    continue;
            }

            if (!CheckContainData(groupType, data.Value.missionAchieveData.nMission_Group[(int)groupType], dataList))
            {
                dataList.Add(data.Value);
            }
        }   
    }

    bool CheckContainData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroupValue, List<AchievementData> dataList)
    {
        for(int i = 0; i < dataList.Count; i++)
        {
            // Returns true on the first list entry whose group value at this index equals
            // nGroupValue.
            if (dataList[i].missionAchieveData.nMission_Group[(int)groupType] != nGroupValue)
                continue;

            return true;
        }

        return false;
    }

    public AchievementState CheckStateReward(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
    {
        AchievementState state = AchievementState.Progress;

        List<AchievementData> dataList;

        // For Small and Middle, the result is Reward if any record in data's large and middle
        // group is in Reward, otherwise Progress.
        if(type != ELEMENT_ACHIEVEMENT_TYPE.Large)
        {
            GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);

            for (int i = 0; i < dataList.Count; i++)
            {
                if(dataList[i].state == AchievementState.Reward)
                    return AchievementState.Reward;
            }

            return state;
        }

        // For Large, one record stands for each middle group inside data's large group, and each
        // is checked as Middle. The result is Reward at the first hit, otherwise Progress,
        // including when the list is empty.
        GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);

        for (int i = 0; i < dataList.Count; i++)
        {
            state = CheckStateReward(ELEMENT_ACHIEVEMENT_TYPE.Middle, dataList[i]);
            if (state == AchievementState.Reward)
                return state;
        }

        return state;
    }

    public AchievementState CheckStateAllComplete(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
    {
        AchievementState state = AchievementState.Progress;

        List<AchievementData> dataList;

        // Starts as Complete, so an empty group list also counts as all complete.
        state = AchievementState.Complete;

        if(type == ELEMENT_ACHIEVEMENT_TYPE.Large)
        {
            GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);

            // Returns Progress at the first middle-group entry whose small group is not all Complete.
            for (int i = 0; i < dataList.Count; i++)
            {
                state = CheckStateAllComplete(ELEMENT_ACHIEVEMENT_TYPE.Middle, dataList[i]);
                if (state == AchievementState.Complete)
                    continue;

                return AchievementState.Progress;
            }

            return state;
        }

        // For Small and Middle, every record in data's large and middle group must be Complete.
        GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out dataList);

        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].state != AchievementState.Complete)
                return AchievementState.Progress;
        }

        return state;
    }
}
