/*
 * Keeps one team's per-player game records in three lists: batters, pitchers and, only for a team
 * built with isUser set, streaks. Each entry is keyed by the pair of unique ID and player ID.
 * Callers create or fetch an entry with the Make methods, merge incoming records with Add (or Copy
 * for streaks), and read results back through the Gather methods or the team totals. Find is the
 * lookup shared by Insert, Remove, Make and the merges, so its rule that a zero in either ID
 * matches nothing holds for all of them. Each streak method does nothing or returns null when the
 * streak list was never created.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using LitJson;

public class TeamRecord
{

	public TeamRecord(int _uID, int _tID, bool isUser = false)
	{
		userID = _uID;
		teamID = _tID;
		batterRecords = new List<BatterRecord>();
		pitcherRecords = new List<PitcherRecord>();
		// The streak list exists only for a user team, and a null list here is what every streak
		// method checks to skip its work.
		streakRecords = isUser ? new List<StreakRecord>() : null;
	}
	public int userID { get; private set; }
	public int teamID { get; private set; }

	public List<BatterRecord> batterRecords { get; private set; }
	public List<PitcherRecord> pitcherRecords { get; private set; }
	public List<StreakRecord> streakRecords { get; private set; }

	public void Reset()
	{
		// Clears the three lists but keeps userID and teamID, so the object can be filled again
		// under the same IDs.
		batterRecords.Clear();
		pitcherRecords.Clear();
		if(streakRecords != null)	streakRecords.Clear();
	}



	
	//----------------------------------------------------------------
	//--------------타자기록
	//--------------삽입
	public void InsertBatterRecord(BatterRecord record, bool overlapCheck = true)
	{
		//중복체크
		if(overlapCheck)
		{
			// With overlapCheck on, an existing entry with the same unique ID and player ID is
			// dropped first, keeping one record per nonzero pair. With a zero ID, Find matches
			// nothing and nothing is removed.
			RemoveBatterRecord(record.uniqueID, record.playerUID);
		}
		batterRecords.Add(record);
	}

	//--------------삭제
	public void RemoveBatterRecord(int _uID, int _pID = 0)
	{
		BatterRecord param = FindBatterRecord(_uID, _pID);
		if(param != null)	batterRecords.Remove(param);
	}


	//--------------검색
	public BatterRecord FindBatterRecord(int _uID, int _pID = 0)
	{
		// A zero in either ID counts as no match, so a record whose player ID is 0 can never be
		// found, replaced or removed through these methods.
		if(_uID == 0 || _pID == 0)	return null;

		BatterRecord b = null;
		foreach (BatterRecord a in batterRecords)
		{
			// The first match in insertion order wins.
			if(a.uniqueID != _uID || a.playerUID != _pID)	continue;
			b = a;
			break;
		}
		return b;
	}


	//--------------생성
	public BatterRecord MakeBatterRecord(int _uID, int _pID, int _tID)
	{
		BatterRecord param = FindBatterRecord(_uID, _pID);
		// Inserts without the overlap check because Find just returned null. For example, Make(5,
		// 12, 3) called twice returns the same object the second time. With a zero ID, Find always
		// fails, so each call adds a new record.
		if(param == null)	InsertBatterRecord(param = new BatterRecord(_uID, _pID, _tID), false);
		return param;
	}


	//--------------기록병합
	public BatterRecord AddBatterRecord(BatterRecord record)
	{
		// Looks up by the incoming record's uID and subID. If there is no match, a clone is
		// stored; otherwise the incoming values are merged into the stored entry through Add.
		BatterRecord param = FindBatterRecord(record.uID, record.subID);
		if (param == null)	InsertBatterRecord(param = record.Clone(), false);
		else				param.Add(record);
		return param;
	}
	/// <summary>
	/// Appends to the caller's list, which must already exist. With clone false, the caller holds
	/// the same objects as this team.
	/// </summary>
	public void GatherBatterRecord(ref List<BatterRecord> outRecord, bool clone = false)	{foreach (BatterRecord a in batterRecords) outRecord.Add(clone ? a.Clone() : a);}
	public bool GatherBatterLineupRecord(out List<IRecord> records)
	{
		records = new List<IRecord>(batterRecords.Count);
		foreach (BatterRecord a in batterRecords)	records.Add(a);
		// The list is always created, even when empty, so the return value is the only sign of
		// whether any batter record exists.
		return 0 < records.Count;
	}
	public BatterRecord GetTeamBatterRecord()
	{
		// The total carries player ID 0 and is not stored. Each of the first 15 indexed values is
		// summed across all batters; for example, values 2 and 3 at one index give 5.
		BatterRecord param = new BatterRecord(userID, 0, teamID);
		foreach (BatterRecord a in batterRecords)
			for (int i = 0; i < 15; ++i)
				param[i] += a[i];
		return param;
	}

	//----------------------------------------------------------------
	//--------------투수기록
	//--------------삽입
	public void InsertPitcherRecord(PitcherRecord record, bool overlapCheck = true)
	{
		//중복체크
		if (overlapCheck)
		{
			RemovePitcherRecord(record.uniqueID, record.playerUID);
		}
		pitcherRecords.Add(record);
	}

	//--------------삭제
	public void RemovePitcherRecord(int _uID, int _pID = 0)
	{
		PitcherRecord param = FindPitcherRecord(_uID, _pID);
		if(param != null)	pitcherRecords.Remove(param);
	}


	//--------------검색
	public PitcherRecord FindPitcherRecord(int _uID, int _pID = 0)
	{
		if(_uID == 0 || _pID == 0)	return null;

		PitcherRecord b = null;
		foreach (PitcherRecord a in pitcherRecords)
		{
			if(a.uniqueID != _uID || a.playerUID != _pID)	continue;
			b = a;
			break;
		}
		return b;
	}


	//--------------생성
	public PitcherRecord MakePitcherRecord(int _uID, int _pID, int _tID)
	{
		PitcherRecord param = FindPitcherRecord(_uID, _pID);
		if(param == null)	InsertPitcherRecord(param = new PitcherRecord(_uID, _pID, _tID), false);
		return param;
	}


	//--------------기록병합
	public PitcherRecord AddPitcherRecord(PitcherRecord record)
	{
		PitcherRecord param = FindPitcherRecord(record.uID, record.subID);
		if (param == null)	InsertPitcherRecord(param = record.Clone(), false);
		else				param.Add(record);
		return param;
	}
	public void GatherPitcherRecord(ref List<PitcherRecord> outRecord, bool clone = false) {foreach (PitcherRecord a in pitcherRecords) outRecord.Add(clone ? a.Clone() : a);}
	public bool GatherPitcherLineupRecord(out List<IRecord> records)
	{
		records = new List<IRecord>(pitcherRecords.Count);
		foreach (PitcherRecord a in pitcherRecords)	records.Add(a);
		return 0 < records.Count;
	}
	public PitcherRecord GetTeamPitcherRecord()
	{
		// Same as the batter total, but summing the first 18 indexed values of each pitcher
		// record.
		PitcherRecord param = new PitcherRecord(userID, 0, teamID);
		foreach (PitcherRecord a in pitcherRecords)
			for (int i = 0; i < 18; ++i)
				param[i] += a[i];
		return param;
	}


	public List<int> GatherHoldPitcherIDs()
	{
		List<int> pIDs = new List<int>();
		foreach (PitcherRecord a in pitcherRecords)
			if (0 < a.GetRecord(PitcherRecord.Type.Hold))
				pIDs.Add(a.playerUID);
		return pIDs;
	}
	public void GatherHoldPitcherIDs(ref List<int> pIDs)
	{
		// Creates the list only when it is null, and otherwise appends without clearing, so
		// repeated calls can add the same ID more than once.
		if (pIDs == null)	pIDs = new List<int>();
		foreach (PitcherRecord a in pitcherRecords)	
			if (0 < a.GetRecord(PitcherRecord.Type.Hold))	pIDs.Add(a.playerUID);
	}



	//----------------------------------------------------------------
	//--------------연속기록 / 홈근처 기록
	//--------------삽입
	public void InsertStreakRecord(StreakRecord record, bool overlapCheck = true)
	{
		if(streakRecords == null)	return;
		//중복체크
		if(overlapCheck)	RemoveStreakRecord(record.uniqueID, record.playerUID);
		streakRecords.Add(record);
	}

	//--------------삭제
	public void RemoveStreakRecord(int _uID, int _pID = 0)
	{
		if(streakRecords == null)	return;
		StreakRecord param = FindStreakRecord(_uID, _pID);
		if(param != null)	streakRecords.Remove(param);
	}


	//--------------검색
	public StreakRecord FindStreakRecord(int _uID, int _pID = 0)
	{
		if(streakRecords == null || _uID == 0 || _pID == 0)	return null;

		StreakRecord b = null;
		foreach (StreakRecord a in streakRecords)
		{
			if(a.uniqueID != _uID || a.playerUID != _pID)	continue;
			b = a;
			break;
		}
		return b;
	}


	//--------------생성
	public StreakRecord MakeStreakRecord(int _uID, int _pID, int _tID)
	{
		if(streakRecords == null)	return null;
		StreakRecord param = FindStreakRecord(_uID, _pID);
		// A new streak record is built with 1, 0, 0 after its IDs, unlike the batter and pitcher
		// constructors.
		if(param == null)	InsertStreakRecord(param = new StreakRecord(_uID, _pID, _tID, 1, 0, 0), false);
		return param;
	}


	//--------------복사
	public StreakRecord CopyStreakRecord(StreakRecord record, bool isLastValue = false)
	{
		if(streakRecords == null)	return null;
		StreakRecord param = FindStreakRecord(record.uID, record.subID);
		// Unlike the batter and pitcher merges, an existing entry is overwritten through CopyTo
		// rather than summed. isLastValue is passed to both Clone and CopyTo.
		if (param == null)	InsertStreakRecord(param = record.Clone(isLastValue), false);
		else				record.CopyTo(param, isLastValue);
		return param;
	}

	public void GatherStreakRecord(ref List<StreakRecord> outRecord, bool clone = false)
	{
		if(streakRecords == null)	return;
		// Clones are made with Clone(false) whatever the caller needs.
		foreach (StreakRecord a in streakRecords)	outRecord.Add(clone ? a.Clone(false) : a);
	}


	public bool GatherStreakLineupRecord(out List<IRecord> records)
	{
		if(streakRecords == null)
		{
			// A non-user team gives null rather than an empty list, so callers must check the
			// return value before using records.
			records = null;
			return false;
		}
		records = new List<IRecord>(streakRecords.Count);
		foreach (StreakRecord a in streakRecords)	records.Add(a);
		return 0 < records.Count;
	}
}
