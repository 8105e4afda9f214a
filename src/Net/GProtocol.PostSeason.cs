/*
 * Builds the post-season requests: starting a match, reporting a played round, and reporting
 * simulated matches of a series. Each method first checks season manager state. If the check
 * fails, it logs an error and returns Result(0, 1001) without locking or sending anything. Team
 * IDs always pass through ConvertToSeasonTeamID before they are written. The round result and the
 * simulation both take the R_SEASON_POSTSEASON_MATCHEND lock, so only one of the two can be
 * waiting at a time.
 */
using System.Collections.Generic;
using UnityEngine;

using Season;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Post-season match start. The body is the same as R_SEASON_MATCHSTART's; the server answers
		/// with A_SEASON_MATCHSTART, whose reader unlocks R_SEASON_MATCHSTART, so that is the lock taken.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayPart playStyle, int passInning, int uItemID)
		{
			SeasonInfo seasonInfo = seasonMgr.seasonInfo;
			// Sending goes ahead only while the season info is waiting for a match. Otherwise the
			// method returns before taking the lock.
			if (!seasonInfo.isMatchWaiting)
			{
				Debug.LogError("already receive safeMatchid packet.");
				return new Result(0, 1001);
			}

			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHSTART))
				return Result.Locked;

			WaitingUI.Active(true);

			// No encryption is named here, so the writer uses PacketEx's default. The field order
			// below is the body layout: four single bytes, then the item ID, then the two team
			// IDs.
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART);
			writer.Serialize((byte)playRoster);
			writer.Serialize((byte)playType);
			writer.Serialize((byte)playStyle);
			writer.Serialize((byte)passInning);
			writer.Serialize(uItemID);
			writer.Serialize(seasonMgr.ConvertToSeasonTeamID(homeTeam));
			writer.Serialize(seasonMgr.ConvertToSeasonTeamID(awayTeam));

			return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Post-season round result, laid out as R_SEASON_MATCHEND's but read from the post-season's
		/// round. Answered by A_SEASON_POSTSEASON_MATCHEND.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_MATCHEND()
		{
			// The order of the checks matters: postSeason is tested before matchPlaying, and
			// matchPlaying before IsRoundEnd, so none of them is dereferenced while null.
			if (seasonMgr.postSeason == null || seasonMgr.postSeason.matchPlaying == null || !seasonMgr.postSeason.matchPlaying.IsRoundEnd())
			{
				Debug.LogError("Invalid postSeason pointer.");
				return new Result(0, 1001);
			}

			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND))
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_AES);
			MatchPlaying mp = seasonMgr.postSeason.matchPlaying;
			// The match count is written as one byte, and each match then takes two team IDs, two
			// pitcher UIDs and two ushort scores.
			writer.Serialize((byte)mp.roundMatches.Count);
			foreach (var rm in mp.roundMatches)
			{
				writer.Serialize(seasonMgr.ConvertToSeasonTeamID(rm.matchInfo.homeTeamID));
				writer.Serialize(seasonMgr.ConvertToSeasonTeamID(rm.matchInfo.awayTeamID));
				writer.Serialize(rm.matchResult.homePitcherUID);
				writer.Serialize(rm.matchResult.awayPitcherUID);
				// An invalid result is only logged. It is still written like a valid one.
				if (!rm.matchResult.isValid)
					Debug.LogError("Occur invalid matchResult.");
				writer.Serialize((ushort)rm.matchResult.homeScore);
				writer.Serialize((ushort)rm.matchResult.awayScore);
			}

			// The MVP stays 0 when there is no MVP record or when the MVP is on another team. Only
			// the user's team sends its player's subID.
			int MVP_uniqueID = 0;
			if (mp.mvpRecord != null && mp.mvpRecord.teamID == seasonMgr.userTeamID)
				MVP_uniqueID = mp.mvpRecord.subID;
			writer.Serialize(MVP_uniqueID);

			return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// The rest of a series simulated here, from startRoundIndex on: every finished match of that
		/// series from that round, in the order of R_SEASON_POSTSEASON_INFO's schedule entries.
		/// Answered by A_SEASON_POSTSEASON_MATCHEND, whose reader unlocks R_SEASON_POSTSEASON_MATCHEND.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_SIMULATION(SeasonSeries seriesType, int startRoundIndex)
		{
			if (seasonMgr.postSeason == null || !seasonMgr.postSeason.isValid)
			{
				Debug.LogError("Invalid postSeason pointer.");
				return new Result(0, 1001);
			}

			List<MatchInfo> matches = new List<MatchInfo>();
			// Matches are gathered before the lock is taken. For startRoundIndex 3, finished
			// matches of rounds 3 and 4 are sent; round 2 and any unfinished match are left out.
			foreach (PostSeasonSchedule schedule in seasonMgr.postSeason.schedules)
			{
				if (schedule.seriesType != seriesType)
					continue;
				foreach (MatchInfo info in schedule.matchSchedule.matchInfos)
				{
					if (info.isMatchEnd && startRoundIndex <= info.round)
						matches.Add(info);
				}
			}

			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND))
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION, PACKET_ENCRYPT_TYPE.pET_AES);
			// The header is series, start round and match count, each one byte. Each match follows
			// with its own round byte.
			writer.Serialize((byte)seriesType);
			writer.Serialize((byte)startRoundIndex);
			writer.Serialize((byte)matches.Count);
			foreach (MatchInfo info in matches)
			{
				writer.Serialize((byte)info.round);
				writer.Serialize(seasonMgr.ConvertToSeasonTeamID(info.homeTeamID));
				writer.Serialize(seasonMgr.ConvertToSeasonTeamID(info.awayTeamID));
				writer.Serialize(info.homePitcherUID);
				writer.Serialize(info.awayPitcherUID);
				writer.Serialize((ushort)info.homeTeamScore);
				writer.Serialize((ushort)info.awayTeamScore);
			}

			return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
		}
	}
}
