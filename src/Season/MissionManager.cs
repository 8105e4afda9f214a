/*
 * Tracks season missions and which players cleared them. The mission list is rebuilt from the
 * mission table on construction and on Clear. Clear reports are collected into lstClear through
 * NewMissionClear and AddMissionClear, and ApplyMissionInfo then copies each cleared player onto
 * its mission.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 시즌 미션 하나와 그 미션을 달성한 선수들
	public class MissionInfo
	{
		public SeasonMissionData data { get; private set; }
		public int uID { get { return data.uID; } }
		public int group { get { return data.group; } }
		public List<PlayerBase> players { get; private set; }

		public MissionInfo(SeasonMissionData missionData)
		{
			data = missionData;
			players = new List<PlayerBase>();
		}
	}

	// 달성한 시즌 미션 한 건
	public class MissionClear
	{
		public int uID { get; private set; }
		public SeasonMissionData data { get; private set; }
		public PlayerBase player { get; private set; }

		public MissionClear(int missionUID, SeasonMissionData missionData, PlayerBase playerBase)
		{
			uID = missionUID;
			data = missionData;
			player = playerBase;
		}
	}

	// 시즌 미션 관리 : 미션 정보는 미션 표에서 바로 만들고, 달성 선수는 미션 목록(또는 경기 종료)이 알려준다.
	public class MissionManager
	{
		public List<MissionInfo> lstInfo { get; private set; }
		public List<MissionClear> lstClear { get; private set; }
		/// <summary>
		/// lstClear stays null until a clear list is started, so isValid tells whether any report
		/// was received, even an empty one.
		/// </summary>
		public bool isValid { get { return (lstClear != null); } }

		public MissionManager()
		{
			lstInfo = new List<MissionInfo>();
			lstClear = null;
			BuildMissionInfo();
		}

		public void Clear()
		{
			lstInfo.Clear();
			lstClear = null;
			BuildMissionInfo();
		}

		// 미션 표로 미션 정보를 만든다.
		public bool BuildMissionInfo()
		{
			lstInfo.Clear();
			Dictionary<int, SeasonMissionData> dataList = SeasonMissionTBL.GetDataList();
			if (dataList == null) {
				return false;
			}
			foreach (SeasonMissionData data in dataList.Values) {
				lstInfo.Add(new MissionInfo(data));
			}
			return true;
		}

		public MissionInfo GetMissionInfo(int uID)
		{
			return lstInfo.Find(x => x.uID == uID);
		}

		// 새로 받은 달성 목록 (count 건)
		public void NewMissionClear(int count)
		{
			lstClear = new List<MissionClear>(Mathf.Max(0, count));
		}

		public void AddMissionClear(int missionUID, PlayerBase player)
		{
			if (lstClear == null) {
				NewMissionClear(0);
			}
			MissionInfo info = GetMissionInfo(missionUID);
			// A mission missing from lstInfo is looked up in the table directly. If that also
			// fails, the report is logged and dropped.
			SeasonMissionData data = (info != null) ? info.data : SeasonMissionTBL.GetData(missionUID);
			if (data == null) {
				Debug.LogErrorFormat("Season mission {0} is not in the table", missionUID);
				return;
			}
			lstClear.Add(new MissionClear(missionUID, data, player));
		}

		// 달성 목록을 미션별 달성 선수로 반영한다.
		public void ApplyMissionInfo()
		{
			if (lstClear == null) {
				return;
			}
			foreach (MissionClear clear in lstClear) {
				MissionInfo info = GetMissionInfo(clear.uID);
				if (info == null || clear.player == null) {
					continue;
				}
				// Players are matched by uniqueID and playerID together, so running this again
				// over the same lstClear adds no duplicates. Clears without a player are skipped.
				if (!info.players.Exists(x => x.uniqueID == clear.player.uniqueID && x.playerID == clear.player.playerID)) {
					info.players.Add(clear.player);
				}
			}
		}
	}
}
