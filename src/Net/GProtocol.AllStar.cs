/*
 * Handles the client side of the season all-star game: it reads the start reply and turns it into
 * a ready match, sends the finished score, reads the reward reply, and reports a skip. The receive
 * handlers release their protocol lock and hide the waiting UI before reading anything.
 * OnSend_R_SEASON_ALLSTAR_END takes the lock that OnRecv_A_SEASON_ALLSTAR_END later releases. All
 * handlers share the static seasonMgr state, and the start and end handlers also update item and
 * user data.
 */
namespace Net {
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Match;
    using Season;
    using System.Collections.Generic;
    using Utility = Season.Utility;

    public static partial class GProtocol {
        /// <summary>
        /// Returns the server's nonzero code unchanged, 1001 when either team is missing, 1002 when
        /// ApplyMatchData fails, and otherwise result 0. usedItemID is written only when an item is
        /// actually consumed.
        /// </summary>
        public static Result OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader, ref int usedItemID) {
            // Unlocking and hiding the waiting UI come before any read, so an early error return
            // still releases both.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START);
            WaitingUI.Active(false, null);
            byte resultCode = reader.ReadByte();
            // A nonzero byte ends parsing here and is passed back as the Result code.
            if (resultCode != 0) {
                return new Result((int)resultCode);
            }
            DataManager dataManager = seasonMgr.matchDataMgr;
            // Read order must match the server's layout: item unique ID, then the home, away and
            // user team IDs, then the player lists and stats.
            int itemID = reader.ReadInt32();
            int homeTeamID = reader.ReadInt32();
            int awayTeamID = reader.ReadInt32();
            int userTeamID = reader.ReadInt32();
            TeamInfo userTeam = dataManager.teamMgr.GetUserTeam();
            // A mismatch is only logged and pauses the editor through Debug.Break, and processing
            // continues.
            if (userTeam == null || userTeam.teamID != userTeamID) {
                Debug.LogError("[ASSERT] 올스타전 사용자 팀 정보가 맞지 않다");
                Debug.Break();
            }
            // Runs before GetTeam so the user's match play carries the all-star team IDs sent by
            // the server.
            OnCorrectAllStarTeamInfo(awayTeamID, homeTeamID);
            DataLoader dataLoader = new DataLoader();
            TeamInfo awayTeam = dataManager.teamMgr.GetTeam(awayTeamID);
            TeamInfo homeTeam = dataManager.teamMgr.GetTeam(homeTeamID);
            if (awayTeam == null || homeTeam == null) {
                return new Result(0, 1001);
            }
            // Zero or less means no item. A positive value is looked up as a unique instance ID,
            // and usedItemID receives that item's nItemID rather than the instance ID.
            if (itemID > 0) {
                ItemData data;
                if (itemMgr.GetItemByUniqueID(itemID, out data)) {
                    itemMgr.UseItem(itemID, 1);
                    usedItemID = data.nItemID;
                }
            }
            dataLoader.awayTeamData.userID = awayTeam.teamID;
            dataLoader.awayTeamData.teamID = awayTeam.teamID;
            dataLoader.awayTeamData.teamName = awayTeam.teamName;
            dataLoader.awayTeamData.isUserTeam = awayTeam.isUserTeam;
            dataLoader.awayTeamData.teamUniformID = awayTeam.teamUniformID;
            dataLoader.awayTeamData.awayUniformID = awayTeam.awayUniformID;
            dataLoader.awayTeamData.countryCode = awayTeam.countryCode;
            dataLoader.homeTeamData.userID = homeTeam.teamID;
            dataLoader.homeTeamData.teamID = homeTeam.teamID;
            dataLoader.homeTeamData.teamName = homeTeam.teamName;
            dataLoader.homeTeamData.isUserTeam = homeTeam.isUserTeam;
            dataLoader.homeTeamData.teamUniformID = homeTeam.teamUniformID;
            dataLoader.homeTeamData.homeUniformID = homeTeam.homeUniformID;
            dataLoader.homeTeamData.countryCode = homeTeam.countryCode;
            // Both player lists are read before both stat blocks, and the stat reads fill the
            // lists made by the first two calls, so these four calls must keep this order.
            OnRead_A_SEASON_ONGAME_P_LIST(reader, out dataLoader.awayTeamData.players);
            OnRead_A_SEASON_ONGAME_P_LIST(reader, out dataLoader.homeTeamData.players);
            OnRead_A_SEASON_ONGAME_P_STAT(reader, ref dataLoader.awayTeamData.players);
            OnRead_A_SEASON_ONGAME_P_STAT(reader, ref dataLoader.homeTeamData.players);
            // The stadium is taken from the home team.
            dataLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(homeTeamID);
            dataLoader.gameNo = seasonMgr.GetMatchPlayNo();
            dataLoader.gameRule = GameRule.Normal;
            dataLoader.gameLevel = Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
            dataLoader.playStyle = seasonMgr.playStyle;
            dataLoader.passInning = seasonMgr.passInning;
            dataLoader.isAllStar = true;
            dataLoader.isWithDH = true;
            dataLoader.gameInning = Utility.gamePlayInning;
            dataLoader.awayTeamData.starter = 0;
            dataLoader.homeTeamData.starter = 0;
            // Null staff lists are replaced with empty ones, so each team passes a non-null list
            // into ApplyMatchData.
            if (dataLoader.homeTeamData.staffs == null) {
                dataLoader.homeTeamData.staffs = new List<xStaffData>();
            }
            if (dataLoader.awayTeamData.staffs == null) {
                dataLoader.awayTeamData.staffs = new List<xStaffData>();
            }
            if (!dataLoader.ApplyMatchData(dataManager)) {
                return new Result(0, 1002);
            }
            // Play options are set only after the match data is applied. AdjustPlayType runs after
            // all four setters so it sees their final values.
            dataManager.SetPlayType(seasonMgr.playType);
            dataManager.SetPlayQuick(seasonMgr.playQuick);
            dataManager.SetPlayStyle(seasonMgr.playStyle);
            dataManager.SetPassInning(seasonMgr.passInning);
            dataManager.AdjustPlayType();
            dataManager.SetModuleType(Utility.GetModuleType(seasonMgr.playType));
            // Record rank info, built with an argument of 5 per side, and season records are made
            // only outside quick play. A failure is logged and pauses the editor but does not
            // change the returned result.
            if (!dataManager.isQuickPlay) {
                if (!Utility.BuildPlayerRecRankInfo(dataManager, FieldType.Away, 5) || !Utility.BuildPlayerRecRankInfo(dataManager, FieldType.Home, 5)) {
                    Debug.LogError("[ASSERT] 선수 기록 순위 정보 구성에 실패/없다");
                    Debug.Break();
                }
                if (!Utility.BuildSeasonPlayerRecords(dataManager, FieldType.Away) || !Utility.BuildSeasonPlayerRecords(dataManager, FieldType.Home)) {
                    Debug.LogError("[ASSERT] 시즌 플레이어 기록 없다. 있어야 한다. ㅡㅡ;");
                    Debug.Break();
                }
            }
            Debug.LogFormat("[LOG] 구단 매치 라운드. 매치 로더 시작. 라운드 {0}, 시즌 경기 타입 {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
            return new Result((int)resultCode);
        }

        /// <summary>
        /// Rewrites the away and home team IDs of the user's current match play. If there is no
        /// match play or it is not flagged all-star, nothing changes and the condition is only
        /// logged.
        /// </summary>
        private static void OnCorrectAllStarTeamInfo(int awayTeamID, int homeTeamID) {
            MatchPlay userMatchPlay = seasonMgr.GetUserMatchPlay();
            if (userMatchPlay == null || !userMatchPlay.isAllStar) {
                Debug.LogError("[ASSERT] 사용자(나) 올스타전 팀 아님. 서버의 버그");
                Debug.Break();
            } else {
                userMatchPlay.matchInfo.ResetAwayTeamID(awayTeamID, true);
                userMatchPlay.matchInfo.ResetHomeTeamID(homeTeamID, true);
            }
        }

        /// <summary>
        /// Returns 1001 without taking the lock unless a pennant race has a playing match whose
        /// round has ended. Returns Result.Locked if an end request is already pending.
        /// </summary>
        public static Result OnSend_R_SEASON_ALLSTAR_END() {
            if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null || !seasonMgr.pennantRace.matchPlaying.IsRoundEnd()) {
                Debug.LogError("[ASSERT] 페넌트 레이스 설정 되지 않았다!");
                return new Result(0, 1001);
            }
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);
            PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            MatchPlay userMatchPlay = seasonMgr.GetUserMatchPlay();
            if (!userMatchPlay.matchResult.isValid) {
                Debug.LogError("[ASSERT] 올스타전 경기 결과가 유효하지 않다");
                Debug.Break();
            } else {
                // The payload holds the home and away season team IDs, then the home and away
                // scores, then the MVP sub ID.
                packetWriter.Serialize(seasonMgr.ConvertToSeasonTeamID(userMatchPlay.matchInfo.homeTeamID));
                packetWriter.Serialize(seasonMgr.ConvertToSeasonTeamID(userMatchPlay.matchInfo.awayTeamID));
                // Scores are narrowed to 16 bits, so a score of 7 is sent as 7.
                packetWriter.Serialize((ushort)userMatchPlay.matchResult.homeScore);
                packetWriter.Serialize((ushort)userMatchPlay.matchResult.awayScore);
                // The MVP sub ID is sent only when the MVP belongs to the user's all-star team. An
                // MVP on the other team, or no MVP record at all, sends 0.
                int mvpSubID = 0;
                MatchPlaying matchPlaying = seasonMgr.pennantRace.matchPlaying;
                if (matchPlaying.mvpRecord != null) {
                    if (matchPlaying.mvpRecord.teamID == seasonMgr.userAllStarTeamID) {
                        mvpSubID = matchPlaying.mvpRecord.subID;
                    }
                } else {
                    Debug.Break();
                }
                packetWriter.Serialize(mvpSubID);
            }
            if (!packetWriter.SendPacketEx(false)) {
                return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Builds a GameReward from the reply and returns it through info together with the match
        /// result byte and play time. Also updates user points, training points, action points, the
        /// all-star index and player card conditions, then sets the season status to MatchResult.
        /// </summary>
        public static Result OnRecv_A_SEASON_ALLSTAR_END(PacketRead reader, ref SeasonMatchResult info) {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END);
            WaitingUI.Active(false, null);
            byte resultCode = reader.ReadByte();
            if (resultCode != 0) {
                return new Result((int)resultCode);
            }
            byte allStarIndex = reader.ReadByte();
            byte matchResult = reader.ReadByte();
            int eventRate = reader.ReadInt32();
            // This value is read and discarded only to keep the read position in line with the
            // server layout.
            reader.ReadInt32();
            int rewardPointType = reader.ReadInt32();
            int rewardPointValue = reader.ReadInt32();
            int rewardPointExValue = reader.ReadInt32();
            // On the wire the extra reward value comes before its type, the reverse of the basic
            // reward pair above.
            int rewardPointExType = reader.ReadInt32();
            int actionPointReward = reader.ReadInt32();
            int trainingPoint = reader.ReadInt32();
            int premiumBuffType = reader.ReadInt32();
            int premiumBuffValue = reader.ReadInt32();
            long point = reader.ReadInt64();
            int actionPoint = reader.ReadInt32();
            byte playerCount = reader.ReadByte();
            GameReward gameReward = new GameReward();
            gameReward.SetEventRate(eventRate);
            gameReward.AddRewardPoint(rewardPointType, rewardPointValue, 0);
            gameReward.AddRewardPointEx(rewardPointExType, rewardPointExValue);
            gameReward.AddActionPoint(actionPointReward);
            gameReward.SetPremiumBuff(premiumBuffType, premiumBuffValue);
            userBase.InitPrevExchange();
            userBase.Point_Change(point);
            userBase.trainingPoint.Add(trainingPoint);
            seasonMgr.SetActionPoint(actionPoint);
            // Resume info is cleared once a result has arrived.
            seasonMgr.resumeInfo.Clear();
            seasonMgr.SetAllStar(allStarIndex);
            // Each player entry is 8 bytes: an int32 ID, an unused byte, a condition byte and a
            // uint16 stamina scaling. Entries whose card is not found are still read in full so
            // later fields stay aligned.
            for (int index = 0; index < playerCount; ++index) {
                int playerID = reader.ReadInt32();
                reader.ReadByte();
                byte condition = reader.ReadByte();
                ushort staminaScaling = reader.ReadUInt16();
                PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
                if (player != null) {
                    player.condition = (ConditionState)condition;
                    player.staminaScaling = staminaScaling;
                }
            }
            // Each item entry is 9 bytes. Type 0 becomes a pick item and type 1 a combo item, and
            // other types are read but ignored.
            byte itemCount = reader.ReadByte();
            for (int index = 0; index < itemCount; ++index) {
                byte itemType = reader.ReadByte();
                int itemID = reader.ReadInt32();
                int itemValue = reader.ReadInt32();
                if (itemType == 0) {
                    gameReward.SetPickItem(itemID, itemValue);
                } else if (itemType == 1) {
                    gameReward.SetComboItem(itemID, itemValue);
                }
            }
            // The two play times are passed to SetPlayTime, and the log prints the total minutes
            // that result.
            double firstPlayTime = reader.ReadDouble();
            double secondPlayTime = reader.ReadDouble();
            byte decoCount = reader.ReadByte();
            // NewDecoItems is called with the count before any AddDecoItem.
            gameReward.NewDecoItems(decoCount);
            for (int index = 0; index < decoCount; ++index) {
                int decoID = reader.ReadInt32();
                int decoValue = reader.ReadInt32();
                gameReward.AddDecoItem(decoID, decoValue);
            }
            info.rewardInfo = gameReward;
            info.result = matchResult;
            info.SetPlayTime(firstPlayTime, secondPlayTime);
            Debug.LogWarningFormat("[SeasonMRes] {0}", info.playTime.TotalMinutes);
            MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
            // The reward goes to the match play only if one exists. The status change to
            // MatchResult happens either way.
            if (matchPlay != null)
                matchPlay.OnMatchReward(gameReward);
            seasonMgr.OnStatus(SeasonStatus.MatchResult);
            return new Result((int)resultCode);
        }

        /// <summary>
        /// Sends the skip without a lock or waiting UI. The local all-star index is raised by one
        /// before sending and is not rolled back if the send returns false.
        /// </summary>
        public static Result OnSend_N_SEASON_ALLSTAR_SKIP() {
            PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_ALLSTAR_SKIP, PACKET_ENCRYPT_TYPE.pET_NONE);
            seasonMgr.SetAllStar(seasonMgr.seasonInfo.allStarIndex + 1);
            return !packetWriter.SendPacketEx(false) ? Result.Failed : Result.OK;
        }
    }
}
