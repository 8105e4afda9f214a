/*
 * Reads the server's reply for resuming a season game and rebuilds the match from it. Fields are
 * read from the packet in a fixed order into two holders: a DataLoader for team and player setup,
 * and the caller's GameLoader for live game state. Each read must match the server's layout
 * exactly, because every helper consumes its own segment and nothing re-synchronizes. The parsed
 * data then goes to the season manager's match data manager. A finished game that is not a quick
 * play is settled at once and reported with a distinct result code. The two private helpers build
 * each team's player list and then add stats to it.
 */
using System;
using Match;
using System.Collections.Generic;
using PACKET = PacketRead;


namespace Net
{
    public static partial class GProtocol
    {
        public static Result OnRecv_A_SEASON_ONGAME_LOAD(PACKET reader, ref GameLoader gLoader)
        {
            // Unlocking the protocol and hiding the waiting UI happen before the result byte is
            // checked, so they run on failure as well as success.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD);
            WaitingUI.Active(false, null);

            byte result = reader.ReadByte();

            // Any non-zero result skips all parsing, and the code is returned unchanged in Result.
            if (result == 0)
            {
                DataLoader loader = new DataLoader();
                gLoader.isNetMode = false;

                PlayType playType;
                int homeTeamID, awayTeamID, allStarTeamID;

                gLoader.isContinue = true;
                PlayType netPlayType = (PlayType)reader.ReadByte();             

                PlayPart netPlayStyle = (PlayPart)reader.ReadByte();
                loader.playStyle = netPlayStyle;                

                loader.passInning = reader.ReadByte();
                gLoader.playQuick = reader.ReadByte() > 0;

                // These applied values feed the relay decision further down, which reads
                // seasonMgr.playType, playStyle and passInning back rather than the local copies.
                seasonMgr.ApplyPlayType(netPlayType, loader.playStyle, gLoader.playQuick);
                seasonMgr.ApplyPassInning(loader.passInning);

                loader.isAllStar = reader.ReadByte() > 0;

                allStarTeamID = reader.ReadInt32();
                // A zero or negative value leaves the manager's all-star team unchanged.
                if (allStarTeamID > 0) seasonMgr.SetUserAllStarTeamID(allStarTeamID);

                loader.gameNo = seasonMgr.GetMatchPlayNo();

                #region ## Stat Parser: 스타팅 피쳐, 이닝락, 투수수명, 타자수명 파싱 ##
                // Each paired field is read away first, then home, matching the packet layout.
                loader.awayTeamData.starter = reader.ReadByte();
                loader.homeTeamData.starter = reader.ReadByte();

                gLoader.awayTeamInfo.holdCondition = reader.ReadByte();//< m_nAwayTeamHoldCondition
                gLoader.homeTeamInfo.holdCondition = reader.ReadByte();//< m_nHomeTeamHoldCondition

                gLoader.awayTeamInfo.pitchCount = reader.ReadInt32();//< m_nAwayTeamPitchCount
                gLoader.homeTeamInfo.pitchCount = reader.ReadInt32();//< m_nHomeTeamPitchCount

                gLoader.awayTeamInfo.batterIndex = reader.ReadByte();//< m_nAwayTeamBatterDieHard
                gLoader.homeTeamInfo.batterIndex = reader.ReadByte();//< m_nHomeTeamBatterDieHard
                #endregion

                awayTeamID = reader.ReadInt32();
                // The raw ID is converted first, and the converted value is stored as both userID
                // and teamID in both holders. Every later lookup (user-team checks, stadium, DH
                // rule) uses the converted ID.
                awayTeamID = seasonMgr.ConvertToUserTeamID(awayTeamID);
                gLoader.awayTeamInfo.userID = awayTeamID;
                gLoader.awayTeamInfo.teamID = awayTeamID;
                loader.awayTeamData.userID = awayTeamID;
                loader.awayTeamData.teamID = awayTeamID;
                loader.awayTeamData.isUserTeam = seasonMgr.IsUserTeam(awayTeamID);

                homeTeamID = reader.ReadInt32();
                homeTeamID = seasonMgr.ConvertToUserTeamID(homeTeamID);
                gLoader.homeTeamInfo.userID = homeTeamID;
                gLoader.homeTeamInfo.teamID = homeTeamID;
                loader.homeTeamData.userID = homeTeamID;
                loader.homeTeamData.teamID = homeTeamID;
                loader.homeTeamData.isUserTeam = seasonMgr.IsUserTeam(homeTeamID);

                OnRead_TEAMABILITY(reader, ref loader.awayTeamData.teamAbilityIDs);
                OnRead_TEAMABILITY(reader, ref loader.homeTeamData.teamAbilityIDs);

                // The all-star correction runs only after both teams' ability lists have been
                // consumed, so it does not disturb the read position.
                if (true == loader.isAllStar) OnCorrectAllStarTeamInfo(awayTeamID, homeTeamID);

                int toInningScore, inningCnt;
                InningType inningType;
                OnRead_A_SEASON_STAFF(reader, ref loader);

                gLoader.playInningType = (InningType)reader.ReadByte();
                gLoader.playInning = reader.ReadByte();

                playType = seasonMgr.playType;
                // Outside Normal mode, the play type becomes Relay for innings before passInning,
                // and otherwise for half-innings that are not the user's chosen part. Example:
                // passInning 3, playInning 2 gives Relay. With playInning 5 and Attack style, a
                // user home team in the Top half (away batting) gives Relay, while the Bottom half
                // keeps the applied type.
                if (playType != PlayType.Normal)
                {
                    PlayPart playStyle = seasonMgr.playStyle;

                    if (gLoader.playInning < seasonMgr.passInning)
                        playType = PlayType.Relay;
                    else if (playStyle == PlayPart.Attack)
                    {
                        if (seasonMgr.IsUserTeam(homeTeamID) && gLoader.playInningType == InningType.Top)
                            playType = PlayType.Relay;
                        else if (seasonMgr.IsUserTeam(awayTeamID) && gLoader.playInningType == InningType.Bottom)
                            playType = PlayType.Relay;
                    }
                    else if (playStyle == PlayPart.Defense)
                    {
                        if (seasonMgr.IsUserTeam(homeTeamID) && gLoader.playInningType == InningType.Bottom)
                            playType = PlayType.Relay;
                        else if (seasonMgr.IsUserTeam(awayTeamID) && gLoader.playInningType == InningType.Top)
                            playType = PlayType.Relay;
                    }
                }
                gLoader.playType = playType;

                gLoader.outCount = reader.ReadByte();
                gLoader.strikeCount = reader.ReadByte();
                gLoader.ballCount = reader.ReadByte();

                // The count is a 16-bit value. Each entry is inning number, half and score. Top
                // entries go to the away team, Bottom entries to the home team, and any other half
                // is read but dropped.
                int inningScoreCnt = reader.ReadInt16();
                for (int i = 0; i < inningScoreCnt; i++)
                {
                    inningCnt = reader.ReadByte();
                    inningType = (InningType)reader.ReadByte();
                    toInningScore = reader.ReadInt16();

                    if (inningType == InningType.Top)
                        gLoader.awayTeamInfo.inningScore.Add(new xInningScore(inningCnt, toInningScore));
                    else if (inningType == InningType.Bottom)
                        gLoader.homeTeamInfo.inningScore.Add(new xInningScore(inningCnt, toInningScore));
                }

                // The player lists must be built before the stat segment below, because stats are
                // matched to players by uniqueID within these lists.
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.homeTeamData.players);

                OnRead_A_SEASON_ONGAME_P_CHANGE(reader, out gLoader.awayTeamInfo.changeDatas);
                OnRead_A_SEASON_ONGAME_P_CHANGE(reader, out gLoader.homeTeamInfo.changeDatas);

                /// 출력 유저 선수 스탯 정보 파싱
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.homeTeamData.players);

                OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.awayTeamInfo.pitcherRecords);
                OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.awayTeamInfo.batterRecords);
                OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.homeTeamInfo.pitcherRecords);
                OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.homeTeamInfo.batterRecords);
                
                // Streak data is read only for user teams, so its presence in the packet depends
                // on IsUserTeam. A wrong flag would shift every later read.
                if (loader.awayTeamData.isUserTeam)
                    OnRead_A_SEASON_ONGAME_P_STREAK(reader, out gLoader.awayTeamInfo.streakRecords);
                
                if (loader.homeTeamData.isUserTeam)
                    OnRead_A_SEASON_ONGAME_P_STREAK(reader, out gLoader.homeTeamInfo.streakRecords);

                OnRead_A_SEASON_ONGAME_SITUATION(reader, out gLoader.gameSituation);

                // The runners are read for first, second and third base, in that order.
                OnRead_A_SEASON_ONGAME_RUNNER(reader, out gLoader.runner_01base);
                OnRead_A_SEASON_ONGAME_RUNNER(reader, out gLoader.runner_02base);
                OnRead_A_SEASON_ONGAME_RUNNER(reader, out gLoader.runner_03base);

                gLoader.winPitcherID = reader.ReadInt32();
                gLoader.losePitcherID = reader.ReadInt32();
                gLoader.savePitcherID = reader.ReadInt32();

                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.awayTeamData);
                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.homeTeamData);

                // These settings come from local utilities and the home team ID, not from the
                // packet.
                loader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
                loader.gameInning = Season.Utility.gamePlayInning;
                loader.stadiumID = Season.Utility.GetSeasonMatchStadiumID(homeTeamID);
                loader.isWithDH = Manage.Utility.IsWithDHFromTeamID(homeTeamID);

                loader.LOG_GameInfo();
                loader.LOG_TeamInfo();

                gLoader.LOG_GameInfo();
                gLoader.LOG_TeamInfo();
                gLoader.LOG_RunnerInfo();
                gLoader.LOG_GameRecords();

                DataManager matchDataMgr = seasonMgr.matchDataMgr;
                matchDataMgr.ApplyGameLoader(gLoader);
                matchDataMgr.ApplyGameModeInfo(SeasonModeInfo.MakeModeInfo(seasonMgr, awayTeamID, homeTeamID));

                // If the match data cannot be applied, the editor is paused and the zero result is
                // returned, so callers see this as a normal success code.
                if (!loader.ApplyMatchData(matchDataMgr))
                {
                    UnityEngine.Debug.LogError("GameResultInfo Error");
                    UnityEngine.Debug.Break();
                    return new Result(result);
                }

                // The players are copied into new lists on gLoader before the result is applied.
                // The lists are new, but they hold the same xPlayerData objects. When the result
                // is applied, the status moves to MatchFinish and Result(0, 1001) is returned; if
                // applying fails, plain Result(result) is returned.
                if (gLoader.IsGameEnd() && seasonMgr.isQuickPlay == false)
                {
                    gLoader.homeTeamInfo.players = new List<xPlayerData>(loader.homeTeamData.players.Count);
                    foreach (var player in loader.homeTeamData.players) gLoader.homeTeamInfo.players.Add(player);

                    gLoader.awayTeamInfo.players = new List<xPlayerData>(loader.awayTeamData.players.Count);
                    foreach (var player in loader.awayTeamData.players) gLoader.awayTeamInfo.players.Add(player);

                    if (gLoader.ApplyMatchResult(matchDataMgr)) // Applying is OK
                    {
                        seasonMgr.OnStatus(SeasonStatus.MatchFinish);
                        return new Result(0, 1001);
                    }

                    return new Result(result);
                }

                // A failure in either build step is logged and pauses the editor, but execution
                // continues and the method still returns the zero result.
                if (!matchDataMgr.isQuickPlay)
                {
                    if (!Season.Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Away, 5) ||
                        !Season.Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Home, 5))
                    {
                        UnityEngine.Debug.LogError("PlayerRecRankInfo Error");
                        UnityEngine.Debug.Break();
                    }

                    if (!Season.Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Away) ||
                        !Season.Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Home))
                    {
                        UnityEngine.Debug.LogError("SeasonPlayerRecords Error");
                        UnityEngine.Debug.Break();
                    }
                }
            }
            
            return new Result(result);
        }

        /// <summary>
        /// Builds one team's roster from a byte count, so a list holds at most 255 players. A
        /// uniqueID of 0 falls back to playerID, which keeps the stat lookup by uniqueID working.
        /// isRental is always false, and exactly six equipment IDs are read for every player, so
        /// the entry size is fixed.
        /// </summary>
        private static void OnRead_A_SEASON_ONGAME_P_LIST(PACKET reader, out List<xPlayerData> list)
        {
            int i, j, playerCount = reader.ReadByte();

            list = new List<xPlayerData>(playerCount);
            xPlayerData temp;

            for (i = 0; i < playerCount; i++)
            {
                temp = new xPlayerData();

                temp.playerID = reader.ReadInt32();
                temp.uniqueID = reader.ReadInt32();
                if (temp.uniqueID == 0) temp.uniqueID = temp.playerID;
                temp.batter_idx = reader.ReadByte();
                temp.batter_pos = reader.ReadByte();
                temp.pitcher_idx = reader.ReadByte();
                temp.pitcher_pos = reader.ReadByte();
                temp.condition = reader.ReadByte();
                temp.enchant = reader.ReadByte();
                temp.skillID = reader.ReadInt32();
                temp.rank = reader.ReadByte();
                temp.playStyle = reader.ReadByte();
                temp.staminaScaling = reader.ReadUInt16();
                temp.isRental = false;
                temp.equipItemIDs = new int[6];
                for (j = 0; j < 6; j++)
                    temp.equipItemIDs[j] = reader.ReadInt32();

                list.Add(temp);
            }
        }

        /// <summary>
        /// Each stat entry is an ID, a key byte and a value byte, added to the player in the list
        /// whose uniqueID equals that ID. The last matched player is cached, so a run of entries
        /// for the same player searches the list only once. Entries with no match are still read,
        /// keeping the stream aligned, but they are ignored.
        /// </summary>
        private static void OnRead_A_SEASON_ONGAME_P_STAT(PACKET reader, ref List<xPlayerData> list)
        {
            int i, statCount = reader.ReadByte();
            int statKey;
            int statValue;
            int playerID;

            xPlayerData player;
            xPlayerData hitter = null;
            List<xPlayerData>.Enumerator _enum;

            for (i = 0; i < statCount; i++)
            {
                playerID = reader.ReadInt32();
                statKey = reader.ReadByte();
                statValue = reader.ReadByte();

                // Example: entries for IDs 7, 7, 9 trigger a search for 7, reuse the cached player
                // for the second 7, and search again for 9.
                if (hitter == null || hitter.uniqueID != playerID)
                {
                    // The cache is cleared before searching, so an unmatched ID leaves it null
                    // instead of keeping the previous player.
                    hitter = null;
                    _enum = list.GetEnumerator();
                    while (_enum.MoveNext())
                    {
                        player = _enum.Current;
                        if (player.uniqueID == playerID)
                        {
                            hitter = player;
                            break;
                        }
                    }
                }

                if (hitter != null) hitter.SetAddStat(statKey, statValue);
            }
        }
    }
}
