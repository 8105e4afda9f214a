/*
 * Holds one user's versus ranking records, with at most one entry per mode type kept in a list,
 * and builds the local player's records from a VersusManager. Adding checks for an existing entry
 * of the same mode and either refuses or replaces it. GetMyVsRankInfo copies each mode's rate
 * figures into a new entry and adds it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserVsRankInfo {
	public UserVsRankInfo(int _userIndex , string _userName) {
		userIndex = _userIndex;
		userName = _userName;
		vsModeList = new List<VsModeRankInfo>(2);
	}

	public int userIndex { get; private set; }
	public string userName { get; private set; }
	public List<VsModeRankInfo> vsModeList { get; private set; }

	public int vsModeCount { get => vsModeList.Count; }

	/// <summary>
	/// Returns false for null info, or when the mode already has an entry and isOverwrite is false;
	/// overwriting removes the old entry first, so the new one goes to the end.
	/// </summary>
	public bool AddModeRankInfo(VsModeRankInfo info , bool isOverwrite) {
		if(info == null) return false;
		if(GetModeRankInfo(info.modeType) != null) {
			if(isOverwrite == false) return false;
			RemoveModeRankInfo(info.modeType);
		}

		vsModeList.Add(info);
		return true;
	}

	public bool RemoveModeRankInfo(Versus.eModeType modeType) {
		foreach(var info in vsModeList) {
			if(info.modeType == modeType) { 
				// Changing the list inside foreach works only because the method returns right
				// after.
				vsModeList.Remove(info);
				return true;
			}
		}

		return false;
	}

	public VsModeRankInfo GetModeRankInfo(Versus.eModeType modeType) { 
		foreach(var info in vsModeList) { 
			if(info.modeType == modeType) {
				return info;
			}
		}

		return null;
	}

	/// <summary>
	/// 본인 랭킹 정보 얻기
	/// </summary>
	public static UserVsRankInfo GetMyVsRankInfo(string name , VersusManager vsMgr) {
		UserVsRankInfo myInfo = new UserVsRankInfo(0 , name);
		Versus.eModeType modeTypePlay = Versus.eModeType.Action;

		// ++ raises the enum's underlying value by one, so the loop visits every integer from
		// Action through Puzzle.
		while(true) {
			if(modeTypePlay > Versus.eModeType.Puzzle) break;

			VsModeRankInfo modeInfo = new VsModeRankInfo();
			VersusInfo info = vsMgr.GetVersusInfo(modeTypePlay);
			modeInfo.modeType = modeTypePlay;
			modeInfo.rankPoint = info.rateInfo.currSeasonCurrPoint;
			modeInfo.winCount = info.rateInfo.nWinCount;
			modeInfo.loseCount = info.rateInfo.nLoseCount;
			modeInfo.drawCount = info.rateInfo.nDrawCount;
			modeInfo.maxWinContinue = info.rateInfo.nMaxSuccessiveCount;
			modeInfo.lastRanking = info.rateInfo.prevRankUser;

			// Each pass uses a new mode value, so none of these adds is refused.
			myInfo.AddModeRankInfo(modeInfo , false);

			modeTypePlay ++;
		}

		return myInfo;
	}
}
