/*
 * Combines a player's game and season records so stats can be read as one total. Batting and
 * pitching each keep a RecordSet pair, the typed GetRecord overloads sum whichever slots hold the
 * matching record kind, and the derived properties pass those sums to RecordCalc. A RealRecord is
 * stored in the batting game slot instead and is read only through the PlayerBaseRecord overload.
 * Empty slots count as zero.
 */
using UnityEngine;
using System;

public class TotalRecord : IRecord {

	public IRecord reals;
	public RecordSet batters  = RecordSet.empty;
	public RecordSet pitchers = RecordSet.empty;

	public TotalRecord( int _uID, int _pID, int _tID ){
		uID 	 = _uID;
		subID 	 = _pID;
		teamID 	 = _tID;
		batters  = new RecordSet();
		pitchers = new RecordSet();
	}

	/// <summary>
	/// RecordSet is a struct, so batters.Set and Clear change the field itself; copying a RecordSet
	/// into a local and changing the copy would leave the field as it was.
	/// </summary>
	public struct RecordSet{
		public IRecord gameRecord;
		public IRecord seasonRecord;
		public static RecordSet empty{
			get{
				return new RecordSet();
			}
		}

		public void Set( IRecord _gRecord, IRecord _sRecord ){
			gameRecord   = _gRecord;
			seasonRecord = _sRecord;
		}

		public void Clear(){
			gameRecord = null;
			seasonRecord = null;
		}
	}

	public RecordType recordType {get{
			return RecordType.Total;
	}}
	
	public int uID { get; private set; }
	public int subID { get; private set; }
	public int teamID { get; private set; }
	public byte enchant { get; private set; }
	public byte rank { get; private set; }
	public byte playStyle { get; private set; }

	public void Reset(){
		batters.Clear();
		pitchers.Clear();
		reals = null;
	}

	public void SetReocrd( BatterRecord _gRecord, BatterRecord _sRecord ){
		batters.Set( _gRecord, _sRecord );
	}

	public void SetRecord( PitcherRecord _gRecord, PitcherRecord _sRecord ){
		pitchers.Set( _gRecord, _sRecord );
	}

	/// <summary>
	/// Overwrites the batting pair, so any batter game or season record set before is dropped and
	/// the season slot becomes null.
	/// </summary>
	public void SetRecord(RealRecord _gRecord){
		batters.Set(_gRecord, null);
	}

	/// <summary>
	/// Adds the season and game values. A slot that is null or holds another record kind, such as a
	/// RealRecord, adds nothing, so with 10 season hits and a RealRecord in the game slot the
	/// result is 10.
	/// </summary>
	public int GetRecord( BatterRecord.Type type ){
		int ret = 0;
		
		if( batters.seasonRecord != null && batters.seasonRecord.recordType == RecordType.Batter )
			ret += ( batters.seasonRecord as BatterRecord ).GetRecord( type );

		if( batters.gameRecord != null && batters.gameRecord.recordType == RecordType.Batter )
			ret += ( batters.gameRecord   as BatterRecord ).GetRecord( type );

		return ret;
	}

	public int GetRecord( PitcherRecord.Type type ){
		int ret = 0;
		
		if( pitchers.seasonRecord != null && pitchers.seasonRecord.recordType == RecordType.Pitcher )
			ret += ( pitchers.seasonRecord as PitcherRecord ).GetRecord( type );
		if( pitchers.gameRecord != null && pitchers.gameRecord.recordType == RecordType.Pitcher )
			ret += ( pitchers.gameRecord   as PitcherRecord ).GetRecord( type );

		return ret;
	}

	/// <summary>
	/// Returns 0 unless a RealRecord was stored with SetRecord(RealRecord); batter and pitcher
	/// records are never read here.
	/// </summary>
	public float GetRecord( PlayerBaseRecord type ){
		if( batters.gameRecord != null && batters.gameRecord.recordType == RecordType.Real )
			return ( batters.gameRecord as RealRecord ).GetRecord( type );

		return 0f;
	}


	/// <summary>
	/// Each derived stat re-sums the counts it needs on every read, so OPS calls OBP and SLG, which
	/// each read HIT and AB again.
	/// </summary>
	public int AB{ get{ return RecordCalc.AB(GetRecord(BatterRecord.Type.Bat),
		                                          GetRecord(BatterRecord.Type.SacrificeHit),
		                                          GetRecord(BatterRecord.Type.Balls),
		                                          GetRecord(BatterRecord.Type.BallD));}}

	public int HIT{ get{ return RecordCalc.HIT( GetRecord(BatterRecord.Type.Hit1),
			                                 GetRecord(BatterRecord.Type.Hit2),
			                                 GetRecord(BatterRecord.Type.Hit3),
			                                 GetRecord(BatterRecord.Type.Homerun))
		;}}

	public int B_BSD{ get{ return RecordCalc.BSD( GetRecord(BatterRecord.Type.Balls),
		                                         GetRecord(BatterRecord.Type.BallD));}}

	public float AVG{ get{ return RecordCalc.AVG(HIT,AB) ; }}

	public float OBP{get{ return RecordCalc.OBP( HIT,
		                                         AB,
		                                         GetRecord(BatterRecord.Type.Balls),
		                                         GetRecord(BatterRecord.Type.BallD),
		                                         GetRecord(BatterRecord.Type.SacrificeHit)); }}

	public float SLG{ get{ return RecordCalc.SLG(HIT,AB
		, GetRecord(BatterRecord.Type.Hit2)
		, GetRecord(BatterRecord.Type.Hit3)
		, GetRecord(BatterRecord.Type.Homerun)) ; }}

	public float OPS{ get{ return RecordCalc.OPS(OBP,SLG) ; }}
	
	public string InningString{ get{ 
			return RecordCalc.InningString( GetRecord(PitcherRecord.Type.Outs) );
	} }

	public float Inning{get {
		return RecordCalc.Inning (GetRecord (PitcherRecord.Type.Outs));
	}}

	public ushort P_BSD{ get { 
						return RecordCalc.BSD( GetRecord(PitcherRecord.Type.Balls),
		                      GetRecord(PitcherRecord.Type.BallD)) ; }}
	
	public float ERA{ get{ return RecordCalc.ERA( 
						    GetRecord(PitcherRecord.Type.Game),
		                    GetRecord(PitcherRecord.Type.PRuns),
		                    GetRecord(PitcherRecord.Type.Outs))	; } }
	
	public float OBA{get{ return RecordCalc.OBA(GetRecord(PitcherRecord.Type.PHit),
		                                        GetRecord(PitcherRecord.Type.OpponentBat) ); }}

	/// <summary>
	/// Inning here is itself derived from the summed Outs count rather than read directly.
	/// </summary>
	public float WHIP{get{ return RecordCalc.WHIP( GetRecord(PitcherRecord.Type.Game),
		                                           GetRecord(PitcherRecord.Type.BallD),
		                                           GetRecord(PitcherRecord.Type.PHit),
		                                           Inning)	; } }
}
