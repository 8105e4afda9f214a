/*
 * Builds and sends season and scout requests, and decodes their replies into seasonMgr, scoutMgr,
 * player cards and userBase. Each OnSend_ method shows WaitingUI, writes one PROTOCOL_TYPE packet
 * and returns OK, Failed or Locked; all but the scout release first take a Packet lock for that
 * type. The OnRecv_ methods release any lock that was taken and hide WaitingUI, though the round
 * reply does so only on its last packet. Each reply is read in a fixed order that must match the
 * server's layout field for field, because any skipped or extra read shifts every value after it.
 */
using UnityEngine;
namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Sends the scout kind as a single byte and takes no Packet lock, so repeated calls can
        /// each send a request.
        /// </summary>
        static public Result OnSend_R_SCOUT_RELEASE(byte btScoutKind)
        {
            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RELEASE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(btScoutKind);
            if (writer.SendPacketEx())
            {
            }
            else
            {
                return Result.Failed;
            }
            return Result.OK;
        }
        /// <summary>
        /// Reads a result byte and then a count byte; the count is returned through releaseKind
        /// whether or not the result is success.
        /// </summary>
        static public Result OnRecv_A_SCOUT_RELEASE(PacketRead reader, out byte releaseKind)
        {
            WaitingUI.Active(false);
            byte result = reader.ReadByte();
            byte count = reader.ReadByte();
            {
                // Runs for every reply, including failed ones, before the result is checked.
                userBase.InitPrevExchange();
            }
            if (result == 0)
            {
                // Only a zero result changes the scout list, using the count from the reply.
                scoutMgr.SetScoutListBreak(count);
            }
            releaseKind = count;
            return new Result(result);
        }
        static public Result OnSend_R_SEASON_INFO()
        {
            // Lock rejects a second request of this type until its reply or a failed send unlocks
            // it. The caller gets Locked instead of a duplicate send.
            if (true == Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO))
            {
                WaitingUI.Active(true);
                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
                if (writer.SendPacketEx())
                {
                }
                else
                {
                    Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO);
                    WaitingUI.Active(false);
                    return Result.Failed;
                }
            }
            else
            {
                return Result.Locked;
            }
            return Result.OK;
        }
        /// <summary>
        /// Decodes the full season state: a fixed header, then a team record list, then a player
        /// condition list, then optional resume data. Returns Result(1, 1001) when the result byte
        /// is 1, or Result(0, 1001) or Result(0, 1002) when the series value is 8 or 7.
        /// </summary>
        static public Result OnRecv_A_SEASON_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO);
            WaitingUI.Active(false);
            var result = reader.ReadByte();
            // A result of 1 is not treated as an error; it sets the Create status and returns
            // before any season fields are read.
            if (result == 1)
            {
                seasonMgr.OnStatus(SeasonStatus.Create);
                return new Result(1, 1001);
            }
            if (result != 0)
            {
                return new Result(result);
            }
            // These header fields are read even when the series check below returns early, so all
            // of them are consumed before that check.
            var season_year = reader.ReadInt32();
            var season_id = reader.ReadUInt16();
            var series = reader.ReadByte();
            var season_level = reader.ReadByte();
            var series_play = reader.ReadByte();
            var series_phase = reader.ReadByte();
            var hrderby_series_index = reader.ReadByte();
            var allstar_series_index = reader.ReadByte();
            var own_lose = reader.ReadByte();
            var own_win = reader.ReadByte();
            var own_draw = reader.ReadByte();
            var mission_record = reader.ReadInt32();
            var mission_play = reader.ReadByte();
            var mission_param1 = reader.ReadInt32();
            var mission_event = reader.ReadInt32();
            var mission_rank = reader.ReadInt32();
            var mission_param2 = reader.ReadByte();
            var action_point = reader.ReadInt32();
            // The series values 8 and 7 skip everything after the header and return a zero result
            // with a 1001 or 1002 code, so the caller can branch on the code.
            if (series == 8)
            {
                seasonMgr.OnStatus(SeasonStatus.Create);
                return new Result(0, 1001);
            }
            if (series == 7)
            {
                seasonMgr.OnStatus(SeasonStatus.Ending);
                return new Result(0, 1002);
            }
            // On an invalid level and year, the error logs the id and year and returns the zero
            // result without applying anything to seasonMgr.
            if (false == Season.Utility.IsVaildSeason(season_level, season_year))
            {
                Debug.LogErrorFormat("Invalid season received id : {0}  year : {1}", season_id, season_year);
                return new Result(result);
            }
            // Start runs before Reset, Result and the setters below, and passes false where the
            // start reply passes true.
            seasonMgr.Start(season_id, season_level, season_year, false);
            seasonMgr.Reset((SeasonSeries)series, series_play, (SeasonMatchStatus)series_phase);
            // The draw count is passed only as a flag that is true when it is nonzero.
            seasonMgr.Result(own_win, own_lose, own_draw > 0);
            seasonMgr.SetHRDerby(hrderby_series_index);
            seasonMgr.SetAllStar(allstar_series_index);
            seasonMgr.SetActionPoint(action_point);
            seasonMgr.matchMission.ApplyMission(mission_record, mission_play, mission_event, mission_rank, mission_param1, mission_param2);
            // Each team entry is 13 bytes: a 4-byte id, three bytes, a 2-byte win rate and three
            // more bytes. All of them are read even when the team is not found, which keeps the
            // reader aligned for the next entry.
            var team_count = reader.ReadByte();
            for (int i = 0; i < team_count; i++)
            {
                var team_id = reader.ReadInt32();
                var my_win = reader.ReadByte();
                var my_lose = reader.ReadByte();
                var my_rank_info = reader.ReadByte();
                var my_win_rate = reader.ReadInt16();
                var enemy_win = reader.ReadByte();
                var enemy_lose = reader.ReadByte();
                var enemy_draw = reader.ReadByte();
                // The server's team id is mapped through ConvertToUserTeamID before the lookup.
                // Unknown ids are skipped without logging.
                team_id = seasonMgr.ConvertToUserTeamID(team_id);
                Season.Team my_team = seasonMgr.teamMgr.FindTeam(team_id);
                if (my_team != null)
                {
                    my_team.rankInfo.ApplyTeamRecord(my_win, my_lose, my_rank_info, my_win_rate);
                    my_team.recordInfo.ApplyOtherRecord(enemy_win, enemy_lose, enemy_draw);
                    my_team.SetGameCountFromRankInfo();
                }
            }
            // Rankings are recomputed only when at least one team entry arrived, even if none of
            // those teams matched.
            if (team_count > 0)
            {
                seasonMgr.teamRanking.ApplyRanking();
            }
            // Each player entry is 7 bytes: a 4-byte id, a condition byte and a 2-byte stamina
            // value. Cards not found locally are skipped.
            var element_count = reader.ReadByte();
            for (int i = 0; i < element_count; i++)
            {
                var player_id = reader.ReadInt32();
                var player_condition = reader.ReadByte();
                var player_after_stamina = reader.ReadInt16();
                var playerCard = Manage.Utility.FindPlayerCard(player_id);
                if (playerCard != null)
                {
                    playerCard.condition = (ConditionState)player_condition;
                    playerCard.staminaScaling = player_after_stamina;
                }
            }
            // Set after both lists are applied, before the optional resume block is read.
            seasonMgr.OnStatus(SeasonStatus.Load_MyRecord);
            // A phase value of 1 means the reply carries a resume block: two inning bytes and two
            // 4-byte scores. Any other phase value ends the reply here.
            if (series_phase == 1)
            {
                var inning = reader.ReadByte();
                var inning_type = reader.ReadByte();
                seasonMgr.resumeInfo.SetInning(inning, (Match.InningType)inning_type);
                var my_score = reader.ReadInt32();
                var enemy_score = reader.ReadInt32();
                seasonMgr.resumeInfo.SetScore(my_score, enemy_score);
            }
            return new Result(result);
        }
        /// <summary>
        /// Unlike the other locked sends, a failed send here returns Failed without calling Unlock
        /// or hiding WaitingUI.
        /// </summary>
        static public Result OnSend_R_SEASON_LIST()
        {
            if (true == Packet.Lock(PROTOCOL_TYPE.R_SEASON_LIST))
            {
                WaitingUI.Active(true);
                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
                if (writer.SendPacketEx())
                {
                }
                else
                {
                    return Result.Failed;
                }
            }
            else
            {
                return Result.Locked;
            }
            return Result.OK;
        }
        /// <summary>
        /// Each season entry is 11 bytes: year byte, level byte, two 4-byte counts and an open flag
        /// byte. Entries are added to createInfo in the order received.
        /// </summary>
        static public Result OnRecv_A_SEASON_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_LIST);
            WaitingUI.Active(false);
            var flag = 0;
            byte openSeriesIndex = 0;
            var count = reader.ReadByte();
            byte year;
            byte level;
            int normal;
            int playoff;
            for (int i = 0; i < count; i++)
            {
                year = reader.ReadByte();
                level = reader.ReadByte();
                normal = reader.ReadInt32();
                playoff = reader.ReadInt32();
                // If several entries have the open flag set, the last one wins. For example,
                // flagged years 3 and then 5 leave openSeriesIndex at 5.
                if (reader.ReadByte() > 0)
                {
                    flag = 1;
                    openSeriesIndex = year;
                }
                seasonMgr.createInfo.AddCreateInfo(new Season.CreateBaseInfo(year, level, normal, playoff));
            }
            // With no entries, or none flagged, the open state is set to false with index 0.
            seasonMgr.createInfo.SetNewSeasonOpenState(flag > 0, openSeriesIndex);
            return Result.OK;
        }
        /// <summary>
        /// Writes the year as ushort and the level as byte, followed by the literal 0, which is
        /// serialized as an int.
        /// </summary>
        static public Result OnSend_R_SEASON_START(SeasonSetInfo setInfo)
        {
            if (true == Packet.Lock(PROTOCOL_TYPE.R_SEASON_START))
            {
                WaitingUI.Active(true);
                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_START, PACKET_ENCRYPT_TYPE.pET_NONE);
                writer.Serialize((ushort)setInfo.seasonYear);
                writer.Serialize((byte)setInfo.seasonLevel);
                writer.Serialize(0);
                if (writer.SendPacketEx())
                {
                }
                else
                {
                    Packet.Unlock(PROTOCOL_TYPE.R_SEASON_START);
                    WaitingUI.Active(false);
                    return Result.Failed;
                }
            }
            else
            {
                return Result.Locked;
            }
            return Result.OK;
        }
        /// <summary>
        /// On a zero result, reads the season header, 18 batter values, 18 pitcher values and three
        /// 4-byte totals. Any other result returns at once without reading further.
        /// </summary>
        static public Result OnRecv_A_SEASON_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_START);
            WaitingUI.Active(false);
            var result = reader.ReadByte();
            if (result == 0)
            {
                var season_year = reader.ReadInt32();
                var season_id = reader.ReadUInt16();
                var season_level = reader.ReadByte();
                var own_record = reader.ReadInt32();
                var play_ing = reader.ReadByte();
                var series_status = reader.ReadInt32();
                var this_rank_info = reader.ReadInt32();
                // A mismatch only logs an error and pauses the editor via Debug.Break; the season
                // still starts with the received values.
                if (false == Season.Utility.IsVaildSeason(season_level, season_year))
                {
                    Debug.LogErrorFormat("설정과 다른 시즌을 받았습니다 req year : {0}  level :{1}", season_level, season_year);
                    Debug.Break();
                }
                // Stamina is refilled before Start, and the series is reset to PennantRace in the
                // Waiting state whatever the header holds.
                Season.Utility.ApplyFillFullStamina();
                seasonMgr.Start(season_id, season_level, season_year, true);
                seasonMgr.Reset(SeasonSeries.PennantRace, 0, SeasonMatchStatus.Waiting);
                seasonMgr.matchMission.ApplyMission(own_record, play_ing, series_status, this_rank_info, 0, 0);
                int index;
                int value;
                // The record is keyed by the user's team id for both of its id arguments.
                var teamRecord = new TeamTotalRecord(seasonMgr.userTeamID, seasonMgr.userTeamID);
                // All 18 batter values are read to keep the stream aligned, but only indexes 0 to
                // 14 are stored. The last three values are discarded.
                for (index = 0; index < 18; index++)
                {
                    value = reader.ReadInt32();
                    if (index < 15)
                    {
                        teamRecord.batterRecords.SetRecord((BatterRecord.Type)index, value);
                    }
                }
                for (index = 0; index < 18; index++)
                {
                    value = reader.ReadInt32();
                    teamRecord.pitcherRecords.SetRecord((PitcherRecord.Type)index, value);
                }
                // The lookup happens before the totals are read, but the totals are always read so
                // that the reader stays in step even when no team is found.
                var team = seasonMgr.teamMgr.FindTeam(seasonMgr.userTeamID);
                var info = new Season.OtherRecord();
                info.winCount = reader.ReadInt32();
                info.loseCount = reader.ReadInt32();
                info.drawCount = reader.ReadInt32();
                if (team != null)
                {
                    team.SetTotalSeasonRecord(teamRecord);
                    team.SetTotalSeasonResult(info);
                }
                else
                {
                    Debug.LogErrorFormat("Team not found : {0}", seasonMgr.userTeamID);
                    Debug.Break();
                }
                // The status becomes Playing only when ApplyNextRound reports success. Otherwise
                // the error is logged and the editor is paused.
                if (true == seasonMgr.ApplyNextRound())
                {
                    seasonMgr.OnStatus(SeasonStatus.Playing);
                }
                else
                {
                    Debug.LogError("라운드가 끝난 시즌을 받았습니다");
                    Debug.Break();
                }
            }
            return new Result(result);
        }
        static public Result OnSend_R_SEASON_ROUND()
        {
            if (true == Packet.Lock(PROTOCOL_TYPE.R_SEASON_ROUND))
            {
                WaitingUI.Active(true);
                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ROUND, PACKET_ENCRYPT_TYPE.pET_NONE);
                if (writer.SendPacketEx())
                {
                }
                else
                {
                    Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ROUND);
                    WaitingUI.Active(false);
                    return Result.Failed;
                }
            }
            else
            {
                return Result.Locked;
            }
            return Result.OK;
        }
        /// <summary>
        /// Round results may span several packets. The lock and WaitingUI stay active until a
        /// packet whose first byte is nonzero arrives, and isLast reports that to the caller.
        /// </summary>
        static public Result OnRecv_A_SEASON_ROUND(PacketRead reader, out bool isLast)
        {
            var round_last = reader.ReadByte();
            isLast = round_last > 0;
            if (isLast)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ROUND);
                WaitingUI.Active(false);
            }
            var pennantRace = seasonMgr.pennantRace;
            // Matches are read only while both the season and the pennant race are valid;
            // otherwise the rest of the packet is left unread.
            if (seasonMgr.isValid == true && true == seasonMgr.pennantRace.isValid)
            {
                var match_count = reader.ReadUInt16();
                // Each match entry is 21 bytes: an event byte, two 4-byte team ids, two 2-byte
                // scores and two 4-byte results. Both ids are mapped before the schedule lookup.
                for (int i = 0; i < match_count; i++)
                {
                    var event_index = reader.ReadByte();
                    var team_id_1 = reader.ReadInt32();
                    var team_id_2 = reader.ReadInt32();
                    var team_score_1 = reader.ReadInt16();
                    var team_score_2 = reader.ReadInt16();
                    var team_result_1 = reader.ReadInt32();
                    var team_result_2 = reader.ReadInt32();
                    team_id_1 = seasonMgr.ConvertToUserTeamID(team_id_1);
                    team_id_2 = seasonMgr.ConvertToUserTeamID(team_id_2);
                    var info = pennantRace.matchSchedule.Find(event_index, team_id_1, team_id_2);
                    if (info != null)
                    {
                        // Score and extended result are applied in the same team order as the
                        // lookup.
                        info.Result(team_score_1, team_score_2);
                        info.ResultEx(team_result_1, team_result_2);
                    }
                    else
                    {
                        Debug.LogErrorFormat("매치정보 없음 ev {0}  index {1}  team {2}", event_index, team_id_1, team_id_2);
                    }
                }
            }
            else
            {
                Debug.LogErrorFormat("Season round received without a valid season");
                Debug.Break();
            }
            return Result.OK;
        }
        /// <summary>
        /// A failed send returns Failed with the lock and WaitingUI still held, as the list request
        /// does.
        /// </summary>
        static public Result OnSend_R_SEASON_RECORD_I()
        {
            if (true == Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_I))
            {
                WaitingUI.Active(true);
                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_I, PACKET_ENCRYPT_TYPE.pET_NONE);
                if (writer.SendPacketEx())
                {
                }
                else
                {
                    return Result.Failed;
                }
            }
            else
            {
                return Result.Locked;
            }
            return Result.OK;
        }
    }
}
