using System.Collections.Generic;
using UnityEngine;
using Match;

/// <summary>
/// The defense scenario after the ball is put in play: who catches a fly or a bounce, whether the
/// catch holds, where the ball is thrown and when it arrives, and the catch itself.
/// </summary>
public partial class DefenseAIManager
{
	/// <summary> Samples taken along a ball's path when looking for the first reachable point. </summary>
	private const int CATCH_SAMPLE_COUNT = 50;

	#region Catch judgment

	/// <summary> Runs the fence play check; true when a fielder plays the ball off the fence. </summary>
	private bool FencePlayCatched(BallPhysics Ball)
	{
		CheckFencePlayCatch(Ball);
		return FencePlayDictionary.Count > 0;
	}

	/// <summary> Runs the stop-and-bound check; true when an infielder waits for the bounce. </summary>
	private bool StopAndBoundCatched(BallPhysics Ball)
	{
		CheckStopAndBoundCatch(Ball);
		return StopAndBoundCatchDictionary.Count > 0;
	}

	/// <summary>
	/// The earliest time from fFrom to fTo at which the fielder, starting after fDelay, stands under
	/// the ball low enough to catch it; -1 when he never does.
	/// </summary>
	private float FindReachTime(DefenseAI player, BallPhysics Ball, float fFrom, float fTo, float fDelay, float fMaxHeight, float fExtraDist = 0f)
	{
		if (fTo <= fFrom)
			return -1f;
		float step = (fTo - fFrom) / CATCH_SAMPLE_COUNT;
		for (int i = 1; i <= CATCH_SAMPLE_COUNT; i++)
		{
			float t = fFrom + step * i;
			Vector3 pos = Ball.GetPosition(t);
			if (pos.y > fMaxHeight)
				continue;
			pos.y = 0f;
			float dist = Mathf.Max(0f, Vector3.Distance(player.Position, pos) - fExtraDist);
			if (player.Calc_ReachTime_WithAccelerate(dist, -1f, -1f) + fDelay <= t)
				return t;
		}
		return -1f;
	}

