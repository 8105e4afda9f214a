/*
 * Builds and parses the turn-versus packets of the partial GProtocol class: a weekly reward
 * notice, a request/answer pair for one match's details, and a request that starts a match. Each
 * send handler locks its protocol type, shows the waiting UI and writes its fields in a fixed
 * order. The match-info answer releases that lock before reading anything. It fills a DataLoader
 * and a GameLoader from the packet, then replays both into turnVsMgr.matchDataMgr to build a
 * result. It copies that result into a MatchInfoEx, destroys the manager's state and hands the
 * record to turnVsMgr.
 */
namespace Net
{
    using Manage;
    using Match;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility = Manage.Utility;

    static public partial class
        GProtocol
    {
        static public Result
            OnRecv_E_TURNVERSUS_REWARD(PacketRead reader)
        {
            // Fields are read strictly in the order the packet carries them, so adding or
            // reordering a read shifts every later field.
            TurnVersus.WeeklyResult weeklyResult = new TurnVersus.WeeklyResult();

            weeklyResult.weeklyNo = reader.ReadInt32();
            weeklyResult.activePoint = reader.ReadInt32();

            // Eight consecutive Int32 values fill weeklyRecord slots 0 through 7.
            weeklyResult.weeklyRecord[0] = reader.ReadInt32();
            weeklyResult.weeklyRecord[1] = reader.ReadInt32();
            weeklyResult.weeklyRecord[2] = reader.ReadInt32();
            weeklyResult.weeklyRecord[3] = reader.ReadInt32();
            weeklyResult.weeklyRecord[4] = reader.ReadInt32();
            weeklyResult.weeklyRecord[5] = reader.ReadInt32();
            weeklyResult.weeklyRecord[6] = reader.ReadInt32();
            weeklyResult.weeklyRecord[7] = reader.ReadInt32();

            int preWeeklyPlayTurnCount = reader.ReadInt32();
            // This count goes straight to turnVsMgr rather than into weeklyResult.
            turnVsMgr.preWeeklyPlayTurnCount = preWeeklyPlayTurnCount;

            weeklyResult.rewardGold = reader.ReadInt32();
            // The point balance is a 64-bit value, unlike the 32-bit gold reward.
            long balance = reader.ReadInt64();

            // The item count is a single byte, so there are 0 to 255 items; with zero the list
            // stays empty and the loop does not run.
            int rewardCount = reader.ReadByte();
            weeklyResult.rewardItems = new List<ItemUnit>(rewardCount);
            for (int i = 0; i != rewardCount; ++i)
            {
                ItemUnit item = new ItemUnit();
                item.itemID = reader.ReadInt32();
                item.itemCount = reader.ReadInt32();
                weeklyResult.rewardItems.Add(item);
            }

            // Previous exchange state is reset before the new balance is applied, and the weekly
            // result is stored only after both.
            userBase.InitPrevExchange();
            userBase.Point_Change(balance);
            turnVsMgr.SetWeeklyResult(weeklyResult);
            return Result.OK;
        }

        static public Result
            OnSend_R_TURNVERSUS_MATCH_INFO(uint matchIDx)
        {
            // The lock blocks a second request of this type until OnRecv_A_TURNVERSUS_MATCH_INFO
            // or a failed send unlocks it.
            if (Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO) == false)
            {
                return Result.Locked;
            }

            // The waiting UI stays up until the answer arrives or the send fails.
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(matchIDx);
            // A failed send undoes both the lock and the waiting UI, so the caller can retry at
            // once.
            if (writer.SendPacketEx() == false)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO);
                WaitingUI.Active(false);
                return Result.Failed;
            }

            return Result.OK;
        }

        static public Result
            OnRecv_A_TURNVERSUS_MATCH_INFO(PacketRead reader, ref uint matchIDx)
        {
            // Unlocking comes before the return-code check, so an error reply also releases the
            // request lock.
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO);
            WaitingUI.Active(false);

            DataLoader matchData = new DataLoader();
            GameLoader matchResult = new GameLoader();

            byte btRC = reader.ReadByte();
            // On a nonzero code, nothing else is read and matchIDx keeps the caller's value.
            if (btRC != 0)
            {
                return new Result((int)btRC);
            }

            matchIDx = reader.ReadUInt32();
            // Any nonzero overFlag later marks the match as ended.
            byte overFlag = reader.ReadByte();

            matchResult.playInning = reader.ReadByte();
            byte awayFirst = reader.ReadByte();
            // The byte read as awayFirst is stored as the inning half type.
            matchResult.playInningType = (InningType)awayFirst;

            matchData.awayTeamData.teamName = reader.ReadString();
            matchData.homeTeamData.teamName = reader.ReadString();

            int awayUserKey = reader.ReadInt32();
            int homeUserKey = reader.ReadInt32();
            byte awayTeamNO = reader.ReadByte();
            byte homeTeamNO = reader.ReadByte();
            byte awayCountry = reader.ReadByte();
            byte homeCountry = reader.ReadByte();

            matchData.gameNo = (int)matchIDx;

            matchResult.awayTeamInfo.userID = awayUserKey;
            matchData.awayTeamData.userID = awayUserKey;
            matchResult.homeTeamInfo.userID = homeUserKey;
            matchData.homeTeamData.userID = homeUserKey;

            matchData.awayTeamData.countryCode = awayCountry;
            matchData.homeTeamData.countryCode = homeCountry;

            // Each team ID is derived from its team number, and the stadium is then taken from the
            // home team ID.
            matchResult.awayTeamInfo.teamID = Utility.GetTeamIDFromTeamNO(awayTeamNO);
            matchData.awayTeamData.teamID = matchResult.awayTeamInfo.teamID;

            matchResult.homeTeamInfo.teamID = Utility.GetTeamIDFromTeamNO(homeTeamNO);
            matchData.homeTeamData.teamID = matchResult.homeTeamInfo.teamID;

            matchData.stadiumID = Utility.GetStadiumIDFromTeamID(matchData.homeTeamData.teamID);

            // When the local user key is not the away key, the home team is marked as the user's,
            // even if it does not match the home key either.
            if (userBase.nUserKey == awayUserKey)
            {
                matchData.awayTeamData.isUserTeam = true;
                matchData.homeTeamData.isUserTeam = false;
            }
            else
            {
                matchData.awayTeamData.isUserTeam = false;
                matchData.homeTeamData.isUserTeam = true;
            }

            //  어웨이 투수.
            matchData.awayTeamData.starter = reader.ReadByte();
            //  홈팀 투수.
            matchData.homeTeamData.starter = reader.ReadByte();

            //  어웨이 전력.
            matchData.awayTeamData.pitcherPower = reader.ReadInt32();
            matchData.awayTeamData.batterPower = reader.ReadInt32();

            //  홈팀 전력.
            matchData.homeTeamData.pitcherPower = reader.ReadInt32();
            matchData.homeTeamData.batterPower = reader.ReadInt32();

            // Both full player lists are read before any record block, because the stat blocks
            // below update these same lists by ref.
            OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out matchData.awayTeamData.players);
            OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out matchData.homeTeamData.players);

            OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out matchResult.awayTeamInfo.batterRecords);
            // The record and change blocks alternate between sides: away batters, home pitchers,
            // away changes, then home batters, home changes and away pitchers.
            OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out matchResult.homeTeamInfo.pitcherRecords);

            //  홈 타자.
            OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out matchResult.awayTeamInfo.changeDatas);

            OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out matchResult.homeTeamInfo.batterRecords);
            OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out matchResult.homeTeamInfo.changeDatas);
            OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out matchResult.awayTeamInfo.pitcherRecords);

            OnRead_A_TURNVERSUS_MATCH_SITUATION(reader, out matchResult.gameSituation);
            OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref matchData.awayTeamData.players);
            OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref matchData.homeTeamData.players);

            //  승 패 세이브.
            matchResult.winPitcherID = reader.ReadInt32();
            matchResult.losePitcherID = reader.ReadInt32();
            matchResult.savePitcherID = reader.ReadInt32();

            {
                //  이닝 별 점수 로드.
                int scoreCount = reader.ReadInt16();
                int i = 0;
                // Each entry is a byte inning, a byte half type and an Int16 score. For example,
                // (3, Bottom, 2) adds xInningScore(3, 2) to the home team. Entries of any other
                // type are read and then dropped.
                while (i < scoreCount)
                {
                    byte inning = reader.ReadByte();
                    InningType inningType = (InningType)reader.ReadByte();
                    short score = reader.ReadInt16();

                    if (inningType == InningType.Top)
                    {
                        matchResult.awayTeamInfo.inningScore.Add(new xInningScore(inning, score));
                    }
                    else if (inningType == InningType.Bottom)
                    {
                        matchResult.homeTeamInfo.inningScore.Add(new xInningScore(inning, score));
                    }

                    ++i;
                }
            }

            //  데이터 검증.
            {
                DataManager gameMgr = turnVsMgr.matchDataMgr;
                // Match data is applied first, and the game loader second, so the loader is
                // replayed onto a manager that already holds both teams.
                if (matchData.ApplyMatchData(gameMgr) == false)
                {
                    Debug.LogError("Failed to apply matchData !");
                    // Debug.Break pauses the Unity editor. The manager is destroyed on this path
                    // too, so no half-applied match remains.
                    Debug.Break();
                    gameMgr.Destroy();
                    return Result.Failed;
                }

                gameMgr.ApplyGameLoader(matchResult);

                {
                    //  팀 연동.
                    matchResult.awayTeamInfo.players = new List<xPlayerData>(matchData.awayTeamData.players.Count);
                    foreach (xPlayerData player in matchData.awayTeamData.players)
                    {
                        matchResult.awayTeamInfo.players.Add(player);
                    }

                    matchResult.homeTeamInfo.players = new List<xPlayerData>(matchData.homeTeamData.players.Count);
                    foreach (xPlayerData player in matchData.homeTeamData.players)
                    {
                        matchResult.homeTeamInfo.players.Add(player);
                    }
                }

                if (matchResult.ApplyMatchResult(gameMgr) == false)
                {
                    gameMgr.Destroy();
                    return Result.Failed;
                }

                TurnVersus.MatchInfoEx matchInfo = new TurnVersus.MatchInfoEx();
                matchInfo.matchIDx = matchIDx;
                matchInfo.isMatchEnd = (overFlag > 0) ? true : false;
                matchInfo.matchResult = new GameResult();
                // The game result is copied into a new GameResult before Destroy is called on the
                // manager.
                gameMgr.gameResult.CopyTo(matchInfo.matchResult);

                matchInfo.awayTeamInfo = gameMgr.teamMgr.awayTeam;
                matchInfo.homeTeamInfo = gameMgr.teamMgr.homeTeam;

                gameMgr.Destroy();

                // The match record is registered only after every parse and apply step has
                // succeeded.
                turnVsMgr.AddMatchInfoEx(matchInfo, true);
            }

            // The return code is zero here, since any nonzero code returned earlier.
            return new Result((int)btRC);
        }

        //  5. [R]턴 대전 게임 시작
        static public Result
            OnSend_R_TURNVERSUS_MATCH_PLAY(byte btIsMatching, byte btRosterNo, uint matchIDx)
        {
            // Like the match-info request, this lock stops a second start request while one is
            // pending.
            if (Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The matching flag, roster number and match index go out as byte, byte and uint in
            // that order.
            writer.Serialize(btIsMatching);
            writer.Serialize(btRosterNo);
            writer.Serialize(matchIDx);
            if (writer.SendPacketEx() == false)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY);
                WaitingUI.Active(false);
                return Result.Failed;
            }

            // After a successful send, the lock and the waiting UI both stay active.
            return Result.OK;
        }
    }
}
