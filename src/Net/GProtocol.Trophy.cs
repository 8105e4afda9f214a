/*
 * Client handlers for the staff trade offer, trophy and turn-versus packets. Every OnSend method
 * here takes the protocol lock, shows the waiting UI and sends its request, and returns Locked if
 * the lock is already held. The matching OnRecv method releases that lock, hides the waiting UI
 * and reads the reply field by field in the fixed wire order. Results are either returned through
 * out lists or written into the shared userBase, trophyMgr and turnVsMgr objects.
 */
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Reads the re-offered cards, then a separate list of extra stats matched to cards by
		/// offerIndex, then the user's new point and cash totals.
		/// </summary>
		public static Result OnRecv_A_TEAMSTAFF_TRADE_REOFFER(PacketRead reader, out System.Collections.Generic.List<TradeStaffSuggestData> lstSuggestData)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_REOFFER);
			WaitingUI.Active(false, null);
			// The list is created before the result check, so callers receive an empty list rather
			// than null when the server reports an error.
			lstSuggestData = new System.Collections.Generic.List<TradeStaffSuggestData>();
			// A nonzero result returns at once, so the rest of the payload is not read and point
			// and cash stay unchanged.
			byte result = reader.ReadByte();
			if (result != 0)
			{
				return new Result((int)result);
			}
			byte cardCount = reader.ReadByte();
			for (int cardIndex = 0; cardIndex < cardCount; cardIndex++)
			{
				int offerIndex = reader.ReadInt32();
				int cardID = reader.ReadInt32();
				byte cardGrade = reader.ReadByte();
				byte cardLevel = reader.ReadByte();
				// These two bytes are unused but must still be consumed. Each card record is
				// 4+4+1+1+1+1 = 12 bytes, and skipping fewer would misalign every later field.
				reader.ReadByte();
				reader.ReadByte();
				StaffBase staffBase = StaffBase.BuildCard(cardID, cardGrade, cardLevel);
				// A card that cannot be built is dropped. Any stat entry that names its offerIndex
				// later finds no match and is logged.
				if (staffBase == null)
				{
					Debug.DebugBreak();
					continue;
				}
				staffBase.SetLock(0);
				// InitStat runs here, before the second loop calls AddStat on the same object.
				staffBase.InitStat();
				lstSuggestData.Add(new TradeStaffSuggestData(offerIndex, staffBase));
			}
			// Stat records are 10 bytes each: the offer index, an ignored int, the stat type and
			// the stat value.
			byte statCount = reader.ReadByte();
			for (int statIndex = 0; statIndex < statCount; statIndex++)
			{
				int iReofferIndex = reader.ReadInt32();
				reader.ReadInt32();
				byte addStatType = reader.ReadByte();
				byte addStatValue = reader.ReadByte();
				TradeStaffSuggestData tradeStaffSuggestData = null;
				// The linear search keeps the first match, so if two cards share an offerIndex,
				// only the earlier one receives stats.
				for (int i = 0; i < lstSuggestData.Count; i++)
				{
					if (lstSuggestData[i].offerIndex == iReofferIndex)
					{
						tradeStaffSuggestData = lstSuggestData[i];
						break;
					}
				}
				if (tradeStaffSuggestData == null)
				{
					Debug.LogErrorFormat("[유저 ID({0})] 인재 리롤 하단UI 인덱스 번호 문제, 이벤트 정보에서는 찾을 수 없음", iReofferIndex);
				}
				else
				{
					tradeStaffSuggestData.staff.AddStat((PlayerAddStat)addStatType, addStatValue);
				}
			}
			// InitPrevExchange is called before the new totals are applied through Point_Change
			// and Cash_Change.
			long point = reader.ReadInt64();
			long cash = reader.ReadInt64();
			userBase.InitPrevExchange();
			userBase.Point_Change(point);
			userBase.Cash_Change(cash);
			return new Result((int)result);
		}

		/// <summary>
		/// The request has no body; only the protocol type is sent.
		/// </summary>
		public static Result OnSend_R_TEAMSTAFF_TRADE_CHECK()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_CHECK))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_CHECK, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!writer.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// Uses the same card and stat layout as the re-offer reply, but adds a kind byte and a
		/// re-offer flag before the cards and has no point or cash trailer.
		/// </summary>
		public static Result OnRecv_A_TEAMSTAFF_TRADE_CHECK(PacketRead reader, out System.Collections.Generic.List<TradeStaffSuggestData> lstSuggestData, out byte kindID, out bool reoffer)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_CHECK);
			WaitingUI.Active(false, null);
			lstSuggestData = new System.Collections.Generic.List<TradeStaffSuggestData>();
			// The out values get defaults first, so they are defined on the early error return.
			kindID = 0;
			reoffer = false;
			byte result = reader.ReadByte();
			if (result != 0)
			{
				return new Result((int)result);
			}
			byte kind = reader.ReadByte();
			byte reofferFlag = reader.ReadByte();
			kindID = kind;
			// Any nonzero flag byte counts as true.
			reoffer = 0 < reofferFlag;
			byte cardCount = reader.ReadByte();
			for (int cardIndex = 0; cardIndex < cardCount; cardIndex++)
			{
				int offerIndex = reader.ReadInt32();
				int cardID = reader.ReadInt32();
				byte cardGrade = reader.ReadByte();
				byte cardLevel = reader.ReadByte();
				reader.ReadByte();
				reader.ReadByte();
				StaffBase staffBase = StaffBase.BuildCard(cardID, cardGrade, cardLevel);
				if (staffBase == null)
				{
					Debug.DebugBreak();
					continue;
				}
				staffBase.SetLock(0);
				staffBase.InitStat();
				lstSuggestData.Add(new TradeStaffSuggestData(offerIndex, staffBase));
			}
			// This variable is declared outside the stat loop, so it keeps the previous match
			// across iterations. The second test below catches that case. For example, with cards
			// 1 and 2, a stat for index 2 matches; a following stat for index 5 finds nothing, the
			// variable still holds card 2, and since 2 != 5 the entry is logged instead of
			// applied.
			TradeStaffSuggestData tradeStaffSuggestData = null;
			byte statCount = reader.ReadByte();
			for (int statIndex = 0; statIndex < statCount; statIndex++)
			{
				int uiIndex = reader.ReadInt32();
				reader.ReadInt32();
				byte addStatType = reader.ReadByte();
				byte addStatValue = reader.ReadByte();
				for (int i = 0; i < lstSuggestData.Count; i++)
				{
					if (lstSuggestData[i].offerIndex == uiIndex)
					{
						tradeStaffSuggestData = lstSuggestData[i];
						break;
					}
				}
				if (tradeStaffSuggestData == null || uiIndex != tradeStaffSuggestData.offerIndex)
				{
					Debug.LogErrorFormat("[유저({0})] 인재 선정 이벤트 오퍼 정보에 UI 인덱스가 없습니다.", uiIndex);
				}
				else
				{
					tradeStaffSuggestData.staff.AddStat((PlayerAddStat)addStatType, addStatValue);
				}
			}
			return new Result((int)result);
		}

		public static Result OnSend_R_TROPHY_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TROPHY_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TROPHY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!writer.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// The reply has no result byte and always returns OK. Each record is three ints (12 bytes)
		/// and is passed straight to trophyMgr.
		/// </summary>
		public static Result OnRecv_A_TROPHY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TROPHY_INFO);
			WaitingUI.Active(false, null);
			byte count = reader.ReadByte();
			for (int i = 0; i < count; i++)
			{
				int trophyUID = reader.ReadInt32();
				int trophyInfo1 = reader.ReadInt32();
				int trophyInfo2 = reader.ReadInt32();
				trophyMgr.SetTrophyInfo(trophyUID, trophyInfo1, trophyInfo2);
			}
			return Result.OK;
		}

		/// <summary>
		/// The only body field is the trophy UID being queried.
		/// </summary>
		public static Result OnSend_R_TROPHY_RANKING_LIST(int trophyUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TROPHY_RANKING_LIST))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TROPHY_RANKING_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(trophyUID);
			if (!writer.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// trophyUID is overwritten with the value the server echoes back. That trophy's info is
		/// refreshed before the ranking rows are read.
		/// </summary>
		public static Result OnRecv_A_TROPHY_RANKING_LIST(PacketRead reader, ref int trophyUID, out System.Collections.Generic.List<Trophy.TrophyRoomRankData> lstRankData)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TROPHY_RANKING_LIST);
			WaitingUI.Active(false, null);
			trophyUID = reader.ReadInt32();
			int trophyInfo1 = reader.ReadInt32();
			int trophyInfo2 = reader.ReadInt32();
			trophyMgr.SetTrophyInfo(trophyUID, trophyInfo1, trophyInfo2);
			byte count = reader.ReadByte();
			// Capacity is preset from the byte count, so it is at most 255.
			lstRankData = new System.Collections.Generic.List<Trophy.TrophyRoomRankData>(count);
			for (int i = 0; i < count; i++)
			{
				// Each row is three ints, three bytes, a string and a final int, read in exactly
				// this order.
				Trophy.TrophyRoomRankData trophyRoomRankData = new Trophy.TrophyRoomRankData();
				trophyRoomRankData.UID = reader.ReadInt32();
				trophyRoomRankData.rank = reader.ReadInt32();
				trophyRoomRankData.userKey = reader.ReadInt32();
				trophyRoomRankData.teamID = reader.ReadByte();
				trophyRoomRankData.nation = reader.ReadByte();
				trophyRoomRankData.division = reader.ReadByte();
				trophyRoomRankData.teamName = reader.ReadString();
				trophyRoomRankData.totalCount = reader.ReadInt32();
				lstRankData.Add(trophyRoomRankData);
			}
			return Result.OK;
		}

		public static Result OnSend_R_TURNVERSUS_USER_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, null);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!writer.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// Fills the weekly summary and rebuilds both the live match list and the history list from
		/// one reply, then returns success without reading a result byte.
		/// </summary>
		public static Result OnRecv_A_TURNVERSUS_USER_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO);
			WaitingUI.Active(false, null);
			TurnVersus.WeeklyInfo weeklyInfo = turnVsMgr.weeklyInfo;
			weeklyInfo.weeklyNo = reader.ReadInt32();
			weeklyInfo.activePoint = reader.ReadInt32();
			// weeklyRecord is written at indices 0 through 7, so it needs at least eight slots.
			weeklyInfo.weeklyRecord[0] = reader.ReadInt32();
			weeklyInfo.weeklyRecord[1] = reader.ReadInt32();
			weeklyInfo.weeklyRecord[2] = reader.ReadInt32();
			weeklyInfo.weeklyRecord[3] = reader.ReadInt32();
			weeklyInfo.weeklyRecord[4] = reader.ReadInt32();
			weeklyInfo.weeklyRecord[5] = reader.ReadInt32();
			weeklyInfo.weeklyRecord[6] = reader.ReadInt32();
			weeklyInfo.weeklyRecord[7] = reader.ReadInt32();
			int weeklyPlayTurnCount = reader.ReadInt32();
			turnVsMgr.weeklyPlayTurnCount = weeklyPlayTurnCount;
			weeklyInfo.SetRemainTime(reader.ReadInt32());
			// The live match list is cleared even when the count is zero, so the reply fully
			// replaces the previous list.
			int matchCount = reader.ReadByte();
			turnVsMgr.ClearMatchInfo();
			for (int i = 0; i < matchCount; i++)
			{
				TurnVersus.MatchInfo matchInfo = new TurnVersus.MatchInfo();
				matchInfo.matchIDx = reader.ReadUInt32();
				matchInfo.awayUserIDx = reader.ReadInt32();
				matchInfo.homeUserIDx = reader.ReadInt32();
				matchInfo.awayTeamScore = reader.ReadInt16();
				matchInfo.homeTeamScore = reader.ReadInt16();
				// Live matches also carry the latest inning score, the inning, the inning type,
				// the remaining turn time and the push inning type. History records omit these
				// fields.
				matchInfo.latestInningScore = reader.ReadInt16();
				matchInfo.otherTeamName = reader.ReadString();
				matchInfo.otherTeamID = reader.ReadByte();
				matchInfo.countryCode = reader.ReadByte();
				matchInfo.inning = reader.ReadByte();
				matchInfo.inningType = (Match.InningType)reader.ReadByte();
				matchInfo.remainTurnTime = reader.ReadDouble();
				matchInfo.pushInningType = (Match.InningType)reader.ReadByte();
				// Adjust is called only after every field of the record has been read.
				matchInfo.Adjust();
				turnVsMgr.AddMatchInfo(matchInfo);
			}
			// History records use the shorter layout: ids, scores, opponent name, team id and
			// country code.
			int historyCount = reader.ReadByte();
			turnVsMgr.ClearHistoryMatchInfo();
			for (int j = 0; j < historyCount; j++)
			{
				TurnVersus.MatchInfo historyInfo = new TurnVersus.MatchInfo();
				historyInfo.matchIDx = reader.ReadUInt32();
				historyInfo.awayUserIDx = reader.ReadInt32();
				historyInfo.homeUserIDx = reader.ReadInt32();
				historyInfo.awayTeamScore = reader.ReadInt16();
				historyInfo.homeTeamScore = reader.ReadInt16();
				historyInfo.otherTeamName = reader.ReadString();
				historyInfo.otherTeamID = reader.ReadByte();
				historyInfo.countryCode = reader.ReadByte();
				historyInfo.Adjust();
				turnVsMgr.AddHistoryMatchInfo(historyInfo);
			}
			return new Result(0);
		}
	}
}
