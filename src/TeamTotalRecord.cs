/*
 * Accumulates a team's batting and pitching totals into two running records built for the user and
 * team. They are fed by single records or by a whole TeamRecord, and Reset clears both.
 */
using UnityEngine;
using LitJson;

// 팀 종합 정보
public class TeamTotalRecord {
	public TeamTotalRecord(int _uID, int _tID ){
		userID = _uID;
		teamID = _tID;
		batterRecords  = new BatterRecord( _uID , 0 , _tID );
		pitcherRecords = new PitcherRecord( _uID , 0 , _tID );
	}
	
	public int userID {get; private set;}
	public int teamID {get; private set;}

	public BatterRecord  batterRecords {get; private set;}
	public PitcherRecord pitcherRecords{get; private set;}

	public void Reset(){
		batterRecords.Reset();
		pitcherRecords.Reset();
	}

	public void Add( BatterRecord record ){
		batterRecords.Add( record );
	}

	public void Add( PitcherRecord record ){
		pitcherRecords.Add( record );
	}

	/// <summary>
	/// Folds every batter and pitcher entry of the TeamRecord into the running totals one by one.
	/// </summary>
	public void Add( TeamRecord record ){
		foreach( BatterRecord r in record.batterRecords )batterRecords.Add(r);
		foreach( PitcherRecord r in record.pitcherRecords )pitcherRecords.Add(r);
	}
}
