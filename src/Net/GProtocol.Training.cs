/*
 * Sends and handles the server replies for card training, training reset, rank-up enchant, roster
 * purchase and uniform equip and unequip. Each OnSend locks its protocol type, shows the waiting
 * UI, writes its fields in order and sends. Each OnRecv unlocks that type, hides the waiting UI
 * and reads a result byte, and reads the rest of the reply only for the success codes it accepts.
 * While a request is locked, another of the same type returns Result.Locked, so a new request must
 * wait for the reply that unlocks it. Replies update the shared cardMgr, staffMgr, rosterMgr,
 * itemMgr and userBase, and each reader must consume fields in exactly the server's order.
 */
using System;
using UnityEngine;

namespace Net
{
	using Manage;
	using System.Collections.Generic;

	public static partial class GProtocol
	{
		#region 20000
		/// <summary>
		/// On result 0 this reads the card id, phase, grade, 14 stat bytes and the training point
		/// count, then returns copies of the card from before and after the update. On any other
		/// result the ref arguments keep their incoming values.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_TRAINING(PacketRead reader, ref byte phase, ref byte grade, ref PlayerBase prev, ref PlayerBase cur, ref int[] addStats)
		{
			PlayerBase player = null;
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRAINING);
			int i;

			WaitingUI.Active(false);

			byte result = reader.ReadByte();

			if (result == 0)
			{
				//SC_RES_TEAMCARD_TRAINING

				int uniqueId = reader.ReadInt32();

				player = cardMgr.FindCard(uniqueId);

				// The clone is taken before any change, so prev and cur differ by exactly this
				// reply.
				prev = player.Clone();

				phase = reader.ReadByte();
				grade = reader.ReadByte();

				// addStats must hold at least 14 entries, because it is filled from the reply
				// here, before the grade stores it.
				for (i = 0; i < 14; ++i)
				{
					addStats[i] = reader.ReadByte();
				}
				player.training.SetGrade((TrainingPhase)phase, (TrainingGrade)grade, addStats);

				int[] train_stats = new int[14];
				// Each stat is summed over the phases from Phase_1 through Phase_2 inclusive,
				// which relies on the enum order. For example, 3 from phase 1 and 2 from phase 2
				// give a total of 5.
				for (TrainingPhase x = TrainingPhase.Phase_1; x <= TrainingPhase.Phase_2; ++x)
				{
					for (i = 0; i < train_stats.Length; ++i)
					{
						train_stats[i] += player.training.GetStat(x, (PlayerAddStat)i);
					}
				}

				// The status is cleared before it is rewritten from the totals, so it holds both
				// phases combined rather than adding to old values.
				player.trainingStatus.Reset();

				for(i = 0; i < train_stats.Length; ++i)
				{
					player.trainingStatus.Set((PlayerAddStat)i, train_stats[i]);
				}

				userBase.trainingPoint.Set(reader.ReadInt32());

				MainTopUI.RefreshMyMoney();

				cur = player.Clone();
			}

			return new Result(result);
		}