	/// <summary>
	/// Fly catch: every fielder who can stand under the ball before its first bounce, no lower than
	/// the catch height, is listed with his catch time; the best of them becomes the catcher.
	/// </summary>
	private bool CheckFlyCatch(BallPhysics Ball)
	{
		float bounceTime = Ball.GetBallBounceItem(0).GetImpactTime();
		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			DefenseAI player = m_DefensePlayerList[i];
			if (player == null || player.m_Player == null || FlyCatchDictionary.ContainsKey(player.m_Player.playerRole))
				continue;
			float t = FindReachTime(player, Ball, DefenseConst_No_TBL.Min_Normal_Catch_Time, bounceTime, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time), DefenseConst_No_TBL.Max_Catch_Height);
			if (t > 0f)
				FlyCatchDictionary.Add(player.m_Player.playerRole, t);
		}
		if (FlyCatchDictionary.Count == 0)
			return false;

		CatchPlayerPosition = CalcBestFlyCatcher(FlyCatchDictionary, Ball);
		FlyCatchDictionary.TryGetValue(CatchPlayerPosition, out float catchTime);
		CatchTargetTime = catchTime;
		gameInfo.hitResult = HitResult.FlyOut;
		return true;
	}

	/// <summary>
	/// Diving catch: a fielder who cannot stand under a fly but can reach it with a dive (the diving
	/// height and time of AIDefenseConstTBL) tries one when the score allows. True when a dive is
	/// the play, the diver chosen by CalcBestFlyCatcher.
	/// </summary>
	private bool CheckDivingFlyCatch(BallPhysics Ball)
	{
		if (FlyCatchDictionary.Count > 0 || !IsEnableTryDivingFlyCatch())
			return false;

		float bounceTime = Ball.GetBallBounceItem(0).GetImpactTime();
		float diveTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Time);
		float diveHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Diving_Catch_Try_Height);
		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			DefenseAI player = m_DefensePlayerList[i];
			if (player == null || player.m_Player == null)
				continue;
			// A dive covers the distance he runs in the diving time at full speed.
			float diveDist = player.DefenseRunSpeed * diveTime;
			float t = FindReachTime(player, Ball, DefenseConst_No_TBL.Min_Diving_Catch_Time, bounceTime, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time), diveHeight, diveDist);
			if (t <= 0f)
				continue;
			float tryRate = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_DIVING_OUT_CATCH_TRY), AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_DIVING_OUT_CATCH_TRY), player.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
			if (Utility.CheckRandomPer100(tryRate))
				DivingFlyCatchDictionary.Add(player.m_Player.playerRole, t);
		}
		if (DivingFlyCatchDictionary.Count == 0)
			return false;

		CatchPlayerPosition = CalcBestFlyCatcher(DivingFlyCatchDictionary, Ball);
		DivingFlyCatchDictionary.TryGetValue(CatchPlayerPosition, out float catchTime);
		CatchTargetTime = catchTime;
		return true;
	}

	/// <summary>
	/// Bound catch: the fielders (outfielders only when asked) who can reach the ball after its
	/// first bounce and before it stops, up to the fence unless after-fence play is allowed, are
	/// listed as running bound catchers with the first time they get to it.
	/// </summary>
	public void CheckBoundCatch(BallPhysics Ball, bool bOnlyOutfielder = false, bool bForceAfterFense = false)
	{
		float fromTime = Ball.GetBallBounceItem(0).GetImpactTime();
		float toTime = Ball.GetLiveTime();
		float fenseTime = Ball.GetFenseImpactTime();
		if (!bForceAfterFense && fenseTime > 0f && fenseTime < toTime)
			toTime = fenseTime;

		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			DefenseAI player = m_DefensePlayerList[i];
			if (player == null || player.m_Player == null)
				continue;
			if (bOnlyOutfielder && player.IsInFielder)
				continue;
			E_PLAYER_POSITION role = player.m_Player.playerRole;
			if (RunningBoundCatchDictionary.ContainsKey(role))
				continue;
			float t = FindReachTime(player, Ball, fromTime, toTime, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time), DefenseConst_No_TBL.Max_Catch_Height);
			if (t > 0f)
				RunningBoundCatchDictionary.Add(role, t);
		}
	}

	/// <summary>
	/// Of the fielders listed with their catch times, the one with the most time to spare (catch
	/// time less the time he needs to get there); outfielders go first on a tie.
	/// </summary>
	private E_PLAYER_POSITION CalcBestFlyCatcher(Dictionary<E_PLAYER_POSITION, float> catchDictionary, BallPhysics Ball)
	{
		E_PLAYER_POSITION best = E_PLAYER_POSITION.ePP_NONE;
		float bestSpare = float.MinValue;
		foreach (KeyValuePair<E_PLAYER_POSITION, float> pair in catchDictionary)
		{
			DefenseAI player = GetDefensePlayer(pair.Key);
			if (player == null)
				continue;
			Vector3 pos = Ball.GetPosition(pair.Value);
			pos.y = 0f;
			float spare = pair.Value - player.Calc_ReachTime_WithAccelerate(Vector3.Distance(player.Position, pos), -1f, -1f);
			if (spare > bestSpare || (spare == bestSpare && GameUtil.IsOutFielder(pair.Key)))
			{
				bestSpare = spare;
				best = pair.Key;
			}
		}
		return best;
	}

	/// <summary>
	/// Whether the fielder holds the fly: a poorer fielder drops it more often (a muff). A dropped
	/// fly is played as a muff at the catch spot and picked up again afterwards.
	/// </summary>
	private void MakeDefenseSenario_DropFlyBall(E_PLAYER_POSITION catchPlayer, BallPhysics Ball, float fCatchTime)
	{
		DefenseAI player = GetDefensePlayer(catchPlayer);
		if (player == null || gameMgr.gameForce.isActive || Utility.IsErrorMaxCount(player.m_Player.isHomeTeam))
			return;

		// The miss chance falls from the try value of a poor fielder to that of a good one.
		float missRate = 100f - Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.BEST_JUMP_CATCH_TRY), AIDefenseConstTBL.GetData(AIDefenseConstantsType.WORST_JUMP_CATCH_TRY), player.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
		if (!Utility.CheckRandomPer100(Mathf.Clamp(missRate, 0f, 100f) * 0.01f))
			return;

		Vector3 catchPos = Ball.GetPosition(fCatchTime);
		catchPos.y = 0f;
		MufPlay = true;
		CatchErrorPlayerPosition = catchPlayer;
		CatchErrorAction = DEFENSE_ACTION.eDR_MUF_FLY_BALL;
		CatchErrorTargetTime = fCatchTime;
		gameInfo.hitResult = HitResult.None;
		player.SetAction(DEFENSE_ACTION.eDR_MUF_FLY_BALL, catchPos, fCatchTime, DEFENSE_ACTION.eDR_NONE);
	}

	/// <summary>
	/// After an error the ball goes loose from the error spot: it leaves at the error time with
	/// the given angles and force, and the fielders chase it as a new ground ball.
	/// </summary>
	private void CreateAfterError_Ball(BallPhysics Ball, float fErrorTime, float fLH, float fLR, float fPower)
	{
		Vector3 pos = Ball.GetPosition(fErrorTime);
		pos.y = Mathf.Max(pos.y, 0f);
		ballMgr.MakeHitBall(pos, fLH, fLR, fPower, false);
		ResetDictionary();
		CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
		BallCatchDone = false;
		CalcBestGroundCatcher(ballMgr.ballPhysics, CatchErrorPlayerPosition);
	}

	/// <summary>
	/// The fielder of the play takes the ball. A hit ball caught on the fly puts the batter out and
	/// sends the runners back; a throw caught on a base puts out the runner forced there.
	/// </summary>
	public void CatchBall(bool bCatchMotion, bool bSimul = false)
	{
		if (BallCatchDone)
			return;
		DefenseAI catcher = GetDefensePlayer(CatchPlayerPosition);
		if (catcher == null || catcher.m_Player == null)
			return;

		BallCatchDone = true;
		CatchedTime = CurTime;
		ballMgr.CatchTheBall(catcher.m_Player.playerGlove);
		playerMgr.catchPlayer = CatchPlayerPosition;

		switch (CatchType)
		{
			case BALL_CATCH_TYPE.Hitball:
				if (gameInfo.hitResult == HitResult.FlyOut && !gameInfo.isFoul)
				{
					PlayerAIAttack batter = playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
					if (batter != null)
						gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_CATCH, batter.m_Player, catcher);
					playerMgr.runnerMgr.CheckMustReturnBase(true, HitBallCatchType, true);
				}
				break;

			case BALL_CATCH_TYPE.ThrowBall:
			case BALL_CATCH_TYPE.BaseStep:
			case BALL_CATCH_TYPE.BaseStep_Tag:
				if (catcher.ActionBase >= DEFENSE_ACTION_BASE.Base1 && catcher.ActionBase <= DEFENSE_ACTION_BASE.BaseH)
					OnBaseReach(catcher);
				break;
		}
	}

	/// <summary>
	/// Whether the fielder, starting after fDelay, gets to vPos by fTime (with bYZero the spot is
	/// taken on the ground).
	/// </summary>
	private bool CheckReachPossible(DefenseAI player, Vector3 vPos, float fTime, float fDelay, bool bYZero)
	{
		if (player == null || player.m_Player == null)
			return false;
		if (bYZero)
			vPos.y = 0f;
		return player.Calc_ReachTime_WithAccelerate(Vector3.Distance(player.Position, vPos), -1f, -1f) + fDelay <= fTime;
	}

	#endregion

	#region Throw

	/// <summary> The live runner heading for the base; null when nobody is. </summary>
	public PlayerAIAttack GetBaseAheadRunner(DEFENSE_ACTION_BASE targetBase, bool bIsSorted)
	{
		if (targetBase < DEFENSE_ACTION_BASE.Base1 || targetBase > DEFENSE_ACTION_BASE.BaseH)
			return null;
		PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(playerMgr.runnerMgr.GetRunnerAheadToBase((int)targetBase));
		if (runner == null || runner.isOut || runner.isScore)
			return null;
		return runner;
	}

	/// <summary>
	/// The time a throw beats the runner to the base by (negative: the runner is there first);
	/// float.MinValue when nobody is heading there.
	/// </summary>
	private float CalcThrowMargin(DEFENSE_ACTION_BASE targetBase)
	{
		PlayerAIAttack runner = GetBaseAheadRunner(targetBase, false);
		if (runner == null)
			return float.MinValue;
		float throwTime = GetExpectedThrowTime((int)targetBase, true);
		if (throwTime < 0f)
			return float.MinValue;
		float runTime = playerMgr.runnerMgr.GetExpectedRunTime(runner, runner.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos((int)targetBase));
		return runTime - (throwTime - CurTime);
	}

	/// <summary>
	/// The lead base where a throw gets its runner out (home first, then third, second, first);
	/// None when no throw beats its runner.
	/// </summary>
	public DEFENSE_ACTION_BASE CalcBestThrowTarget(E_PLAYER_POSITION catchPlayer)
	{
		for (DEFENSE_ACTION_BASE b = DEFENSE_ACTION_BASE.BaseH; b >= DEFENSE_ACTION_BASE.Base1; b--)
		{
			if (CalcThrowMargin(b) > 0f)
				return b;
		}
		return DEFENSE_ACTION_BASE.None;
	}

	/// <summary> The base with the closest play (the most margin for the throw, even if short); None with no runner. </summary>
	private DEFENSE_ACTION_BASE _CalcThrowTarget_TightTarget()
	{
		DEFENSE_ACTION_BASE target = DEFENSE_ACTION_BASE.None;
		float best = float.MinValue;
		for (DEFENSE_ACTION_BASE b = DEFENSE_ACTION_BASE.Base1; b <= DEFENSE_ACTION_BASE.BaseH; b++)
		{
			float margin = CalcThrowMargin(b);
			if (margin > best)
			{
				best = margin;
				target = b;
			}
		}
		return target;
	}

	/// <summary> The base of the lead live runner: the pitcher throws there even without an out. </summary>
	private DEFENSE_ACTION_BASE _CalcThrowTarget_EvenCantOut()
	{
		for (DEFENSE_ACTION_BASE b = DEFENSE_ACTION_BASE.BaseH; b >= DEFENSE_ACTION_BASE.Base1; b--)
		{
			if (GetBaseAheadRunner(b, false) != null)
				return b;
		}
		return DEFENSE_ACTION_BASE.None;
	}

	/// <summary>
	/// The fielder with the ball throws: to the given base, or else where DecideThrowTarget says.
	/// With no target he holds the ball and the runners stop. The throw leaves once his catch delay
	/// has passed, at the lowest angle that carries it.
	/// </summary>
	public void MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE targetBase)
	{
		DefenseAI thrower = GetDefensePlayer(CatchPlayerPosition);
		if (thrower == null || thrower.m_Player == null)
			return;

		DEFENSE_ACTION_BASE target = (targetBase != DEFENSE_ACTION_BASE.None) ? targetBase : DecideThrowTarget();
		if (target == DEFENSE_ACTION_BASE.None)
		{
			Decide_RunnerHold();
			return;
		}

		E_PLAYER_POSITION receiverRole = (target == DEFENSE_ACTION_BASE.Relay) ? FindRelayPlayer() : FindBasePlayer(target);
		DefenseAI receiver = GetDefensePlayer(receiverRole);
		if (receiver == null || receiverRole == CatchPlayerPosition)
		{
			Decide_RunnerHold();
			return;
		}

		Vector3 targetPos = (target == DEFENSE_ACTION_BASE.Relay) ? receiver.Position : Utility.GetBasePos((int)target);
		DefenseAIUtility.CalculateThrow(CatchPlayerPosition, receiverRole, targetPos, thrower.fThrowSpeed, DefenseConst_No_TBL.Default_Throw_Height,
			out Vector3 lookPos, out float fDistance, out float fThrowAngle, out float fThrowHigh, out float fThrowPower, out bool bPowerSum);

		float fStartTime = (thrower.HitCatchDelayTime != float.MaxValue) ? Mathf.Max(CurTime, thrower.HitCatchDelayTime) : CurTime;
		float fTargetTime = fStartTime + Utility.GetExpectedThrowTimeNew(thrower.Position, targetPos, fThrowPower, 0f, true);

		ThrowTargetPlayer = receiverRole;
		Setup_Defender_Throw(CatchPlayerPosition, receiverRole, target, lookPos, fStartTime, fTargetTime, fThrowAngle, fThrowPower, MOVE_CATCH_TYPE.None, false, THROW_ERROR_TYPE.None);
	}

	/// <summary>
	/// Sets up a throw (planned here or received from the other client): the thrower's throw action
	/// at fThrowStartTime, the receiver going to the base, and in time-based play the ball itself.
	/// </summary>
	public void Setup_Defender_Throw(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, DEFENSE_ACTION_BASE targetBase, Vector3 targetPosition,
		float fThrowStartTime, float fThrowTargetTime, float fThrowAngle, float fThrowSpeed, MOVE_CATCH_TYPE moveCatchType, bool bOpenBaseCatch, THROW_ERROR_TYPE throwError)
	{
		ThrowPlayer = throwPlayerRole;
		ThrowTargetPlayer = throwTargetRole;
		CurMoveCatchType = moveCatchType;
		CurrentThrowError = throwError;
		ThrowErrorPlay = throwError != THROW_ERROR_TYPE.None;

		m_PacketThrowAction = DEFENSE_ACTION.eDR_THROW_BALL;
		m_PacketThrowTargetBase = targetBase;
		m_vPacketThrowTargetPos = targetPosition;
		m_fPacketThrowStartTime = fThrowStartTime;
		ThrowActionStartTime = fThrowStartTime;
		m_bSwitchThrowAction = true;

		if (SIMULATION_TIME_BASE)
		{
			m_bSimul_SwitchThrow = true;
			m_fSimul_ThrowTime = fThrowStartTime;
			m_fSimul_ThrowAngle = fThrowAngle;
			m_fSimul_ThrowSpeed = fThrowSpeed;
			m_bSimul_MoveCatch = moveCatchType;
			m_Simul_ThrowError = throwError;
		}

		DefenseAI receiver = GetDefensePlayer(throwTargetRole);
		if (receiver == null)
			return;
		receiver.ActionBase = targetBase;
		if (!bOpenBaseCatch && targetBase >= DEFENSE_ACTION_BASE.Base1 && targetBase <= DEFENSE_ACTION_BASE.BaseH
			&& receiver.CurAction != DEFENSE_ACTION.eDR_ON_BASE && receiver.CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
		{
			receiver.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Utility.GetBasePos((int)targetBase), fThrowTargetTime, DEFENSE_ACTION.eDR_NONE);
		}
	}

	/// <summary> Every base cover still running slows down once nobody is coming to his base. </summary>
	public void Event_BaseCoverSlowDown(DEFENSE_ACTION applyAction)
	{
		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			if (m_DefensePlayerList[i] != null)
				m_DefensePlayerList[i].Event_BaseCoverSlowDown(applyAction);
		}
	}

	/// <summary>
	/// A runner has been judged: after an out, the fielder who holds the ball looks for the next
	/// play unless the turn is over.
	/// </summary>
	public void OnRunnerOut(bool isOut)
	{
		if (!isOut || !Play || !BallCatchDone || m_bSwitchThrowAction)
			return;
		if (playerMgr.IsEnableTurnEnd())
			return;
		MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
	}

	#endregion

	/// <summary>
	/// Puts the fielders at the spots of the formation (DefenseFormationTBL, by stadium and group):
	/// nine spots go to pitcher to right fielder, seven to first baseman to right fielder.
	/// </summary>
	public void SetFormation(int formationId, bool bForce)
	{
		FormationData data = DefenseFormationTBL.GetFormationData_ByGroupID(Match.Instance.dataMgr.setInfo.stadiumID, formationId);
		if (data == null || data.position == null)
			return;

		int first = (data.position.Length >= m_DefensePlayerList.Length) ? 0 : 2;
		for (int i = 0; i < data.position.Length && first + i < m_DefensePlayerList.Length; i++)
		{
			DefenseAI player = m_DefensePlayerList[first + i];
			if (player == null || player.m_Player == null)
				continue;
			if (!bForce && Play)
				continue;
			player.m_Player.SetPosition(data.position[i], false, false);
		}
	}
}
