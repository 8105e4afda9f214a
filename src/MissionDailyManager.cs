using System.Collections.Generic;

/// <summary>
/// Daily missions as the server last sent them, and the event mission that finishing them fills.
/// </summary>
public class MissionDailyManager : Singleton<MissionDailyManager>
{
	List<MissionDailyData> lstMission = new List<MissionDailyData>();

	// 이벤트 미션
	public byte eventState { get; private set; }
	public byte eventCurrCount { get; private set; }
	public byte eventMaxCount { get; private set; }
	public int eventRewardItem { get; private set; }
	public int eventRewardCount { get; private set; }

	public void InitMissionDaily()
	{
		ResetMissionDaily();
		eventState = 0;
		eventCurrCount = 0;
		eventMaxCount = 0;
		eventRewardItem = 0;
		eventRewardCount = 0;
	}

	public void ResetMissionDaily()
	{
		lstMission.Clear();
	}

	/// <summary>
	/// Keeps a mission of the daily table; a UID the table lacks is dropped.
	/// </summary>
	public void ApplyDailyMission(int missionUID, byte infoIdx, byte nState)
	{
		MissionDailyTBLData data = MissionDailyTBL.GetData(missionUID);
		if (data == null)
			return;

		MissionDailyData mission = GetMissionDailyData(missionUID);
		if (mission == null)
			lstMission.Add(new MissionDailyData(data, infoIdx, nState));
		else
		{
			mission.btInfoIdx = infoIdx;
			mission.nState = nState;
		}
	}

	/// <summary>
	/// Completed missions waiting for their reward first, then those in progress, then those
	/// rewarded; the table's order within each.
	/// </summary>
	public void SortDailyMission()
	{
		lstMission.Sort((a, b) =>
		{
			int orderA = SortOrder(a), orderB = SortOrder(b);
			if (orderA != orderB)
				return orderA.CompareTo(orderB);
			return a.m_data.nUID.CompareTo(b.m_data.nUID);
		});
	}

	static int SortOrder(MissionDailyData data)
	{
		if (data.isComplete) return 0;
		if (data.isReward) return 2;
		return 1;
	}

	public void ApplyEventMissionData(byte nState, byte nCurrCount, byte nMaxCount, int nRewardItem, int nRewardCount)
	{
		ApplyEventMissionData(nState, nCurrCount);
		eventMaxCount = nMaxCount;
		eventRewardItem = nRewardItem;
		eventRewardCount = nRewardCount;
	}

	public void ApplyEventMissionData(byte nState, byte nCurrCount)
	{
		eventState = nState;
		eventCurrCount = nCurrCount;
	}

	/// <summary>
	/// The reward of this mission is taken; false when it is unknown or was taken before.
	/// </summary>
	public bool CompleteDailyMission(int missionUID)
	{
		MissionDailyData mission = GetMissionDailyData(missionUID);
		if (mission == null || mission.isReward)
			return false;

		mission.nState = MissionDailyData.STATE_REWARD;
		return true;
	}

	public MissionDailyData GetMissionDailyData(int missionUID)
	{
		for (int i = 0; i < lstMission.Count; i++)
		{
			if (lstMission[i].m_data.nUID == missionUID)
				return lstMission[i];
		}
		return null;
	}

	/// <summary>
	/// The finishing mission is complete once every other mission's reward is taken.
	/// </summary>
	public void CheckFinishMission()
	{
		MissionDailyData finish = null;
		bool isAllReward = true;
		for (int i = 0; i < lstMission.Count; i++)
		{
			if (lstMission[i].m_data.isFinishMission)
				finish = lstMission[i];
			else if (!lstMission[i].isReward)
				isAllReward = false;
		}

		if (finish != null && isAllReward && finish.nState == MissionDailyData.STATE_DOING)
			finish.nState = MissionDailyData.STATE_COMPLETE;
	}

	/// <summary>
	/// The event mission's reward is taken.
	/// </summary>
	public void CompleteEventMission()
	{
		eventState = MissionDailyData.STATE_REWARD;
	}
}
