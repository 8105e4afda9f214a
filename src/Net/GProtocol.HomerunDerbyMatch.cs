/*
 * Client-side handlers for home run derby match packets, plus a few management and lineup packets,
 * all in the shared GProtocol class. Request senders (R_ types) take a per-type lock with
 * Packet.Lock, show the waiting UI and send; the matching receiver (A_ type) unlocks that type and
 * hides the waiting UI before reading anything, so early returns cannot leave them held. N_
 * senders skip both the lock and the waiting UI. Received values are read in strict wire order and
 * applied to the user's current round from sHRDerbyMgr, or to seasonMgr, userBase, the lobby rates
 * or a roster.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		// 홈런더비 시작
		public static Result OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
		{
			// Unlock and hide come first so that every return below, including error results,
			// releases the request.
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART);
			WaitingUI.Active(false);

			// A result of 0 means success; any other value is returned as Result(result) and the
			// rest of the packet is not read.
			byte result = reader.ReadByte();
			switch (result)
			{
				case 0: break;
				default: return new Result(result);
			}

			// Wire order is four bytes (concentration, home number, away number) followed by four
			// 32-bit ints; reads must keep this order to stay aligned.
			int ballConcentrate = reader.ReadByte();

			int homePlayerNumber = reader.ReadByte();
			int awayPlayerNumber = reader.ReadByte();

			int homePlayerSimulSkill = reader.ReadInt32();
			int awayPlayerSimulSkill = reader.ReadInt32();

			int playerTotalCount = reader.ReadInt32();
			int playerMagicSkill = reader.ReadInt32();

			// Without a user round the handler logs, pauses the editor with Debug.Break and
			// returns Result(0, 1001) without touching state.
			Match.HRDerbyRound hrRound = sHRDerbyMgr.GetUserPlayRound();
			if (hrRound == null)
			{
				Debug.LogError("[S]-HRDERBY_MATCHSTART>invalid..");
				Debug.Break();
				return new Result(0, 1001);
			}
			// Round and manager status switch to playing before the isValid check, so they change
			// even when the players are not updated.
			hrRound.OnPlaying();
			sHRDerbyMgr.ApplyStatus(Match.HRDerbyStatus.Playing);

			if (hrRound.isValid)
			{
				// Player Info
				{
					// A player is rebuilt only when the server's number matches that slot's
					// player; on a mismatch the player keeps its old state. Both players get the
					// same total count and magic skill values.
					if (hrRound.homePlayer.number == homePlayerNumber)
					{
						hrRound.homePlayer.Reset();
						hrRound.homePlayer.SetSimul(homePlayerSimulSkill, 0f);
						hrRound.homePlayer.SetPlaying(playerTotalCount, playerMagicSkill);
					}

					if (hrRound.awayPlayer.number == awayPlayerNumber)
					{
						hrRound.awayPlayer.Reset();
						hrRound.awayPlayer.SetSimul(awayPlayerSimulSkill, 0f);
						hrRound.awayPlayer.SetPlaying(playerTotalCount, playerMagicSkill);
					}
				}
			}

			return Result.OK;
		}

		// 홈런더비 겜 로딩
		public static Result OnSend_R_SEASON_HRDERBY_LOAD()
		{
			// Lock fails while a LOAD request is still pending, and then nothing is sent.
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD))
				return Result.Locked;

			// Packet Write
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD);

			// On success the waiting UI stays up until OnRecv_A_SEASON_HRDERBY_LOAD hides it; on
			// send failure it is hidden here.
			WaitingUI.Active(true);

			if (!writer.SendPacketEx())
			{
				WaitingUI.Active(false);
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			switch (result)
			{
				case 0: break;
				default: return new Result(result);
			}

			// Data Read
			int playStatus = reader.ReadByte();

			int homePlayerNumber = reader.ReadByte();
			int awayPlayerNumber = reader.ReadByte();

			int homePlayerHomerun = reader.ReadInt32();
			int awayPlayerHomerun = reader.ReadInt32();

			int homePlayerSimulSkill = reader.ReadInt32();
			int awayPlayerSimulSkill = reader.ReadInt32();

			// Distance arrives as an integer in thousandths; for example 123456 is applied below
			// as 123.456f, and the same distance goes to both players.
			int playerDistance = reader.ReadInt32();
			int remainSecond = reader.ReadInt32();

			int playerTotalCount = reader.ReadInt32();
			int playerConcentration = reader.ReadInt32();

			Match.HRDerbyRound hrRound = sHRDerbyMgr.GetUserPlayRound();
			if (hrRound == null)
			{
				Debug.LogErrorFormat("[S]-HRDERBY_LOAD>invalid..[{0}]", "Not Found User Round!!");
				Debug.Break();
				return new Result(0, 1001);
			}
			hrRound.OnPlaying();

			if (hrRound.isValid)
			{
				// Unlike match start, players are not reset and the manager status is left alone;
				// the loaded homerun count, distance and play counts are layered onto the matched
				// player.
				if (hrRound.homePlayer.number == homePlayerNumber)
				{
					hrRound.homePlayer.SetSimul(homePlayerSimulSkill, 0f);
					hrRound.homePlayer.SetHomerun(homePlayerHomerun, playerDistance * 0.001f, 0, 0);
					hrRound.homePlayer.SetPlaying(playerTotalCount, playerConcentration);
				}

				if (hrRound.awayPlayer.number == awayPlayerNumber)
				{
					hrRound.awayPlayer.SetSimul(awayPlayerSimulSkill, 0f);
					hrRound.awayPlayer.SetHomerun(awayPlayerHomerun, playerDistance * 0.001f, 0, 0);
					hrRound.awayPlayer.SetPlaying(playerTotalCount, playerConcentration);
				}
			}

			return Result.OK;
		}

		/// <summary>
		/// [상대에게 전송, 횟수 제한이 있음.. 너무 많은 패킷 보내면 안됨 = 1초: 7회]
		/// 서버 : 버퍼 집중력 상태 보내온다
		/// 팩킷구조 : pktInt + pktInt
		/// </summary>
		public static Result OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
		{
			// No lock and no waiting UI, so repeated calls each send a packet and the caller alone
			// controls the rate.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_THROW);

			writer.Serialize(remainSecond);
			writer.Serialize(concentrate);

			if (!writer.SendPacketEx())
				return Result.Failed;
			return Result.OK;
		}

		/// <summary>
		/// [상대에게 전송]
		/// 서버 : 타격 결과
		/// 팩킷구조 : pktByte + pktInt + pktInt + pktInt + pktByte
		/// </summary>
		public static Result OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_HITRESULT);

			// The side is sent as one byte, 1 for home and 0 for away.
			writer.Serialize((byte)(isHome ? 1 : 0));

			writer.Serialize(remainSecond);
			writer.Serialize(concentrate);
			// The float distance is scaled to thousandths and truncated, so 123.4567f is sent as
			// 123456, which the LOAD handler turns back into a float.
			writer.Serialize((int)(distance * 1000));
			// Only one byte is sent for the homerun count, so values above 255 do not survive the
			// cast.
			writer.Serialize((byte)homerunCount);

			if (!writer.SendPacketEx())
				return Result.Failed;
			return Result.OK;
		}

		// 홈런더비 경기결과
		public static Result OnSend_R_SEASON_HRDERBY_MATCHEND()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND))
				return Result.Locked;

			// Packet Write
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND);

			WaitingUI.Active(true);

			// With a user round, the packet holds a byte round count and then, for each round, two
			// byte player numbers and two int total counts.
			Match.HRDerbyRound hRound = sHRDerbyMgr.GetUserPlayRound();
			if (hRound != null)
			{
				//PlayRounds
				List<Match.HRDerbyRound> rounds = sHRDerbyMgr.GetPlayRounds(true);
				writer.Serialize((byte)rounds.Count);

				foreach (Match.HRDerbyRound r in rounds)
				{
					writer.Serialize((byte)r.homePlayer.number);
					writer.Serialize((byte)r.awayPlayer.number);

					writer.Serialize(r.homePlayer.totalCount);
					writer.Serialize(r.awayPlayer.totalCount);
				}

				if (!writer.SendPacketEx())
				{
					WaitingUI.Active(false);
					return Result.Failed;
				}
				return Result.OK;
			}
			else
			{
				// Without a user round only a zero is written in place of the round list.
				writer.Serialize(0);
				if (!writer.SendPacketEx())
				{
					WaitingUI.Active(false);
					return Result.Failed;
				}
				return Result.OK;
			}
		}

		public static Result OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			switch (result)
			{
				case 0: break;
				default: return new Result(result);
			}

			int homePlayerNumber = reader.ReadByte();
			// The wire order is home number, play result, away number. ApplyMatchEnd takes play result
			// first.
			int playResult = reader.ReadByte();

			int awayPlayerNumber = reader.ReadByte();
			// The reward is a 32-bit int following the three bytes; all state changes are left to
			// ApplyMatchEnd.
			int reward = reader.ReadInt32();

			sHRDerbyMgr.ApplyMatchEnd(playResult, homePlayerNumber, awayPlayerNumber, reward);

			return Result.OK;
		}

		// 홈런더비 종료
		public static Result OnSend_R_SEASON_HRDERBY_END()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END))
				return Result.Locked;

			// Packet Write
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_END);

			WaitingUI.Active(true);

			if (!writer.SendPacketEx())
			{
				WaitingUI.Active(false);
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_SEASON_HRDERBY_END(PacketRead reader, ref List<ItemUnit> rewards)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			switch (result)
			{
				case 0: break;
				default: return new Result(result);
			}

			// The reserved int is read only to keep the reader aligned before the Int64 point
			// value.
			int reserved = reader.ReadInt32();
			long point = reader.ReadInt64();
			int clientPlayResult = reader.ReadByte();
			byte count = reader.ReadByte();

			// Previous exchange state is reset before the new point value is applied.
			userBase.InitPrevExchange();

			// 재화반영
			userBase.Point_Change(point);

			// 서버변수
			seasonMgr.SetHRDerby(clientPlayResult);
			// The season status changes only after the play result has been stored with
			// SetHRDerby.
			seasonMgr.OnStatus(SeasonStatus.HRDerbyResult);

			// The count byte allows up to 255 reward pairs. They are appended to the caller's
			// list, which must not be null and is not cleared first.
			for (int idx = 0; idx < count; ++idx)
			{
				int itemType = reader.ReadInt32();
				int itemValue = reader.ReadInt32();

				rewards.Add(new ItemUnit(itemType, itemValue));
			}

			return Result.OK;
		}

		public static Result OnSend_N_MANAGEMENT_ENTER()
		{
			// Management enter has no payload, lock or waiting UI.
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_MANAGEMENT_ENTER);

			if (!writer.SendPacketEx())
				return Result.Failed;
			return Result.OK;
		}

		public static Result OnSend_R_MANAGE_LOBBY_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO))
				return Result.Locked;

			// Packet Write
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO);
			WaitingUI.Active(true);

			if (!writer.SendPacketEx())
			{
				WaitingUI.Active(false);
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO);
			WaitingUI.Active(false);

			// Packet Result
			MANAGE_LOBBY_INFO.SetTrainingResetEvtRate(reader.ReadInt32());
			// This reply has no result byte; eight int event rates follow in a fixed order, and
			// each goes to its own setter.
			MANAGE_LOBBY_INFO.SetTrainingPointEvtRate(reader.ReadInt32());
			MANAGE_LOBBY_INFO.SetEnchantBaseEvtRate(reader.ReadInt32());
			MANAGE_LOBBY_INFO.SetEnchantMaterialEvtRate(reader.ReadInt32());
			MANAGE_LOBBY_INFO.SetEnchantRestoreEvtRate(reader.ReadInt32());
			MANAGE_LOBBY_INFO.SetEnchantTrainerEvtRate(reader.ReadInt32());
			MANAGE_LOBBY_INFO.SetRankUpBaseEvtRate(reader.ReadInt32());
			MANAGE_LOBBY_INFO.SetRankUpBonusEvtRate(reader.ReadInt32());
			return Result.OK;
		}

		public static Result OnSend_R_TEAMCARD_SWAPLINEUP(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP))
				return Result.Locked;

			// Packet Write
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP);
			WaitingUI.Active(true);

			// Roster number goes out as one byte, then destination and source uid and player id as
			// ints, then the DH byte.
			writer.Serialize((byte)rosterNo);

			writer.Serialize(destUID);
			writer.Serialize(destPlayerID);
			writer.Serialize(srcUID);
			writer.Serialize(srcPlayerID);
			writer.Serialize(btDH);

			if (!writer.SendPacketEx())
			{
				WaitingUI.Active(false);
				return Result.Failed;
			}
			return Result.OK;
		}

		public static Result OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			switch (result)
			{
				case 0: break;
				default: return new Result(result);
			}

			// Packet Result
			int rosterNo = reader.ReadByte();

			int destUID = reader.ReadInt32();
			// Each side comes back as a uid, a slot position byte cast to PlayerPosition and a
			// batter count byte.
			PlayerPosition destSlotPos = (PlayerPosition)reader.ReadByte();
			int destBatterCount = reader.ReadByte();
			int srcUID = reader.ReadInt32();
			PlayerPosition srcSlotPos = (PlayerPosition)reader.ReadByte();
			int srcBatterCount = reader.ReadByte();

			byte dh = reader.ReadByte();
			// Any nonzero DH byte counts as true.
			bool isLine = ((dh == 0) ? false : true);

			// When the roster is not found nothing is applied, yet the handler still returns OK.
			Roster roster = rosterMgr.FindRoster(rosterNo);
			if (roster != null)
			{
				roster.ApplyLineup(destBatterCount, destSlotPos, cardMgr.FindCard(destUID), isLine);
				// Taking the src card's slot put it out of the roster; it is back in before its own
				// slot is applied, as ApplyLineup takes only the roster's cards.
				PlayerBase src = cardMgr.FindCard(srcUID);
				// A missing source card skips OnActiveRoster but is still passed to ApplyLineup.
				if (src != null)
					src.OnActiveRoster(rosterNo);
				roster.ApplyLineup(srcBatterCount, srcSlotPos, src, isLine);
			}

			return Result.OK;
		}

		/// <summary>
		/// Same wire layout as the swap lineup request, sent under its own protocol type and lock.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION))
				return Result.Locked;

			// Packet Write
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION);
			WaitingUI.Active(true);

			writer.Serialize((byte)rosterNo);

			writer.Serialize(destUID);
			writer.Serialize(destPlayerID);
			writer.Serialize(srcUID);
			writer.Serialize(srcPlayerID);
			writer.Serialize(btDH);

			if (!writer.SendPacketEx())
			{
				WaitingUI.Active(false);
				return Result.Failed;
			}
			return Result.OK;
		}
	}
}
