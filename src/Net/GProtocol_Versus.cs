/*
 * Parses and sends the versus-mode packets of the static GProtocol class. Each sender locks its
 * protocol type, shows the waiting UI, serializes its arguments and sends. The matching receive
 * handler unlocks, hides the waiting UI, and reads fields in a fixed wire order into versusMgr,
 * userBase and trophyMgr. The two season-end handlers give each mode's VersusInfo a new ResultInfo
 * and an empty RewardInfo, then append the reward items and trophies from the same packet. Every
 * read must follow the server layout exactly, because skipping or reordering one shifts all the
 * later fields.
 */
namespace Net
{
	using System;
	using UnityEngine;
	using Match;
	using Manage;
	using LitJson;
	using Random = UnityEngine.Random;
	
	/// <summary>
	/// 通信プロトコルのうち、Versus 系のみを吐き出す
	/// </summary>
	public static partial class GProtocol
	{
//=============================================================================
// Receive functions.
//-----------------------------------------------------------------------------
		public static Result OnRecv_E_VERSUS_WEEKLY_REWARD(PacketRead reader, out Versus.eModeType modeType)
		{
			// The weekly packet starts with the season number, a result type byte, rank point,
			// play count and one more int.
			int seasonNo = reader.ReadInt32();

			byte resultType = reader.ReadByte();
			
			int rankPoint = reader.ReadInt32();
			int playCount = reader.ReadInt32();
			// This int is read and discarded so the cursor reaches the season ranking fields.
			reader.ReadInt32();
			
			{// Season result handling.
				int r_point = reader.ReadInt32();
				int r_successive = reader.ReadInt32();
				int r_homerun = reader.ReadInt32();
				int r_strikeout = reader.ReadInt32();
				// modeType is assigned before the season check, so the out parameter is set even
				// when seasonNo is 0 or less.
				modeType = Versus.Utility.GetModeType(resultType);
				// With no season (seasonNo of 0 or less), the four rank ints above are still
				// consumed and nothing is applied.
				if (seasonNo > 0)
				{// Process
					VersusInfo info = versusMgr.GetVersusInfo(modeType);
					if (info == null)
					{
						Debug.LogErrorFormat("Invalid Result Type. => {0}", resultType);
						// Debug.Break only pauses the editor. Execution continues, and the reward
						// loops below then find no info and drop their entries.
						Debug.Break();
					}
					else
					{
						var res = new Versus.ResultInfo();

						res.seasonNo = seasonNo;
						res.playCount = playCount;
						res.rankPoint = rankPoint;
						res.rank_Point = r_point;
						res.rank_HomeRun = r_homerun;
						res.rank_Successive = r_successive;
						res.rank_StrikeOut = r_strikeout;

						info.ApplyResultInfo(res);
						// The fresh RewardInfo is what the reward and trophy loops below append
						// to, so items from an earlier packet do not remain.
						info.ApplyRewardInfo(new Versus.RewardInfo());
						// The previous-result flag needs at least five plays: 4 plays gives false,
						// 5 gives true.
						info.SetPrevResult(playCount >= 5);
					}
				}
			}

			{// Weekly reward
				// A count byte is followed by entries of an int id, an int count and a type byte.
				// Entries that fail isValid are still fully read, which keeps the cursor aligned.
				int moreExists = reader.ReadByte();

				for (int i = 0; moreExists > i; ++i)
				{
					int id = reader.ReadInt32();
					int count = reader.ReadInt32();
					byte type = reader.ReadByte();
					
					var item = new Versus.RewardInfo.RewardItemEx((Versus.RewardInfo.Type)type, id, count);
					if (item.isValid)
					{
						// If no info exists for the mode, or it has no rewardInfo, the item is
						// dropped silently.
						VersusInfo result = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(resultType));
						if (result != null && result.rewardInfo != null)
						{
							result.rewardInfo.rewardItems.Add(item);
						}
					}
				}
			}

			{// User Ticket handling.
				long tick = reader.ReadInt64();
				// The ticket total sent by the server is passed to userBase.Point_Change.
				userBase.Point_Change(tick);
			}

