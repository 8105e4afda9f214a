/*
 * Drives a player through the BB_1 state of the "Situation" animator sub-machine, copying the
 * animator's root position onto the player on every move. When BB_1 ends, both bat parts are
 * hidden and a linear move with moveTime 8 starts toward base 1's position. Leaving the
 * sub-machine resets the attacking situation through playerMgr.
 */
using UnityEngine;

public class PlayerBatterStateBB : PlayerStateMachineBase
{
	int BB_1;

	public PlayerBatterStateBB()
	{
		m_szHashPath = "Situation";
		m_nStateMachineHash = Animator.StringToHash (m_szHashPath);
		// The hash AddHash returns is kept so the callbacks can match it against
		// stateInfo.fullPathHash.
		BB_1 = AddHash ("BB_1", true);
	}

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation (m_Player.playerRole ,0 ,0 ,false);
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_Player == null)
			return;

		if (BB_1 == stateInfo.fullPathHash)
		{
			m_Player.parts.ActiveParts ( PartsType.Atk ,PlayerEquipParts.batL ,false );
			m_Player.parts.ActiveParts ( PartsType.Atk ,PlayerEquipParts.batR ,false );

			// The root position is applied first because the linear move below takes GetPosition
			// as its start point.
			m_Player.SetPosition (animator.rootPosition, true, false);
			m_Player.aiAttack.moveTime = 8f;
			m_Player.aiAttack.SetLinearMoveAny (m_Player.GetPosition(), Match.Utility.GetBasePos(1));
		}
	}

	public override void OnStateMove (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_Player == null) {
			animator.transform.position = animator.rootPosition;
			return;
		}

		if(BB_1 == stateInfo.fullPathHash){
			m_Player.SetPosition (animator.rootPosition, true, false);
		}
	}
}
