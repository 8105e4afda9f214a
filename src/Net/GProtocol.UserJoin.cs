/*
 * Sends the opening join request for a versus match and turns the server's reply into a DataLoader
 * and a GameLoader, which are then applied to the versus manager's match data. Sending locks
 * R_USER_JOIN and shows the waiting overlay. The lock is released by the join reply, by the match
 * re-create event, or by a failed send. The reply is read strictly in wire order: shared match
 * fields, the away team header, the home team header, then lineups, substitutions, season records
 * and staff stats, always away before home. The file also handles a match re-creation that swaps
 * in a new match ID, and status updates for both players.
 */
namespace Net {

using static Define;
using Manage;
using Match;
using UnityEngine;
using Versus;
using System;
using System.Collections.Generic;

/// <summary>
/// 패킷 받고 보내는 부분
/// </summary>
public static partial class GProtocol {
    #region SEND

    /// <summary>
    /// 게임초기 서버 접속을 요청한다
    /// </summary>
    /// <param name="playerID"></param>
    /// <param name="versionName"></param>
    /// <param name="buildMarket"></param>
    /// <param name="versusMode">0:일반, 1:랭킹</param>
    /// <returns></returns>
    public static Result OnSend_R_USER_JOIN(string playerID, string versionName, byte buildMarket, byte versusMode) {
        // Only one join request may be in flight. A second call returns Locked until the reply, a
        // failed send or a match re-creation unlocks R_USER_JOIN.
        if (!Packet.Lock(PROTOCOL_TYPE_AX.R_USER_JOIN)) {
            return Result.Locked;
        }

        // The waiting overlay stays up until OnRecv_A_USER_JOIN hides it, or the send fails.
        WaitingUI.Active(true);

        // The join packet goes out unencrypted (pET_NONE).
        var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.R_USER_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);

        // The match ID comes from the versus manager's current state, so a re-created match is
        // joined under its new ID. The field order here has to match what the server expects.
        writer.Serialize(versusMgr.matchID);
        writer.SerializeA(playerID);
        writer.SerializeA(versionName);
        writer.Serialize(buildMarket);
        writer.Serialize(versusMode);

        if (writer.SendPacketAx()) {
            return Result.OK;
        }

        // Undoing both the lock and the overlay on a failed send lets the caller retry at once
        // instead of getting Locked.
        Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
        WaitingUI.Active(false);
        return Result.Failed;
    }

    #endregion

    #region RECV

    /// <summary>
    /// 게임초기 반환 값
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    public static Result OnRecv_A_USER_JOIN(PacketRead reader) {
        // The lock and overlay are cleared before the result byte is checked, so an error reply
        // still allows a fresh join request.
        Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
        WaitingUI.Active(false);

        // Zero means success. Any other code returns early with that code and no match data is
        // read. Only code 1 also drops the ASERVER connection.
        byte result = reader.ReadByte();

        Debug.LogWarning($"■■■■■■ NETWORK FAILED: {result}");
        if (result != 0) {
            if (result == 1) {
                netMgr.Disconnect(SERVER_TYPE.ASERVER);
            }
            return new Result(result);
        }

        //Load
        #region 공용
        var userTeam = reader.ReadByte();
        var matchStatus = reader.ReadByte();
        var matchModeType = reader.ReadByte();
        var gameRule = reader.ReadByte();
        var matchPlayType = reader.ReadByte();
        var gameStadiumID = reader.ReadInt32();

        // The mode type depends on both the mode byte and the play-type byte, while the play type
        // is derived from the mode byte alone.
        var modeType = Versus.Utility.GetModeType(matchModeType, matchPlayType);
        var playType = Versus.Utility.GetPlayType(matchModeType);

        // The mode type is stored here before GetVersusInfo(modeType) is looked up further down.
        versusMgr.SetModeType(modeType);
        versusMgr.SetMatchStatus((MatchStatus)matchStatus);
        #endregion

        Debug.LogErrorFormat("<color=royalblue>■■■■■■이닝 설정 {0} : {1}</color>", modeType.ToString(), matchStatus);

        #region DataLoader

        DataLoader loader = new DataLoader();
        GameLoader gameLoader = new GameLoader();
        gameLoader.isNetMode = true;
        gameLoader.isContinue = true;

        // The unsigned match ID is cast to int for the game number.
        loader.gameNo = (int)versusMgr.matchID;
        gameLoader.playType = playType;
        loader.gameRule = (GameRule)gameRule; //리바이벌
        // The difficulty is fixed to Easy for network matches rather than read from the packet.
        loader.gameLevel = GameLevel.Easy;

        // The away team header is read first. Its field layout is repeated exactly for the home
        // team below.
        loader.awayTeamData.userID = reader.ReadInt32();
        loader.awayTeamData.teamName = reader.ReadString();
        loader.awayTeamData.teamID = reader.ReadInt32();
        OnRead_TEAMABILITY(reader, ref loader.awayTeamData.teamAbilityIDs);
        OnRead_A_STAFF_INFO(reader, out loader.awayTeamData.staffs);
        loader.awayTeamData.pitcherPower = reader.ReadInt32();
        loader.awayTeamData.batterPower = reader.ReadInt32();
        // The raw uniform ID is converted into a spec ID, and then into the uniform ID worn on the
        // away side.
        int awayUniformID = reader.ReadInt32();

        xTeamLoadData awayInfo = loader.awayTeamData;

        if (awayInfo != null) {
            awayInfo.teamUniformID = Manage.Utility.GetUniformSpecID(awayUniformID);
            awayInfo.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, awayInfo.teamUniformID);
        }