			{// trophy bind
				// Each trophy is added to trophyMgr with count 1 whether or not a VersusInfo
				// exists; it goes into the reward list only when one does.
				int count = reader.ReadByte();
				for (int i = 0; count > i; ++i)
				{
					int trophyId = reader.ReadInt32();
					trophyMgr.AddTrophyData(trophyId, 1);

					VersusInfo result = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(resultType));
					if (result != null && result.rewardInfo != null)
					{
						result.rewardInfo.trophyRewards.Add(trophyId);
					}
				}

				if (count > 0)
				{
					// The trophy notice mark is raised once, and only if at least one trophy
					// arrived.
					Manage.Utility.CheckNoticeMark_Trophy(true);
				}
			}

			return Result.OK;
		}

		public static Result OnRecv_E_VERSUS_REWARD_RESULT(PacketRead reader)
		{
			// All season results are cleared first, so nothing from an earlier packet survives for
			// a mode.
			versusMgr.ResetSeasonResults();

			int seasonNo = reader.ReadInt32();		// seasonNo
			// Exactly two result blocks follow, each a type byte, play count, rank point and four
			// rank ints. Play count comes before rank point here, which is the reverse of the
			// weekly packet.
			for (int n = 0; 2 > n; ++n)
			{
				byte resultType = reader.ReadByte();	// resultType

				int playCount = reader.ReadInt32();		// playCount
				int rankPoint = reader.ReadInt32();		// rankPoint

				int r_point = reader.ReadInt32();		// r_point
				int r_successive = reader.ReadInt32();	// r_successive
				int r_homerun = reader.ReadInt32();		// r_homerun
				int r_strikeout = reader.ReadInt32();	// r_strikeout
				if (seasonNo > 0)
				{// Process
					VersusInfo result = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(resultType));

					if (result != null)
					{
						var res = new Versus.ResultInfo();

						res.seasonNo = seasonNo;
						res.playCount = playCount;
						res.rankPoint = rankPoint;
						res.rank_Point = r_point;
						res.rank_HomeRun = r_homerun;
						res.rank_Successive = r_successive;
						res.rank_StrikeOut = r_strikeout;

						result.ApplyResultInfo(res);
						result.ApplyRewardInfo(new Versus.RewardInfo());
						result.SetPrevResult(playCount >= 5);
					}
					else
					{
						Debug.LogErrorFormat("Invalid Result Type. => {0}", resultType);
						Debug.Break();
					}
				}
			}

			{// Rewards handling.
				// Each reward entry carries its own mode byte, so one list can fill both modes.
				// The order is mode, type, id, count, unlike the weekly layout of id, count, type.
				int moreExists = reader.ReadByte();

				for (int i = 0; moreExists > i; ++i)
				{
					byte mode = reader.ReadByte();
					// The lookup happens before the remaining fields are read. Those fields are
					// read even when it returns null, so the cursor stays aligned.
					VersusInfo result = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(mode));
					byte type = reader.ReadByte();
					int id = reader.ReadInt32();
					int ticketCount = reader.ReadInt32();

					var item = new Versus.RewardInfo.RewardItemEx((Versus.RewardInfo.Type)type, id, ticketCount);
					if (item.isValid && result != null && result.rewardInfo != null)
					{
						result.rewardInfo.rewardItems.Add(item);
					}
				}
			}

			{// User Ticket
				long newTickCount = reader.ReadInt64();
				userBase.Point_Change(newTickCount);
			}

			return Result.OK;
		}
		
		public static Result OnSene_R_VERSUS_TICKET( int currentTickCount )
		{
			// While a request of this type is locked, the call returns Locked without showing the
			// waiting UI or sending.
			if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_TICKET))
				return Result.Locked;
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_TICKET, PACKET_ENCRYPT_TYPE.pET_NONE);
			WaitingUI.Active(true);

			writer.Serialize(currentTickCount);

			if (writer.SendPacketEx())
				return Result.OK;
			return Result.Failed;
		}

		public static Result OnRecv_A_VERSUS_TICKET(PacketRead reader)
		{
			// Unlocking and hiding the waiting UI come first, so they also happen when the result
			// code reports failure.
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_TICKET);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (0 != result)
			{
				Debug.LogWarningFormat("Versus ticket get failed. => {0}", result);
			}
			else
			{
				// The max and current ticket counts are present only when the result byte is 0. A
				// nonzero code is passed back to the caller inside the Result.
				int maxTickCount = reader.ReadInt32();
				int curTickCount = reader.ReadInt32();
				versusMgr.SetVersusTicketInfo(maxTickCount, curTickCount);
			}
			return new Result(result);
		}

		public static Result OnSend_R_VERSUS_INFO(Versus.eModeType modeType)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_INFO))
				return Result.Locked;
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			WaitingUI.Active(true);

			// The mode is mapped to its default play type, and that play type is then converted to
			// the versus type the server expects.
			writer.Serialize(Versus.Utility.GetVersusType(Versus.Utility.GetDefaultPlayType(modeType)));

			if (writer.SendPacketEx())
				return Result.OK;
			return Result.Failed;
		}

		// The mode, the tickets (season, special), then the mode's season: its points, the rank now
		// and last week's, the wins, losses and draws, the wins in a row now and the most.
		public static Result OnRecv_A_VERSUS_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_INFO);
			WaitingUI.Active(false);

			Versus.eModeType modeType = Versus.Utility.GetModeType(reader.ReadByte());
			int seasonTicket = reader.ReadInt32();
			int specialTicket = reader.ReadInt32();
			versusMgr.vsDescInfo.SetTicketCount(seasonTicket, specialTicket);

			VersusRateInfo rate = versusMgr.GetVersusInfo(modeType).rateInfo;
			int point = reader.ReadInt32();
			// Set only when it moved, so the change a match's result shows stays.
			if (rate.currSeasonCurrPoint != point)
				rate.currSeasonCurrPoint = point;
			// The rank, record and streak fields that follow are assigned straight from the stream
			// in wire order.
			rate.currRankRecord.userRank = reader.ReadInt32();
			rate.prevRankRecord.userRank = reader.ReadInt32();
			rate.nWinCount = reader.ReadInt32();
			rate.nLoseCount = reader.ReadInt32();
			rate.nDrawCount = reader.ReadInt32();
			rate.nNowSuccessiveCount = reader.ReadInt32();
			rate.nMaxSuccessiveCount = reader.ReadInt32();
			return Result.OK;
		}



		public static Result OnSend_R_VERSUS_PLAYER_RECORD()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD))
				return Result.Locked;
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD, PACKET_ENCRYPT_TYPE.pET_NONE);
			WaitingUI.Active(true);

			if (writer.SendPacketEx())
				return Result.OK;
			return Result.Failed;
		}
		
		public static Result OnRecv_A_VERSUS_PLAYER_RECORD(PacketRead reader)
		{
			// The lock for this protocol is released only at the end of the method, after both
			// record lists are parsed.
			WaitingUI.Active(false);


			VersusInfo versus = null;

// 1.a)データをクリアします。
			int modeType = Versus.Utility.userTeamID;
			// One 18-slot buffer is reused for every entry, and each entry overwrites all 18
			// values.
			int[] result = new int[18];
			byte userRecords = reader.ReadByte();
			Debug.Log(string.Format("ライバルのユーザレコードは {0} 人分", userRecords));
			// Existing player records are cleared before the batter list fills them again.
			versusMgr.ResetPlayerRecords();
			
			for (int p = 0; userRecords > p; ++p)
			{
				int uniqueId = reader.ReadInt32();
				byte eType = reader.ReadByte();
				Versus.eModeType type = Versus.Utility.GetModeType(eType);

				for (int i = 0; 18 > i; ++i)
				{
					result[i] = reader.ReadInt16();
				}

				// The VersusInfo lookup is cached and redone only when an entry's mode differs
				// from the previous entry's.
				if (versus == null || versus.modeType != type)
				{
					versus = versusMgr.GetVersusInfo(type);
				}

				{
					// When no card matches the unique id, the entry's 18 values have already been
					// read and the entry is skipped.
					PlayerBase player = Manage.Utility.FindPlayerCard(uniqueId);
					if (player != null)
					{
						if (versus != null)
						{
// 1.b)選手の記録をセットします。
							{
								// The third argument is Versus.Utility.userTeamID, held in
								// modeType, not the entry's own mode type.
								BatterRecord batter = versus.MakeBatterRecord(player.uniqueID, player.playerID, modeType);

								// Batters use the first 15 of the 18 values read; the last three
								// are consumed but not stored.
								for (int i = 0; 15 > i; ++i)
								{
									batter.SetRecord((BatterRecord.Type)i, result[i]);
								}

								batter.SetBaseInfo(player.playerEnchant, player.rank, (byte)player.playStyle, (int)player.mainPosition);
							}
						}
					}
				}
			}


			byte rivalRecords = reader.ReadByte();
			Debug.Log(string.Format("ライバルの選手レコードは {0} 人分", rivalRecords));
			for (int p = 0; rivalRecords > p; ++p)
			{
				int uniqueId = reader.ReadInt32();
				byte eType = reader.ReadByte();

				Versus.eModeType type = Versus.Utility.GetModeType(eType);
				for (int i = 0; 18 > i; ++i)
				{
					result[i] = reader.ReadInt16();
				}

				if (versus == null || versus.modeType != type)
				{
					versus = versusMgr.GetVersusInfo(type);
				}

				PlayerBase player = Manage.Utility.FindPlayerCard(uniqueId);
				if (player != null)
				{
					if (versus != null)
					{
// 2.b)投手の記録をセットします。
						{
							PitcherRecord pitcher = versus.MakePitcherRecord(player.uniqueID, player.playerID, modeType);

							// Pitchers use all 18 values, mapped in order onto PitcherRecord.Type.
							for (int i = 0; 18 > i; ++i)
							{
								pitcher.SetRecord((PitcherRecord.Type)i, result[i]);
							}
							pitcher.SetBaseInfo(player.playerEnchant, player.rank, (byte)player.playStyle, (int)player.mainPosition);
						}
					}
				}
			}

			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD);
			return Result.OK;
		}



		public static Result OnSene_R_VERSUS_RANKING_USER(Match.PlayType playType, Versus.eRankType rankType)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_RANKING_USER))
				return Result.Locked;
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_RANKING_USER, PACKET_ENCRYPT_TYPE.pET_NONE);
			WaitingUI.Active(true);

			// The requested rank type is stored so the reply handler can fall back to it when the
			// reply's rank type byte is 0.
			versusMgr.tempRankTypeIdx = (byte)rankType;

			writer.Serialize(Versus.Utility.GetVersusType(playType));	//チームバトル種別
			writer.Serialize(Versus.Utility.ConvertToRankTypeByByte(rankType));	//ランキング種別

			if (writer.SendPacketEx())
				return Result.OK;
			return Result.Failed;
		}

		public static Result OnRecv_A_VERSUS_RANKING_USER(PacketRead reader, out Versus.UserRankList rankInfos)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_RANKING_USER);
			WaitingUI.Active(false);
			
			byte mode = reader.ReadByte();		// mode
			byte rankType = reader.ReadByte();	// 0:ユーザーランキング、1:アチーブメントランキング
			// The season number is fixed at 1 and is not read from the packet.
			int seasonNo = 1;					// seasonNo
			byte rankCount = reader.ReadByte();	// count
			// A nonzero rank type byte is converted from the packet. A 0 byte uses the value
			// stored by the request: asking for type 2 and getting 0 back labels the list as type
			// 2.
			rankInfos = new Versus.UserRankList(Versus.Utility.GetModeType(mode), rankType != 0 ? Versus.Utility.ConvertToByteByRankType(rankType) : (Versus.eRankType)versusMgr.tempRankTypeIdx, seasonNo, (int)rankCount);

			for (int i = 0; rankCount > i; ++i)
			{
				// Each entry holds four ints, three bytes and a string, read in that order.
				Versus.UserRankInfo info = new Versus.UserRankInfo();
				info.ranking		= reader.ReadInt32();
				info.rankPoint		= reader.ReadInt32();
				info.prevRanking	= reader.ReadInt32();
				info.userIndex		= reader.ReadInt32();
				info.userDevision	= reader.ReadByte();
				info.userTeamNo		= reader.ReadByte();
				info.userNational	= reader.ReadByte();
				info.userTeamName	= reader.ReadString();
				rankInfos.AddUserRankInfo(info);
			}

			// The list is sorted once, after all entries are added.
			rankInfos.Sort();
			return Result.OK;
		}
	}
}
