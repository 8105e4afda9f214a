/*
 * Handles the versus-match packets that carry game news, base-tag actions, a user leaving,
 * turn-end reports, inning changes and player substitutions. Receive handlers read fields in a
 * fixed byte order and pass them to the game manager, the defense AI or the game interface. Send
 * methods write fields in an order the receiver must mirror. The inning-change and player-change
 * requests take a per-protocol Packet lock and release it if sending fails. For inning change, the
 * lock is also released in the reply handler.
 */
using LitJson;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using UnityEngine;

namespace Match
{
    public partial class MatchProtocol
    {
        /// <summary>
        /// Reads a one-byte count, then that many situation records, handing each to gameSituation
        /// in arrival order. The list is sorted only after the whole batch is added.
        /// </summary>
        public void Recv_E_MATCH_SITUATION(PacketRead reader)
        {
            // The count is a single byte, so one packet carries at most 255 situations; zero skips
            // the loop but still sorts and runs the mode checks.
            byte count = reader.ReadByte();
            for (int i = 0;i < count;i++)
            {
                // Field reads must follow the sender's byte layout exactly: two Int32 values, then
                // nine bytes.
                GameSituationInfo situation = new GameSituationInfo();
                situation.sequence = reader.ReadInt32();
                situation.playerID = reader.ReadInt32();
                situation.inning = reader.ReadByte();
                situation.inningType = (InningType)reader.ReadByte();
                situation.situation = (GameSituationType)reader.ReadByte();
                situation.enchant = reader.ReadByte();
                situation.position = (PlayerPosition)reader.ReadByte();
                situation.index = reader.ReadByte();
                situation.overall = reader.ReadByte();
                situation.extraValue = reader.ReadByte();
                situation.rank = reader.ReadByte();

                gameMgr.gameSituation.Happend(situation);
                UnityEngine.Debug.Log(situation.ToString());

            }
            gameMgr.gameSituation.Sort();

            // Only the NetworkAI play mode goes on to reset the keeper's simulation and refresh
            // the on-screen situation panel.
            if (gameMgr.curModuleType != PlayModuleType.NetworkAI)
                return;

            gameMgr.gameKeeper.ResetSimul();

            // With no situations stored, the simulation is still reset but the panel is not
            // updated.
            if (gameMgr.gameSituation.count <= 0)
                return;

            if (gameMgr.gameModuleUI.curModuleUI is NetAIPlayModuleUI netAI)
            {
                var sceneUI = netAI.sceneUI;
                if (sceneUI != null)
                {
                    // The panel is refreshed only when this lookup returns a play UI that also has
                    // a situation UI.
                    MatchRelayPlayUI playUI = sceneUI.At<MatchRelayPlayUI>(2);
                    if (playUI != null && playUI.situationUI != null)
                        playUI.situationUI.UpdateSituation();
                }
            }
        }

        public void OnSend_N_MATCH_TAG(E_PLAYER_POSITION tagPlayer,
            DEFENSE_ACTION_BASE tagBase,
            BASE_TAG_TYPE tagType)
        {
            // Nothing is sent unless this client has defense control.
            if (!isDefenseControl)
                return;

            UnityEngine.Debug.Log($"{PROTOCOL_TYPE_AX.N_MATCH_TAG} 매치 수비AI: 수비조작 방해 ");
            var packet = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_TAG);
            // Three single-byte enum values; Recv_E_MATCH_TAG reads them back in this same order.
            packet.Serialize((byte)tagPlayer);
            packet.Serialize((byte)tagBase);
            packet.Serialize((byte)tagType);
            packet.SendPacketAx(false);
        }

        public void Recv_E_MATCH_TAG(PacketRead reader)
        {
            UnityEngine.Debug.Log($"{PROTOCOL_TYPE_AX.E_MATCH_TAG} 매치 수비AI");

            // Byte order matches OnSend_N_MATCH_TAG: player, base, tag type.
            var tagPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            DEFENSE_ACTION_BASE tagBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
            var tagType = (BASE_TAG_TYPE)reader.ReadByte();

            gameMgr.defenseAIMgr.Setup_BaseTag(tagPlayer, tagBase, tagType);
        }

        public void Recv_E_BM_USER_OUT(PacketRead reader)
        {

            UnityEngine.Debug.Log($"{PROTOCOL_TYPE_AX.E_BM_USER_OUT} 매치 유저 퇴장");

            // The type byte comes before the Int32 player ID, and both must be read in this order.
            var type = reader.ReadByte();
            var playerID = reader.ReadInt32();

            // The penalty type is stored before OnViewMode(true) runs, so it is already set when
            // view mode starts.
            gameInterface.paneltyType = type;
            gameInterface.OnViewMode(true);

        }

