/*
 * Reads and writes season-mode network packets for this static partial protocol class. Each
 * OnRead_ helper parses one block of a match-load packet from a PacketRead: a one-byte count, then
 * fixed-width records in the exact field order the server writes them. On send, the season reward
 * request locks its protocol type and shows the waiting UI. The matching receive handler unlocks
 * and hides it, then stores the reward and trophy data. The postseason receive handler applies
 * team rankings and seeds, builds the postseason if needed, and replays sorted match results into
 * it, advancing a series when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

using Manage;
using Season;
using Synergy;
using Match;

namespace Net
{
	public static partial class GProtocol
	{
        /// <summary>
        /// Reads a byte count (0 to 255), then three Int32s per entry. A non-empty list is sorted
        /// with xChangeData.Compare, so callers get entries in that comparer's order, not wire
        /// order.
        /// </summary>
        static void OnRead_A_SEASON_ONGAME_P_CHANGE(PacketRead reader, out List<xChangeData> list)
        {
            xChangeData info;

            int count = reader.ReadByte();
			list = new List<xChangeData>(count);

			for (int i = 0; count > i; ++i)
			{
				info = new xChangeData();
				info.seqNO = reader.ReadInt32();
				info.outPlayerID = reader.ReadInt32();
				info.inPlayerID = reader.ReadInt32();

				list.Add(info);
			}

			if (0 < count)
				list.Sort(xChangeData.Compare);
        }

        /// <summary>
        /// Each record is 6 bytes: an Int32 player ID and two single bytes for the win and lose
        /// day-of-week values. Records stay in wire order.
        /// </summary>
        static void OnRead_A_SEASON_ONGAME_P_RECORD(PacketRead reader, out List<xPlayerRecord> list)
        {
			int playerID;
			int winDayofweek;
			int loseDayofweek;

            int count = reader.ReadByte();
			list = new List<xPlayerRecord>(count);

			for (int i = 0; count > i; ++i)
			{
				playerID = reader.ReadInt32();
				winDayofweek = reader.ReadByte();
				loseDayofweek = reader.ReadByte();

				list.Add(new xPlayerRecord(playerID, winDayofweek, loseDayofweek));
			}
        }

        /// <summary>
        /// Each entry is 9 bytes: an Int32 player ID, a byte type, then two UInt16s for start day
        /// and value. The two UInt16s are wrapped in StreakRecord.Value before the xStreakRecord is
        /// built.
        /// </summary>
        static void OnRead_A_SEASON_ONGAME_P_STREAK(PacketRead reader, out List<xStreakRecord> list)
        {
			int playerID;
			int type;
			int startDay;
			int value;
			StreakRecord.Value streak;

            int dataCount = reader.ReadByte();
			list = new List<xStreakRecord>(dataCount);

			for (int i = 0; dataCount > i; ++i)
			{
				playerID = reader.ReadInt32();
				type = reader.ReadByte();
				startDay = reader.ReadUInt16();
				value = reader.ReadUInt16();

				streak = new StreakRecord.Value(startDay, value);
				list.Add(new xStreakRecord(playerID, type, streak));
                
			}
        }

        /// <summary>
        /// GameSituation is sized by the count. Each 17-byte entry (two Int32s plus nine bytes)
        /// goes to Happend in wire order, and Sort runs once after all entries are added.
        /// </summary>
        static void OnRead_A_SEASON_ONGAME_SITUATION(PacketRead reader, out GameSituation data)
        {
			int dataCount = reader.ReadByte();
			data = new GameSituation(dataCount);

			GameSituationInfo unit;
			for (int i = 0; dataCount > i; ++i)
			{
				unit = new GameSituationInfo();
				unit.sequence = reader.ReadInt32();
				unit.playerID = reader.ReadInt32();
				unit.inning = reader.ReadByte();
				// The three enum bytes are cast straight to their enum types with no range check,
				// so an unlisted byte becomes an unnamed enum value.
				unit.inningType = (Match.InningType)reader.ReadByte();
				unit.situation = (Match.GameSituationType)reader.ReadByte();
				unit.position = (PlayerPosition)reader.ReadByte();
				unit.index = reader.ReadByte();
				unit.overall = reader.ReadByte();
				unit.enchant = reader.ReadByte();
				unit.extraValue = reader.ReadByte();
				unit.rank = reader.ReadByte();
				data.Happend(unit);
			}
			data.Sort();
        }

        /// <summary>
        /// Appends to the caller's existing data instead of replacing it, so IDs already present
        /// are kept. A count of zero leaves data untouched.
        /// </summary>
        static void OnRead_A_SEASON_ONGAME_SYNERGY(PacketRead reader, ref Synergy.IDs data)
        {
			int count = reader.ReadByte();
			for (int i = 0; count > i; ++i)
            {
				data.Add(reader.ReadInt32());
			}
        }

		static void OnRead_A_SEASON_ONGAME_RUNNER(PacketRead reader, out xRunnerData data)
        {
			int ownerID = reader.ReadInt32();
			int targetID = reader.ReadInt32();
			data = new xRunnerData(ownerID, targetID);
		}

        /// <summary>
        /// The Int32 is read even when team is null, which keeps the reader positioned for the next
        /// block.
        /// </summary>
        static void OnRead_A_SEASON_ONGAME_UNIFORM(PacketRead reader, ref xTeamLoadData team)
        {
			int teamUniformID = reader.ReadInt32();
			if (null != team)
			{
				// teamUniformID has to be set first, because the away and home IDs below are
				// derived from it together with teamID.
				team.teamUniformID = Manage.Utility.GetUniformSpecID(teamUniformID);		// Set
				team.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, team.teamUniformID, team.teamID);
				team.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, team.teamUniformID, team.teamID);
			}
		}

        /// <summary>
        /// The packet holds both info blocks (away, then home) before both stat blocks. Each staffs
        /// value is created through out, then updated through ref.
        /// </summary>
        static void OnRead_A_SEASON_STAFF(PacketRead reader, ref DataLoader xLoader)
        {
			OnRead_A_STAFF_INFO(reader, out xLoader.awayTeamData.staffs);
			OnRead_A_STAFF_INFO(reader, out xLoader.homeTeamData.staffs);

			OnRead_A_STAFF_STAT(reader, ref xLoader.awayTeamData.staffs);
			OnRead_A_STAFF_STAT(reader, ref xLoader.homeTeamData.staffs);
        }

        /// <summary>
        /// RefreshAwardPlayers is checked before the lock is taken, so a refusal returns Locked
        /// without holding the lock or showing the waiting UI.
        /// </summary>
        public static Result OnSend_R_SEASON_REWARD()
        {
			if (!seasonMgr.RefreshAwardPlayers())
				return Result.Locked;

			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_REWARD))
	        {
		        WaitingUI.Active(true);
	        }
	        else
	        {
				Debug.LogError("[Check] OnSend_R_SEASON_REWARD --- Is 'Packet.Lock'?");
  				return Result.Locked;
	        }

			List<PlayerAwardInfo> playerAwardList;
			// If gathering fails, this logs the problem and pauses the Unity editor.
			if (!seasonMgr.playerAwardMgr.GatherAwardPlayers(out playerAwardList))
	        {
				Debug.LogError("[Check] OnSend_R_SEASON_REWARD --- Is 'GatherAwardPlayers'?");
				Debug.Break();
	        }

			var w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_AES);
			// The entry count is written as a single byte. Each entry is then written as a type
			// byte, a ranking byte, the Int32 player ID, and the team ID in its season form.
			w.Serialize((byte)playerAwardList.Count);
			foreach(var unit in playerAwardList)
            {
				w.Serialize((byte)unit.type);
				w.Serialize((byte)unit.ranking);
				w.Serialize(unit.playerID);
				// Outgoing team IDs go through ConvertToSeasonTeamID, while the receive handlers
				// below pass incoming IDs through ConvertToUserTeamID.
				w.Serialize(seasonMgr.ConvertToSeasonTeamID(unit.teamID));

				Debug.LogFormat("sendPlayerAwardInfo Type[{0}] playerID[{1}] teamID[{2}]", unit.type, unit.playerID, unit.teamID);
			}
			return (w.SendPacketEx()) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// The unlock and the hiding of the waiting UI happen before the result is read, so every
		/// reply clears them. Only result 0 carries a payload; any other value is returned as the
		/// Result code and nothing more is read.
		/// </summary>
		public static Result OnRecv_A_SEASON_REWARD(PacketRead reader)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_REWARD);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (0 == result)
            {
				byte changedSeries = reader.ReadByte();

				ProvidedRewardInfo info;

				info = seasonMgr.rewardInfo.providedRewardInfo;
				info.seasonMVP = reader.ReadInt32();
				info.seasonRank = reader.ReadInt32();
				info.goldenGlove = reader.ReadInt32();
				info.playerRecord = reader.ReadInt32();
				byte rewardItemCount = reader.ReadByte();
				int itemID; int itemCount;
				for (int i = 0; rewardItemCount > i; ++i)
				{
					itemID = reader.ReadInt32();
					itemCount = reader.ReadInt32();
					// Items are appended to the existing rewardItems list.
					info.rewardItems.Add(new ItemUnit(itemID, itemCount));
				}

				int trophyDataID;
				byte trophyCount = reader.ReadByte();
				for (int i = 0; trophyCount > i; ++i)
				{
					trophyDataID = reader.ReadInt32();
					// Each trophy ID is added with a count of 1. The notice mark is refreshed once
					// after the loop, and only when at least one trophy arrived.
					trophyMgr.AddTrophyData(trophyDataID, 1);
				}
				if (0 < trophyCount)
					Manage.Utility.CheckNoticeMark_Trophy();

				Debug.LogFormat("result OK [{0}]", info.ToString());

				// Status moves to Result before Next advances to the series byte the server sent.
				seasonMgr.OnStatus(SeasonStatus.Result);

				seasonMgr.Next((SeasonSeries)changedSeries);
			}

            return new Result((int)result);
		}
        
    // Postseason
    public static Result OnSend_R_SEASON_POSTSEASON_INFO()
    {
      // This request carries no payload and uses no encryption. If the lock is already held, the
      // call returns Locked without showing the waiting UI.
      if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO))
        return Result.Locked;
      
      WaitingUI.Active(true);
      PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
      return w.SendPacketEx()? Result.OK : Result.Failed;
    }
    
    /// <summary>
    /// The team and schedule blocks are parsed whatever the result byte holds, and that byte is
    /// returned as the Result at the end.
    /// </summary>
    public static Result OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO);
      
      PostSeason season = seasonMgr.postSeason;
      
      // 팀 별 서브시즌 정보
      byte result = reader.ReadByte();
      // Each team entry is an Int32 server team ID, a byte ranking and a byte seed number. The ID
      // is converted to the user-side ID before the team lookup.
      byte infoCount = reader.ReadByte();
      int serverTeamID;
      byte ranking;
      byte seedNo;
      Season.Team team;
      for(int i = 0; infoCount > i; ++i)
      {
        serverTeamID = reader.ReadInt32();
        ranking = reader.ReadByte();
        seedNo = reader.ReadByte();

        serverTeamID = seasonMgr.ConvertToUserTeamID(serverTeamID);
        team = seasonMgr.teamMgr.FindTeam(serverTeamID);

        if (null != team)
        {
          if (null != team.rankInfo)
          {
            if (team.rankInfo.ranking != ranking)
            {
              // ApplyTeamRanking runs only when the ranking differs, and the assert below expects
              // the stored ranking to match the received value afterwards.
              team.rankInfo.ApplyTeamRanking(ranking, 0);
            }

            team.SetSeedNo(seedNo);

            Debug.Assert(team.rankInfo.ranking == ranking, "Error: OnRecv_A_SEASON_POSTSEASON_INFO");
          }
          else
          {
            Debug.LogErrorFormat("[Check] OnRecv_A_SEASON_POSTSEASON_INFO [{0} Team rankInfo is NULL]", serverTeamID);
          }
        }
        else
        {
          Debug.LogErrorFormat("[Check] OnRecv_A_SEASON_POSTSEASON_INFO [{0} Team is NULL]", serverTeamID);
          Debug.Break();
        }
      }
      
      // 플레이오프 정보 세팅
      if (seasonMgr.isValid)
        seasonMgr.ApplyPostSeason();

      // 포스트시즌 정보 생성
      if (!season.isValid)
      {
        // This runs when the earlier call was skipped or did not leave the postseason valid, so
        // schedules can be looked up in the loop below.
        seasonMgr.ApplyPostSeason();
      }
      
      // 경기 일정 받음
      List<MatchInfoEx> tmpList = new List<MatchInfoEx>();
      // Each match entry is 22 bytes: a series byte, a round byte, four Int32 IDs (home team, away
      // team, home pitcher, away pitcher) and two Int16 scores. Only the two team IDs are
      // converted.
      int scheduleCount = reader.ReadByte();
      MatchInfoEx info;
      for(int i = 0; scheduleCount > i; ++i)
      {
        info = new MatchInfoEx();
        info.seriesType = (SeasonSeries)reader.ReadByte();
        info.roundNumber = reader.ReadByte();
        info.homeTeamID = reader.ReadInt32();
        info.awayTeamID = reader.ReadInt32();
        info.homePitcherID = reader.ReadInt32();
        info.awayPitcherID = reader.ReadInt32();
        info.homeTeamScore = reader.ReadInt16();
        info.awayTeamScore = reader.ReadInt16();

        info.awayTeamID = seasonMgr.ConvertToUserTeamID(info.awayTeamID);
        info.homeTeamID = seasonMgr.ConvertToUserTeamID(info.homeTeamID);
        tmpList.Add(info);
      }
      // Results are applied in MatchInfoEx.Compare order, not wire order. Because a finished
      // series calls ApplyNextSeries, this order decides when later series are opened relative to
      // their own results.
      tmpList.Sort(MatchInfoEx.Compare);
      
      PostSeasonSchedule schedule;
      Season.MatchInfo matchInfo;
      foreach(var unit in tmpList)
      {
        schedule = season.FindScheduleByMatchTeam(unit.seriesType, unit.awayTeamID, unit.homeTeamID);
        
        if (null != schedule)
        {
          // Inside the found schedule, the match is located by round number and both team IDs.
          matchInfo = schedule.FindRoundMatch(unit.roundNumber, unit.awayTeamID, unit.homeTeamID);
          if (null != matchInfo)
          {
            matchInfo.Result(unit.awayTeamScore, unit.homeTeamScore);
            matchInfo.ResultEx(unit.awayPitcherID, unit.homePitcherID);
            Debug.LogFormat("[R] PostSeason [round][{0}] awayTeamID[{1}] homeTeamID[{2}] score[{3}][{4}] OR[{5}] [{6}]",
                            unit.roundNumber, unit.awayTeamID, unit.homeTeamID,
                            unit.awayTeamScore.ToString("d2"), unit.homeTeamScore.ToString("d2"),
                            unit.awayPitcherID, unit.homePitcherID, unit.seriesType.ToString());
          }
          else
          {
            Debug.Break();
          }
          
          // RefreshSeries runs even when the round match was not found, and isSeriesEnding then
          // decides whether to advance.
          schedule.RefreshSeries(seasonMgr);
          
          if (schedule.isSeriesEnding)
          {
            if (season.IsSeriesEnding(unit.seriesType))
            {
              // The next series is chosen by adding 1 to the SeasonSeries value, so the enum
              // members are taken to run in bracket order.
              if (!season.ApplyNextSeries(seasonMgr, unit.seriesType + 1))
              {
                Debug.Break();
              }
            }
            else
            {
              Debug.LogError("[Check] OnRecv_A_SEASON_POSTSEASON_INFO -");
              Debug.Break();
            }
          }
        }
        else
        {
          Debug.LogErrorFormat("[Check] OnRecv_A_SEASON_POSTSEASON_INFO -- round[{0}] awayTeamID[{1}] homeTeamID[{2}] seriesType[{3}]",
                               unit.roundNumber, unit.awayTeamID, unit.homeTeamID, unit.seriesType.ToString());
          Debug.Break();
        }
      }
      
      // Unlike the reward reply, this handler hides the waiting UI only after all parsing is done.
      WaitingUI.Active(false);
      return new Result((int)result);
    }
  }
}
