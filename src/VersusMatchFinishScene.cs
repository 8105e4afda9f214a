/*
 * Scene state entered when a versus match ends. It sends an exit match status, shows a waiting
 * indicator and locks the game result packet until the state is left.
 */
using UnityEngine;

/// <summary>
/// 대전 종료 상태
/// </summary>
public class VersusMatchFinishScene : VersusSubScene {
    private bool isBreakTime;

    public VersusMatchFinishScene(VersusScene root)
        : base(root, Type.MatchFinish) {
    }

    public override void Enter() {
        base.Enter();

        sceneProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.Exit);

        WaitingUI.Active(true);
        Packet.Lock(PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
    }

    public override void Exit() {
        // Undoes Enter in reverse order.
        Packet.Unlock(PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);

        WaitingUI.Active(false);

        base.Exit();
    }

    public override bool OnBack() {
        return true;
    }
}
