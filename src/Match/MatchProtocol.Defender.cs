/*
 * Sends and receives the network messages for defender actions, runner lead distances, the defense
 * formation and match pauses. Each OnSend_N_ method first checks the local control flag and, for
 * most defender messages, the current game state, then writes its fields into a packet and sends
 * it. Each Recv_E_ method reads its packet's fields and applies them through gameMgr: the defense
 * AI manager, runner judging, formation updates or pause state. Several receivers move the game
 * from ControlEnd back to Control before applying their data. For each defender message, the
 * receiver reads fields in the same order the matching sender writes them.
 */
using UnityEngine;

namespace Match
{
	public partial class MatchProtocol
	{
		/// <summary>
		/// 수비수 베이스 이동
		/// </summary>
		public void OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(E_PLAYER_POSITION playerRole, Vector3 playerPos, DEFENSE_ACTION_BASE TargetBase, float fTargetTime, float fDelay, E_PLAYER_POSITION GiveUpPlayer, bool bRunTag)
		{
			// Only the side holding defense control sends, and other clients return without
			// logging.
			if (isDefenseControl == false)
				return;
			Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);
			// A run is sent only in the Control state; any other state logs a skip warning and
			// drops the message.
			if (gameMgr.GetGameState() != StateType.Control)
			{
				Debug.LogWarning("SKIP : " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE + ", myturn:" + gameMgr.GetGameState());
				return;
			}
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);
			// Enums are narrowed to a single byte, so their values must fit in 0 to 255.
			writer.Serialize((byte)playerRole);
			writer.Serialize(playerPos.x);
			writer.Serialize(playerPos.y);
			writer.Serialize(playerPos.z);
			writer.Serialize((byte)TargetBase);
			writer.Serialize(fTargetTime);
			writer.Serialize(fDelay);
			writer.Serialize((byte)GiveUpPlayer);
			writer.Serialize(bRunTag);
			writer.SendPacketAx();
		}
		/// <summary>
		/// Fields must be read in exactly the order the sender writes them; reading one out of
		/// order shifts every later value.
		/// </summary>
		public void Recv_E_MATCH_DEFENDER_RUN_TO_BASE(PacketRead reader)
		{
			Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE);
			E_PLAYER_POSITION playerRole = (E_PLAYER_POSITION)reader.ReadByte();
			float x = reader.ReadFloat();
			float y = reader.ReadFloat();
			float z = reader.ReadFloat();
			Vector3 runPos = new Vector3(x, y, z);
			DEFENSE_ACTION_BASE TargetBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
			float TargetTime = reader.ReadFloat();
			float fDelay = reader.ReadFloat();
			E_PLAYER_POSITION GiveUpPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			// Once every field is read, a client in ControlEnd is put back into Control before the
			// run is passed to defenseAIMgr.
			bool bRunTag = reader.ReadBoolean();
			//
			if (gameMgr.GetGameState() == StateType.ControlEnd)
				gameMgr.SetGameState(StateType.Control, true);	// "E_MATCH_DEFENDER_RUN_TO_BASE"
			//
			gameMgr.defenseAIMgr.Setup_Defender_RunTo_Base(playerRole, runPos, TargetBase, TargetTime, fDelay, GiveUpPlayer, bRunTag);
		}

		/// <summary>
		/// 수비수 볼 던지기
		/// </summary>
		public void OnSend_N_MATCH_DEFENDER_THROW(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, DEFENSE_ACTION_BASE targetBase, Vector3 targetPosition,
													float fThrowStartTime, float fThrowAngle, float fThrowSpeed, byte MoveCatchType, byte ThrowError, float fThrowTargetTime, bool bOpenBaseCatch)
		{
			if (isDefenseControl == false)
				return;
			Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);
			// Unlike a run or a base reach, a throw may also be sent in ThrowEnd.
			if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.ThrowEnd)
			{
				Debug.LogWarning("SKIP : " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW + ", myturn:" + gameMgr.GetGameState());
				return;
			}
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);
			writer.Serialize((byte)throwPlayerRole);
			writer.Serialize((byte)throwTargetRole);
			writer.Serialize((byte)targetBase);
			writer.Serialize(targetPosition.x);
			writer.Serialize(targetPosition.y);
			writer.Serialize(targetPosition.z);
			writer.Serialize(fThrowStartTime);
			writer.Serialize(fThrowAngle);
			writer.Serialize(fThrowSpeed);
			// The catch type and throw error travel as raw bytes, and the receiver casts them to
			// MOVE_CATCH_TYPE and THROW_ERROR_TYPE.
			writer.Serialize(MoveCatchType);
			writer.Serialize(ThrowError);
			writer.Serialize(fThrowTargetTime);
			writer.Serialize(bOpenBaseCatch);
			writer.SendPacketAx();
		}
		public void Recv_E_MATCH_DEFENDER_THROW(PacketRead reader)
		{
			Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW);
			E_PLAYER_POSITION throwPlayerRole = (E_PLAYER_POSITION)reader.ReadByte();
			E_PLAYER_POSITION throwTargetRole = (E_PLAYER_POSITION)reader.ReadByte();
			DEFENSE_ACTION_BASE targetBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
			float x = reader.ReadFloat();
			float y = reader.ReadFloat();
			float z = reader.ReadFloat();
			Vector3 targetPosition = new Vector3(x, y, z);
			float fThrowStartTime = reader.ReadFloat();
			float fThrowAngle = reader.ReadFloat();
			float fThrowSpeed = reader.ReadFloat();
			byte moveCatchType = reader.ReadByte();
			byte throwError = reader.ReadByte();
			float fThrowTargetTime = reader.ReadFloat();
			// Setup_Defender_Throw takes fThrowTargetTime before the angle and speed, unlike the
			// wire order, so arguments are reordered at the call.
			bool bOpenBaseCatch = reader.ReadBoolean();
			//
			if (gameMgr.GetGameState() == StateType.ControlEnd)
				gameMgr.SetGameState(StateType.Control, true);	// "E_MATCH_DEFENDER_THROW"
			//
			gameMgr.defenseAIMgr.Setup_Defender_Throw(throwPlayerRole, throwTargetRole, targetBase, targetPosition,
												fThrowStartTime, fThrowTargetTime, fThrowAngle, fThrowSpeed, (MOVE_CATCH_TYPE)moveCatchType, bOpenBaseCatch, (THROW_ERROR_TYPE)throwError);
		}

		/// <summary>
		/// 수비수 베이스 도달
		/// </summary>
		public void OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut)
		{
			if (isDefenseControl == false)
				return;
			Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);
			if (gameMgr.GetGameState() != StateType.Control)
			{
				Debug.LogWarning("SKIP : " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH + ", myturn:" + gameMgr.GetGameState());
				return;
			}
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);
			// The role is sent as an offset from ePP_BATTER, so ePP_BATTER itself goes out as 0.
			writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)throwErrorPlayer);
			writer.Serialize(bOut);
			writer.SendPacketAx();
		}
		public void Recv_E_MATCH_DEFENDER_BASE_REACH(PacketRead reader)
		{
			Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH);
			byte role = reader.ReadByte();
			// Adding the byte back to ePP_BATTER undoes the sender's subtraction and rebuilds the
			// role.
			E_PLAYER_POSITION roleE = E_PLAYER_POSITION.ePP_BATTER + role;
			E_PLAYER_POSITION throwErrorPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			bool bOut = reader.ReadBoolean();
			if (gameMgr.GetGameState() == StateType.ControlEnd)
				gameMgr.SetGameState(StateType.Control, true);	// "E_MATCH_DEFENDER_BASE_REACH"
			//
			// run 태운 선수들과 구분하여 예외처리 개선
			if (E_PLAYER_POSITION.ePP_BATTER <= roleE && roleE <= E_PLAYER_POSITION.ePP_RUNNER_3B)
				gameMgr.OnJudgeRunnerOut(roleE, bOut);
			// ePP_NONE means there is no throwing error to record; otherwise the named defender's
			// per-turn error count goes up if the defense manager returns it.
			if (throwErrorPlayer != E_PLAYER_POSITION.ePP_NONE)
			{
				DefenseAI player = gameMgr.defenseAIMgr.GetDefensePlayer(throwErrorPlayer);
				// 타임 체크가 필요한 데이터가 아님. AI 카운트는 증가시켜야 한다.
				if (player != null)
				player.AddCurrentTurnErrorCount();
			}
		}

		/// <summary>
		/// 수비수 베이스 TAG
		/// </summary>
		public void OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut)
		{
			if (isDefenseControl == false)
				return;
			Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG);
			// A tag is accepted in either Control or Hold.
			if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.Hold)
			{
				Debug.LogWarning("SKIP : " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG + ", myturn:" + gameMgr.GetGameState());
				return;
			}
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG);
			writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)throwErrorPlayer);
			writer.Serialize(bOut);
			writer.SendPacketAx();
		}
		/// <summary>
		/// Handled the same way as a base reach: the role offset is restored, and only roles from
		/// the batter through the 3B runner are judged.
		/// </summary>
		public void Recv_E_MATCH_DEFENDER_BASE_TAG(PacketRead reader)
		{
			Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG);
			byte role = reader.ReadByte();
			E_PLAYER_POSITION roleE = E_PLAYER_POSITION.ePP_BATTER + role;
			E_PLAYER_POSITION throwErrorPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			bool bOut = reader.ReadBoolean();
			if (gameMgr.GetGameState() == StateType.ControlEnd)
				gameMgr.SetGameState(StateType.Control, true);	// "E_MATCH_DEFENDER_BASE_TAG"
			//
			// run 태운 선수들과 구분하여 예외처리 개선
			if (E_PLAYER_POSITION.ePP_BATTER <= roleE && roleE <= E_PLAYER_POSITION.ePP_RUNNER_3B)
				gameMgr.OnJudgeRunnerOut(roleE, bOut);
			if (throwErrorPlayer != E_PLAYER_POSITION.ePP_NONE)
			{
				DefenseAI player = gameMgr.defenseAIMgr.GetDefensePlayer(throwErrorPlayer);
				// 타임 체크가 필요한 데이터가 아님. AI 카운트는 증가시켜야 한다.
				if (player != null)
				player.AddCurrentTurnErrorCount();
			}
		}

		/// <summary>
		/// 달리기 선수 최대 리드 거리 전송.
		/// </summary>
		public void OnSend_N_MATCH_LEAD(float dist1B, float dist2B, float dist3B)
		{
            // Only the attacking side sends lead distances, with no state check and no log.
            if (isAttackControl == false)
				return;
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LEAD);
			writer.Serialize(dist1B);
			writer.Serialize(dist2B);
			writer.Serialize(dist3B);
			writer.SendPacketAx();
		}

		/// <summary>
		/// 달리기 선수 최대 리드 거리 받기.
		/// </summary>
		public void Recv_E_MATCH_LEAD(PacketRead reader)
		{
			// Three floats arrive in order for the 1B, 2B and 3B runners.
			float[] signalDist = new float[3];
			for (int i = 0; i < signalDist.Length; ++i)
			{
				signalDist[i] = reader.ReadFloat();
			}
			for (int i = 0; i < signalDist.Length; ++i)
			{
				// Index i picks its runner by offset from ePP_RUNNER_1B; a missing runner is
				// skipped.
				PlayerAIAttack aiAttack = Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
				if (aiAttack == null)
					continue;
				// A distance of zero or less leaves that runner's lead unchanged.
				if (0 < signalDist[i])
				{
					aiAttack.SetLeadPosition(signalDist[i]);
                }
            }
		}

		/// <summary>
		/// (초마다) (With.Security무관하게) 수비팀 현재 수비 폼 정보 업로드.
		/// </summary>
		public void OnSend_N_MATCH_SWITCH_DEFFORM()
		{
            // Only the defending side uploads its formation.
            if (isDefenseControl == false)
                return;
			Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM);
			// Only the formation id is sent.
			writer.Serialize(defenseTeam.defenseForm.formationId);
			writer.SendPacketAx();
		}

		/// <summary>
		/// 수비팀 (본인 제외) 현재 수비 폼 정보 수신하여 최신화.
		/// </summary>
		public void Recv_E_MATCH_SWITCH_DEFFORM(PacketRead reader)
		{
			Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM);
			// The received id replaces the local one before the formation is re-applied and the
			// form-shift display is refreshed.
			defenseTeam.defenseForm.formationId = reader.ReadInt32();
			gameMgr.AdjustDefenseFormation();
			gameMgr.gameInterface.OnRefreshFormShift();
		}

		/// <summary>
		/// 게임시간정지
		/// </summary>
		public void OnSend_N_MATCH_PAUSE(bool pause, bool bDecease = false)
		{
			// No control flag or state check applies here, so either side can send; bDecease is
			// written before the pause flag.
			Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_PAUSE);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PAUSE);
			writer.Serialize(bDecease);
			writer.Serialize(pause);
			writer.SendPacketAx();
		}
		public void Recv_E_MATCH_PAUSE(PacketRead reader)
		{
			Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_PAUSE);
			WaitingUI.Active(false);
			// 응답만 빠르게 돌리면, 공격팀이 예전 값을 서버에 다시 보낸다.
			// - 통합하여 돌리는게 아니라, 각각 확인한다.
			bool isMyPause = reader.ReadByte() > 0;
			// The reply layout differs from the request: two byte flags followed by two Int32
			// counts.
			bool isOtherPause = reader.ReadByte() > 0;
			int myPauseCount = reader.ReadInt32();
			int otherPauseCount = reader.ReadInt32();
			// -- //
			if (gameMgr.homeTeam.pauseCount != myPauseCount)
				myPauseCount = Mathf.Min(gameMgr.homeTeam.pauseCount - 1, myPauseCount);
			// When the server's count differs from the local one, the result is capped at one
			// below the local value. For example, local 3 and server 5 give Min(2, 5) = 2, while
			// local 3 and server 1 stay at 1.
			if (gameMgr.awayTeam.pauseCount != otherPauseCount)
				otherPauseCount = Mathf.Min(gameMgr.awayTeam.pauseCount - 1, otherPauseCount);
			// Counts are floored at 0; for example, local 0 and server 2 give Min(-1, 2) = -1,
			// which is stored as 0.
			gameMgr.homeTeam.pauseCount = Mathf.Max(0, myPauseCount);
			gameMgr.awayTeam.pauseCount = Mathf.Max(0, otherPauseCount);
			// The flags are swapped when the local team is away, so isMyPause describes the local
			// side; the counts are stored by home and away without swapping.
			gameInfo.isMyPause = gameMgr.awayTeam.isMyTeam ? isOtherPause : isMyPause;
			gameInfo.isOtherPause = gameMgr.awayTeam.isMyTeam ? isMyPause : isOtherPause;
			// -- //
			if (isMyPause || isOtherPause)
			{
				// The state is set to Pause only once, so repeated pause replies do not replay the
				// sound; this method never leaves Pause.
				if (gameMgr.GetGameState() != StateType.Pause)
				{
					gameMgr.SetGameState(StateType.Pause, true);
					gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
				}
			}
		}
	}
}
