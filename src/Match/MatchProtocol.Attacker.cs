/*
 * Handles the batting side of a networked match. Incoming swing packets are read field by field
 * into gameInfo, and on a hit they build the ball and assign every fielder's action through
 * defenseAIMgr. The class also sends hit results, runner base touches and forced base moves, and
 * applies the matching received packets. Each sender returns early unless this client holds attack
 * or defense control, and some also require a particular game state. Each receiver reads fields in
 * the same order and width the sender wrote them, because the reader is sequential.
 */
using UnityEngine;

namespace Match
{
    // 매칭 관련 패킷 핸들러
    public partial class MatchProtocol
    {
        /// <summary>
        /// The layout is fixed: hit data, then swing data, then the catch plan, then nine actions,
        /// nine times and the slice fields. A field added or moved anywhere shifts every value read
        /// after it.
        /// </summary>
        public void Recv_E_MATCH_SWING(PacketRead reader)
        {
            // 스윙 결과 수신
            Debug.Log(Misc.kr("반수신: ") + PROTOCOL_TYPE_AX.E_MATCH_SWING);

            // 1. 스윙 결과 정보
            // 위치 정보
            var hitX = reader.ReadFloat();
            var hitY = reader.ReadFloat();
            var hitZ = reader.ReadFloat();
            // The three floats must come in x, y, z order.
            gameInfo.hitPos = new Vector3(hitX, hitY, hitZ);
            gameInfo.LHValue = reader.ReadFloat(); // 발사각
            gameInfo.LRValue = reader.ReadFloat(); // 회전각
            gameInfo.hitForce = reader.ReadFloat(); // 초기구속
            // The second component of this Vector2 holds the Z coordinate, so it describes a point
            // on the ground plane rather than a screen x/y.
            var impactX = reader.ReadFloat();
            var impactZ = reader.ReadFloat();
            gameInfo.hitIndicatorPos = new Vector2(impactX, impactZ);

            // 스윙 관련 정보
            gameInfo.swingType = (SwingType)reader.ReadByte();
            // The widths are mixed, with a float followed by two bytes, so each read must match
            // the width the sender wrote.
            gameInfo.errorLRDegeree = reader.ReadFloat();
            gameInfo.errorLHDegeree = reader.ReadByte();
            gameInfo.errorPower = reader.ReadByte();
            gameInfo.hitResult = (HitResult)reader.ReadByte();

            // 2. 수비 선수 조작
            // 수비 응수 정보
            gameMgr.defenseAIMgr.HitBallCatchType = (HITBALL_CATCH_TYPE)reader.ReadByte();
            var catchPlayerPos = (E_PLAYER_POSITION)reader.ReadByte();
            var catchAction = (DEFENSE_ACTION)reader.ReadByte();
            var catchTargetTime = reader.ReadFloat();
            var catchErrorPlayerPos = (E_PLAYER_POSITION)reader.ReadByte();
            var catchErrorAction = (DEFENSE_ACTION)reader.ReadByte();
            var catchErrorTargetTime = reader.ReadFloat();
            var fumblePlayer = (E_PLAYER_POSITION)reader.ReadByte();
            // Index i in both buffers belongs to the fielder at E_PLAYER_POSITION i + 1, as the
            // assignment loop below shows.
            var actionBuf = new DEFENSE_ACTION[9];
            var timeBuf = new float[9];

            // 수비 대상
            for (int i = 0, n = 0; i < 9; ++i, ++n)
            {
                if (n >= actionBuf.Length)
                    break;
                actionBuf[n] = (DEFENSE_ACTION)reader.ReadByte();
            }

            // 야수 소요 시간
            for (int i = 0, n = 0; i < 9; ++i, ++n)
            {
                if (n >= timeBuf.Length)
                    break;
                timeBuf[n] = reader.ReadFloat();
            }

            gameInfo.hitSlice = reader.ReadBoolean();
            gameInfo.sliceAngle = reader.ReadFloat();
            gameInfo.slicePoint = reader.ReadFloat();

            // isSwing is set for every result, including a miss or a hit-by-pitch.
            gameInfo.isSwing = true;
            if (gameInfo.isBuntReady)
            {
                // 번트 스윙이 아니면 번트 자세를 푼다.
                if (gameInfo.swingType < SwingType.BuntOut || SwingType.BuntFoul < gameInfo.swingType)
                {
                    gameInterface.OnReleaseBunt(gameInfo.buntType, true);
                    gameInfo.aiBunt = false;
                }
            }
            else
            {
                gameInfo.aiSwing = true;
            }

            // A hit-by-pitch is never counted as a hit, even if IsHit accepts the swing type.
            gameInfo.isHitByPitch = gameInfo.hitResult == HitResult.HitByPitch;
            gameInfo.isHit = gameInfo.IsHit(gameInfo.swingType) && !gameInfo.isHitByPitch;

            // The defense AI is stopped and its clock is zeroed before any new action is set, so
            // actions assigned below start from time 0.
            gameMgr.defenseAIMgr.Play = false;
            gameMgr.defenseAIMgr.CurTime = 0f; // 시간 리셋

            // All ball and fielder setup happens only on a hit. For other results the method only
            // reaches the OnBunt or OnSwing dispatch at the end.
            if (gameInfo.isHit)
            {
                // 공 치기
                gameMgr.ballMgr.MakeHitBall(
                    gameInfo.hitPos,
                    gameInfo.LHValue,
                    gameInfo.LRValue,
                    gameInfo.hitForce,
                    gameInfo.hitSlice,
                    gameInfo.sliceAngle,
                    gameInfo.slicePoint);
                // isFoul is decided right after the ball is made, and it chooses between the last
                // two branches below.
                gameInfo.isFoul = playerMgr.CheckFoulBall(-1);

                // 2-2. AI 수비 동작 설정
                for (int i = 0; i < 9; ++i)
                {
                    // For example, if catchPlayerPos has value 6, it matches at i = 5 and uses
                    // actionBuf[5] and timeBuf[5].
                    if ((int)catchPlayerPos == i + 1)
                    {
                        // 잡으러 가는 애는 바로 잡으러 감
                        if (actionBuf[i] == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING)
                        {
                            gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)(i + 1))
                                .SetAction(actionBuf[i]
                                    , Vector3.zero
                                    , timeBuf[i]
                                    , DEFENSE_ACTION.eDR_NONE
                                );
                        }
                        continue;
                    }

                    if ((int)catchErrorPlayerPos == i + 1)
                        continue;

                    gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)(i + 1))
                        .SetAction(actionBuf[i]
                            , Vector3.zero
                            , timeBuf[i]
                            , DEFENSE_ACTION.eDR_NONE
                        );
                }

                // 2-3. 조종 대상 선수
                if (catchErrorPlayerPos != E_PLAYER_POSITION.ePP_NONE)
                {
                    // 실책 수비 설정
                    gameMgr.defenseAIMgr.CatchPlayerPosition = catchPlayerPos;
                    gameMgr.defenseAIMgr.CatchTargetTime = catchTargetTime;
                    gameMgr.defenseAIMgr.CatchErrorPlayerPosition = catchErrorPlayerPos;
                    gameMgr.defenseAIMgr.CatchErrorTargetTime = catchErrorTargetTime;
                    gameMgr.defenseAIMgr.FumblePlayer = fumblePlayer;
                    gameMgr.defenseAIMgr.Receive_Error_DefenseSenario(catchAction, catchErrorAction);
                    gameMgr.ballMgr.ResetPhysics();
                }
                else if (catchPlayerPos != E_PLAYER_POSITION.ePP_NONE)
                {
                    // 인간수비 동작 설정
                    gameMgr.defenseAIMgr.CatchPlayerPosition = catchPlayerPos;
                    gameMgr.defenseAIMgr.CatchTargetTime = catchTargetTime;
                    var defenseAi = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition);

                    // 2-4. 수비 판단
                    if (defenseAi != null)
                    {
                        // For a fence catch made before the ball arrives, the target time is the
                        // fielder's ReachTime plus a decision delay. That delay comes from the
                        // defense status, scaled by the position status times 0.01 (so a position
                        // value of 100 gives 1.0), combined with the table's FENCEPLAY_DELAY_MIN
                        // and MAX.
                        if (catchAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
                        {
                            // 판단시간 설정
                            var curStatus =
                                defenseAi.m_Player.playerStatus.CalcBaseStatus(
                                    defenseAi.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense),
                                    0f, defenseAi.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) * 0.01f);
                            var fDecisionTime = Utility.CalcStatus(
                                AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MIN),
                                AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MAX),
                                curStatus);
                            var fCatchTargetTime = defenseAi.ReachTime + fDecisionTime;
                            // ForceNextAction receives both the computed reach-plus-delay time and
                            // the manager's CatchTargetTime from the packet.
                            defenseAi.ForceNextAction(DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL
                                , gameMgr.defenseAIMgr.BallCatchTargetPosition
                                , fCatchTargetTime
                                , gameMgr.defenseAIMgr.CatchTargetTime
                                , DEFENSE_ACTION_BASE.None
                            );
                        }
                        else
                        {
                            // 타격후 인간수비 설정
                            defenseAi.SetAction(catchAction
                                , gameMgr.defenseAIMgr.BallCatchTargetPosition
                                , gameMgr.defenseAIMgr.CatchTargetTime
                                , DEFENSE_ACTION.eDR_NONE
                            );
                        }
                    }

                    // This runs even when no defender was found for the catch position.
                    gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect(true);
                    gameMgr.ballMgr.ResetPhysics();
                }
                else if (!gameInfo.isFoul)
                {
                    // 베이스 커버 선수를 선정한다.
                    DefenseAIUtility.SelectBaseCoverPlayer(gameMgr.ballMgr.ballPhysics);
                }
                else
                {
                    gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect(true);
                    gameMgr.ballMgr.ResetPhysics();
                }
            }

            // The bunt-or-swing dispatch runs for every result, hit or not, using the bunt-ready
            // flag read before this packet changed anything.
            if (gameInfo.isBuntReady)
                // 번트 결과
                gameMgr.OnBunt();
            else
                // 스윙 결과
                gameMgr.OnSwing();
        }

        /// <summary>
        /// Only the client with attack control sends this, and the payload is the single hitResult
        /// byte.
        /// </summary>
        public void OnSend_N_MATCH_HIT()
        {
            // 타격 결과 전송
            if (!isAttackControl) return;

            Debug.Log(Misc.kr("발신: ") + PROTOCOL_TYPE_AX.N_MATCH_HIT);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_HIT);
            writer.Serialize((byte)gameInfo.hitResult);
            writer.SendPacketAx();
        }

        /// <summary>
        /// The payload is not read. Receiving the packet only marks the attacker's throw phase as
        /// ended.
        /// </summary>
        public void Recv_E_MATCH_HIT(PacketRead reader)
        {
            // 타격 결과 수신
            Debug.Log(Misc.kr("반수신: ") + PROTOCOL_TYPE_AX.E_MATCH_HIT);
            gameInfo.isAttackThrowEnd = true;
        }

        /// <summary>
        /// Only the defense-control client sends this, and only while the state is Control.
        /// </summary>
        public void OnSend_N_MATCH_ATTACKER_BASE_REACH(Player player)
        {
            // 공격수 베이스 터치
            if (!isDefenseControl) return;

            Debug.Log(Misc.kr("발신: ") + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);
            if (gameMgr.GetGameState() != StateType.Control)
            {
                Debug.LogWarning(Misc.kr("공격수 베이스 터치 전송할 수 없는 게임 상태 ") + gameMgr.GetGameState());
                return;
            }

            var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);
            // The role goes out as a byte offset from ePP_BATTER, so the batter sends 0. The
            // receiver adds the offset back.
            writer.Serialize((byte)(player.playerRole - E_PLAYER_POSITION.ePP_BATTER));
            writer.Serialize((byte)player.runState);
            writer.Serialize((byte)player.aiAttack.currentBase);
            writer.SendPacketAx();
        }

        public void Recv_E_MATCH_ATTACKER_BASE_REACH(PacketRead reader)
        {
            // 공격수 베이스 터치
            Debug.Log(Misc.kr("반수신: ") + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH);
            var roleOffset = reader.ReadByte();

            // 이 타이밍에 수비수 홈런때문에 ControlEnd로 변경된 경우 Control로 변경해준다.
            if (gameMgr.GetGameState() == StateType.ControlEnd)
                gameMgr.SetGameState(StateType.Control);

            // For example, an offset of 2 becomes ePP_BATTER + 2.
            var pos = E_PLAYER_POSITION.ePP_BATTER + roleOffset; // 선수 포지션
            var player = gameMgr.playerMgr.GetPlayer(pos);
            // If the player is unknown, the method returns before the run-state byte is read.
            if (player == null) return;

            if (player.aiAttack != null)
            {
                var state = (E_RUN_STATE)reader.ReadByte();
                // Running toward a base and returning to it give the same safe base, and home
                // counts as 4. Any other state leaves safeBase unchanged.
                switch (state)
                {
                    case E_RUN_STATE.RunTo1B:
                        player.aiAttack.safeBase = 1;
                        break;
                    case E_RUN_STATE.RunTo2B:
                        player.aiAttack.safeBase = 2;
                        break;
                    case E_RUN_STATE.RunTo3B:
                        player.aiAttack.safeBase = 3;
                        break;
                    case E_RUN_STATE.RunToH:
                        player.aiAttack.safeBase = 4;
                        break;
                    case E_RUN_STATE.Return1B:
                        player.aiAttack.safeBase = 1;
                        break;
                    case E_RUN_STATE.Return2B:
                        player.aiAttack.safeBase = 2;
                        break;
                    case E_RUN_STATE.Return3B:
                        player.aiAttack.safeBase = 3;
                        break;
                }

                // The player is placed on the safe base whether or not safeBase changed.
                player.SetPosition(Utility.GetBasePos(player.aiAttack.safeBase));
            }
        }

        /// <summary>
        /// Only the attack-control client sends this, and only in the Control or Throw state. The
        /// payload is the role offset, the run state and the runner's current position as three
        /// floats.
        /// </summary>
        public void OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(E_PLAYER_POSITION role, E_RUN_STATE runState)
        {
            // 공격수 베이스 강제이동
            if (!isAttackControl) return;

            Debug.Log(Misc.kr("발신: ") + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE);
            if (gameMgr.GetGameState() != StateType.Control &&
                gameMgr.GetGameState() != StateType.Throw)
            {
                Debug.LogWarning(Misc.kr("공격수 베이스 강제이동 전송할 수 없는 게임 상태 ") + gameMgr.GetGameState());
                return;
            }

            var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE);
            writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
            writer.Serialize((byte)runState); // 뛰던 상태
            var player = playerMgr.GetPlayer(role);
            var pos = player.GetPosition();
            writer.Serialize(pos.x);
            writer.Serialize(pos.y);
            writer.Serialize(pos.z);
            writer.SendPacketAx();
        }

        public void Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(PacketRead reader)
        {
            // 공격수 베이스 강제이동
            Debug.Log(Misc.kr("반수신: ") + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE);

            // 이 타이밍에 수비수 홈런때문에 ControlEnd로 변경된 경우 Control로 변경해준다.
            if (gameMgr.GetGameState() == StateType.ControlEnd)
                gameMgr.SetGameState(StateType.Control);

            var roleOffset = reader.ReadByte();
            var role = E_PLAYER_POSITION.ePP_BATTER + roleOffset;
            var runState = (E_RUN_STATE)reader.ReadByte(); // 뛰던 상태
            // C# evaluates arguments left to right, so the three reads fill x, y and z in the
            // order they were written.
            var pos = new Vector3(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat());

            var runner = gameMgr.playerMgr.runnerMgr.GetRunner(role);
            if (runner != null)
            {
                // RunTo1B and every state not listed leave targetBase at 0, and then nothing is
                // applied.
                var targetBase = 0;
                switch (runState)
                {
                    case E_RUN_STATE.RunTo2B:
                        targetBase = 2;
                        break;
                    case E_RUN_STATE.RunTo3B:
                        targetBase = 3;
                        break;
                    case E_RUN_STATE.RunToH:
                        targetBase = 4;
                        break;
                    case E_RUN_STATE.Return1B:
                        targetBase = 1;
                        break;
                    case E_RUN_STATE.Return2B:
                        targetBase = 2;
                        break;
                    case E_RUN_STATE.Return3B:
                        targetBase = 3;
                        break;
                }

                if (targetBase != 0)
                {
                    // The runner is first placed at the sender's position, and then its base run
                    // toward targetBase is set.
                    runner.SetPlayerPosition(pos, false);
                    gameMgr.playerMgr.runnerMgr.SetBaseRun_Network(role, targetBase);
                }
            }
        }
    }
}