        loader.awayTeamData.countryCode = reader.ReadByte();
        loader.awayTeamData.starter = reader.ReadByte();
        // The userTeam byte marks the local user's side: 0 means away, 1 means home.
        loader.awayTeamData.isUserTeam = userTeam == 0;
        gameLoader.awayTeamInfo.userID = loader.awayTeamData.userID;//ADD : 목푤
        gameLoader.awayTeamInfo.teamID = loader.awayTeamData.teamID;

        // Ranking and status are kept in locals because the team objects that receive them only
        // exist after ApplyMatchData succeeds.
        int awayRanking = reader.ReadInt32();
        int awayRankingPoint = reader.ReadInt32();
        int awaySuccessive = reader.ReadInt32();
        var awayStatus = (MatchPlayerStatus)reader.ReadByte();

        loader.homeTeamData.userID = reader.ReadInt32();
        loader.homeTeamData.teamName = reader.ReadString();
        loader.homeTeamData.teamID = reader.ReadInt32();
        OnRead_TEAMABILITY(reader, ref loader.homeTeamData.teamAbilityIDs);
        OnRead_A_STAFF_INFO(reader, out loader.homeTeamData.staffs);
        loader.homeTeamData.pitcherPower = reader.ReadInt32();
        loader.homeTeamData.batterPower = reader.ReadInt32();
        int homeUniformID = reader.ReadInt32();

