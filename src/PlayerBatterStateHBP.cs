/*
 * Registers HBP_1 under "Situation"; on leaving that sub-machine, playerMgr's attacking situation
 * is reset with 0, 0 and false.
 */
using UnityEngine;

public class PlayerBatterStateHBP : PlayerStateMachineBase
{
	public PlayerBatterStateHBP()
	{
		m_szHashPath = "Situation";
		m_nStateMachineHash = Animator.StringToHash (m_szHashPath);
		AddHash ("HBP_1",true);
	}

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation (m_Player.playerRole ,0 ,0 ,false);
	}
}