		/// <summary>
		/// The reply carries only a result byte and is handled by
		/// OnRecv_A_RANK_UP_ENCHANT_DEST_CHOICE.
		/// </summary>
		public static Result OnSend_R_RANK_UP_ENCHANT_DEST_CHOICE(int uniqueId)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_RANK_UP_ENCHANT_DEST_CHOICE))
				return Result.Locked;

			WaitingUI.Active(true);

			var packetEx = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_RANK_UP_ENCHANT_DEST_CHOICE);
			packetEx.Serialize(uniqueId);

			if (packetEx.SendPacketEx() == false) {
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// The field order of id, phase and cost must match the server's read order.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_TRAINING_RESET(int uniqueId, byte trainingPhase, int costCash)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRAINING_RESET))
				return Result.Locked;

			WaitingUI.Active(true);

			var packetEx = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRAINING_RESET);
			packetEx.Serialize(uniqueId);
			packetEx.Serialize(trainingPhase);
			packetEx.Serialize(costCash);

			if (packetEx.SendPacketEx() == false) {
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// phase is zeroed first, so a failed reply yields phase 0 and a null player. On success
		/// every field is read before the card lookup, so a missing card still leaves cash applied.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_TRAINING_RESET(PacketRead reader, out PlayerBase player, ref byte phase)
		{
			player = null;
			phase = 0;
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRAINING_RESET);

			WaitingUI.Active(false);

			byte result = reader.ReadByte();

			if (result == 0)
			{
				//SC_RES_TEAMCARD_TRAINING_RESET
				int uniqueId = reader.ReadInt32();
				phase = reader.ReadByte();

				int[] train_stats = new int[14];

				for (int i = 0; i < train_stats.Length; ++i)
				{
					train_stats[i] = reader.ReadByte();
				}

				// This int32 is read only to move past it to the cash field.
				reader.ReadInt32();
				long cash = reader.ReadInt64();

				player = cardMgr.FindCard(uniqueId);

				if(player != null)
				{
					// Unlike the training handler, the status here is taken directly from the
					// reply's 14 bytes rather than summed from training data.
					player.training.Reset((TrainingPhase)phase);

					for (int i = 0; i < train_stats.Length; ++i)
					{
						player.trainingStatus.Set((PlayerAddStat)i, train_stats[i]);
					}
				}

				userBase.Cash_Change(cash);
				MainTopUI.RefreshMyMoney();
			}

			return new Result((ushort)result);
		}
		public static Result OnRecv_A_RANK_UP_ENCHANT_DEST_CHOICE(PacketRead reader) {
			byte result = 0;

			Packet.Unlock(PROTOCOL_TYPE.R_RANK_UP_ENCHANT_DEST_CHOICE);

			WaitingUI.Active(false);

			result = reader.ReadByte();

			return new Result((ushort)result);
		}

		/// <summary>
		/// The target, material player and material staff uids are sent in this order.
		/// </summary>
		public static Result OnSend_R_RANK_UP_ENCHANT(int targetPlayerUID, int matPlayerUID, int matStaffUID)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_RANK_UP_ENCHANT))
				return Result.Locked;

			WaitingUI.Active(true);

			var packetEx = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_RANK_UP_ENCHANT);
			packetEx.Serialize(targetPlayerUID);
			packetEx.Serialize(matPlayerUID);
			packetEx.Serialize(matStaffUID);

			if (packetEx.SendPacketEx() == false) {
				return Result.Failed;
			}

			return Result.OK;
		}

		public static Result OnRecv_A_RANK_UP_ENCHANT(PacketRead reader, out PlayerBase prevPlayer, out PlayerBase resPlayer)
		{
			byte result = 0;

			Packet.Unlock(PROTOCOL_TYPE.R_RANK_UP_ENCHANT);

			PlayerBase matPlayer = null;

			prevPlayer = null;
			resPlayer = null;

			WaitingUI.Active(false);

			result = reader.ReadByte();
			// Codes 0 and 2 both carry a full body, while any other code leaves both outputs null.
			// If the target card is not found, the rest of the body is left unread.
			if(result == 0 || result == 2)
			{
				int targetPlayerUId = reader.ReadInt32();
				PlayerBase targetPlayer = cardMgr.FindCard(targetPlayerUId);
				if(targetPlayer != null) {
					int matPlayerUId = reader.ReadInt32();
					int matStaffUId = reader.ReadInt32();
					byte resRank = reader.ReadByte();

					// The material player is removed from cardMgr and, if it existed, from Utility
					// as well. The material staff card is removed regardless.
					matPlayer = cardMgr.RemoveCard(matPlayerUId);
					if(matPlayer != null) {
						Manage.Utility.RemovePlayerCard(matPlayer);
					}

					staffMgr.RemoveCard(matStaffUId);

					// The clone is taken before SetPlayerRank, so prevPlayer holds the old rank
					// and resPlayer the new one.
					prevPlayer = targetPlayer.Clone();

					targetPlayer.SetPlayerRank(resRank);

					resPlayer = targetPlayer.Clone();

					// Two event rates follow the body and are stored for the lobby.
					MANAGE_LOBBY_INFO.SetRankUpBaseEvtRate( reader.ReadInt32() );
					MANAGE_LOBBY_INFO.SetRankUpBonusEvtRate( reader.ReadInt32() );
				}
			}

			return new Result((ushort)result);
		}
		#endregion

		#region 30000
		public static Result OnSend_R_ROSTER_PURCHASE(int rosterNo)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_ROSTER_PURCHASE))
				return Result.Locked;

			WaitingUI.Active(true);

			var packetEx = netMgr.PacketEx(PROTOCOL_TYPE.R_ROSTER_PURCHASE);
			// The roster number is sent as one byte, so values above 255 are truncated.
			packetEx.Serialize((byte)rosterNo);

			if (packetEx.SendPacketEx() == false) {
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// On success this reads the roster number, cash and an entry count. If BuildRoster returns
		/// null, it returns Result(0, 1001) without reading the entries and without changing cash.
		/// </summary>
		public static Result OnRecv_A_ROSTER_PURCHASE(PacketRead reader, ref byte purchaseRosterNo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ROSTER_PURCHASE);

			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				purchaseRosterNo = reader.ReadByte();
				var cash = reader.ReadInt64();
				var cnt = reader.ReadByte();

				var newRoster = rosterMgr.BuildRoster(purchaseRosterNo);
				if (newRoster == null)
				{
					return new Result(0, 1001);
				}

				// Each entry is rank, position, slot, uid and an appear flag. Rank is read only to
				// keep the reader in step.
				for (int i = 0; i < cnt; ++i)
				{
					var rank   = reader.ReadByte();
					var pos    = reader.ReadByte();
					var slotNo = reader.ReadByte();
					var uid    = reader.ReadInt32();
					var sbAppear = reader.ReadByte();

					// A card of the new roster's slots is in it before its slot is applied.
					PlayerBase card = cardMgr.FindCard(uid);
					if (card != null)
						card.OnActiveRoster(newRoster.rosterNo);
					// A card that is not found is passed as null. Any appear value of 1 or more
					// counts as true.
					newRoster.ApplyLineup(slotNo, (PlayerPosition)pos, card, (sbAppear >= 1) ? true : false);
				}

				userBase.InitPrevExchange();
				userBase.Cash_Change(cash);
			}

			return new Result(result);
		}

		/// <summary>
		/// The count must precede the pairs, so the flags from defRosterNo to maxRosterNo inclusive
		/// are scanned twice. For example, flags 1 and 3 give a count of 2, then the pairs
		/// (invenID, 1) and (invenID, 3).
		/// </summary>
		public static Result OnSend_R_EQUIP_UNIFORM(Bit32Flag flagRosterNo, int invenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true);

			var packetEx = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_UNIFORM);
			int cnt = 0;

			for (int rosterNO = Roster.defRosterNo; rosterNO <= Roster.maxRosterNo; ++rosterNO)
			{
				if (flagRosterNo[rosterNO])
				{
					++cnt;
				}
			}

			packetEx.Serialize((byte)cnt);

			for (int j = Roster.defRosterNo; j <= Roster.maxRosterNo; ++j)
			{
				if (flagRosterNo[j])
				{
					packetEx.Serialize(invenID);
					packetEx.Serialize((byte)j);
				}
			}

			if (packetEx.SendPacketEx() == false) {
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// Same layout, with the count and roster numbers taken from the list and each number
		/// truncated to a byte.
		/// </summary>
		public static Result OnSend_R_EQUIP_UNIFORM(List<int> lstRosterNO, int invenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true);

			var packetEx = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_UNIFORM);
			packetEx.Serialize((byte)lstRosterNO.Count);

			for (int j = 0; j < lstRosterNO.Count; ++j)
			{
				packetEx.Serialize(invenID);
				packetEx.Serialize((byte)lstRosterNO[j]);
			}

			if (packetEx.SendPacketEx() == false) {
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// lstInfo is always a new list, empty on failure. Only rosters that are found get the
		/// uniform applied, an EquipInfo entry added and the item state updated.
		/// </summary>
		public static Result OnRecv_A_EQUIP_UNIFORM(PacketRead reader, out List<EquipInfo> lstInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_UNIFORM);
			WaitingUI.Active(false);
			lstInfo = new List<EquipInfo>();
			byte result = reader.ReadByte();
			if (result == 0)
			{
				var cnt = reader.ReadByte();
				for (int i = 0; i < cnt; ++i)
				{
					var invenID = reader.ReadInt32();
					var rosterNo = reader.ReadByte();
					int teamUniformIdx = reader.ReadInt32();

					Roster roster = rosterMgr.FindRoster(rosterNo);
					if (roster != null)
					{
						roster.ApplyTeamUniform(teamUniformIdx);
						lstInfo.Add(new EquipInfo(teamUniformIdx, rosterNo));

						// The roster's current uniform is unequipped before the new one is
						// recorded as equipped.
						itemMgr.UnEquipUniform(rosterNo, 0);
						itemMgr.OnEquipUniform(rosterNo, teamUniformIdx, invenID);
					}
				}
			}
			else
			{
				//fail
				Debug.LogErrorFormat("{0}", result);
			}

			return new Result(result);
		}

		public static Result OnSend_R_UNEQUIP_UNIFORM(int rosterNO, int invenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true);

			{
				var packetEx = netMgr.PacketEx(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM);
				// The count is fixed at 1, followed by a single inventory id and roster pair.
				packetEx.Serialize((byte)1);
				packetEx.Serialize(invenID);
				packetEx.Serialize((byte)rosterNO);
				if (packetEx.SendPacketEx() == false) {
					return Result.Failed;
				}
			}

			return Result.OK;
		}

		/// <summary>
		/// The two lists are paired by index, and lstInvenID must be at least as long as
		/// lstRosterNO.
		/// </summary>
		public static Result OnSend_R_UNEQUIP_UNIFORM(List<int> lstRosterNO, List<int> lstInvenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true);

			{
				var packetEx = netMgr.PacketEx(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM);
				packetEx.Serialize((byte)lstRosterNO.Count);

				for (int j = 0; j < lstRosterNO.Count; ++j)
				{
					packetEx.Serialize(lstInvenID[j]);
					packetEx.Serialize((byte)lstRosterNO[j]);
				}
				if (packetEx.SendPacketEx() == false) {
					return Result.Failed;
				}
			}

			return Result.OK;
		}
		#endregion
	}
}
