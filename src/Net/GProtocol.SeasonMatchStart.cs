/*
 * Builds and parses the season-mode packets for using a stamina item, starting a match and
 * reporting a round's results. Each send method first locks its protocol type and shows the
 * waiting UI. It then serializes its fields and sends them. Each receive method reverses this: it
 * unlocks, hides the UI and reads a result byte. A nonzero result stops the read early; otherwise
 * the method reads the rest of the payload in a fixed order. The match-start reply combines shared
 * seasonMgr state with the packet data in a Match.DataLoader and applies it to
 * seasonMgr.matchDataMgr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// The payload is the item ID, a one-byte count, then each unique ID as an int. The count
		/// is cast to byte, so the list must hold at most 255 entries for the header to match the
		/// IDs written after it. If a request of this type is already pending, nothing is sent and
		/// Locked is returned.
		/// </summary>
		public static Result OnSend_R_SEASON_STAMINA(int itemID, List<int> uniqueIDs)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_STAMINA))
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_STAMINA);
			writer.Serialize(itemID);
			writer.Serialize((byte)uniqueIDs.Count);
			foreach (var id in uniqueIDs)
				writer.Serialize(id);

			return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
		}

		public static Result OnRecv_A_SEASON_STAMINA(PacketRead reader, ref UsedItemInfo info)
		{
			// The lock is released and the UI hidden before anything is read, so a failure code
			// still frees the lock taken by the send.
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_STAMINA);

			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result != 0)
				return new Result(result);

			info.uID = reader.ReadInt32();
			info.usedCount = reader.ReadInt32();

			ItemData itemInfo = null;
			if (itemMgr.GetItemByUniqueID(info.uID, out itemInfo))
			{
				// remainCount is taken before UseItem deducts the used amount; for example, a
				// stack of 10 with 3 used gives 7.
				info.remainCount = itemInfo.nStackCount - info.usedCount;
				info.itemID = itemInfo.nItemID;
				info.effectCategory = itemInfo.nItemEffCategory;
			}

			itemMgr.UseItem(info.uID, info.usedCount);

			//스테미너 수정된 결과를 클라에 반영
			int changedPlayerCardID = 0;
			int changedPlayerCardStamina = 0;
			// Each entry is an int card ID followed by a 16-bit stamina value. The loop reads all
			// changedPlayerCount entries, even when a card is not found locally, so the stream
			// stays aligned.
			byte changedPlayerCount = reader.ReadByte();
			byte index = 0;
			while (index < changedPlayerCount)
			{
				changedPlayerCardID = reader.ReadInt32();
				changedPlayerCardStamina = reader.ReadUInt16();

				var playerRecord = Manage.Utility.FindPlayerCard(changedPlayerCardID);
				if (playerRecord != null)
				{
					Debug.LogFormat("유저 선수카드 변경적용 {0}, {1}, {2} rateStamina : [{3}] changedStamina : [{4}]", playerRecord.uniqueID, playerRecord.playerID, playerRecord.name, playerRecord.staminaRate, changedPlayerCardStamina);
					playerRecord.staminaScaling = changedPlayerCardStamina;
				}
				else
					Debug.LogErrorFormat("Not found playerCard {0}, stamina [{1}]", changedPlayerCardID, changedPlayerCardStamina);

				++index;
			}

			// Team status is refreshed once, after every stamina value has been applied.
			TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);

			return new Result(result);
		}

		/// <summary>
		/// The isMatchWaiting check runs before the lock, so a repeated call returns code 1001
		/// without locking or sending. Roster, play type, style and pass inning each go out as one
		/// byte, followed by the item ID and both converted season team IDs.
		/// </summary>
		public static Result OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayPart playStyle, int passInning, int uItemID)
		{
			SeasonInfo seasonInfo = seasonMgr.seasonInfo;
			if (!seasonInfo.isMatchWaiting)
			{
				Debug.LogError("already receive safeMatchid packet.");
				Debug.Break();
				return new Result(0, 1001);
			}

			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHSTART))
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHSTART);
			writer.Serialize((byte)playRoster);
			writer.Serialize((byte)playType);
			writer.Serialize((byte)playStyle);
			writer.Serialize((byte)passInning);
			writer.Serialize(uItemID);
			writer.Serialize(seasonMgr.ConvertToSeasonTeamID(homeTeam));
			writer.Serialize(seasonMgr.ConvertToSeasonTeamID(awayTeam));

			return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
		}

		public static Result OnRecv_A_SEASON_MATCHSTART(PacketRead reader, ref int usedItemID)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHSTART);

			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result != 0)
				return new Result(result);

			// The play settings come from seasonMgr, not from the packet. AdjustPlayType runs only
			// after all four setters have been applied.
			Match.DataManager mm = seasonMgr.matchDataMgr;
			mm.SetPlayType(seasonMgr.playType);
			mm.SetPlayQuick(seasonMgr.playQuick);
			mm.SetPlayStyle(seasonMgr.playStyle);
			mm.SetPassInning(seasonMgr.passInning);
			mm.AdjustPlayType();
			mm.SetModuleType(Season.Utility.GetModuleType(seasonMgr.playType));
			var nUniqueID = reader.ReadInt32();
			// A positive unique ID means one item was consumed. One unit is deducted locally, and
			// the item's ID is passed back through usedItemID.
			if (nUniqueID > 0)
			{
				ItemData itemInfo = null;
				if (itemMgr.GetItemByUniqueID(nUniqueID, out itemInfo))
				{
					usedItemID = itemInfo.nItemID;
					itemMgr.UseItem(nUniqueID, 1);
				}
			}

			Match.DataLoader info = new Match.DataLoader();

			Match.TeamInfo awyInfo = mm.teamMgr.awayTeam;
			Match.TeamInfo homeInfo = mm.teamMgr.homeTeam;
			// If either team is missing, the method returns 1001 and the rest of the payload is
			// left unread.
			if (awyInfo == null || homeInfo == null)
				return new Result(0, 1001);

			info.gameNo = mm.gameNo;
			info.gameRule = Match.GameRule.Normal;
			info.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
			info.gameInning = Season.Utility.gamePlayInning;
			info.playStyle = seasonMgr.playStyle;
			info.passInning = seasonMgr.passInning;
			info.stadiumID = Season.Utility.GetSeasonMatchStadiumID(homeInfo.teamID, null);
			info.isWithDH = Manage.Utility.IsWithDHFromTeamID(homeInfo.teamID);

			info.isAllStar = false;
			info.awayTeamData.userID = awyInfo.teamID;
			info.awayTeamData.teamID = awyInfo.teamID;
			info.awayTeamData.teamName = awyInfo.teamName;
			info.awayTeamData.isUserTeam = awyInfo.isUserTeam;
			info.awayTeamData.countryCode = awyInfo.countryCode;
			info.awayTeamData.starter = reader.ReadByte();

			info.homeTeamData.userID = homeInfo.teamID;
			info.homeTeamData.teamID = homeInfo.teamID;
			info.homeTeamData.teamName = homeInfo.teamName;
			info.homeTeamData.isUserTeam = homeInfo.isUserTeam;
			info.homeTeamData.countryCode = homeInfo.countryCode;
			info.homeTeamData.starter = reader.ReadByte();

			// The reads follow the payload order: player lists, then stats, uniforms and team
			// abilities, with away before home at each step, and finally staff.
			OnRead_A_SEASON_ONGAME_P_LIST(reader, out info.awayTeamData.players);
			OnRead_A_SEASON_ONGAME_P_LIST(reader, out info.homeTeamData.players);
			OnRead_A_SEASON_ONGAME_P_STAT(reader, ref info.awayTeamData.players);
			OnRead_A_SEASON_ONGAME_P_STAT(reader, ref info.homeTeamData.players);

			OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref info.awayTeamData);
			OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref info.homeTeamData);
			OnRead_TEAMABILITY(reader, ref info.awayTeamData.teamAbilityIDs);
			OnRead_TEAMABILITY(reader, ref info.homeTeamData.teamAbilityIDs);
			OnRead_A_SEASON_STAFF(reader, ref info);

			// Only a failure in ApplyMatchData changes the result (to 1002). The record-building
			// failures below only log and break, and the method still returns the server result.
			if (!info.ApplyMatchData(mm))
				return new Result(0, 1002);

			if (!Season.Utility.BuildUserStreakRecords(mm))
			{
				Debug.LogError("Cannot build user streak records.");
				Debug.Break();
			}

			// Record-rank tables (top 5 per side) and season player records are built only when
			// the match is not a quick play.
			if (!mm.isQuickPlay)
			{
				if (!Season.Utility.BuildPlayerRecRankInfo(mm, FieldType.Away, 5) || !Season.Utility.BuildPlayerRecRankInfo(mm, FieldType.Home, 5))
				{
					Debug.LogError("Cannot build player records.");
					Debug.Break();
				}

				if (!Season.Utility.BuildSeasonPlayerRecords(mm, FieldType.Away) || !Season.Utility.BuildSeasonPlayerRecords(mm, FieldType.Home))
				{
					Debug.LogError("Cannot build player records.");
					Debug.Break();
				}
			}

			Debug.LogFormat("로그인 - setMatchStartResult: 라운드 {0}, 시리즈타입 {1} ", seasonMgr.roundNumber, seasonMgr.seriesType);

			return new Result(result);
		}

		public static Result OnSend_R_SEASON_MATCHEND()
		{
			// A pennant race with a playing round that has ended is required. Otherwise 1001 is
			// returned before any lock is taken.
			if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null || !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
			{
				Debug.LogError("Invalid pennantRace pointer.");
				return new Result(0, 1001);
			}

			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHEND))
				return Result.Locked;

			WaitingUI.Active(true);

			// Unlike the other sends here, this packet is created with the AES encryption type.
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_AES);
			Season.MatchPlaying mp = seasonMgr.pennantRace.matchPlaying;
			writer.Serialize((byte)mp.roundMatches.Count);
			foreach (var rm in mp.roundMatches)
			{
				writer.Serialize(seasonMgr.ConvertToSeasonTeamID(rm.matchInfo.homeTeamID));
				writer.Serialize(seasonMgr.ConvertToSeasonTeamID(rm.matchInfo.awayTeamID));
				writer.Serialize(rm.matchResult.homePitcherUID);
				writer.Serialize(rm.matchResult.awayPitcherUID);
				// An invalid result is only logged; its scores are still serialized, each cast to
				// ushort.
				if (!rm.matchResult.isValid)
					Debug.LogError("Occur invalid matchResult.");
				writer.Serialize((ushort)rm.matchResult.homeScore);
				writer.Serialize((ushort)rm.matchResult.awayScore);
			}

			// An MVP unique ID is sent only when the MVP belongs to the user's team; otherwise 0
			// is sent.
			int MVP_uniqueID = 0;
			if (mp.mvpRecord != null && mp.mvpRecord.teamID == seasonMgr.userTeamID)
				MVP_uniqueID = mp.mvpRecord.subID;
			writer.Serialize(MVP_uniqueID);

			return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
		}
	}
}
