using UnityEngine;
using Match;

/// <summary>
/// The runners' running: who is forced, where each is sent on a hit, a catch, a throw or a
/// pick-off, and the dust each kicks up.
/// </summary>
public partial class AttackAIManager
{
	private const string RUN_EFFECT = "RunEffect";
	private const string SLIDE_EFFECT = "SlideEffect";

	/// <summary>
	/// Sends a runner to nTargetBase: on from the base he last touched when it lies ahead, back to
	/// it otherwise. bFix keeps the target as given instead of one base at a time, bRestart starts
	/// the run again when he is already running, bNetwork marks an order from the other client
	/// (his own AI then takes no further base).
	/// </summary>
	public void SetBaseRun(E_PLAYER_POSITION ePosition, int nTargetBase, bool bFix = false, bool bRestart = false, bool bNetwork = false)
	{
		PlayerAIAttack runner = GetRunner(ePosition);
		if (runner == null || runner.isOut)
			return;

		if (bNetwork)
			runner.isCheckRun = false;

		bool bBack = nTargetBase <= runner.currentBase;
		// A runner turning round starts his run again from where he stands.
		bool bTurn = runner.isBack != bBack;
		if (bBack)
		{
			runner.SetRunDirection(false);
			runner.SetTargetBase(runner.currentBase, true);
			runner.SetNextBase(runner.currentBase);
		}
		else
		{
			runner.SetRunDirection(true);
			runner.SetTargetBase(nTargetBase, bFix);
			SetAheadBase(ePosition, runner.targetBase);
		}

		runner.SetActionStatus(AttackStatus.run, bRestart || bTurn);
	}

	/// <summary> A base run ordered by the other client: fixed target, started at once. </summary>
	public void SetBaseRun_Network(E_PLAYER_POSITION ePosition, int nTargetBase)
	{
		SetBaseRun(ePosition, nTargetBase, true, true, true);
	}

	/// <summary>
	/// Where a runner stands: bOnBase, on base nBase (it is the base he heads for until he leaves);
	/// otherwise he has left nBase. A runner leaving while his judgement is pending keeps his place
	/// among the pending runners.
	/// </summary>
	public void SetOnBaseRunner(int nBase, E_PLAYER_POSITION ePosition, bool bJudgeWait, bool bOnBase)
	{
		if (bOnBase)
		{
			SetAheadBase(ePosition, nBase);
			return;
		}

		if (!bJudgeWait)
			workRunner.Remove(ePosition);

		if (0 <= nBase && nBase < m_eAheadBase.Length && m_eAheadBase[nBase] == ePosition)
			m_eAheadBase[nBase] = E_PLAYER_POSITION.ePP_NONE;
	}

	/// <summary>
	/// A runner is forced when every base behind him is taken: the batter always, the runner on
	/// first with him, on second with those two, on third with all three.
	/// </summary>
	public void CheckForcePlayer()
	{
		bool bForce = true;
		for (int i = 0; i < m_PlayerRunner.Length; i++)
		{
			PlayerAIAttack runner = m_PlayerRunner[i];
			if (runner == null || runner.isOut)
			{
				bForce = false;
				continue;
			}

			runner.isForce = bForce;
		}
	}

	/// <summary>
	/// In play: a runner put out frees the runners ahead of him from the force; a runner setting
	/// off stays forced only while the runner behind him is forced and not out.
	/// </summary>
	public void CheckForcePlayerInPlay(E_PLAYER_POSITION ePosition, bool bOut)
	{
		int nIndex = ConvertType2Index(ePosition);
		if (nIndex < 0)
			return;

		if (bOut)
		{
			for (int i = nIndex + 1; i < m_PlayerRunner.Length; i++)
			{
				if (m_PlayerRunner[i] != null && m_PlayerRunner[i].isForce)
				{
					m_PlayerRunner[i].isForce = false;
					m_PlayerRunner[i].mustBase = -1;
				}
			}
			return;
		}

		PlayerAIAttack runner = m_PlayerRunner[nIndex];
		if (runner == null || nIndex == 0)
			return;

		PlayerAIAttack behind = m_PlayerRunner[nIndex - 1];
		if (behind == null || behind.isOut || !behind.isForce)
		{
			runner.isForce = false;
			runner.mustBase = -1;
		}
	}

