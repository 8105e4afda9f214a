/*
 * Reads the server's season-mode replies for the user team's records, the AI teams' records and
 * player condition changes, and builds the two requests shown here. Each reply is read field by
 * field in a fixed order. Values are read before their player is looked up, so an unknown player
 * skips only its own entry and later entries still line up. Records go into each Season.Team's
 * recordInfo through seasonMgr. The record handlers then move the season loader on to
 * Load_AIRecord, and later to Load_Schedule.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        public static Result OnRecv_A_SEASON_RECORD_I(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_I);
            WaitingUI.Active(false);

            // An invalid season is logged and Debug.Break pauses the editor, but execution carries
            // on with the reads below.
            if (!seasonMgr.isValid)
            {
                Debug.LogErrorFormat("season is not valid");
                Debug.Break();
            }

            // The whole payload belongs to the user's team; if that team is not found, none of it
            // is read and the season still moves on to Load_AIRecord.
            var team = seasonMgr.teamMgr.FindTeam(seasonMgr.userTeamID);
            if (team != null)
            {
                // Mathf.Max(18, 10) is 18, enough for the largest block; the buffer is shared by
                // all three loops, and each loop overwrites exactly the slots it later reads: 0 to
                // 9 for streaks, 0 to 17 for batters and pitchers.
                int[] records = new int[Mathf.Max(18, 10)];

                // 연승 기록
                int streakRecordCount = reader.ReadByte();
                // Each streak entry is an Int32 player card id followed by ten UInt16 values, one
                // per StreakRecord.Type from 0 to 9.
                for (int index = 0; index < streakRecordCount; index++)
                {
                    int streakPlayerID = reader.ReadInt32();
                    for (int i = 0; i < 10; i++)
                    {
                        records[i] = reader.ReadUInt16();
                    }

                    // The lookup comes after the reads, so a missing card skips only its own
                    // record while the reader stays on the next entry.
                    var player = Manage.Utility.FindPlayerCard(streakPlayerID);
                    if (player == null)
                        continue;

                    StreakRecord streakRecord = new StreakRecord(player.uniqueID, player.playerID, team.teamID, player.playerEnchant, 0, 0);
                    for (int i = 0; i < 10; i++)
                    {
                        streakRecord.SetRecord((StreakRecord.Type)i, new StreakRecord.Value(records[i]));
                    }
                    team.recordInfo.InsertStreakRecord(streakRecord, false);
                }

                // 타자 기록
                int batterRecordCount = reader.ReadByte();
                for (int index = 0; index < batterRecordCount; index++)
                {
                    int batterID = reader.ReadInt32();
                    // Batters arrive with 18 Int16 values but only indices 0 to 14 are stored, so
                    // the last three are read and dropped.
                    for (int i = 0; i < 18; i++)
                    {
                        records[i] = reader.ReadInt16();
                    }

                    var batter = Manage.Utility.FindPlayerCard(batterID);
                    if (batter == null)
                        continue;

                    BatterRecord batterRecord = new BatterRecord(batter.uniqueID, batter.playerID, team.teamID);
                    for (int i = 0; i < 15; i++)
                    {
                        batterRecord.SetRecord((BatterRecord.Type)i, records[i]);
                    }
                    // Base info comes from the user's own player card, while the AI handler below
                    // derives it from the season level.
                    batterRecord.SetBaseInfo(batter.playerEnchant, batter.rank, (byte)batter.playStyle, (int)batter.mainPosition);
                    team.recordInfo.InsertBatterRecord(batterRecord, true);
                }

                // 투수 기록
                int pitcherRecordCount = reader.ReadByte();
                for (int index = 0; index < pitcherRecordCount; index++)
                {
                    int pitcherID = reader.ReadInt32();
                    for (int i = 0; i < 18; i++)
                    {
                        records[i] = reader.ReadInt16();
                    }

                    var pitcher = Manage.Utility.FindPlayerCard(pitcherID);
                    if (pitcher == null)
                        continue;

                    PitcherRecord pitcherRecord = new PitcherRecord(pitcher.uniqueID, pitcher.playerID, team.teamID);
                    // Unlike batters, pitchers keep all 18 values.
                    for (int i = 0; i < 18; i++)
                    {
                        pitcherRecord.SetRecord((PitcherRecord.Type)i, records[i]);
                    }
                    pitcherRecord.SetBaseInfo(pitcher.playerEnchant, pitcher.rank, (byte)pitcher.playStyle, (int)pitcher.mainPosition);
                    team.recordInfo.InsertPitcherRecord(pitcherRecord, true);
                }

                // 팀 기록
                {
                    // Team totals are four blocks of 18 Int32 values. The first two, batting then
                    // pitching, are written into the existing totalRecord in place. The next two
                    // fill a new TeamTotalRecord passed to SetTotalSeasonRecord. In both batting
                    // blocks only indices 0 to 14 are kept.
                    var totalRecordInfo = team.recordInfo.totalRecord;
                    for (int i = 0; i < 18; i++)
                    {
                        int value = reader.ReadInt32();
                        if (i < 15)
                            totalRecordInfo.batterRecords.SetRecord((BatterRecord.Type)i, value);
                    }
                    for (int i = 0; i < 18; i++)
                    {
                        int value = reader.ReadInt32();
                        totalRecordInfo.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
                    }

                    // Both constructor arguments are the user team id.
                    TeamTotalRecord totalRecord = new TeamTotalRecord(seasonMgr.userTeamID, seasonMgr.userTeamID);
                    for (int i = 0; i < 18; i++)
                    {
                        int value = reader.ReadInt32();
                        if (i < 15)
                            totalRecord.batterRecords.SetRecord((BatterRecord.Type)i, value);
                    }
                    for (int i = 0; i < 18; i++)
                    {
                        int value = reader.ReadInt32();
                        totalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
                    }
                    team.SetTotalSeasonRecord(totalRecord);
                }

                // The payload ends with three Int32 counts: wins, losses, then draws.
                Season.OtherRecord otherRecord = new Season.OtherRecord();
                otherRecord.winCount = reader.ReadInt32();
                otherRecord.loseCount = reader.ReadInt32();
                otherRecord.drawCount = reader.ReadInt32();
                team.SetTotalSeasonResult(otherRecord);
            }
            else
            {
                Debug.LogErrorFormat("userTeamID: {0}", seasonMgr.userTeamID);
                Debug.Break();
            }

            seasonMgr.OnStatus(SeasonStatus.Load_AIRecord);

            return Result.OK;
        }

        /// <summary>
        /// Asks for the AI teams' season records with an empty body; a false from Packet.Lock means
        /// a request of this type is still held, so nothing is sent and Locked is returned.
        /// </summary>
        public static Result OnSend_R_SEASON_RECORD_AI()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_AI))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_AI);

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// AI records can come as several packets; the leading byte is nonzero only on the last
        /// one, and this is reported through isLast.
        /// </summary>
        public static Result OnRecv_A_SEASON_RECORD_AI(PacketRead reader, out bool isLast)
        {
            isLast = reader.ReadByte() > 0;

            // Only the last packet releases the lock and hides the overlay, so the request stays
            // locked while earlier parts are read.
            if (isLast)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_AI);
                WaitingUI.Active(false);
            }

            if (!seasonMgr.isValid)
            {
                Debug.LogErrorFormat("season is not valid");
                Debug.Break();
            }

            // Enchant and rank come from the season level, not from player cards, so every AI
            // player in this reply gets the same pair.
            int playerEnchant = Season.Utility.GetSeasonDifficultEnchant(seasonMgr.seasonSetInfo.seasonLevel);
            int rank = Season.Utility.GetSeasonDifficultRankup(seasonMgr.seasonSetInfo.seasonLevel);

            int[] records = new int[18];
            // team lives across both loops as a cache for FindSeasonTeamFromPlayerID, so a run of
            // players from one team needs only one lookup.
            Season.Team team = null;

            // 타자 기록
            int batterRecordCount = reader.ReadUInt16();
            // Counts here are UInt16, wider than the one-byte counts in the user team reply.
            for (int index = 0; index < batterRecordCount; index++)
            {
                int batterID = reader.ReadInt32();
                for (int i = 0; i < 18; i++)
                {
                    records[i] = reader.ReadInt16();
                }

                // A player whose team is not found is skipped after its 18 values have been read,
                // keeping the stream aligned.
                if (FindSeasonTeamFromPlayerID(batterID, ref team))
                {
                    // The player id is passed for both id arguments.
                    BatterRecord batterRecord = new BatterRecord(batterID, batterID, team.teamID);

                    int playStyle = Season.Utility.GetAIPlayStyle(batterID);
                    int position = (int)Manage.Utility.GetPlayerMainPosition(batterID);
                    batterRecord.SetBaseInfo(playerEnchant, rank, (byte)playStyle, position);

                    for (int i = 0; i < 15; i++)
                    {
                        batterRecord.SetRecord((BatterRecord.Type)i, records[i]);
                    }
                    team.recordInfo.InsertBatterRecord(batterRecord, true);
                }
            }

            // 투수 기록
            int pitcherRecordCount = reader.ReadUInt16();
            for (int index = 0; index < pitcherRecordCount; index++)
            {
                int pitcherID = reader.ReadInt32();
                for (int i = 0; i < 18; i++)
                {
                    records[i] = reader.ReadInt16();
                }

                if (FindSeasonTeamFromPlayerID(pitcherID, ref team))
                {
                    PitcherRecord pitcherRecord = new PitcherRecord(pitcherID, pitcherID, team.teamID);

                    for (int i = 0; i < 18; i++)
                    {
                        pitcherRecord.SetRecord((PitcherRecord.Type)i, records[i]);
                    }

                    int playStyle = Season.Utility.GetAIPlayStyle(pitcherID);
                    int position = (int)Manage.Utility.GetPlayerMainPosition(pitcherID);
                    pitcherRecord.SetBaseInfo(playerEnchant, rank, (byte)playStyle, position);

                    team.recordInfo.InsertPitcherRecord(pitcherRecord, true);
                }
            }

            // Load_Schedule follows only after the final packet.
            if (isLast)
            {
                seasonMgr.OnStatus(SeasonStatus.Load_Schedule);
            }

            return Result.OK;
        }

        /// <summary>
        /// Resolves playerID's team into the cached ref team. The team id comes from
        /// seasonMgr.seasonLevel and the player id, and a cached team with that id is kept. If the
        /// lookup fails, team is left null, the ids are logged and false is returned, so the next
        /// call searches again.
        /// </summary>
        static bool FindSeasonTeamFromPlayerID(int playerID, ref Season.Team team)
        {
            int teamID = Season.Utility.GetSeasonTeamIDFromPlayerID(seasonMgr.seasonLevel, playerID);
            if (team == null || team.teamID != teamID)
            {
                team = seasonMgr.teamMgr.FindTeam(teamID);
                if (team == null)
                {
                    // 설정된 AI 팀 이외에 기록을 검색하려는 시도라서 중단
                    Debug.LogErrorFormat("teamID: {0} - playerID: {1}", teamID, playerID);
                    return false;
                }
            }

            return true;
        }

        // 시즌 모드 선수 컨디션 처리
        public static Result OnSend_R_SEASON_CONDITION(int itemID, List<int> uniqueIDs)
        {
            // Sends itemID, then the id count as one byte, then each unique id as an Int32; the
            // count matches the list only for up to 255 ids.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_CONDITION))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_CONDITION);
            writer.Serialize(itemID);

            writer.Serialize((byte)uniqueIDs.Count);
            foreach (int uniqueID in uniqueIDs)
            {
                writer.Serialize(uniqueID);
            }

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_SEASON_CONDITION(PacketRead reader, ref UsedItemInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_CONDITION);
            WaitingUI.Active(false);

            // A nonzero result code is returned at once with nothing more read; the lock and
            // overlay were already released above.
            byte result = reader.ReadByte();
            if (result != 0)
                return new Result(result);

            info.uID = reader.ReadInt32();

            // 스태미나 팩 사용정보
            {
                info.usedCount = reader.ReadInt32();

                // remainCount uses the stack count from before UseItem runs, e.g. a stack of 5
                // with 2 used gives 3. If no item has this unique id, those three fields keep
                // their old values and UseItem is still called.
                ItemData data = null;
                if (itemMgr.GetItemByUniqueID(info.uID, out data))
                {
                    info.itemID = data.nItemID;
                    info.effectCategory = data.nItemEffCategory;
                    info.remainCount = data.nStackCount - info.usedCount;
                }

                itemMgr.UseItem(info.uID, info.usedCount);
            }

            // Each changed player is an Int32 unique id followed by a byte condition; an unknown
            // card is logged, and its bytes have already been read.
            int usedCount = reader.ReadByte();
            for (int i = 0; i < usedCount; i++)
            {
                int uniqueID = reader.ReadInt32();
                int condition = reader.ReadByte();

                var player = Manage.Utility.FindPlayerCard(uniqueID);
                if (player != null)
                {
                    Debug.LogFormat("UniqueID: {0} - PlayerID: {1} - Name:{2} - Condition:{3}->{4}",
                        player.uniqueID, player.playerID, player.name, player.condition.ToString(), ((ConditionState)condition).ToString());
                    player.condition = (ConditionState)condition;
                }
                else
                {
                    Debug.LogErrorFormat("UniqueID: {0} - Condition:{1}", uniqueID, condition);
                }
            }

            // The user team's status is refreshed once, after all conditions are applied.
            TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);

            // result is zero here, the same code that passed the check above.
            return new Result(result);
        }
    }
}
