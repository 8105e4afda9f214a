using UnityEngine;
using Match;

/// <summary>
/// Shared defense reckoning: who covers which base, whether a runner is on a base, and the
/// flight of a throw.
/// </summary>
public static class DefenseAIUtility
{
	const float GRAVITY = 9.81f;

	static DefenseAIManager defenseAIMgr { get { return Match.Instance.gameMgr.defenseAIMgr; } }

	/// <summary>
	/// Every base (1B to home) that no fielder covers yet gets the nearest infielder who is not
	/// the one going for the ball; he runs to it at full speed.
	/// </summary>
	public static void SelectBaseCoverPlayer(BallPhysics ball)
	{
		DefenseAIManager mgr = defenseAIMgr;
		if (mgr == null)
			return;

		for (int nBase = (int)DEFENSE_ACTION_BASE.Base1; nBase <= (int)DEFENSE_ACTION_BASE.BaseH; nBase++)
		{
			bool covered = false;
			DefenseAI nearest = null;
			float nearestDist = float.MaxValue;
			Vector3 basePos = Utility.GetBasePos(nBase);
			for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_SS; pos++)
			{
				DefenseAI player = mgr.GetDefensePlayer(pos);
				if (player == null || player.m_Player == null)
					continue;
				if (player.MyBase == (DEFENSE_ACTION_BASE)nBase || player.ActionBase == (DEFENSE_ACTION_BASE)nBase)
				{
					covered = true;
					break;
				}
				if (pos == mgr.CatchPlayerPosition || player.ActionBase != DEFENSE_ACTION_BASE.None)
					continue;
				float dist = Vector3.Distance(player.Position, basePos);
				if (dist < nearestDist)
				{
					nearestDist = dist;
					nearest = player;
				}
			}
			if (covered || nearest == null)
				continue;

			nearest.ActionBase = (DEFENSE_ACTION_BASE)nBase;
			nearest.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, basePos, mgr.CurTime + nearest.Calc_ReachTime_WithAccelerate(nearestDist, -1f, -1f), DEFENSE_ACTION.eDR_NONE);
		}
	}

	/// <summary> Whether a runner who is neither out nor home is heading for (or standing on) the base. </summary>
	public static bool SomeoneOnBase(DEFENSE_ACTION_BASE targetBase)
	{
		if (targetBase < DEFENSE_ACTION_BASE.Base1 || targetBase > DEFENSE_ACTION_BASE.BaseH)
			return false;
		AttackAIManager runnerMgr = defenseAIMgr.playerMgr.runnerMgr;
		PlayerAIAttack runner = runnerMgr.GetRunner(runnerMgr.GetRunnerAheadToBase((int)targetBase));
		return runner != null && !runner.isOut && !runner.isScore;
	}

	/// <summary> The time until the ball in play, caught, reaches base nBase; -1 when nobody catches it. </summary>
	public static float CalcExpectedThrowTime(int nBase, bool bThrow)
	{
		return defenseAIMgr.GetExpectedThrowTime(nBase, bThrow);
	}

	/// <summary>
	/// A throw from thrower to targetPos at fSpeed, released at fHeight: where the thrower looks,
	/// the distance, the lowest angle that carries it there, the release height and the power.
	/// When the speed cannot carry it at all, the 45-degree throw is taken and bThrowPowerSum is set.
	/// </summary>
	public static void CalculateThrow(E_PLAYER_POSITION thrower, E_PLAYER_POSITION target, Vector3 targetPos, float fSpeed, float fHeight,
		out Vector3 lookPos, out float fDistanceSum, out float fThrowAngle, out float fThrowHigh, out float fThrowPowerMag, out bool bThrowPowerSum)
	{
		DefenseAI throwPlayer = defenseAIMgr.GetDefensePlayer(thrower);
		Vector3 start = (throwPlayer != null) ? throwPlayer.Position : Vector3.zero;
		lookPos = targetPos;
		lookPos.y = 0f;
		fDistanceSum = Vector3.Distance(start, lookPos);
		float sin2 = (fSpeed > 0f) ? GRAVITY * fDistanceSum / (fSpeed * fSpeed) : 1f;
		bThrowPowerSum = sin2 > 1f;
		fThrowAngle = 0.5f * Mathf.Asin(Mathf.Min(1f, sin2)) * Mathf.Rad2Deg;
		fThrowHigh = fHeight;
		fThrowPowerMag = fSpeed;
	}
}
