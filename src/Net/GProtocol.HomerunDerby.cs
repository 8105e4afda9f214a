/*
 * Handles the season home-run derby messages. An info reply either rebuilds the derby (rankers,
 * training stats and finished rounds) or reports that no derby is running. A start request sends
 * the user's ranker slot and the AI rankers; its reply fills in each derby player's equipment,
 * enchant, rank and stats. A match-start request sends the two players of the user's current
 * round. Each sender locks its protocol before sending, and the matching receiver unlocks it; the
 * waiting UI is shown after a successful send and hidden when the reply arrives.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		#region R_SEASON_HRDERBY_INFO
		/// <summary>
		/// A result byte of 0 carries the full derby state and 1 means no derby is active; any
		/// other value is returned unchanged. Fields are read strictly in wire order, so any change
		/// here must match the sender's layout.
		/// </summary>
		public static Result OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO);

			WaitingUI.Active(false);

			// Result.
			byte result = reader.ReadByte();

			if (result == 0)
			{
				// If this fails, the method returns before the rest of the packet is read.
				if (seasonMgr.ApplyHomerunDerby() == false)
				{
					Debug.LogError("NETWORK : No More Matchs.");
					Debug.Break();

					return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR_APPLY);
				}

				// 라운드, 라운드 개수.
				int roundNo = reader.ReadByte();
				int roundCnt = reader.ReadByte();

				// 라운드 당 투수 수.
				int pitcherCnt = reader.ReadInt32();

				int roundState = reader.ReadByte();
				sHRDerbyMgr.ApplyInfo(roundNo, roundCnt, roundState, pitcherCnt);

				PlayerBase player = null;

				// Every field of an entry, equipment included, is read before the skip at the null
				// check, so the reader stays aligned even when a player cannot be built.
				int playerCount = reader.ReadByte();
				for (int n = 0; n < playerCount; ++n)
				{
					// Rank.
					byte rank = reader.ReadByte();
					int teamID = reader.ReadInt32();

					// Player UID.
					int uid = reader.ReadInt32();

					int playerID = reader.ReadInt32();
					byte grade = reader.ReadByte();

					int skillUID = reader.ReadInt32();

					// Equipment.
					int[] uids = new int[6];
					for (int uid_n = 0; uid_n < 6; ++uid_n)
					{
						uids[uid_n] = reader.ReadInt32();
					}

					// Enchant.
					byte enchant = reader.ReadByte();

					// Converted before the comparison with userTeamID further down, so that check
					// uses the converted ID.
					teamID = seasonMgr.ConvertToUserTeamID(teamID);

					// A card the user already owns is reused; otherwise a new card is built and
					// given the AI play style for its player ID.
					player = cardMgr.FindCard(uid);
					if (player == null)
					{
						player = PlayerFactory.BuildNewCard(playerID, grade, enchant);
						if (player != null)
							player.playStyle = (PlayStyle)Season.Utility.GetAIPlayStyle(playerID);
					}

					if (player == null)
						continue;

					player.uniqueID = uid;
					player.skillUID = skillUID;

					// Set Player Info.
					int equipSlot = 0;
					// Only positive UIDs are equipped, and slots are packed in order. For example,
					// UIDs {0, 11, 0, 22, 0, 0} put 11 in slot 0 and 22 in slot 1.
					for (int uid_n = 0; uid_n < uids.Length; ++uid_n)
					{
						if (uids[uid_n] > 0)
							player.OnEquip((EquipType)equipSlot++, uids[uid_n]);
					}

					sHRDerbyMgr.ApplyRanker(player, rank, teamID, (seasonMgr.userTeamID == teamID) ? true : false);
				}

				int statusCount = reader.ReadByte();
				for (int status_n = 0; status_n < statusCount; ++status_n)
				{
					int derbyNumber = reader.ReadInt32();
					int statusType = reader.ReadByte();
					int statusValue = reader.ReadByte();

					{
						// The player variable from the ranker loop is reset here, so an unknown
						// derby number leaves it null and that status entry is skipped.
						Match.HRDerbyPlayer derbyPlayer = sHRDerbyMgr.players.GetPlayer(derbyNumber);
						player = (derbyPlayer != null) ? derbyPlayer.player : null;
					}

					//$$ Status.
					if (player != null)
						player.trainingStatus.Set((PlayerAddStat)statusType, statusValue);
				}

				int roundResultCount = reader.ReadByte();

				// Results are collected and sorted with Compare first, so rounds are applied in
				// that order rather than in arrival order.
				List<Match.HRDerbyRoundResult> roundResults = new List<Match.HRDerbyRoundResult>();
				for (int round_n = 0; round_n < roundResultCount; ++round_n)
				{
					Match.HRDerbyRoundResult roundResult = new Match.HRDerbyRoundResult();

					roundResult.roundNumber = reader.ReadByte();
					roundResult.homeNoPlayer = reader.ReadByte();
					roundResult.awayNoPlayer = reader.ReadByte();
					roundResult.homeHRCount = reader.ReadInt32();
					roundResult.awayHRCount = reader.ReadInt32();

					roundResults.Add(roundResult);
				}
				roundResults.Sort(Match.HRDerbyRoundResult.Compare);

				foreach (var it in roundResults)
				{
					// FindRound takes the away number before the home number, which is the reverse
					// of the field order on the wire.
					Match.HRDerbyRound round = sHRDerbyMgr.rounds.FindRound(it.roundNumber, it.awayNoPlayer, it.homeNoPlayer);
					if (round == null)
					{
						Debug.LogError("No Search Round.");
						Debug.Break();
						continue;
					}
					round.homePlayer.SetHomerun(it.homeHRCount, 100);
					round.awayPlayer.SetHomerun(it.awayHRCount, 100);
					round.OnResult();

					// A round that cannot be found is logged and skipped; the remaining results
					// are still applied.
					sHRDerbyMgr.rounds.SetPlayer(round);
				}

				// An ending derby gives the finish status and the plain result; otherwise the
				// start status is set and the play message is returned.
				if (sHRDerbyMgr.info.isEnding)
				{
					seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
					return new Result(result);
				}

				seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
				return new Result(RError.OK, RInformation.SEASON_COMMON_HRDERBY_PLAY);
			}

			if (result == 1)
			{
				// If the user is playing the derby and the rankers apply, a ready notice is
				// returned. Otherwise the derby index advances by one and the derby state is
				// cleared.
				if (seasonMgr.isPlayHRDerby && seasonMgr.ApplyHomerunRankers())
					return new Result(RError.CANT_CLIENT_USE_MATCH, RInformation.SEASON_COMMON_HRDERBY_READY);

				seasonMgr.SetHRDerby(seasonMgr.seasonInfo.hrDerbyIndex + 1);
				seasonMgr.ClearHomerunDerby();

				return new Result(RError.CANT_CLIENT_USE_MATCH, RInformation.SEASON_COMMON_HRDERBY_FINISH);
			}

			return new Result(result);
		}
		#endregion

		#region R_SEASON_HRDERBY_START
		/// <summary>
		/// The rankers are validated before the lock is taken. Every failure after the lock unlocks
		/// the protocol, so a later retry is not blocked.
		/// </summary>
		public static Result OnSend_R_SEASON_HRDERBY_START()
		{
			Season.HomerunRankers rankers = seasonMgr.homerunRankers;

			if (rankers == null || rankers.isValid == false)
			{
				Debug.LogError("Error Search Rank.");
				Debug.Break();

				return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR);
			}

			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START))
			{
				PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_START, PACKET_ENCRYPT_TYPE.pET_NONE);

				int myMaster = -1;
				BatterRecord myRank = null;

				if (rankers.GetMyRanker(seasonMgr.userTeamID, ref myMaster, ref myRank) == false)
				{
					Debug.LogError("Error Search My Rank.");
					Debug.Break();

					Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
					return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR_MY_RANK);
				}

				writer.Serialize(myRank.uniqueID);

				// Slot numbers are sent 1-based: a user slot of 2 goes out as 3. maxCount - 1 AI
				// entries follow; with maxCount 8, seven are sent and the user's slot is skipped.
				writer.Serialize((byte)(myMaster + 1));
				writer.Serialize((byte)(rankers.maxCount - 1));

				for (int i = 0; i < rankers.maxCount; ++i)
				{
					if (myMaster == i)
						continue;

					BatterRecord ranker = null;
					if (rankers.GetAIRanker(i, ref ranker) == false)
					{
						Debug.LogError("Error Search Rank.");
						Debug.Break();

						Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
						return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR_RANK);
					}

					writer.Serialize((byte)(i + 1));
					writer.Serialize(ranker.teamID);
					writer.Serialize(ranker.playerUID);
					writer.Serialize(ranker.enchant);
					writer.Serialize(ranker.rank);
				}

				// On success the lock stays held until OnRecv_A_SEASON_HRDERBY_START unlocks it.
				if (writer.SendPacketEx() == false)
				{
					Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
					return Result.Failed;
				}

				WaitingUI.Active(true);

				return Result.OK;
			}

			return Result.Locked;
		}
		#endregion

		#region A_SEASON_HRDERBY_START
		public static Result OnRecv_A_SEASON_HRDERBY_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);

			WaitingUI.Active(false);

			// Any non-zero result is returned before any derby state is touched.
			byte result = reader.ReadByte();
			if (result != 0)
				return new Result(result);

			if (seasonMgr.ApplyHomerunDerby() == false)
			{
				Debug.LogError("No Search Round.");
				Debug.Break();

				return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR);
			}

			Match.HRDerbyPlayers players = seasonMgr.hrDerbyMgr.players;
			int total = reader.ReadByte();
			for (int n = 0; n < total; ++n)
			{
				// The derby number is a byte here, but in the status list below it is an Int32.
				int derbyNumber = reader.ReadByte();

				int nameCode = reader.ReadInt32();

				int masterUID = reader.ReadInt32();
				int playerID = reader.ReadInt32();

				byte enchant = reader.ReadByte();

				int skillUID = reader.ReadInt32();

				PlayerBase player = null;

				Match.HRDerbyPlayer derbyPlayer = players.GetPlayer(derbyNumber);
				// The entry is accepted only if its slot exists and holds the same player ID. A
				// mismatch aborts the read, and players already processed keep their changes.
				if (derbyPlayer != null && derbyPlayer.player != null && derbyPlayer.player.playerID == playerID)
					player = derbyPlayer.player;

				if (player == null)
					return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR_MY_RANK);

				// Equipment.
				int equipSlot = 0;
				for (int uid_n = 0; uid_n < 6; ++uid_n)
				{
					int equipUID = reader.ReadInt32();
					if (equipUID > 0)
						player.OnEquip((EquipType)equipSlot++, equipUID);
				}

				byte rank = reader.ReadByte();

				// Enchant, rank and skill are applied after equipment. A master UID not found
				// among the user's cards then marks the player with the AI play style.
				player.SetEnchant(enchant);
				player.SetPlayerRank(rank);
				player.skillUID = skillUID;

				// Judge.
				if (cardMgr.FindCard(masterUID) == null)
					player.playStyle = (PlayStyle)Season.Utility.GetAIPlayStyle(playerID);
			}

			// Consecutive status entries for the same number reuse the cached player and skip a
			// new lookup; lastNumber changes only when a lookup succeeds.
			int lastNumber = -1;
			PlayerBase statusPlayer = null;

			int statusCount = reader.ReadByte();
			for (int status_n = 0; status_n < statusCount; ++status_n)
			{
				int number = reader.ReadInt32();
				int statusType = reader.ReadByte();
				int statusValue = reader.ReadByte();

				if (lastNumber != number)
				{
					Match.HRDerbyPlayer derbyPlayer = players.GetPlayer(number);
					if (derbyPlayer != null)
					{
						lastNumber = number;
						statusPlayer = derbyPlayer.player;
					}
				}

				if (statusPlayer == null)
					return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR_MY_RANK);

				//$$ Status.
				statusPlayer.trainingStatus.Set((PlayerAddStat)statusType, statusValue);
			}

			// Reaching this point means every player and status entry was applied.
			seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
			return new Result(result);
		}
		#endregion

		#region R_SEASON_HRDERBY_MATCHSTART
		public static Result OnSend_R_SEASON_HRDERBY_MATCHSTART()
		{
			// The round is validated before locking, so an invalid round never takes the lock.
			Match.HRDerbyRound round = sHRDerbyMgr.GetUserPlayRound();

			if (round == null || round.isValid == false)
			{
				Debug.LogError("NETWORK : No More Matchs.");
				Debug.Break();

				return new Result(RError.OK, RErrorKR.SEASON_COMMON_HRDERBY_ERROR);
			}

			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART))
			{
				PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART, PACKET_ENCRYPT_TYPE.pET_NONE);

				// Player numbers are narrowed to bytes; simulCount is written with its own type.
				writer.Serialize((byte)round.homePlayer.number);
				writer.Serialize((byte)round.awayPlayer.number);

				writer.Serialize(round.homePlayer.simulCount);
				writer.Serialize(round.awayPlayer.simulCount);

				if (writer.SendPacketEx() == false)
				{
					Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART);
					return Result.Failed;
				}

				WaitingUI.Active(true);

				return Result.OK;
			}

			return Result.Locked;
		}
		#endregion
	}
}