	/// <summary> The nearest live runner behind (bAhead false) or ahead of slot nIndex; -1 when none. </summary>
	private int _FindTargetRunner(int nIndex, bool bAhead)
	{
		if (nIndex < 0)
			return -1;

		int step = bAhead ? 1 : -1;
		for (int i = nIndex + step; 0 <= i && i < m_PlayerRunner.Length; i += step)
		{
			if (m_PlayerRunner[i] != null && !m_PlayerRunner[i].isOut)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Whether a runner may head for nTargetBase: not past home, with bCheckAhead not past the
	/// runner ahead of him, with bCheckLimit only while he is let run.
	/// </summary>
	public bool IsEnableRun2TargetBase(E_PLAYER_POSITION ePosition, int nTargetBase, bool bCheckAhead, bool bCheckLimit)
	{
		int nIndex = ConvertType2Index(ePosition);
		if (nIndex < 0 || 4 < nTargetBase)
			return false;

		PlayerAIAttack runner = m_PlayerRunner[nIndex];
		if (runner == null || runner.isOut)
			return false;

		if (bCheckLimit && (!runner.isEnableRun || runner.isLimitRun))
			return false;

		if (bCheckAhead && nTargetBase < 4)
		{
			for (int i = nIndex + 1; i < m_PlayerRunner.Length; i++)
			{
				PlayerAIAttack ahead = m_PlayerRunner[i];
				if (ahead == null || ahead.isOut || ahead.isScore)
					continue;

				if (Mathf.Max(ahead.targetBase, ahead.nextBase) <= nTargetBase)
					return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Whether a runner not forced takes nTargetBase on a ground ball: the base must be free, and
	/// unless the fielder missed the ball he must beat the throw there.
	/// </summary>
	public bool IsEnableInFieldGroundBallRun(int nTargetBase, Match.Player player, bool bCatchFail)
	{
		if (player == null || player.aiAttack == null || player.aiAttack.isOut)
			return false;

		if (!IsEnableRun2TargetBase(player.playerRole, nTargetBase, true, false))
			return false;

		return bCatchFail || player.aiAttack.IsEnableRunBaseReachChecher();
	}

	/// <summary>
	/// The ball is hit: fair, the batter and every forced runner run, a runner on a fly goes half
	/// way, any other runner runs when he beats the throw; foul, every runner goes back.
	/// </summary>
	public void OnHitRunnerState(bool bHit, bool bFoul, HITBALL_CATCH_TYPE eType)
	{
		hitBallType = eType;
		isCatch = false;

		if (!bHit)
			return;

		if (bFoul)
		{
			for (int i = 1; i < m_PlayerRunner.Length; i++)
			{
				if (m_PlayerRunner[i] != null && !m_PlayerRunner[i].isOut)
					SetBaseRun(m_PlayerRunner[i].m_Player.playerRole, m_PlayerRunner[i].startBase);
			}
			return;
		}

		CheckMustReturnBase(true, eType);

		// The lead runner first, so a runner behind sees where the one ahead is heading.
		for (int i = m_PlayerRunner.Length - 1; 0 <= i; i--)
		{
			PlayerAIAttack runner = m_PlayerRunner[i];
			if (runner == null || runner.isOut || runner.isScore)
				continue;

			E_PLAYER_POSITION role = runner.m_Player.playerRole;
			if (i == 0 || runner.isForce)
			{
				SetBaseRun(role, runner.startBase + 1);
			}
			else if (runner.isSteal && runner.GetActionStatus() == AttackStatus.run)
			{
				continue;
			}
			else if (runner.isMustReturnBase)
			{
				runner.SetActionStatus(AttackStatus.halfway);
			}
			else if (IsEnableInFieldGroundBallRun(runner.startBase + 1, runner.m_Player, false))
			{
				SetBaseRun(role, runner.startBase + 1);
			}
		}
	}

	/// <summary>
	/// The fielder has the ball (bSuccessCatch) or it dropped: caught on the fly, each runner who
	/// must go back returns to the base he started on; dropped, the forced runners and those
	/// waiting half way run on, the others when they beat the throw.
	/// </summary>
	public void OnCatchRunnerState(bool bSuccessCatch, HITBALL_CATCH_TYPE eType)
	{
		isCatch = bSuccessCatch;
		hitBallType = eType;
		CheckMustReturnBase(false, eType, bSuccessCatch);

		for (int i = m_PlayerRunner.Length - 1; 1 <= i; i--)
		{
			PlayerAIAttack runner = m_PlayerRunner[i];
			if (runner == null || runner.isOut || runner.isScore)
				continue;

			E_PLAYER_POSITION role = runner.m_Player.playerRole;
			if (bSuccessCatch)
			{
				if (runner.isMustReturnBase)
					SetBaseRun(role, runner.startBase);
			}
			else if (runner.isForce || runner.isHalfWay)
			{
				runner.isHalfWay = false;
				SetBaseRun(role, runner.startBase + 1, false, true);
			}
			else if (IsEnableInFieldGroundBallRun(runner.startBase + 1, runner.m_Player, false))
			{
				SetBaseRun(role, runner.startBase + 1);
			}
		}
	}

	/// <summary> A pick-off: every runner on base goes back from his lead and holds there. </summary>
	public void SetHold()
	{
		for (int i = 1; i < m_PlayerRunner.Length; i++)
		{
			PlayerAIAttack runner = m_PlayerRunner[i];
			if (runner == null || runner.isOut)
				continue;

			runner.isHoldreturn = true;
			runner.SetActionStatus(AttackStatus.leadreturn, true);
		}
	}

	/// <summary>
	/// The play may end when no runner is still on his way: each is out, has scored, or stands.
	/// </summary>
	public bool IsEnableTurnEnd()
	{
		for (int i = 0; i < m_PlayerRunner.Length; i++)
		{
			PlayerAIAttack runner = m_PlayerRunner[i];
			if (runner == null || runner.isOut || runner.isScore)
				continue;

			switch (runner.GetActionStatus())
			{
				case AttackStatus.run:
				case AttackStatus.halfway:
				case AttackStatus.turn:
				case AttackStatus.steal:
				case AttackStatus.returnbase:
				case AttackStatus.leadreturn:
					return false;
			}
		}
		return true;
	}

	public void SetPlayerObjectActive(GameObject go, bool bActive)
	{
		if (go != null)
			go.SetActive(bActive);
	}

	/// <summary> Gives a new runner his two dust effects, the running and the sliding one, both off. </summary>
	public void SetRunnerEffect(Match.Player player)
	{
		if (player == null || player.playerObject == null)
			return;

		foreach (string name in new string[] { RUN_EFFECT, SLIDE_EFFECT })
		{
			if (player.playerObject.transform.Find(name) != null)
				continue;

			GameObject effect = new GameObject(name);
			effect.transform.parent = player.playerObject.transform;
			effect.transform.localPosition = Vector3.zero;
			effect.SetActive(false);
		}
	}

	/// <summary> Turns a runner's running (or, bSlide, sliding) dust on or off; a non-zero vPos places it. </summary>
	public void SetActiveRunEffect(E_PLAYER_POSITION ePosition, bool bActive, bool bSlide, Vector3 vPos)
	{
		PlayerAIAttack runner = GetRunner(ePosition);
		if (runner == null || runner.m_Player == null || runner.m_Player.playerObject == null)
			return;

		Transform effect = runner.m_Player.playerObject.transform.Find(bSlide ? SLIDE_EFFECT : RUN_EFFECT);
		if (effect == null)
			return;

		if (vPos != Vector3.zero)
			effect.position = vPos;
		effect.gameObject.SetActive(bActive);
	}
}
