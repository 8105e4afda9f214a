/*
 * Handles the friendly-match packets of GProtocol. OnSend_ methods build a packet with
 * netMgr.PacketEx and send it. OnRecv_ methods read the reply or event in exactly the field order
 * the server wrote it. Kick and exit requests use Packet.Lock and show WaitingUI, and their A_
 * answer handlers unlock and hide it again. Received match settings and rosters go into the
 * friendly VersusInfo kept by versusMgr, where the later handlers read and update them.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

using Manage;
using static Packet;

namespace Net
{
	public static partial class GProtocol
	{

		#region 친선 경기
		static public Result OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
		{
			// Unlocking comes before reading, so the request lock and waiting screen are released
			// whatever result byte follows.
			Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			
			// The server's status byte becomes the Result code unchanged, so 0 stays 0 and any
			// other value passes through for the caller to interpret.
			return new Result((int)result);
		}

		static public Result OnSend_N_EXERCISE_INVITE_DENY()
		{
			VersusInvitation vsInvi = versusMgr.vsInvitation;
			// Returns before any packet is written, so nothing goes out when no invitation is
			// pending.
			if(vsInvi.isActive == false)
			{
				Debug.LogError("OnSend_N_EXERCISE_INVITE_DENY invi is null");
				return new Result( (ushort)0, (ushort)2001 );	// NOTNET : 매칭에 초대한 상태가 아닙니다.
			}

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The pending invitation's exercise ID tells the server which invitation is being
			// refused.
			writer.Serialize(vsInvi.exerciseID);
			if( false == writer.SendPacketEx() )
				return Result.Failed;
			return Result.OK;
		}

		public static Result OnRecv_E_EXERCISE_INVITE_DENY( PacketRead reader )
		{
			// The deny byte is passed back as the Result code, as with the other status replies.
			byte btDeny = reader.ReadByte();

			return new Result( (int)btDeny );
		}
		#endregion

		#region 친선 경기 - 매치정보
		/// <summary>
		/// Reads the full friendly-match setup: five header fields, then the away team block, then
		/// the home team block. Each block holds identity, abilities, one pitcher card and a
		/// uniform. Every read must follow the server layout byte for byte, because a missing or
		/// reordered read shifts all later fields.
		/// </summary>
		public static Result OnRecv_E_EXERCISE_INFO(PacketRead reader)
		{
			byte btPlayTeam = reader.ReadByte();
			byte btRank, btEnchant, btStyle;
			int cardID;

			byte btOpenMatch			= reader.ReadByte();
			byte btVersusType			= reader.ReadByte();
			byte btActionType			= reader.ReadByte();
			byte btMatchInning			= reader.ReadByte();
			int nStadiumID				= reader.ReadInt32();

			// The shared match info object is filled in place; isPlayTeam is true only on the side
			// whose eVSTeam value equals btPlayTeam.
			Versus.MatchInfo info = versusMgr.vsFriendly.vsMatchInfo;

			// AwayTeam
			info.awayTeam.isPlayTeam	= (btPlayTeam==(int)eVSTeam.AWAY)?true:false;
			info.awayTeam.userKey		= reader.ReadInt32();
			info.awayTeam.userDevision	= reader.ReadByte();

			info.awayTeam.teamID		= reader.ReadInt32();
			info.awayTeam.nation		= reader.ReadByte();
			info.awayTeam.teamName		= reader.ReadString();
			info.awayTeam.btRoster		= reader.ReadByte();
			OnRead_TEAMABILITY( reader, ref info.awayTeam.teamAbilityIDs);
			info.awayTeam.starter		= reader.ReadByte();

			cardID = reader.ReadInt32();
			btEnchant = reader.ReadByte();

			// A null card is tolerated, but its enchant, training, style and rank bytes are still
			// read below so the stream stays aligned.
			PlayerBase pitcher = PlayerFactory.BuildNewCard(cardID);
			info.awayTeam.pitcher = pitcher;
			if (pitcher != null)
				pitcher.SetEnchant(btEnchant);

			// One training byte is read per PlayerAddStat index from 0 up to Max, so Max bytes are
			// consumed whether or not a pitcher exists.
			for (int nTS = 0; nTS < (int)PlayerAddStat.Max; nTS++)
			{
				Int32 trainValue = reader.ReadByte();
				if (pitcher != null)
					pitcher.trainingStatus.Set((PlayerAddStat)(nTS), trainValue);
			}

			btStyle = reader.ReadByte();
			btRank = reader.ReadByte();
			if (pitcher != null)
			{
				pitcher.playStyle = (PlayStyle)(btStyle);
				pitcher.SetPlayerRank(btRank);
			}

			int teamUniformID			= reader.ReadInt32();
			// The raw uniform ID is converted with Utility.GetUniformSpecID before it is stored.
			info.awayTeam.teamUniformID	= Utility.GetUniformSpecID(teamUniformID);

			// HomeTeam
			info.homeTeam.isPlayTeam	= (btPlayTeam==(int)eVSTeam.HOME)?true:false;
			info.homeTeam.userKey		= reader.ReadInt32();
			info.homeTeam.userDevision	= reader.ReadByte();

			info.homeTeam.teamID		= reader.ReadInt32();
			info.homeTeam.nation		= reader.ReadByte();
			info.homeTeam.teamName		= reader.ReadString();
			info.homeTeam.btRoster		= reader.ReadByte();
			OnRead_TEAMABILITY( reader, ref info.homeTeam.teamAbilityIDs);
			info.homeTeam.starter		= reader.ReadByte();

			cardID = reader.ReadInt32();
			btEnchant = reader.ReadByte();

			pitcher = PlayerFactory.BuildNewCard(cardID);
			info.homeTeam.pitcher = pitcher;
			if (pitcher != null)
				pitcher.SetEnchant(btEnchant);

			for (int nTS = 0; nTS < (int)PlayerAddStat.Max; nTS++)
			{
				Int32 trainValue = reader.ReadByte();
				if (pitcher != null)
					pitcher.trainingStatus.Set((PlayerAddStat)(nTS), trainValue);
			}

			btStyle = reader.ReadByte();
			btRank = reader.ReadByte();
			if (pitcher != null)
			{
				pitcher.playStyle = (PlayStyle)(btStyle);
				pitcher.SetPlayerRank(btRank);
			}

			teamUniformID				= reader.ReadInt32();
			info.homeTeam.teamUniformID	= Utility.GetUniformSpecID(teamUniformID);

			// VersusInfo
			VersusInfo vInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
			// The mode switches to Friendly even when no friendly VersusInfo exists.
			versusMgr.SetModeType(Versus.eModeType.Friendly);

			if (vInfo != null)
			{
				vInfo.setInfo.nStadiumID	= nStadiumID;
				// IsReady is cleared so that new match info always starts in the not-ready state.
				vInfo.setInfo.IsReady		= 0;
				vInfo.setInfo.btActionType	= btActionType;
				vInfo.setInfo.IsOpenMatch	= btOpenMatch;
				vInfo.setInfo.btVersusType	= btVersusType;
				vInfo.setInfo.btMatchInning	= btMatchInning;
			}

			return Result.OK;
		}

		/// <summary>
		/// Fields go out as stadium, versus type, action type and innings, the same order
		/// OnRecv_E_EXERCISE_MATCH_INFO reads them.
		/// </summary>
		public static Result OnSend_N_EXERCISE_MATCH_INFO(int nStadiumID, byte btVersusType, byte btActionType, byte btMatchInning)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_MATCH_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(nStadiumID);
			writer.Serialize(btVersusType);
			writer.Serialize(btActionType);
			writer.Serialize(btMatchInning);

			if( false == writer.SendPacketEx() )
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_E_EXERCISE_MATCH_INFO(PacketRead reader)
		{
			// Only these four settings are overwritten; the open-match flag and ready state from
			// E_EXERCISE_INFO are kept.
			VersusInfo vInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
			vInfo.setInfo.nStadiumID	= reader.ReadInt32();
			vInfo.setInfo.btVersusType	= reader.ReadByte();
			vInfo.setInfo.btActionType	= reader.ReadByte();
			vInfo.setInfo.btMatchInning	= reader.ReadByte();

			return Result.OK;
		}
		#endregion

		#region 친선 경기 - 선수정보
		public static Result OnSend_N_EXERCISE_PLAYER_INFO(byte btRosterNum, int btPitcherIndex)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_PLAYER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(btRosterNum);
			// The pitcher index is cast to byte, so only 0 to 255 survive; 256 would go out as 0.
			writer.Serialize((byte)btPitcherIndex);

			if( false == writer.SendPacketEx() )
				return Result.Failed;

			return Result.OK;
		}

		/// <summary>
		/// Roster update: the home block comes first here, unlike E_EXERCISE_INFO, and neither
		/// block carries nationality, team name or uniform.
		/// </summary>
		public static Result OnRecv_E_EXERCISE_PLAYER_INFO(PacketRead reader)
		{
			byte btEnchant, btRank, btStyle;
			int cardID;

			Versus.MatchInfo info = null;

			VersusInfo friendlyInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
			if (friendlyInfo != null)
				info = friendlyInfo.vsMatchInfo;

			if (info == null)
			{
				Debug.LogError("OnRecv_E_EXERCISE_PLAYER_INFO matchInfo is null");
				// Debug.Break pauses play in the Unity editor so the missing match info can be
				// inspected.
				Debug.Break();
				return Result.OK;
			}

			// Home Roster
			info.homeTeam.userKey		= reader.ReadInt32();
			info.homeTeam.btRoster		= reader.ReadByte();

			OnRead_TEAMABILITY(reader, ref info.homeTeam.teamAbilityIDs);

			info.homeTeam.starter		= reader.ReadByte();

			cardID = reader.ReadInt32();

			btEnchant = reader.ReadByte();

			PlayerBase pitcher = null;
			// When userKey is 0 no card is built, but the card ID and every pitcher byte after it
			// are still consumed.
			if (info.homeTeam.userKey != 0)
				pitcher = PlayerFactory.BuildNewCard(cardID);

			info.homeTeam.pitcher = pitcher;
			if (pitcher != null)
				pitcher.SetEnchant(btEnchant);

			for (int nTS = 0; nTS < (int)PlayerAddStat.Max; nTS++)
			{
				Int32 trainValue = reader.ReadByte();
				if (pitcher != null)
					pitcher.trainingStatus.Set((PlayerAddStat)(nTS), trainValue);
			}

			btStyle = reader.ReadByte();
			btRank = reader.ReadByte();
			if (pitcher != null)
			{
				pitcher.playStyle = (PlayStyle)(btStyle);
				pitcher.SetPlayerRank(btRank);
			}

			// Away Roster
			info.awayTeam.userKey = reader.ReadInt32();
			info.awayTeam.btRoster = reader.ReadByte();

			OnRead_TEAMABILITY(reader, ref info.awayTeam.teamAbilityIDs);

			info.awayTeam.starter = reader.ReadByte();

			cardID = reader.ReadInt32();

			btEnchant = reader.ReadByte();

			// Resetting to null keeps the home pitcher from being reused when the away userKey is
			// 0.
			pitcher = null;
			if (info.awayTeam.userKey != 0)
				pitcher = PlayerFactory.BuildNewCard(cardID);

			info.awayTeam.pitcher = pitcher;
			if (pitcher != null)
				pitcher.SetEnchant(btEnchant);

			for (int nTS = 0; nTS < (int)PlayerAddStat.Max; nTS++)
			{
				Int32 trainValue = reader.ReadByte();
				if (pitcher != null)
					pitcher.trainingStatus.Set((PlayerAddStat)(nTS), trainValue);
			}

			btStyle = reader.ReadByte();
			btRank = reader.ReadByte();
			if (pitcher != null)
			{
				pitcher.playStyle = (PlayStyle)(btStyle);
				pitcher.SetPlayerRank(btRank);
			}

			return Result.OK;
		}
		#endregion

		#region 친선 경기 - 강퇴
		public static Result OnSend_R_EXERCISE_PLAYER_KICK(int userKey)
		{
			// If a kick is already in flight, Result.Locked comes back and nothing is sent; the
			// lock lasts until OnRecv_A_EXERCISE_PLAYER_KICK.
			if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK) == false)
				return Result.Locked;

			// The waiting screen stays up until the answer handler hides it.
			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(userKey);

			if( false == writer.SendPacketEx() )
				return Result.Failed;

			return Result.OK;
		}

		public static Result OnRecv_A_EXERCISE_PLAYER_KICK(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK);
			WaitingUI.Active(false);

			// The status byte becomes the Result; the user key that follows is read so the whole
			// packet is consumed.
			byte result = reader.ReadByte();
			int userKey = reader.ReadInt32();

			return new Result((int)result);
		}

		public static Result OnRecv_E_EXERCISE_PLAYER_KICK(PacketRead reader)
		{
			// The kick type is read and the handler returns OK whatever its value.
			byte btKickType = reader.ReadByte();

			return Result.OK;
		}
		#endregion

		#region 친선 경기 - 퇴장
		public static Result OnSend_R_EXERCISE_PLAYER_EXIT()
		{
			// Same lock pattern as the kick request; the exit packet carries no body.
			if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT) == false)
				return Result.Locked;
			
			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT, PACKET_ENCRYPT_TYPE.pET_NONE);
			if( false == writer.SendPacketEx() )
				return Result.Failed;
			
			return Result.OK;
		}
		
		public static Result OnRecv_A_EXERCISE_PLAYER_EXIT(PacketRead reader)
		{
            // Releases the exit lock and waiting screen taken by OnSend_R_EXERCISE_PLAYER_EXIT.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT);
			WaitingUI.Active(false);
			
			byte result = reader.ReadByte();
			
			return new Result((int)result);
		}
		
		public static Result OnRecv_E_EXERCISE_PLAYER_EXIT(PacketRead reader)
		{
			// The key is read and the handler returns OK whatever its value.
			int keyResult = reader.ReadInt32();
			
			return Result.OK;
		}
		#endregion

		#region 친선 경기 - 준비
		public static Result OnSend_N_EXERCISE_READY(byte btReady)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_READY, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Sends the local ready flag; the server's answer arrives through
			// OnRecv_E_EXERCISE_READY.
			writer.Serialize(btReady);

			if( false == writer.SendPacketEx() )
				return Result.Failed;
			return Result.OK;
		}

		public static Result OnRecv_E_EXERCISE_READY(PacketRead reader, out byte btReady)
		{
			// The ready byte is handed to the caller through the out parameter and also stored in
			// IsReady when friendly info exists.
			btReady = reader.ReadByte();
			VersusInfo vInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
			if (vInfo != null)
				vInfo.setInfo.IsReady = btReady;

			return Result.OK;
		}
		#endregion

		#region 친선 경기 - 시작
		public static Result OnSend_N_EXERCISE_START()
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_START, PACKET_ENCRYPT_TYPE.pET_NONE);
			if( false == writer.SendPacketEx() )
				return Result.Failed;
			return Result.OK;
		}

		public static Result OnRecv_E_EXERCISE_START(PacketRead reader)
		{
			// The start result byte is returned as the Result code.
			byte result = reader.ReadByte();
			return new Result((int)result);
		}

		public static Result OnRecv_E_EXERCISE_MATCHSTART(PacketRead reader)
		{
			// homeCount gives the number of card IDs that follow; for example, 3 means three Int32
			// reads.
			byte homeCount = reader.ReadByte();
			for (int index = 0; index < homeCount; index++)
			{
				int cardID = reader.ReadInt32();
				
				// A card ID that is not found is skipped, but its four bytes have already been
				// read, so the loop stays aligned.
				PlayerBase player = Utility.FindPlayerCard(cardID);

				const int kBoostDays = 30;
				// Each found card's remainRecharter is set to the constant 30.
				if (player != null)
					player.remainRecharter = kBoostDays;
			}
			
			return Result.OK;
		}
		#endregion

	}
}
