/*
 * Keeps a match's event log as GameSituationInfo entries, each tagged with a sequence number that
 * orders them in time. Happend appends entries and numbers them, and Sort puts the list in
 * sequence order. The find and list methods pick entries by player, inning and half. Initialize or
 * Destroy empties the log and restarts numbering, and Clone deep-copies the entries with their
 * sequences.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	public class GameSituationInfo
	{
		public int sequence;						// index.
		public int inning;						// 이닝.
		public InningType inningType;		// 초, 말 등.
		public int playerID;						// 선수고유ID.
		public GameSituationType situation;	// 상황.
		public int enchant;						// 강화.
		public byte rank;						// 카드 등급.
		public PlayerPosition position;		// 선수포지션.
		public int index;							// 타순, 에이스 순번.

		public int overall;						// 오버롤.
		public int extraValue;					// 추가인수.

		public GameSituationInfo Clone()
		{
			var info = new GameSituationInfo();
			info.sequence = sequence;
			info.inning = inning;
			info.inningType = inningType;
			info.playerID = playerID;
			info.situation = situation;
			info.enchant = enchant;
			info.rank = rank;
			info.position = position;
			info.index = index;
			info.overall = overall;
			info.extraValue = extraValue;
			return info;
		}

		public string ToString()
		{
			return string.Format( "idx[{0}] 이닝[{1},{2}] ID[{3}] {4}[{5}強,{6}rk] {7}[{8},{9}]", 
				sequence, inning, inningType, playerID, situation, enchant, rank, position, index, overall, extraValue );
		}

		/// <summary>
		/// Orders entries ascending by sequence; equal sequences compare as 0, and List.Sort may
		/// then leave them in either order.
		/// </summary>
		public static int CompareBySequence( GameSituationInfo left, GameSituationInfo right )
		{
			if( left.sequence > right.sequence )
				return 1;
			if( left.sequence < right.sequence )
				return -1;
			return 0;
		}
	}

	public class GameSituation
	{
		private List<GameSituationInfo> lstInfo;
		private int index;

		public GameSituation( int cacacity = 0 )
		{
			index = 0;
			// Capacity is at least 16, so the default argument of 0 still reserves 16 slots.
			lstInfo = new List<GameSituationInfo>( Mathf.Max( 16, cacacity ) );
		}

		/// <summary>리스트.</summary>
		public int count { get { return lstInfo.Count; } }

		/// <summary>데이터.</summary>
		public GameSituationInfo this[ int index ]
		{
			// An out-of-range index returns null rather than throwing.
			get { return ( 0 <= index && index < count ) ? lstInfo[ index ] : null; }
		}

		/// <summary>초기화.</summary>
		public void Initialize()
		{
			index = 0;
			lstInfo.Clear();
		}

		/// <summary>초기화.</summary>
		public void Destroy()
		{
			index = 0;
			lstInfo.Clear();
		}

		/// <summary>복제.</summary>
		public GameSituation Clone()
		{
			// The counter is copied first, and each copied entry already has a positive sequence,
			// so Happend keeps every sequence and the counter is unchanged.
			var sitt = new GameSituation( 0 );
			sitt.index = index;
			foreach( GameSituationInfo info in lstInfo ) {
				sitt.Happend( info.Clone() );
			}
			return sitt;
		}

		/// <summary>이벤트 발생.</summary>
		public void Happend( GameSituationInfo info )
		{
			if( null != info ) {
				// A sequence of 0 or less gets the next counter value, while a positive one is
				// kept and may raise the counter. With the counter at 3, an entry with 0 becomes
				// 4, and an entry with 10 keeps 10 so the next automatic entry gets 11. An
				// explicit sequence below the counter is also kept, so the list can fall out of
				// order.
				info.sequence = 0 < info.sequence ? info.sequence : ++index;
				index = Mathf.Max( index, info.sequence );
				lstInfo.Add( info );
			}
		}

		/// <summary>시간순 정렬.</summary>
		public void Sort()
		{
			if( 1 < lstInfo.Count )
				lstInfo.Sort( GameSituationInfo.CompareBySequence );
		}


		/// <summary>선수ID와 공수 역순 검색 하기.</summary>
		public GameSituationInfo FindFromDesc( int playerID, InningType inningType )
		{
			// Scans from the end, so it returns the most recently added match, which is the latest
			// in time only once the list is sorted.
			for( int i = count - 1; 0 <= i; i-- )
				if( lstInfo[ i ].playerID == playerID )
					if( lstInfo[ i ].inningType == inningType )
						return lstInfo[ i ];
			return null;
		}

		/// <summary>해당 이닝의 유효 상황 얻기.</summary>
		public List<GameSituationInfo> GetListToInning( int inning, InningType inningType )
		{
			int i;
			var gsLst = new List<GameSituationInfo>();
			for( i = count - 1; 0 <= i; i-- )
				if( lstInfo[ i ].inning == inning )
					if( lstInfo[ i ].inningType == inningType )
						gsLst.Add( lstInfo[ i ] );
			// No match gives null, not an empty list.
			if( 0 < gsLst.Count ) {
				gsLst.Sort( GameSituationInfo.CompareBySequence );
				return gsLst;
			}
			return null;
		}

		/// <summary>선수ID로 유효 상황 얻기.</summary>
		public List<GameSituationInfo> GetListFromPlayerID( int playerID, InningType inningType )
		{
			int i;
			var gsLst = new List<GameSituationInfo>();
			for( i = 0; i < count; i++ )
				if( lstInfo[ i ].playerID == playerID )
					if( lstInfo[ i ].inningType == inningType )
						gsLst.Add( lstInfo[ i ] );
			if( 0 < gsLst.Count ) {
				gsLst.Sort( GameSituationInfo.CompareBySequence );
				return gsLst;
			}
			return null;
		}
	}
}
