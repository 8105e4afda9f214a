/*
 * Parses the server's answer to a turn-versus match play request and turns it into the match state
 * the client plays from. OnRecv_A_TURNVERSUS_MATCH_PLAY reads the packet strictly in wire order
 * and hands sub-blocks to the private OnRead_ helpers, which all consume the same PacketRead
 * cursor. A reader that is misaligned by one byte corrupts every field after it. The parsed values
 * fill a Match.DataLoader with team and player data and a Match.GameLoader with the in-progress
 * game state. Both are then applied to turnVsMgr.matchDataMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using Match;
using Manage;
using TurnVersus;
using Synergy;

namespace Net
{
	public static partial class GProtocol
	{
		public static Result OnRecv_A_TURNVERSUS_MATCH_PLAY( PacketRead reader, ref uint matchIDx )
		{
			// The pending request is unlocked and the waiting UI hidden before the result code is
			// checked, so both are released even when the server reports an error.
			Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY );
			WaitingUI.Active( false );

			// A non-zero code returns at once with the rest of the packet unread, and matchIDx is
			// left unchanged.
			byte resultCode = reader.ReadByte();
			if ( resultCode != 0 )
				return new Result( resultCode );

			Match.DataLoader _dataLoader = new Match.DataLoader();
			Match.GameLoader gameLoader = new Match.GameLoader();
			Match.DataManager _mgr = turnVsMgr.matchDataMgr;

			// A flag byte of 0 means the game is being continued; any other value means it is not.
			gameLoader.isContinue = reader.ReadByte( ) == 0 ? true : false;
			// matchIDx is written through the ref here, before parsing finishes, so the caller
			// sees the new ID even if a later read throws.
			matchIDx = reader.ReadUInt32();
			gameLoader.playInning = reader.ReadByte();
			gameLoader.playInningType = ( InningType ) reader.ReadByte();

			gameLoader.outCount = reader.ReadByte();
			gameLoader.strikeCount = reader.ReadByte();
			gameLoader.ballCount = reader.ReadByte();

			string awayTeamName = reader.ReadString();
			string homeTeamName = reader.ReadString();

			int awayUserID = reader.ReadInt32();
			int homeUserID = reader.ReadInt32();
			int awayTeamNO = reader.ReadByte();
			int homeTeamNO = reader.ReadByte();
			int awayCountryCode = reader.ReadByte();
			int homeCountryCode = reader.ReadByte();

			_dataLoader.gameNo = ( int ) matchIDx;
			// The user's side follows the inning half: Top marks the away team as the user's,
			// Bottom marks the home team. Any other InningType marks neither.
			_dataLoader.awayTeamData.isUserTeam = gameLoader.playInningType == InningType.Top;
			_dataLoader.homeTeamData.isUserTeam = gameLoader.playInningType == InningType.Bottom;

			_dataLoader.awayTeamData.userID = gameLoader.awayTeamInfo.userID = awayUserID;
			_dataLoader.homeTeamData.userID = gameLoader.homeTeamInfo.userID = homeUserID;

			_dataLoader.awayTeamData.teamID = gameLoader.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO( awayTeamNO );
			_dataLoader.homeTeamData.teamID = gameLoader.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO( homeTeamNO );

			_dataLoader.awayTeamData.countryCode = awayCountryCode;
			_dataLoader.homeTeamData.countryCode = homeCountryCode;

			_dataLoader.homeTeamData.teamName = homeTeamName;
			_dataLoader.awayTeamData.teamName = awayTeamName;

			// The stadium is always derived from the home team's ID, which is set just above.
			_dataLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID( _dataLoader.homeTeamData.teamID );

			OnRead_TEAMABILITY( reader, ref _dataLoader.awayTeamData.teamAbilityIDs );
			OnRead_TEAMABILITY( reader, ref _dataLoader.homeTeamData.teamAbilityIDs );

			// The uniform ints are consumed even when a team object is null, which keeps the
			// reader aligned for the staff block that follows.
			int awayUniformID = reader.ReadInt32();
			Match.xTeamLoadData awayTeam = _dataLoader.awayTeamData;
			if ( awayTeam != null )
			{
				awayTeam.teamUniformID = Manage.Utility.GetUniformSpecID( awayUniformID );
				awayTeam.awayUniformID = Manage.Utility.GetGameUniformID( FieldType.Away, awayTeam.teamUniformID, awayTeam.teamID );
			}

			int homeUniformID = reader.ReadInt32();
			Match.xTeamLoadData homeTeam = _dataLoader.homeTeamData;
			if ( homeTeam != null )
			{
				homeTeam.teamUniformID = Manage.Utility.GetUniformSpecID( homeUniformID );
				homeTeam.homeUniformID = Manage.Utility.GetGameUniformID( FieldType.Home, homeTeam.teamUniformID, homeTeam.teamID );
			}

			OnRead_A_TURNVERSUS_STAFF( reader, ref _dataLoader );

			_dataLoader.awayTeamData.pitcherPower = reader.ReadInt32();
			_dataLoader.awayTeamData.batterPower = reader.ReadInt32();
			_dataLoader.homeTeamData.pitcherPower = reader.ReadInt32();
			_dataLoader.homeTeamData.batterPower = reader.ReadInt32();

			gameLoader.awayTeamInfo.batterIndex = reader.ReadByte();
			gameLoader.homeTeamInfo.batterIndex = reader.ReadByte();
			_dataLoader.awayTeamData.starter = reader.ReadByte();
			_dataLoader.homeTeamData.starter = reader.ReadByte();

			gameLoader.awayTeamInfo.holdCondition = reader.ReadByte();
			gameLoader.homeTeamInfo.holdCondition = reader.ReadByte();

			gameLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
			gameLoader.homeTeamInfo.pitchCount = reader.ReadInt32();

			int activePoint = reader.ReadInt32();
			turnVsMgr.matchActivePoint = activePoint;
			// Both values start equal, so any later change to matchActivePoint can be measured
			// against this initial amount.
			turnVsMgr.preMatchActivePoint = turnVsMgr.matchActivePoint; // 초기 matchActivePoint 값을 preMatchActivePoint에도 등록 해준다. 

			// The inning score count is an Int16, while most other counts in this packet are
			// single bytes.
			int inningScoreCount = reader.ReadInt16();
			int inningScoreIndex = 0;
			while ( inningScoreIndex < inningScoreCount )
			{
				int inning = reader.ReadByte();
				int typeValue = reader.ReadByte();
				int score = reader.ReadInt16();
				InningType type = ( InningType ) typeValue;

				// Top halves score for the away team and Bottom halves for the home team. Entries
				// of any other type are still read, which keeps the stream aligned, but they are
				// dropped.
				if ( type == InningType.Top )
					gameLoader.awayTeamInfo.inningScore.Add( new xInningScore( inning, score ) );
				else if ( type == InningType.Bottom )
					gameLoader.homeTeamInfo.inningScore.Add( new xInningScore( inning, score ) );

				++inningScoreIndex;
			}

			// Both player lists must be read before the stat blocks, because
			// OnRead_A_TURNVERSUS_MATCH_P_STAT finds its players by uniqueID in these lists.
			OnRead_A_TURNVERSUS_MATCH_P_LIST( reader, out _dataLoader.awayTeamData.players );
			OnRead_A_TURNVERSUS_MATCH_P_LIST( reader, out _dataLoader.homeTeamData.players );
			OnRead_A_TURNVERSUS_MATCH_P_STAT( reader, ref _dataLoader.awayTeamData.players );
			OnRead_A_TURNVERSUS_MATCH_P_STAT( reader, ref _dataLoader.homeTeamData.players );

			OnRead_A_TURNVERSUS_MATCH_P_CHANGE( reader, out gameLoader.awayTeamInfo.changeDatas );
			OnRead_A_TURNVERSUS_MATCH_P_CHANGE( reader, out gameLoader.homeTeamInfo.changeDatas );

			OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.awayTeamInfo.pitcherRecords );
			OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.awayTeamInfo.batterRecords );
			OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.homeTeamInfo.pitcherRecords );
			OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.homeTeamInfo.batterRecords );

			OnRead_A_TURNVERSUS_MATCH_SITUATION( reader, out gameLoader.gameSituation );

			OnRead_A_TURNVERSUS_ONGAME_RUNNER( reader, out gameLoader.runner_01base );
			OnRead_A_TURNVERSUS_ONGAME_RUNNER( reader, out gameLoader.runner_02base );
			OnRead_A_TURNVERSUS_ONGAME_RUNNER( reader, out gameLoader.runner_03base );

			// A failure here only logs the error and calls Debug.Break, which pauses the Unity
			// editor. The method then carries on.
			if ( TurnVersus.Utility.BuildRealPlayerRecords( _mgr, FieldType.Away ) == false )
			{
				Debug.LogError( "BuildRealPlayerRecords failed : away" );
				Debug.Break();
			}
			if ( TurnVersus.Utility.BuildRealPlayerRecords( _mgr, FieldType.Home ) == false )
			{
				Debug.LogError( "BuildRealPlayerRecords failed : home" );
				Debug.Break();
			}

			// The game loader is applied only when ApplyMatchData reports success. Otherwise the
			// method still returns a result with code 0.
			if ( _dataLoader.ApplyMatchData( _mgr ) )
				_mgr.ApplyGameLoader( gameLoader );

			return new Result( resultCode );
		}

		private static void OnRead_A_TURNVERSUS_MATCH_P_LIST( PacketRead reader, out List<Match.xPlayerData> list )
		{
			// The count is one byte, so a list holds at most 255 players. Each entry is a fixed 47
			// bytes, including 6 equipment IDs.
			int length = reader.ReadByte();
			list = new List<xPlayerData>( length );

			xPlayerData data;
			for ( int i = 0; i < length; ++i )
			{
				data = new xPlayerData();
				data.uniqueID = reader.ReadInt32();
				data.playerID = reader.ReadInt32();
				data.enchant = reader.ReadByte();
				data.skillID = reader.ReadInt32();
				data.rank = reader.ReadByte();
				data.pitcher_pos = reader.ReadByte();
				data.pitcher_idx = reader.ReadByte();
				data.batter_pos = reader.ReadByte();
				data.batter_idx = reader.ReadByte();
				// The packet always carries exactly 6 equipment slots per player, whatever the
				// player's position.
				data.equipItemIDs = new int[ 6 ];

				for ( int j = 0; j < 6; ++j )
				{
					data.equipItemIDs[ j ] = reader.ReadInt32();
				}

				data.staminaScaling = reader.ReadUInt16();
				data.condition = reader.ReadByte();
				data.playStyle = reader.ReadByte();
				// Players read from this packet are never marked as rentals.
				data.isRental = false;

				list.Add( data );
			}

		}

		/// <summary>
		/// Each stat row applies one stat bonus to the player whose uniqueID equals the row's
		/// sequence number.
		/// </summary>
		private static void OnRead_A_TURNVERSUS_MATCH_P_STAT( PacketRead reader, ref List<Match.xPlayerData> list )
		{
			int tableLength = reader.ReadByte();
			int i = 0;
			int seq;
			int statIDx;
			int statValue;
			xPlayerData d = null;

			while ( i < tableLength )
			{
				seq = reader.ReadInt32();
				statIDx = reader.ReadByte();
				statValue = reader.ReadByte();
				// The last matched player is cached, so consecutive rows for the same player skip
				// the list search. For example, rows with sequence numbers 5, 5, 7 search the list
				// twice instead of three times.
				if ( d == null || d.uniqueID != seq )
				{
					d = null;
					foreach ( xPlayerData _d in list )
					{
						if ( _d.uniqueID == seq )
						{
							d = _d;
							break;
						}
					}
				}

				// Rows whose sequence number matches no player are read and ignored.
				if ( d != null )
				{
					d.SetAddStat( statIDx, statValue );
				}

				++i;
			}
		}

		private static void OnRead_A_TURNVERSUS_MATCH_P_CHANGE( PacketRead reader, out List<Match.xChangeData> list )
		{
			int length = reader.ReadByte();
			list = new List<xChangeData>( length );

			xChangeData data;
			for ( int i = 0; i < length; ++i )
			{
				data = new xChangeData();
				data.seqNO = reader.ReadInt32();
				data.outPlayerID = reader.ReadInt32();
				data.inPlayerID = reader.ReadInt32();

				list.Add( data );
			}

			// 타자교체, 투수교체시점 순서대로 소팅
			if ( 1 < length )
				list.Sort( Match.xChangeData.Compare );
		}

		/// <summary>
		/// Appends squad IDs to the existing data without clearing it first, so earlier contents
		/// are kept.
		/// </summary>
		private static void OnRead_A_TURNVERSUS_MATCH_SYNERGY( PacketRead reader, ref Synergy.IDs data )
		{
			int synergyCount = reader.ReadByte();
			int synergyIndex = 0;
			while ( synergyIndex < synergyCount )
			{
				int squadID = reader.ReadInt32();
				data.Add( squadID );
				++synergyIndex;
			}
		}

		private static void OnRead_A_TURNVERSUS_MATCH_P_RECORD( PacketRead reader, out List<Match.xPlayerRecord> list )
		{
			// Each record takes 6 bytes: a table ID (Int32), a record type byte and a value byte.
			// The value is therefore limited to 0–255.
			int count = reader.ReadByte();
			list = new List<xPlayerRecord>( count );

			int i = 0;
			int tableID;
			int recordType;
			int recordValue;
			while ( i < count )
			{
				tableID = reader.ReadInt32();
				recordType = reader.ReadByte();
				recordValue = reader.ReadByte();

				list.Add( new xPlayerRecord( tableID, recordType, recordValue ) );
				++i;
			}
		}

		private static void OnRead_A_TURNVERSUS_MATCH_P_STREAK( PacketRead reader, out List<Match.xStreakRecord> list )
		{
			// Each streak entry takes 9 bytes: a table ID, the current streak as one byte, and two
			// UInt16 values, week then top.
			int count = reader.ReadByte();
			list = new List<xStreakRecord>( count );

			int i = 0;
			int tableID;
			int currentStreak;
			ushort weekValue;
			ushort topValue;
			while ( i < count )
			{
				tableID = reader.ReadInt32();
				currentStreak = reader.ReadByte();
				weekValue = reader.ReadUInt16();
				topValue = reader.ReadUInt16();

				list.Add( new xStreakRecord( tableID, currentStreak, new StreakRecord.Value( weekValue, topValue ) ) );
				++i;
			}
		}

		private static void OnRead_A_TURNVERSUS_MATCH_SITUATION( PacketRead reader, out Match.GameSituation data )
		{
			// The count is also passed to the GameSituation constructor. Events are recorded in
			// arrival order and sorted only after all of them have been read.
			byte count = reader.ReadByte();
			data = new GameSituation( count );

			Match.GameSituationInfo h;
			int i = 0;
			while ( i < count )
			{
				h = new Match.GameSituationInfo();

				h.sequence = reader.ReadInt32();
				h.inning = reader.ReadByte();
				h.inningType = ( Match.InningType ) reader.ReadByte();
				h.playerID = reader.ReadInt32();
				h.position = ( PlayerPosition ) reader.ReadByte();
				h.index = reader.ReadByte();
				h.situation = ( GameSituationType ) reader.ReadByte();
				h.extraValue = reader.ReadByte();
				h.enchant = reader.ReadByte();
				h.rank = reader.ReadByte();
				h.overall = reader.ReadByte();

				data.Happend( h );
				++i;
			}

			data.Sort();
		}

		private static void OnRead_A_TURNVERSUS_MATCH_RUNNER( PacketRead reader, out Match.xRunnerData data )
		{
			// A runner entry is two Int32 values, ID then position, for 8 bytes in total.
			int id = reader.ReadInt32();
			int position = reader.ReadInt32();

			data = new Match.xRunnerData( id, position );
		}
	}
}
