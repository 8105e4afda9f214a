/*
 * Advances a defender's base-covering actions each update and chooses which tag motion to use.
 * UpdateBaseStep compares the manager's current time with MotionStartTime and ReachTime. It sets
 * the Run and Stop flags and fires animator triggers, then either starts a tag through the manager
 * or falls back to a delay wait. The Stop flag, checked before each animator call, keeps those
 * calls from repeating while it stays true. Set_TagType aims at the base a runner would come from,
 * classifies that direction from the player's foot position, and maps it to a TAG_MOTION_TYPE.
 */
using UnityEngine;
using Match;

public partial class DefenseAI : PlayerAI
{
    /// <summary>
    /// ベースタッチ　ステップ更新
    /// </summary>
    private void UpdateBaseStep() {
        if (CurAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG) {
            // On the first update past MotionStartTime the defender stops running; StopRunType 1
            // is set before the StopRun trigger fires.
            if (m_Manager.CurTime > MotionStartTime) {
                if (this.GetValueDelegate(DefenseValueType.Stop) == false) {
                    AddValueDelegate(DefenseValueType.Run, true);
                    AddValueDelegate(DefenseValueType.Stop, true);
                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false);
                }
            }
            // A tag is tried only once Stop has been set by the step above, so it cannot happen
            // before the stop-run motion has started.
            if (m_Manager.CurTime > ReachTime) {
                if (this.GetValueDelegate(DefenseValueType.Stop) == true) {
                    // タッチ
                    if (m_Manager.SetupTag(this) == false) {
                        // When SetupTag returns false the defender waits instead, with the time
                        // given as one second after now, e.g. CurTime 10.0 gives 11.0.
                        SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Vector3.zero, 1.0f + m_Manager.CurTime);
                    }
                }
            }
        } else if (CurAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP) {
            if (m_Manager.CurTime > MotionStartTime) {
                if (this.GetValueDelegate(DefenseValueType.Stop) == false) {
                    AddValueDelegate(DefenseValueType.Run, true);
                    AddValueDelegate(DefenseValueType.Stop, true);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.TouchBase.ToString(), true);
                }
            }
        } else if (CurAction == DEFENSE_ACTION.eDR_BASE_STEP) {
            // Unlike the other two branches this one waits for ReachTime, not MotionStartTime, and
            // sets only Stop; TouchBaseType is set to 3 before the TouchBase trigger fires.
            if (m_Manager.CurTime > ReachTime) {
                if (this.GetValueDelegate(DefenseValueType.Stop) == false) {
                    AddValueDelegate(DefenseValueType.Stop, true);
                    m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TouchBaseType.ToString(), 3);
                    m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.TouchBase.ToString(), true);
                }
            }
        } else {
            // 無処理
        }
    }

    /// <summary>
    /// タグの動き種類を判別
    /// </summary>
    private void Set_TagType() {

        // 遷移先基点
        Vector3 baseTargetPos = Vector3.zero;

        // 対象塁へ向かうランナー
        PlayerAIAttack aiAttack = m_Manager.playerMgr.runnerMgr.GetRunner(m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase((int)this.ActionBase));
        // Holds the run state of the runner heading to the covered base, read only when that
        // runner exists.
        E_RUN_STATE preState;

        // main処理
        this.TagType = TAG_MOTION_TYPE.TAG_1;

        // Each base targets the base before it on the running path (first faces home, second faces
        // first, third faces second). When that runner is in the matching Return state, the next
        // base is targeted instead, e.g. Base1 with Return1B targets Base_2. Home has no runner
        // check, and any other ActionBase returns with TagType left at TAG_1.
        switch (ActionBase) {
            case DEFENSE_ACTION_BASE.Base1:
                baseTargetPos = Utility.GetBasePos(BaseType.Base_H);
                if (aiAttack != null) {
                    preState = aiAttack.m_Player.runState;
                    if (preState == E_RUN_STATE.Return1B) {
                        // 戻って来たランナーが居る場合
                        baseTargetPos = Utility.GetBasePos(BaseType.Base_2);
                    }
                }
                break;
            case DEFENSE_ACTION_BASE.Base2:
                baseTargetPos = Utility.GetBasePos(BaseType.Base_1);
                if (aiAttack != null)
                {
                    preState = aiAttack.m_Player.runState;
                    if (preState == E_RUN_STATE.Return2B) {
                        baseTargetPos = Utility.GetBasePos(BaseType.Base_3);
                    }
                }
                break;
            case DEFENSE_ACTION_BASE.Base3:
                baseTargetPos = Utility.GetBasePos(BaseType.Base_2);
                if (aiAttack != null) {
                    preState = aiAttack.m_Player.runState;
                    if (preState == E_RUN_STATE.Return3B) {
                        baseTargetPos = Utility.GetBasePos(BaseType.Base_H);
                    }
                }
                break;
            case DEFENSE_ACTION_BASE.BaseH:
                baseTargetPos = Utility.GetBasePos(BaseType.Base_3);
                break;
            default:
                return;
        }

        // 捕球位置からの角度
        BALL_CATCH_DIRECTION direction = Is_Forehand_Or_BackHand_Or_Front_Or_Back_Angle(baseTargetPos - m_Player.GetFootStepPos_YZero(), 80f);

        // 捕球位置から考えたタグタイプ
        switch (direction) {
            // A direction not listed here keeps the TAG_1 default set earlier.
            case BALL_CATCH_DIRECTION.Front:
                this.TagType = TAG_MOTION_TYPE.TAG_1;
                break;
            case BALL_CATCH_DIRECTION.ForeHand:
                this.TagType = TAG_MOTION_TYPE.TAG_4;
                break;
            case BALL_CATCH_DIRECTION.BackHand:
                this.TagType = TAG_MOTION_TYPE.TAG_5;
                break;
            case BALL_CATCH_DIRECTION.Back:
                this.TagType = TAG_MOTION_TYPE.TAG_6;
                break;
        }

        // 待っている時間
        if (m_Player.parameter.GetParameterINT(E_DEF_ANIMATOR_PARAM.TagCatchWaitType.ToString()) == 4) {
            this.TagType = TAG_MOTION_TYPE.TAG_4;
        }
    }
}
