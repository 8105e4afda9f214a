/*
 * Each of HR1B, HR2B and HR3B, on entering the "Situation" sub-machine, looks up the player's
 * PlayerBatterStateHR and calls SetPosition for base 1, 2 or 3. It then switches to the matching
 * HomeRun_base camera and writes a detail value to the nSituationDetailType attacker parameter.
 * PlayerBatterStateHR holds the useCoach and isTurnAround flags these behaviours share. HR1B sets
 * isTurnAround and HR3B reads it, so HR3B sees the flag only after HR1B has been entered.
 */
using UnityEngine;

public class PlayerBatterStateHR : PlayerStateMachineBase
{
	public bool useCoach = false;
	public bool isTurnAround = false;

	public PlayerBatterStateHR()
	{
		m_szHashPath = "Situation";
		m_nStateMachineHash = Animator.StringToHash (m_szHashPath);
	}

	public void SetPosition(int nBase)
	{
		if (m_Player == null) {
			return;
		}

		// Euler of the zero vector is the identity rotation, so any earlier turn is undone before
		// the player is placed on the base.
		m_Player.playerObject.transform.rotation = Quaternion.Euler (Vector3.zero);
		m_Player.SetPosition (Match.Utility.GetBasePos (nBase), false, false);
	}
}

public class PlayerBatterStateHR1B : PlayerStateMachineBase
{
	public PlayerBatterStateHR1B()
	{
		m_szHashPath = "Situation";
		m_nStateMachineHash = Animator.StringToHash (m_szHashPath);

		AddHash ("HR_1",true);
		AddHash ("HR_1_Up01", true);
		AddHash ("HR_1_Up02", true);
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null) {
			return;
		}

		// With no PlayerBatterStateHR found, entry changes nothing: no position, camera or
		// parameter update.
		PlayerBatterStateHR hit = m_Player.FindStateMachine<PlayerBatterStateHR> ("Situation");
		if (hit == null) {
			return;
		}

		int playerScore = 0;
		int rivalScore = 0;
		if (m_Player.isHomeTeam) {
			playerScore = Match.Instance.gameMgr.gameInfo.homeScore;
		} else {
			playerScore = Match.Instance.gameMgr.gameInfo.awayScore;
		}
		if (m_Player.isHomeTeam) {
			rivalScore = Match.Instance.gameMgr.gameInfo.awayScore;
		} else {
			rivalScore = Match.Instance.gameMgr.gameInfo.homeScore;
		}
		// addScore is the runner count plus one, e.g. 2 runners give 3.
		int addScore = Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount + 1;

		// The flag is set when the team is tied or behind and addScore puts it ahead: own 2, rival
		// 4, addScore 3 gives 2 <= 4 and 5 > 4; own 5 against rival 4 does not.
		if (playerScore <= rivalScore && playerScore + addScore > rivalScore) {
			// 向きを背後に、、
			hit.isTurnAround = true;
		}

		// プレイヤーのアニメーション調整
		hit.SetPosition(1);

		// カメラ視線切り替え
		Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base1);

		int detail = 0;
		// Even odds between detail 1 and detail 2.
		if (Match.Utility.CheckRandomPer100(50f)) {
			detail = 1;
		} else {
			detail = 2;
		}

		m_Player.parameter.SetParameterINT( E_PARAMETER_ATTACKER.nSituationDetailType.ToString() ,detail );
	}
}

public class PlayerBatterStateHR2B : PlayerStateMachineBase
{
	public PlayerBatterStateHR2B()
	{
		m_szHashPath = "Situation";
		m_nStateMachineHash = Animator.StringToHash (m_szHashPath);

		AddHash ("HR_2_Up01",true);
		AddHash ("HR_2",true);
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null) {
			return;
		}

		PlayerBatterStateHR hit = m_Player.FindStateMachine<PlayerBatterStateHR> ("Situation");

		if (hit == null) {
			return;
		}

		hit.SetPosition(2);

		Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base2);

		int detail = 0;
		if (Match.Utility.CheckRandomPer100(50f)) {
			detail = 1;
		} else {
			detail = 2;
		}
		m_Player.parameter.SetParameterINT( E_PARAMETER_ATTACKER.nSituationDetailType.ToString() ,detail );
	}
}

public class PlayerBatterStateHR3B : PlayerStateMachineBase
{
	public PlayerBatterStateHR3B()
	{
		m_szHashPath = "Situation";
		m_nStateMachineHash = Animator.StringToHash (m_szHashPath);

		AddHash ("HR_3_Up01",true);
		AddHash ("HR_3",true);
		AddHash ("HR_3_Up02", true);
		AddHash ("HR_3_Up03", true);
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null) {
			return;
		}

		PlayerBatterStateHR hit = m_Player.FindStateMachine<PlayerBatterStateHR> ("Situation");

		if (hit == null) {
			return;
		}

		hit.SetPosition(3);

		Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base3);

		int detail = 0;
		// useCoach is checked first and picks 2 or 3; otherwise isTurnAround picks 1 or 4 at even
		// odds; with neither flag, detail is always 1.
		if (hit.useCoach) {
			if (Match.Utility.CheckRandomPer100(50f)) {
				detail = 2;
			} else {
				detail = 3;
			}
		} else if (hit.isTurnAround) {
			if (Match.Utility.CheckRandomPer100(50f)) {
				detail = 1;
			} else {
				detail = 4;
			}
		}
		else {
			detail = 1;
		}

		m_Player.parameter.SetParameterINT( E_PARAMETER_ATTACKER.nSituationDetailType.ToString() ,detail );
	}
}
