/*
 * Handles the match network messages for lineup changes, inning changes, scoring, emoticons,
 * defender errors and defense situations. Each send method gets a writer from netMgr.PacketEx,
 * serializes fields in a fixed order and ends with SendPacketAx. Each receive method reads its
 * fields from the PacketRead in the exact order they are laid out, because every read advances the
 * reader, and then applies them to gameMgr's teams, gameInfo and the game state. Several receivers
 * finish in one of two ways: they enter the ChangePlayer state while either team's changeList is
 * non-empty, or they reply with a status or unpause message when the affected team is controlled
 * locally or by AI.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public partial class MatchProtocol
    {

        /// <summary>
        /// 선수 교체 송신
        /// </summary>
        public void OnSend_N_MATCH_PLAYER_CHANGE(bool bAway, List<ChangeData> datas)
        {
            Debug.Log(Module1.kf<string>(2727958285u) + PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);

            // 패킷에 담기
            var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);
            writer.Serialize(bAway);
            // The pair count goes out as a single byte ahead of the pairs, so the receiver knows
            // how many pairs to read.
            writer.Serialize((byte)datas.Count);

            // Each pair is written out-player first and in-player second, the same order
            // Recv_E_MATCH_PLAYER_CHANGE reads them back.
            int i = 0;
            while (i < datas.Count)
            {
                writer.Serialize(datas[i].outPlayerID);
                writer.Serialize(datas[i].inPlayerID);
                ++i;
            }

            writer.SendPacketAx();
        }
    

        /// <summary>
        /// 선수 교체
        /// </summary>
        public void Recv_E_MATCH_TEAM_ADJUST(PacketRead reader)
        {
            Debug.Log(Module1.kf<string>(3557987298u) + PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST);

            byte adjust = reader.ReadByte();
            Team team;
            // A value of 0 selects the away team and any other value selects the home team.
            if (adjust == 0)
                team = gameMgr.awayTeam;
            else
                team = gameMgr.homeTeam;

            // Each entry is an Int32 player ID followed by four bytes. Every entry is read in full
            // even when the player is not found, which keeps the reader aligned for the change
            // pairs that follow.
            int positionCount = reader.ReadByte();
            int j = 0;
            while (j < positionCount)
            {
                int playerID = reader.ReadInt32();
                int pitcherPosition = reader.ReadByte();
                int pitcherIndex = reader.ReadByte();
                int batterPosition = reader.ReadByte();
                int batterIndex = reader.ReadByte();

                Player player = team.FindPlayer(playerID);
                if (player != null)
                {
                    // A position byte above 13 is stored as -1 before the cast to PlayerPosition.
                    // For example, 20 becomes -1 and 13 is kept.
                    if (13 < pitcherPosition || pitcherPosition <= -1)
                    {
                        pitcherPosition = -1;
                    }
                    player.playerBase.pitcherPosition = (PlayerPosition)pitcherPosition;
                    player.playerBase.pitcherIndex = pitcherIndex;

                    if (13 < batterPosition || batterPosition <= -1)
                    {
                        batterPosition = -1;
                    }
                    player.playerBase.batterPosition = (PlayerPosition)batterPosition;
                    player.playerBase.batterIndex = batterIndex;

                    // The lineup data is reset and the player relocated only after all four new
                    // position and index values are set, so both calls see the updated values.
                    player.ResetLineupData();
                    team.LocatePosition(player);
                }
                ++j;
            }

            // The out/in pairs are applied through team.ChangePlayer after every position update
            // in this packet.
            int changeCount = reader.ReadByte();
            int i = 0;
            while (i < changeCount)
            {
                int outPlayerID = reader.ReadInt32();
                int inPlayerID = reader.ReadInt32();
                team.ChangePlayer(outPlayerID, inPlayerID);
                ++i;
            }

            // This checks both teams' change lists, not only the team just adjusted. Pending
            // changes open the ChangePlayer state; otherwise ChangePlayerComplete is reported for
            // a local, AI or network-module team.
            if (gameMgr.homeTeam.changeList.Count > 0 || gameMgr.awayTeam.changeList.Count > 0)
            {
                gameMgr.SetGameState(StateType.ChangePlayer, true);
            }
            else if (team.isControl || team.isAI || gameMgr.curModuleType == PlayModuleType.Network)
            {
                OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
            }
        }

        public void Recv_E_MATCH_PLAYER_CHANGE(PacketRead reader)
        {
            Debug.Log(Module1.kh<string>(1965939766u) + PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE);

            // The waiting UI is hidden before the packet is parsed, whatever branch follows.
            WaitingUI.Active(false, null);
            // possibleAdjust picks the branch. 0 applies the listed changes, 1 rebuilds or
            // finishes the adjustment, 2 does nothing, and any other value only sends an unpause.
            byte possibleAdjust = reader.ReadByte();
            bool bAway = reader.ReadBoolean();

            Team team;
            if (bAway)
                team = gameMgr.awayTeam;
            else
                team = gameMgr.homeTeam;
            // The away team maps to FieldType.My and the home team to FieldType.Other.
            FieldType fieldType;
            if (bAway)
            {
                fieldType = FieldType.My;
            }
            else
            {
                fieldType = FieldType.Other;
            }

            if (possibleAdjust == 0)
            {
                // The runners on first, second and third base are captured before the change is
                // applied. A slot stays 0 when its base is empty.
                int[] runnerIDs = new int[3];
                if (!gameMgr.playerMgr.IsEmptyRunner())
                {
                    Player playerByPosition = null;
                    int i = 0;
                    while (i < 3)
                    {
                        playerByPosition = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                        if (playerByPosition != null)
                        {
                            runnerIDs[i] = playerByPosition.playerID;
                        }
                        ++i;
                    }
                }

                byte changeCount = reader.ReadByte();
                int cnt = 0;
                var changeList = new List<ChangeData>(changeCount);
                while (cnt < changeCount)
                {
                    int outPlayerID = reader.ReadInt32();
                    int inPlayerID = reader.ReadInt32();

                    changeList.Add(new ChangeData(outPlayerID, inPlayerID));
                    ++cnt;
                }

                // The field type, the out/in pairs and the captured runner IDs are passed
                // together, so the change can account for players currently on base.
                gameMgr.ChangePlayer(fieldType, changeList, runnerIDs);
                // Only a locally controlled or AI team sends the unpause after the change is
                // applied.
                if (team.isControl || team.isAI)
                {
                    Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
                }
                return;
            }

            if (possibleAdjust == 1)
            {
                // If my team's matchPlayerState is at or below Adjust, the pitcher, batter and
                // defenders are recreated, the defense AI is reassigned, the attack and defense
                // change lists are cleared, and the method returns.
                if ((gameMgr.homeTeam.isMyTeam && gameMgr.homeTeam.matchPlayerState <= MatchPlayerStatus.Adjust)
                    || (gameMgr.awayTeam.isMyTeam && gameMgr.awayTeam.matchPlayerState <= MatchPlayerStatus.Adjust))
                {
                    playerMgr.CreatePitcher();
                    playerMgr.CreateBatter();
                    playerMgr.CreateDefender();
                    gameMgr.defenseAIMgr.SetDefensePlayer();

                    attackTeam.changeList.Clear();
                    defenseTeam.changeList.Clear();
                    return;
                }

                // Both pause flags are cleared before the follow-up, which matches
                // Recv_E_MATCH_TEAM_ADJUST except that the state is set with false.
                gameInfo.isMyPause = false;
                gameInfo.isOtherPause = false;

                if (gameMgr.homeTeam.changeList.Count > 0 || gameMgr.awayTeam.changeList.Count > 0)
                {
                    gameMgr.SetGameState(StateType.ChangePlayer, false);
                }
                else if (team.isControl || team.isAI || gameMgr.curModuleType == PlayModuleType.Network)
                {
                    OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                }
                return;
            }

            // A value of 2 falls through and does nothing. Values other than 0, 1 and 2 only send
            // the unpause.
            if (possibleAdjust != 2)
            {
                if (team.isControl || team.isAI)
                {
                    Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
                }
            }
        }

        /// <summary>
        /// 이닝 교체
        /// </summary>
        public void Recv_E_MATCH_INNING_CHANGE(PacketRead reader)
        {
            Debug.Log(Module1.kg<string>(3593186777u) + PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE);

            byte battingOrder = reader.ReadByte();
            InningType inningType = (InningType)reader.ReadByte();
            // This byte is read and discarded so that the hit, error and ball counts are read from
            // the right offsets.
            reader.ReadByte();
            // The wire order for each team is hits, errors, balls, while the setters below apply
            // them by name.
            ushort awayHits = reader.ReadUInt16();
            ushort awayErrors = reader.ReadUInt16();
            ushort awayBalls = reader.ReadUInt16();
            ushort homeHits = reader.ReadUInt16();
            ushort homeErrors = reader.ReadUInt16();
            ushort homeBalls = reader.ReadUInt16();

            gameInfo.awayScore = reader.ReadByte();
            gameInfo.homeScore = reader.ReadByte();

            // The batting order belongs to the away team when the new inning is Top and to the
            // home team otherwise.
            if (inningType == InningType.Top)
            {
                gameMgr.awayTeam.SetBattingOrder(battingOrder);
            }
            else
            {
                gameMgr.homeTeam.SetBattingOrder(battingOrder);
            }
            // The ChangeInning state is entered before the hit, ball and error records are
            // updated.
            gameMgr.SetGameState(StateType.ChangeInning, true);

            gameInfo.gameScore.awayRecord.SetHits(awayHits);
            gameInfo.gameScore.awayRecord.SetBalls(awayBalls);
            gameInfo.gameScore.awayRecord.SetErrors(awayErrors);
            gameInfo.gameScore.homeRecord.SetHits(homeHits);
            gameInfo.gameScore.homeRecord.SetBalls(homeBalls);
            gameInfo.gameScore.homeRecord.SetErrors(homeErrors);
        }

        /// <summary>
        /// 득점
        /// </summary>
        public void Recv_E_MATCH_GAME_SCORE(PacketRead reader)
        {
            Debug.Log(Module1.ke<string>(239316824u) + PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);

            byte awayScore = reader.ReadByte();
            byte homeScore = reader.ReadByte();
            // Runs are the batting side's packet score minus its stored score. For example, in a
            // Top inning with a stored away score of 3 and a packet score of 5, runs is 2.
            int runs = 0;
            if (gameInfo.inningType == InningType.Top)
            {
                runs = awayScore - gameInfo.awayScore;
            }
            else
            {
                runs = homeScore - gameInfo.homeScore;
            }

            gameInfo.AddScore(runs);

            // The derived runs are credited to the attacking team's current batter.
            GameRecorder.OnRunsBattedIn(attackTeam.curBatter, runs);

            // If gameInfo's scores still differ from the packet after AddScore, an error is
            // logged, but the state change below still happens.
            if (gameInfo.awayScore != awayScore)
            {
                Debug.LogError(Module1.kg<string>(384160012u));
            }
            if (gameInfo.homeScore != homeScore)
            {
                Debug.LogError(Module1.ke<string>(281615836u));
            }

            gameMgr.SetGameState(StateType.Score, true);
        }

        /// <summary>
        /// 이모티콘 보내기
        /// </summary>
        public void OnSend_N_MATCH_EMOTICON(int emoticonID, bool isAttackTeam)
        {
            Debug.Log(Module1.kh<string>(2958562249u) + PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);

            // 패킷에 담기
            var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);

            // The emoticon ID is written before the attack-team flag, the same order
            // Recv_E_MATCH_EMOTICON reads them.
            writer.Serialize(emoticonID);
            writer.Serialize(isAttackTeam);

            writer.SendPacketAx();
        }

        /// <summary>
        /// 이모티콘 받기
        /// </summary>
        public void Recv_E_MATCH_EMOTICON(PacketRead reader)
        {
            Debug.Log(Module1.ke<string>(239316824u) + PROTOCOL_TYPE_AX.E_MATCH_EMOTICON);
            int emoticonID = reader.ReadInt32();
            bool isAttackTeam = reader.ReadBoolean();

            // Showing the emoticon is left to gameInterface, using the received ID and side flag.
            gameInterface.OnShowEmoticon(emoticonID, isAttackTeam);
        }

        /// <summary>
        /// 수비 실책하기
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_ERROR(int errorPlayerID)
        {
            // Only the side that controls defense sends the error. Otherwise the call does
            // nothing.
            if (isDefenseControl)
            {
                Debug.Log(Module1.ki<string>(1654623872u) + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);

                var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);
                writer.Serialize(errorPlayerID);
                writer.SendPacketAx();
            }
        }

        /// <summary>
        /// 수비시 상황 보내기
        /// </summary>
        public void OnSend_N_MATCH_SITUATION()
        {
            // Nothing is sent without defense control or when no situations are queued.
            if (!isDefenseControl) return;

            int count = gameMgr.sendSituation.Count;
            if (count == 0) return;

            Debug.Log(Module1.ki<string>(1654623872u) + PROTOCOL_TYPE_AX.N_MATCH_SITUATION);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SITUATION);
            // The entry count is written as one byte ahead of the entries.
            writer.Serialize((byte)count);
            int i = 0;
            while (i < count)
            {
                GameSituationInfo gameSituationInfo = gameMgr.sendSituation[i];
                // A null entry logs an error and calls Debug.Break, which pauses the editor. The
                // loop then carries on to the serialization below.
                if (gameSituationInfo == null)
                {
                    Debug.LogError(Module1.kf<string>(2880703041u));
                    Debug.Break();
                }

                // Each entry is playerID, then seven values each cast to a byte, then rank
                // serialized as its own type.
                writer.Serialize(gameSituationInfo.playerID);

                writer.Serialize((byte)gameSituationInfo.inning);

                writer.Serialize((byte)gameSituationInfo.inningType);

                writer.Serialize((byte)gameSituationInfo.situation);

                writer.Serialize((byte)gameSituationInfo.enchant);

                writer.Serialize((byte)gameSituationInfo.position);

                writer.Serialize((byte)gameSituationInfo.index);

                writer.Serialize((byte)gameSituationInfo.overall);

                writer.Serialize((byte)gameSituationInfo.extraValue);

                writer.Serialize(gameSituationInfo.rank);

                i++;
            }

            // The packet is sent once after all entries are written. gameMgr.sendSituation is not
            // changed here.
            writer.SendPacketAx();
        }
    }
}
