/*
 * Handles the end of a defender's special catch: on entry it attaches the ball to a hand, points
 * the game camera at the player, and for some clips turns the player toward the world origin. The
 * hand, and whether to turn, are chosen by matching the running clip's fullPathHash against hashes
 * built once in the constructor. It may also reserve a return to the dugout once three outs are
 * recorded. Root motion goes through Match.Utility.Move_PlayerPos_Check_Outside with the root
 * rotation copied over. On leaving the sub-state machine, a player found off the floor is pulled
 * back toward the origin.
 */
using UnityEngine;

/// <summary>
/// 플레이어 수비 특수 잡힘 종료 상태
/// </summary>
public class PlayerDefenderStateSpecialCatchEnd : PlayerStateMachineBase
{
    // 애니메이션 해시
    private int BackStep;
    private int LineDrive1;
    private int LineDrive2;
    private int LineDrive3;
    private int LineDrive4;
    private int LineDrive5;
    private int LineDrive6;
    private int DoubleStep1;
    private int DoubleStep5;
    private int Sliding1;

    public PlayerDefenderStateSpecialCatchEnd()
    {
        m_szHashPath = "/State/__DEFENSE/Special_Catch_End";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        BackStep = Animator.StringToHash(GetHashPath("Backstep5"));
        LineDrive1 = Animator.StringToHash(GetHashPath("LineDrive_1"));
        LineDrive2 = Animator.StringToHash(GetHashPath("LineDrive_2F"));
        LineDrive3 = Animator.StringToHash(GetHashPath("LineDrive_3"));
        LineDrive4 = Animator.StringToHash(GetHashPath("LineDrive_4F"));
        LineDrive5 = Animator.StringToHash(GetHashPath("LineDrive_5B"));
        LineDrive6 = Animator.StringToHash(GetHashPath("LineDrive_6"));
        DoubleStep1 = Animator.StringToHash(GetHashPath("DoubleStep1"));
        DoubleStep5 = Animator.StringToHash(GetHashPath("DoubleStep5"));
        Sliding1 = Animator.StringToHash(GetHashPath("Sliding_Catch2"));
    }

    /// <summary>
    /// 상태 진입
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        if (m_Player.playerObject == null || m_Player.aiDefense == null)
            return;

        // The LineDrive_4F, both double-step and the sliding-catch clips put the ball in the
        // throwing hand; every other clip, including the remaining line drives and the back step,
        // puts it in the glove.
        if (stateInfo.fullPathHash == LineDrive4 || stateInfo.fullPathHash == DoubleStep1 || stateInfo.fullPathHash == DoubleStep5 || stateInfo.fullPathHash == Sliding1)
            m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerThrowHand);
        else
            m_Player.aiDefense.ballMgr.CatchTheBall(m_Player.playerGlove);

        Match.Instance.gameMgr.gameCamera.SetTarget(m_Player.playerObject, false);

        m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);

        // The back step and all six line-drive clips are excluded, so only the remaining clips
        // turn, from the current forward to face the origin over 0.3.
        if (stateInfo.fullPathHash != BackStep && stateInfo.fullPathHash != LineDrive1 && stateInfo.fullPathHash != LineDrive2 && stateInfo.fullPathHash != LineDrive3
            && stateInfo.fullPathHash != LineDrive4 && stateInfo.fullPathHash != LineDrive5 && stateInfo.fullPathHash != LineDrive6)
        {
            m_Player.aiDefense.Rotator.SetRotate(Quaternion.LookRotation(m_Player.playerObject.transform.forward), Quaternion.LookRotation(Vector3.zero - m_Player.GetPosition()), 0.3f);
        }

        // A catch type above 6 returns here; otherwise, with three or more outs, the defender
        // reserves the go-to-dugout action after a random delay.
        if ((int)Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.HitBallCatchType > 6)
            return;

        // out 라인이 3개 이상이 되었을 경우
        if (Singleton<GameGlobal>.Inst.gameMgr.gameInfo.outCount >= 3)
            m_Player.aiDefense.ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT, true);
    }

    /// <summary>
    /// 상태 머신 종료
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateMachinePathHash"></param>
    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        Vector3 Pos = Vector3.zero;
        if (m_Player != null)
        {
            // The correction runs only when the floor check fails, and it starts from whatever
            // position that check wrote to Pos.
            if (!Match.Utility.IsFloor_NotCheckFromSky(m_Player.GetPosition(), out Pos))
            {
                Pos.y = 0.0f;
                // NewPos keeps Pos's horizontal direction but sits 0.5 closer to the origin: Pos
                // (30, y, 40) becomes (30, 0, 40), distance 50, so NewPos = 49.5 × (0.6, 0, 0.8) =
                // (29.7, 0, 39.6).
                Vector3 NewPos = (Vector3.Distance(Vector3.zero, Pos) - 0.5f) * Vector3.Normalize(Pos);

                m_Player.SetPosition(NewPos);
            }
        }
    }

    /// <summary>
    /// 상태 갱신
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With no player bound, the base update is skipped entirely.
        if (m_Player == null)
            return;

        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    /// <summary>
    /// 이동 처리
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Without a player or defense AI, the animator's own object simply takes the root
        // position, with no placement check and no rotation.
        if (m_Player != null && m_Player.aiDefense != null)
        {
            Match.Utility.Move_PlayerPos_Check_Outside(animator.rootPosition, m_Player);
            m_Player.playerObject.transform.rotation = animator.rootRotation;
        }
        else
            animator.gameObject.transform.position = animator.rootPosition;
    }
}
