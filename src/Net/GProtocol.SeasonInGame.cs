/*
 * Builds and sends season-mode in-game packets and handles the answers to two of the requests. The
 * turn-end notification packs the keeper's whole turn in a fixed field order: counts, player
 * records, streaks, situations, runners, decision pitchers and stamina. Only after a successful
 * send does it update the season resume info, log, and reset the keeper. The inning-change and
 * player-change requests hold a per-protocol lock from send until their answer is read, and
 * release it early if the send fails. The notifications (N_ types) are sent without any lock.
 */
using Match;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		////////////////////////////////////////////////////////////////////////////// Send

		public static Result OnSend_N_SEASON_INGAME_TURNEND(GameKeeper gKeeper)
		{
            PacketWriter pw = default(PacketWriter);
			// A null keeper returns Result(0, 1001) before any packet is built, and Debug.Break
			// pauses the editor.
			if (gKeeper == null) {
                Debug.LogError("## Error - Keeper is null ##"); Debug.Break(); return new Result(0, 1001);
            }

            // This packet uses AES, while every other packet in this class is sent with no
            // encryption.
            pw = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES);
            // Byte casts keep only the low 8 bits, so a value of 300 would go out as 44.
            pw.Serialize((byte)gKeeper.gameMgr.playType);

            pw.Serialize((byte)gKeeper.playInningScore);
            pw.Serialize((byte)gKeeper.pitcherStamina);

			// 야구 상황 데이터
			pw.Serialize(gKeeper.pitchCount);

            // batting order, out, strike, ball
            pw.Serialize((byte)gKeeper.batterIndex);
            pw.Serialize((byte)gKeeper.outCount);
            pw.Serialize((byte)gKeeper.strikeCount);
            pw.Serialize((byte)gKeeper.ballCount);

            // 선수 기록 갱신 (홈/어웨이)
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
            // The four record blocks always go in this order: home pitchers, home batters, away
            // pitchers, away batters. Each block is a byte count followed by its entries.
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.batterRecords);
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);

            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.batterRecords);

            // 연승/연패 (홈/어웨이)
            if (gKeeper.gameMgr.homeTeam.isMyTeam) {
                // A streak block is written only for a team flagged as the user's, so the packet
                // carries zero, one or two streak blocks depending on the two flags.
                OnPack_N_SEASON_INGAME_STREAK(pw, gKeeper.homeTeamData.streakRecords);
            }
            if (gKeeper.gameMgr.awayTeam.isMyTeam) {
                OnPack_N_SEASON_INGAME_STREAK(pw, gKeeper.awayTeamData.streakRecords);
            }

            // SituationCount/SituationData
            OnPack_N_SEASON_INGAME_SITUATION(pw, gKeeper);

			// 런너 데이터 (1루, 2루, 3루)
			OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_01Base);
			// Three runner slots are always written, two IDs each, so this part of the packet has
			// a fixed size.
			OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_02Base);
			OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_03Base);

			// 승리, 패전, 세이브
			pw.Serialize(gKeeper.winPitcherID);
			// The winning, losing and save pitcher IDs are written at their declared widths,
			// without byte casts.
			pw.Serialize(gKeeper.losePitcherID);
			pw.Serialize(gKeeper.savePitcherID);

            // 투수 스테미나
            OnPack_N_SEASON_INGAME_STAMINA(pw, gKeeper.userTeamData.pitcherStamina);
            
            // ==================================================
            // Send
            if (pw.SendPacketEx(false)) {
                // Resume info, logging and Reset run only on a successful send. On failure the
                // keeper keeps this turn's data.
                seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
                seasonMgr.resumeInfo.SetScore(gKeeper.awayTeamScore, gKeeper.homeTeamScore);
                gKeeper.LOG_GameTurnEnd();
				gKeeper.LOG_GameRecords();
				gKeeper.LOG_GameSituations();

				// Reset comes after the LOG_ calls, so the logs still see the data of the turn
				// just sent.
				gKeeper.Reset();
                return Result.OK;
            }

			Debug.LogError("(Send) N_SEASON_INGAME_TURNEND");

            // Failed
            return Result.Failed;
		}

		static void OnPack_N_SEASON_INGAME_RECORD(PacketWriter pw, List<xPlayerRecord> records)
		{
			// The count is cast to byte while every entry is still written, so a list of 256
			// records would send a count of 0 followed by 256 entries.
			pw.Serialize((byte)records.Count);
			foreach (var rec in records) {
				pw.Serialize(rec.playerID);
				pw.Serialize((byte)rec.recordType);
				pw.Serialize((byte)rec.recordValue);
			}
		}

        static void OnPack_N_SEASON_INGAME_STREAK(PacketWriter pw, List<xStreakRecord> records)
        {
            pw.Serialize((byte)records.Count);
            foreach (var rec in records) {
                pw.Serialize(rec.playerID);
                pw.Serialize((byte)rec.recordType);
                // Both streak values are written at their declared widths.
                pw.Serialize(rec.recordValue.maximum);
                pw.Serialize(rec.recordValue.ongoing);
            }
        }

		static void OnPack_N_SEASON_INGAME_SITUATION(PacketWriter pw, GameKeeper gKeeper)
		{
			byte situationCount = (byte)gKeeper.situationCount;
			pw.Serialize(situationCount);
			// The loop runs to the byte-cast count, not the raw situationCount, so at most 255
			// situations are written.
			for (int i = 0; i < situationCount; ++i) {
				GameSituationInfo sitInfo = gKeeper.GetSituation(i);
				if (sitInfo == null) {
					// A null situation logs, pauses the editor, and writes no fields for that
					// index.
					Debug.LogError("## Error - N_SEASON_INGAME_TURNEND - sitInfo is null ##"); Debug.Break();
					continue;
				}
				pw.Serialize(sitInfo.playerID);
				pw.Serialize((byte)sitInfo.inning);
				pw.Serialize((byte)sitInfo.inningType);
				pw.Serialize((byte)sitInfo.situation);
				pw.Serialize((byte)sitInfo.overall);
				pw.Serialize((byte)sitInfo.extraValue);
				pw.Serialize(sitInfo.rank);
				pw.Serialize((byte)sitInfo.enchant);
                pw.Serialize((byte)sitInfo.position);
                pw.Serialize((byte)sitInfo.index);
			}
		}

		static void OnPack_N_SEASON_INGAME_RUNNER(PacketWriter pw, xRunnerData runner)
		{
			pw.Serialize(runner.playerID);
			pw.Serialize(runner.pitcherID);
		}

		static void OnPack_N_SEASON_INGAME_STAMINA(PacketWriter pw, List<xPlayerValue> values)
		{
			pw.Serialize((byte)values.Count);
			foreach (var v in values) {
				pw.Serialize(v.playerID);
				pw.Serialize((byte)v.statValue);
			}
		}
        
		////////////////////////////////////////////////////////////////////////////// In-Game-Time

		public static Result OnSend_R_SEASON_INGAME_INNING_CHANGE(GameKeeper gKeeper)
		{
			if (gKeeper == null) {
				Debug.LogError("## Error - Keeper is null ##"); Debug.Break();
				return new Result(0, 1001);
			}

			// Lock fails while an earlier request of this type is still waiting for its answer; in
			// that case nothing is sent.
			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE) == false) {
				return Result.Locked;
			}

			var pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize((byte)gKeeper.playInningType);
			pw.Serialize((byte)gKeeper.playInning);

			// Send
			if (pw.SendPacketEx(false)) {
				// LOG
				gKeeper.LOG_GameInningChange();
				return Result.OK;
			}
			Debug.LogError("# Fail - R_SEASON_INGAME_INNING_CHANGE #");

			// Failed
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
			return Result.Failed;
		}

		public static Result OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader, GameKeeper gKeeper)
		{
			// The lock is released and the paused inning change resumed before the result is read,
			// so play continues even when the server returns an error code.
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);

			// Next
			GameKeeper.UnPauseInningChange();

			// Result
			var result = reader.ReadByte();
			// Zero means success. For a non-zero result no further bytes are read.
			if (result == 0) {
				if (gKeeper == null) {
					return new Result(result);
				}

				// Valid
				byte nextInningType = reader.ReadByte();
				byte nextInning = reader.ReadByte();
				// A mismatch is only logged, and resume info keeps the local values. For example,
				// a local inning 5 with a different inning type from the server logs "Not Match"
				// and still stores the local inning 5.
				if (gKeeper.playInning != nextInning || gKeeper.playInningType != (InningType)nextInningType) {
					Debug.LogError("# Not Match !! #");
				}

				seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
			}

			// Return
			return new Result(result);
		}

		////////////////////////////////////////////////////////////////////////////// In-Game-Player-Change

		public static Result OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE) == false) {
				return Result.Locked;
			}

			// Write
			var pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Away is sent as 0 and home as 1.
			pw.Serialize((byte)(isAway == true ? 0 : 1));
			pw.Serialize((byte)changeList.Count);
			for (int cnt = 0; cnt < changeList.Count; ++cnt) {
				pw.Serialize(changeList[cnt].outPlayerID);
				pw.Serialize(changeList[cnt].inPlayerID);
			}

			// Send
			if (pw.SendPacketEx(false)) {
				return Result.OK;
			}
            // A failed send logs this message, then releases the lock so the change can be
            // requested again.
            Debug.LogError("# Fail - N_SEASON_INGAME_PLAYER_CHANGE_BATTER #");

			// Failed
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);
			return Result.Failed;
		}

		public static Result OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader, GameManager gameMgr, out FieldType teamType)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);

			// FieldType.Max is what the caller gets back whenever the result is not zero.
			teamType = FieldType.Max;

			// Result
			var result = reader.ReadByte();
			if (result == 0) {
				// Runner IDs on first, second and third base are captured before the change is
				// applied. Each slot stays 0 when there are no runners or that base is empty. The
				// offsets from ePP_RUNNER_1B pick the three bases in order.
				int[] orderPlayerID = new int[3];
                if (gameMgr.playerMgr.IsEmptyRunner() == false) {
                    for (int cnt = 0; cnt < 3; ++cnt) {
                        Player orderPlayer = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + cnt);
                        if (orderPlayer != null) {
                            orderPlayerID[cnt] = orderPlayer.playerID;
                        }
                    }
                }

				teamType = (FieldType)reader.ReadByte();

                // Change
				var changeCount = reader.ReadByte();
                List<ChangeData> list = new List<ChangeData>(changeCount);
                for (int i = 0; i < changeCount; ++i) {
                    // The reply lists the incoming player ID before the outgoing one, the reverse
                    // of the request. ChangeData is still built in the order (out, in).
                    int inPlayerID = reader.ReadInt32();
                    int outPlayerID = reader.ReadInt32();
                    list.Add(new ChangeData(outPlayerID, inPlayerID));
				}

                // The pre-change runner IDs are passed along with the change list.
                gameMgr.ChangePlayer(teamType, list, orderPlayerID);
				gameMgr.SetGameState(StateType.ChangePlayer, true); // enqueue to state
			}

			// Return
			return new Result(result);
		}

		////////////////////////////////////////////////////////////////////////////// Hold-Condition

		public static Result OnSend_N_SEASON_UPDATE_HOLD_CONDITION(FieldType field, int holdCondition)
        {
            var pw = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_UPDATE_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)field);
            // The hold condition is sent as one byte, so only its low 8 bits reach the server.
            pw.Serialize((byte)holdCondition);

            if (pw.SendPacketEx(false)) { return Result.OK; }
            Debug.LogError("# Fail - OnSend_N_SEASON_UPDATE_HOLD_CONDITION #");

            // Failed
            return Result.Failed;
		}

		//////////////////////////////////////////////////////////////////////////////

		public static Result OnSend_N_SEASON_PLAYTYPE(PlayType type)
		{
            var pw = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_PLAYTYPE, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)type);

            // Only the play type byte is sent, and no reply is handled in this class.
            if (pw.SendPacketEx(false)) { return Result.OK; }
			Debug.LogError("# Fail - N_SEASON_PLAYTYPE #");

			// Failed
			return Result.Failed;
		}

		//////////////////////////////////////////////////////////////////////////////

		public static Result OnSend_R_SEASON_HRDERBY_INFO()
		{
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO) == false) { return Result.Locked; }

            // The waiting UI is shown before sending and hidden here only when the send fails.
            // After a successful send it stays visible.
            WaitingUI.Active(true);

            PacketWriter netWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (netWriter.SendPacketEx(false)) {
                return Result.OK;
            }

            WaitingUI.Active(false);
            return Result.Failed;
		}
    }
}