        xTeamLoadData homeInfo = loader.homeTeamData;
        if (homeInfo != null) {
            homeInfo.teamUniformID = Manage.Utility.GetUniformSpecID(homeUniformID);
            homeInfo.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, homeInfo.teamUniformID);
        }

        loader.homeTeamData.countryCode = reader.ReadByte();
        loader.homeTeamData.starter = reader.ReadByte();
        loader.homeTeamData.isUserTeam = userTeam == 1;
        gameLoader.homeTeamInfo.userID = loader.homeTeamData.userID;//ADD : 목푤
        gameLoader.homeTeamInfo.teamID = loader.homeTeamData.teamID;

        int homeRanking = reader.ReadInt32();
        int homeRankingPoint = reader.ReadInt32();
        int homeSuccessive = reader.ReadInt32();
        var homeStatus = (MatchPlayerStatus)reader.ReadByte();
        #endregion

        Debug.LogWarningFormat("■■■■■■■■마낰랭{0}:{1}=(주):{2}=(객)", versusMgr.matchStatus, loader.awayTeamData.teamName, loader.homeTeamData.teamName);

        // Each remaining block is read as away then home. Swapping any pair would misread every
        // byte that follows.
        OnRead_A_USER_JOIN_P_LIST(reader, out loader.awayTeamData.players);
        OnRead_A_USER_JOIN_P_LIST(reader, out loader.homeTeamData.players);
        OnRead_A_USER_JOIN_P_CHANGE(reader, out gameLoader.awayTeamInfo.changeDatas);
        OnRead_A_USER_JOIN_P_CHANGE(reader, out gameLoader.homeTeamInfo.changeDatas);
        OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameLoader.awayTeamInfo);
        OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameLoader.homeTeamInfo);
        // Staff stats are read into the staff lists already filled by the team headers.
        OnRead_A_STAFF_STAT(reader, ref loader.awayTeamData.staffs);
        OnRead_A_STAFF_STAT(reader, ref loader.homeTeamData.staffs);

        // A club-war byte of 1 marks a club-war match. Any other value clears the flag.
        var isClubWar = reader.ReadByte();
        VersusInfo versusInfo = versusMgr.GetVersusInfo(modeType);

        if (versusInfo != null) {
            // A Friendly match uses the stadium ID the server sent. Every other mode uses the
            // stadium of the home team's ID, so a ranked match always plays at the home team's
            // park. If versusInfo is null, the stadium, innings and start point keep their
            // defaults.
            loader.stadiumID = (modeType != eModeType.Friendly) ? Manage.Utility.GetStadiumIDFromTeamID(gameLoader.homeTeamInfo.teamID) : gameStadiumID;
            loader.gameInning = (int)versusInfo.inningType;
            // Play always starts at the top of the first inning.
            gameLoader.playInning = 1;
            gameLoader.playInningType = InningType.Top;
        }

        //순서 지키기
        var matchDataMgr = versusMgr.matchDataMgr;
        matchDataMgr.isClubWarMatch = isClubWar == 1 ? true : false;

        // A penalty forces View play for both the local playType, which later picks the module
        // type, and the GameLoader. It also sets the penalty flag.
        if (versusInfo != null && versusInfo.isPenalty) {
            playType = PlayType.View;
            gameLoader.playType = PlayType.View;
            matchDataMgr.isPanelty = true;
        }

        // The GameLoader, both user infos and the mode info are applied only when ApplyMatchData
        // returns true. The match mode and module type below are set either way.
        if (loader.ApplyMatchData(matchDataMgr) == true) {
            matchDataMgr.ApplyGameLoader(gameLoader);

            var teamMgr = matchDataMgr.teamMgr;
            var awayTeam = teamMgr.awayTeam;

            if (awayTeam != null) {
                awayTeam.userInfo = new UserInfo();
                awayTeam.userInfo.userStatus = awayStatus;
                awayTeam.userInfo.nowRanking = awayRanking;
                awayTeam.userInfo.nowRankingPoint = awayRankingPoint;
                awayTeam.userInfo.prevRanking = 0;
                // A negative streak from the server is clamped to zero, so -3 is stored as 0. The
                // previous ranking is always reset to 0.
                awayTeam.userInfo.nowSuccessive = (awaySuccessive >= 0) ? awaySuccessive : 0;
            }

            var homeTeam = teamMgr.homeTeam;

            if (homeTeam != null) {
                homeTeam.userInfo = new UserInfo();
                homeTeam.userInfo.userStatus = homeStatus;
                homeTeam.userInfo.nowRanking = homeRanking;
                homeTeam.userInfo.nowRankingPoint = homeRankingPoint;
                homeTeam.userInfo.prevRanking = 0;
                homeTeam.userInfo.nowSuccessive = (homeSuccessive >= 0) ? homeSuccessive : 0;
            }

            matchDataMgr.ApplyGameModeInfo(VersusModeInfo.MakeModeInfo(versusMgr));
        }

        Debug.LogFormat("<color=royalblue>■■■■■■경기상태:{0}</color>", versusMgr.matchStatus);
        GameData.OnMatchMode(GameMode.Versus);
        matchDataMgr.SetModuleType(Versus.Utility.GetModuleType(playType));

        // The result is always 0 at this point.
        return new Result(result);
    }

    /// <summary>
    /// 게임로드 정보 (라인업) 읽기
    /// </summary>
    /// <param name="reader"></param>
    /// <param name="list"></param>
    private static void OnRead_A_USER_JOIN_P_LIST(PacketRead reader, out List<xPlayerData> list) {
        // The count is a single byte, so there are at most 255 players. Each entry is a fixed 60
        // bytes: three Int32 IDs, six bytes of rank, style and batting and pitching slots,
        // condition and enchant, a UInt16 stamina value, six Int32 equipment IDs and fourteen stat
        // bytes.
        int count = reader.ReadByte();
        int max;
        xPlayerData data;

        list = new List<xPlayerData>(count);
        for (int i = 0; i < count; i++) {
            //타자정보
            data = new xPlayerData();
            data.uniqueID = reader.ReadInt32();
            data.playerID = reader.ReadInt32();
            data.skillID = reader.ReadInt32();
            data.rank = reader.ReadByte();
            data.playStyle = reader.ReadByte();
            data.batter_pos = reader.ReadByte();
            data.batter_idx = reader.ReadByte();

            //투수정보
            data.pitcher_pos = reader.ReadByte();
            data.pitcher_idx = reader.ReadByte();

            data.condition = reader.ReadByte();
            data.enchant = reader.ReadByte();
            // The rental flag is not sent and is always false for join lineups.
            data.isRental = false;
            data.staminaScaling = reader.ReadUInt16();

            data.equipItemIDs = new int[6];
            for (int ii = 0; ii < 6; ii++) {
                data.equipItemIDs[ii] = reader.ReadInt32();
            }

            // Fourteen extra stat bytes go into SetAddStat indices 0 through 13.
            max = 14;
            for (int ii = 0; ii < max; ii++) {
                data.SetAddStat(ii, reader.ReadByte());
            }

            list.Add(data);
        }
    }

    /// <summary>
    /// 교체목록 읽기
    /// </summary>
    /// <param name="reader"></param>
    /// <param name="list"></param>
    private static void OnRead_A_USER_JOIN_P_CHANGE(PacketRead reader, out List<xChangeData> list) {
        // Each substitution is three Int32 values. A count of zero yields an empty list.
        int count = reader.ReadByte();
        xChangeData data;

        list = new List<xChangeData>(count);
        for (int i = 0; i < count; i++) {
            data = new xChangeData();
            data.seqNO = reader.ReadInt32();
            data.outPlayerID = reader.ReadInt32();
            data.inPlayerID = reader.ReadInt32();

            list.Add(data);
        }

        // The list is sorted with xChangeData.Compare only when there are two or more entries.
        if (1 < count) {
            list.Sort(xChangeData.Compare);
        }
    }

    /// <summary>
    /// 상황 정보 읽기
    /// </summary>
    /// <param name="reader"></param>
    /// <param name="data"></param>
    private static void OnRead_A_USER_JOIN_SITUATION(PacketRead reader, out GameSituation data) {
        // Reads a byte count of situation entries, adds each one through Happend, then sorts the
        // whole collection once after the loop.
        int count = reader.ReadByte();
        GameSituationInfo situation;

        data = new GameSituation(count);

        for (int i = 0; i < count; i++) {
            situation = new GameSituationInfo();

            situation.sequence = reader.ReadInt32();
            situation.overall = reader.ReadByte();
            situation.inning = reader.ReadByte();
            situation.inningType = (InningType)reader.ReadByte();
            situation.rank = reader.ReadByte();
            situation.situation = (GameSituationType)reader.ReadByte();
            situation.playerID = reader.ReadInt32();
            situation.extraValue = reader.ReadByte();
            situation.index = reader.ReadByte();
            situation.enchant = reader.ReadByte();
            situation.position = (PlayerPosition)reader.ReadByte();

            data.Happend(situation);
        }

        data.Sort();
    }

    /// <summary>
    /// 시즌기록 정보 읽기
    /// </summary>
    /// <param name="reader"></param>
    private static void OnRead_A_USER_JOIN_SEASON_RECORD(PacketRead reader, ref Match.xTeamLoadInfo team) {
        // The data comes in two sections, batters then pitchers. Each section starts with its own
        // byte count, and each player is an Int32 ID followed by eighteen Int16 values. Both kinds
        // go into one list, with all batters ahead of all pitchers. The capacity of 32 is only a
        // starting size.
        int max = reader.ReadByte();
        BatterRecord batter = null;
        int playerID;
        int i;
        PitcherRecord pitcher = null;

        team.seasonRecords = new List<IRecord>(32);
        for (i = 0; i < max; i++) {
            playerID = reader.ReadInt32();

            batter = new BatterRecord(playerID, playerID, team.teamID);
            for (int ii = 0; ii < 18; ii++) {
                batter[ii] = reader.ReadInt16();
            }
            team.seasonRecords.Add(batter);
        }

        max = reader.ReadByte();
        for (i = 0; i < max; i++) {
            playerID = reader.ReadInt32();

            pitcher = new PitcherRecord(playerID, playerID, team.teamID);
            for (int ii = 0; ii < 18; ii++) {
                pitcher[ii] = reader.ReadInt16();
            }
            team.seasonRecords.Add(pitcher);
        }
    }

    /// <summary>
    /// 경기 재생성 응답
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    public static Result OnRecv_E_MATCH_RECREATE(PacketRead reader) {
        // The join lock is released so the next join can be sent with the new ID, and the overlay
        // stays visible while that happens.
        Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
        WaitingUI.Active(true);

        uint newMatchID = reader.ReadUInt32();
        // Only the match ID changes. The stored match IP and port are passed back unchanged.
        versusMgr.SetMatchInfo(newMatchID, versusMgr.matchNetIP, versusMgr.matchNetPort);
        return Result.OK;
    }


    //리벤지/상태 변경 응답
    public static Result OnRecv_E_PLAYER_STATUS(PacketRead reader) {
        var userID = 0;
        var matchPlayerStatus = MatchPlayerStatus.Wait;

        // Exactly two records, one per player, are read. Each is an Int32 user ID and a status
        // byte handed to UpdateUserStatus.
        for (int i = 0; i < 2; ++i) {
            userID = reader.ReadInt32();
            matchPlayerStatus = (MatchPlayerStatus)reader.ReadByte();
            versusMgr.UpdateUserStatus(userID, matchPlayerStatus);
        }

        return Result.OK;
    }

    #endregion
}
}