        public void OnSend_N_VERSUS_INGAME_TURNEND()
        {

            // Without a game keeper there is no state to report, so the error is logged,
            // Debug.Break pauses the editor, and nothing is sent.
            if (gameMgr.gameKeeper == null)
            {
                UnityEngine.Debug.LogError($"{PROTOCOL_TYPE_AX.N_VERSUS_INGAME_TURNEND} 매치 경기소식 패킷 생성 실패");
                UnityEngine.Debug.Break();
                return;
            }

            UnityEngine.Debug.Log($"{PROTOCOL_TYPE_AX.N_VERSUS_INGAME_TURNEND} 매치 경기소식 패킷 전송");

            // The packet is built with AES encryption, and every field below goes out in a fixed
            // order the receiver depends on.
            var pw = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_VERSUS_INGAME_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES);
            var gKeeper = gameMgr.gameKeeper;

            pw.Serialize((byte)gKeeper.playInningScore);
            pw.Serialize((byte)gKeeper.pitcherStamina);
            pw.Serialize(gKeeper.pitchCount);
            pw.Serialize((byte)gKeeper.batterIndex);

            pw.Serialize((int)Singleton<VersusManager>.Inst.matchID);

            pw.Serialize((byte)gameInfo.hitResult);

            pw.Serialize((byte)gKeeper.outCount);
            pw.Serialize((byte)gKeeper.strikeCount);
            pw.Serialize((byte)gKeeper.ballCount);

            // Four record lists in order: home pitchers, home batters, away pitchers, away
            // batters. Each is prefixed by its own count.
            OnPack_N_VERSUS_INGAME_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
            OnPack_N_VERSUS_INGAME_RECORD(pw, gKeeper.homeTeamData.batterRecords);
            OnPack_N_VERSUS_INGAME_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);
            OnPack_N_VERSUS_INGAME_RECORD(pw, gKeeper.awayTeamData.batterRecords);

            OnPack_N_VERSUS_INGAME_SITUATION(pw, gKeeper);

            // Runners on first, second and third, each written as two IDs whether or not the base
            // is occupied.
            OnPack_N_VERSUS_INGAME_RUNNER(pw, gKeeper.runner_01Base);
            OnPack_N_VERSUS_INGAME_RUNNER(pw, gKeeper.runner_02Base);
            OnPack_N_VERSUS_INGAME_RUNNER(pw, gKeeper.runner_03Base);

            pw.Serialize(gKeeper.winPitcherID);
            pw.Serialize(gKeeper.losePitcherID);
            pw.Serialize(gKeeper.savePitcherID);

            OnPack_N_VERSUS_INGAME_STAMINA(pw, gKeeper.userTeamData.pitcherStamina);

            // The keeper is logged and reset only after a successful send. On failure the turn
            // data stays in place and only an error is logged.
            if (pw.SendPacketAx())
            {
                gKeeper.LOG_GameTurnEnd();
                gKeeper.LOG_GameRecords();
                gKeeper.LOG_GameSituations();
                gKeeper.Reset();
                return;
            }

            UnityEngine.Debug.LogError($"{PROTOCOL_TYPE_AX.N_VERSUS_INGAME_TURNEND} 매치 경기소식 패킷 전송 실패");

        }

        /// <summary>
        /// Writes a one-byte count, then for each record an ID, a record-type byte and a value
        /// byte.
        /// </summary>
        void OnPack_N_VERSUS_INGAME_RECORD(PacketWriter pw, List<xPlayerRecord> records)
        {
            pw.Serialize((byte)records.Count);
            foreach (xPlayerRecord record in records)
            {
                pw.Serialize(record.playerID);
                pw.Serialize((byte)record.recordType);
                pw.Serialize((byte)record.recordValue);
            }
        }

        void OnPack_N_VERSUS_INGAME_SITUATION(PacketWriter pw, GameKeeper gKeeper)
        {
            // The situation count is written as one byte before the loop, so the receiver knows
            // how many entries follow.
            byte count = (byte)gKeeper.situationCount;
            pw.Serialize(count);

            // Each entry is fetched by index from the keeper; the field order here ends with rank.
            for (int i = 0;i < count; i++)
            {
                var situation = gKeeper.GetSituation(i); ;
                if (situation == null)
                {
                    UnityEngine.Debug.LogError($"{PROTOCOL_TYPE_AX.N_VERSUS_INGAME_TURNEND} 매치 경기소식 패킷 생성 실패");
                    UnityEngine.Debug.Break();
                    return;
                }

                pw.Serialize(situation.playerID);
                pw.Serialize((byte)situation.inning);
                pw.Serialize((byte)situation.inningType);
                pw.Serialize((byte)situation.situation);
                pw.Serialize((byte)situation.enchant);
                pw.Serialize((byte)situation.position);
                pw.Serialize((byte)situation.index);
                pw.Serialize((byte)situation.overall);
                pw.Serialize((byte)situation.extraValue);

                pw.Serialize(situation.rank);

            }
        }

        /// <summary>
        /// Each runner contributes exactly two fields, its player ID and its pitcher ID.
        /// </summary>
        void OnPack_N_VERSUS_INGAME_RUNNER(PacketWriter pw, xRunnerData runner)
        {
            pw.Serialize(runner.playerID);
            pw.Serialize(runner.pitcherID);
        }

        /// <summary>
        /// Same count-prefixed layout as the record lists, with one stamina byte per player.
        /// </summary>
        void OnPack_N_VERSUS_INGAME_STAMINA(PacketWriter pw, List<xPlayerValue> values)
        {
            pw.Serialize((byte)values.Count);
            foreach (xPlayerValue value in values)
            {
                pw.Serialize(value.playerID);
                pw.Serialize((byte)value.statValue);
            }
        }

        public void OnSend_R_VERSUS_INGAME_INNING_CHANGE()
        {
            var gKeeper = gameMgr.gameKeeper;

            // With no keeper the inning cannot be read, so the error is logged, the editor is
            // paused, and no lock is taken.
            if (gKeeper == null)
            {
                UnityEngine.Debug.LogError($"{PROTOCOL_TYPE_AX.R_VERSUS_INGAME_INNING_CHANGE} 이닝 패킷 생성 실패");
                UnityEngine.Debug.Break();
                return;
            }

            // If the lock is already held for this protocol, the request is dropped rather than
            // sent twice.
            if (!Packet.Lock(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_INNING_CHANGE))
            {
                return;
            }

            var pw = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_INNING_CHANGE);
            pw.Serialize((int)Singleton<VersusManager>.Inst.matchID);
            pw.Serialize((byte)gKeeper.playInningType);
            pw.Serialize((byte)gKeeper.playInning);

            // On send failure the lock is released here, because no reply will come to release it.
            if (!pw.SendPacketAx())
            {
                Packet.Unlock(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_INNING_CHANGE);
                UnityEngine.Debug.LogError($"{PROTOCOL_TYPE_AX.R_VERSUS_INGAME_INNING_CHANGE} 이닝 패킷 전송 실패");
                return;
            }

            gKeeper.LOG_GameInningChange();

        }

        public Net.Result Recv_A_VERSUS_INGAME_INNING_CHANGE(PacketRead reader)
        {
            // The lock is released and the inning pause lifted before the result is checked, so
            // even a failure reply frees both.
            Packet.Unlock(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_INNING_CHANGE);
            GameKeeper.UnPauseInningChange();

            byte result = reader.ReadByte();
            GameKeeper gKeeper = gameMgr.gameKeeper;

            // A nonzero result returns immediately without reading the echoed inning fields.
            if(result != 0)
            {
                return new Net.Result(result);
            }

            if(gKeeper == null)
            {
                return new Net.Result(result);
            }

            // The server echoes the inning type and number. A mismatch with local state is only
            // logged, and the result is still returned as success.
            byte nAway = reader.ReadByte();
            byte nPlayInning = reader.ReadByte();

            if(gKeeper.playInning != nPlayInning || (int)gKeeper.playInningType != nAway)
            {
                UnityEngine.Debug.LogError($"{PROTOCOL_TYPE_AX.A_VERSUS_INGAME_INNING_CHANGE} 이닝 패킷 수신");
            }

            return new Net.Result(result);
        }

        public void OnSend_R_VERSUS_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
        {
            // A held lock means a substitution request is already pending, so this call sends
            // nothing.
            if (!Packet.Lock(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_PLAYER_CHANGE))
            {
                return;
            }

            var pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_PLAYER_CHANGE);
            // Away is encoded as 0 and home as 1, followed by a one-byte count of out/in ID pairs.
            pw.Serialize((byte)(isAway ? 0 : 1)); // away or home
            pw.Serialize((byte)changeList.Count);
            for (int i = 0;i < changeList.Count; i++)
            {
                pw.Serialize(changeList[i].outPlayerID);
                pw.Serialize(changeList[i].inPlayerID);
            }

            // A failed send releases the lock right away so a later substitution can be attempted.
            if(!pw.SendPacketAx())
            {
                UnityEngine.Debug.LogError($"{PROTOCOL_TYPE_AX.A_VERSUS_INGAME_PLAYER_CHANGE} 선수교체 패킷 전송 실패");
                Packet.Unlock(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_PLAYER_CHANGE);
                return;
            }

        }
    }
}
