/*
 * Works out which fielders can field a ball that reaches the fence, and which can pick up a
 * rolling ball, by filling shared catch dictionaries keyed by player position. CheckFencePlayCatch
 * runs only while every other catch dictionary is empty. It moves each fielder toward the fence
 * impact point, then samples the rebound for the earliest time he can reach it. If no fielder
 * qualifies, it falls back to the bound and roll checks for outfielders, with after-fence segments
 * included. CheckRollCatch samples each roll segment per player and refines the first reachable
 * time through CheckDetailRollCatch.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

public partial class DefenseAIManager
{
	/// <summary>
	/// Stores at most one DefenseFencePlay per position. It holds the first sampled rebound moment
	/// the fielder can reach, plus when he stops and when he starts moving toward the ball.
	/// </summary>
	private void CheckFencePlayCatch(BallPhysics Ball)
	{
		// 다른 방식으로 잡는 선수가 이미 있으면 펜스 플레이는 체크하지 않는다.
		if (this.FlyCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.DivingFlyCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.LineDriveFlyCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.JumpFlyCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.LineDriveBoundCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.StopAndBoundCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.DivingBoundCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.JumpBoundCatchDictionary.Count > 0)
		{
			return;
		}
		if (this.RunningBoundCatchDictionary.Count > 0)
		{
			return;
		}

		// Impact force is converted with PhysicsUtil.RevertForce before it is compared with the
		// table minimum. The impact point is flattened so every later distance is measured on the
		// ground plane.
		float impactTime = Ball.GetFenseImpactTime();
		float impactForce = PhysicsUtil.RevertForce(Ball.GetFenseImpactForce());
		Vector3 impactPos = Ball.GetPosition(impactTime);
		impactPos.y = 0f;

		// Covers positions from ePP_LF through the position whose enum value is 9.
		for (E_PLAYER_POSITION position = E_PLAYER_POSITION.ePP_LF; (int)position <= 9; position++)
		{
			// This check does not depend on the player, so a weak enough impact skips every
			// position and records no fence play.
			if (impactForce < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_MIN_IMPACT_FORCE))
			{
				continue;
			}
			DefenseAI defenseAI = this.GetDefensePlayer(position);

			// 펜스에 맞는 시간까지 갈 수 있는 위치
			float impactReachDist = defenseAI.Calc_ReachDist_WithAccelerate(impactTime, -1f);
			// This is the point reached by impact time when running straight at the impact spot;
			// it can lie beyond that spot when the reach distance exceeds the gap.
			Vector3 impactReachPos = Vector3.Normalize(impactPos - defenseAI.m_Player.GetFootStepPos_YZero()) * impactReachDist + defenseAI.m_Player.GetFootStepPos_YZero();

			bool isDirect = false;
			// The defense stat, scaled by the position stat, sets where toFenceRate and delay fall
			// between their table minimum and maximum.
			float status = defenseAI.m_Player.playerStatus.CalcBaseStatus(defenseAI.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense), 0f, defenseAI.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) * 0.01f);
			float toFenceRate = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_TOFENCE_TIME_RATE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_TOFENCE_TIME_RATE_MAX), status);
			float delay = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MAX), status);

			float firstStopTime;
			float catchStartTime;
			// The fielder is treated as unable to reach the wall when his reach point is nearer
			// home plate than the impact and still more than FENCEPLAY_FENCEDISTANCE short of it.
			// He then plays the rebound straight away at impact time.
			if (Vector3.Distance(Vector3.zero, impactReachPos) < Vector3.Distance(Vector3.zero, impactPos) && Vector3.Distance(impactReachPos, impactPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_FENCEDISTANCE))
			{
				// 펜스까지 못 가면 튀어나온 공을 바로 잡는다.
				firstStopTime = impactTime;
				catchStartTime = impactTime;
				isDirect = true;
			}
			else
			{
				// Otherwise the fielder stops after a percentage of the impact time. For example,
				// impactTime 4 s with toFenceRate 75 gives a stop at 3 s, and catching starts
				// delay seconds later.
				firstStopTime = impactTime * toFenceRate / 100f;
				catchStartTime = firstStopTime + delay;
			}

			// 멈춰 서는 위치
			float stopReachDist = defenseAI.Calc_ReachDist_WithAccelerate(firstStopTime, -1f);
			Vector3 standPos = Vector3.Normalize(impactPos - defenseAI.m_Player.GetFootStepPos_YZero()) * stopReachDist + defenseAI.m_Player.GetFootStepPos_YZero();
			// If he could run past the fence or would stop inside the safe distance, he is placed
			// at the safe distance from the impact, on the side facing OrigPosition. Both times
			// are recomputed from that run, which also replaces the times chosen in the direct
			// case.
			if (Vector3.Distance(Vector3.zero, impactReachPos) > Vector3.Distance(Vector3.zero, impactPos) || Vector3.Distance(standPos, impactPos) < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_SAFE_DISTANCE))
			{
				// 펜스에서 안전 거리만큼 떨어진 위치
				standPos = impactPos + AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_SAFE_DISTANCE) * Vector3.Normalize(defenseAI.OrigPosition - impactPos);
				firstStopTime = defenseAI.Calc_ReachTime_WithAccelerate(Vector3.Distance(defenseAI.OrigPosition, standPos), defenseAI.DefenseRunSpeed, defenseAI.AccelTime);
				catchStartTime = firstStopTime + delay;
			}

			float liveTime = Ball.GetLiveTime();
			// The rebound is sampled at 50 equal steps between the fence impact and the ball's
			// live time.
			float timeStep = (liveTime - impactTime) / 50f;
			for (int step = 0; step < 50f; step++)
			{
				// Once a position has an entry, its remaining samples are skipped, so only the
				// earliest catchable sample is kept.
				if (this.FencePlayDictionary.ContainsKey(position))
				{
					break;
				}
				float ballTime = impactTime + timeStep * step;
				Vector3 ballPos = Ball.GetPosition(ballTime);

				// 펜스 플레이 후 잡을 수 없는 높이
				if (ballPos.y > DefenseConst_No_TBL.After_Fense_Play_Catch_Heght_Limit)
				{
					continue;
				}
				ballPos.y = 0f;
				// Rebound samples within the infielder distance limit of the origin are not fence
				// plays.
				if (Vector3.Distance(Vector3.zero, ballPos) <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
				{
					continue;
				}

				// Running from standPos uses the acceleration time scaled by
				// After_Fense_Play_Reaction_Rate.
				float reachTime = defenseAI.Calc_ReachTime_WithAccelerate(Vector3.Distance(standPos, ballPos), defenseAI.DefenseRunSpeed, defenseAI.AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate);
				// The ball is catchable when the fielder, moving from catchStartTime, arrives
				// strictly before the ball does. CatchReachTime stores that arrival time.
				if (reachTime + catchStartTime < ballTime)
				{
					BALL_CATCH_DIRECTION catchDirection = defenseAI.Is_Forehand_Or_BackHand_Or_Front_Or_Back(ballPos - standPos, standPos - defenseAI.m_Player.GetFootStepPos_YZero());
					DefenseFencePlay defenseFencePlay = new DefenseFencePlay();
					defenseFencePlay.FirstStopTime = firstStopTime;
					defenseFencePlay.CatchStartTime = catchStartTime;
					defenseFencePlay.CatchTime = ballTime;
					defenseFencePlay.DirectCatch = isDirect;
					defenseFencePlay.CatchReachTime = reachTime + catchStartTime;
					this.FencePlayDictionary.Add(position, defenseFencePlay);
				}
			}
		}

		// 펜스 플레이로 잡는 선수가 없으면 펜스 이후 바운드, 구르는 공을 체크
		if (this.FencePlayDictionary.Count == 0)
		{
			// Both fallbacks run only when no fielder can make the fence play, limited to
			// outfielders and allowed to use after-fence segments.
			this.CheckBoundCatch(Ball, true, true);
			this.CheckRollCatch(Ball, true, true);
		}
	}

	/// <summary>
	/// Refines a coarse catch time fTime by stepping along vDiff, starting at vPos - vDiff and
	/// moving toward vPos. It returns the first sampled ball time the player can make, or fTime if
	/// none.
	/// </summary>
	private void CheckDetailBoundCatch(DefenseAI player, BallBounceItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime)
	{
		Vector3 position = player.m_Player.GetFootStepPos_YZero();
		position.y = 0f;
		
		// If reaching vPos by fTime already needs at least 90% of run speed, no earlier point is
		// tried.
		if (Vector3.Distance(vPos, position) / fTime >= player.DefenseRunSpeed * 0.9f)
		{
			fDetailTime = fTime;
			return;
		}

		// 작게 나눠서 뛰면서 잡을 수 있는지 체크
		int stepCount = (int)(Vector3.Distance(Vector3.zero, vDiff) * 100f) / 10;

		Vector3 stepVector = vDiff / (float)stepCount;

		for (int i = 0; i < stepCount; i++)
		{
			Vector3 checkPos = vPos - vDiff + stepVector * (float)i;
			Vector3 startPos = Ball.GetStartPos();
			startPos.y = 0f;
			float distance = Vector3.Distance(startPos, checkPos);
			// This is when the ball reaches checkPos, found from its ground distance from the
			// bounce start.
			float checkTime = Ball.GetZPosTime(distance) + Ball.GetStartTime();

			if (checkTime < Ball.GetStartTime() + 0.05f)
			{
				continue;
			}
			// If the delay exceeds the time the ball needs, the coarse time is kept.
			if (checkTime - fDelay < 0f)
			{
				fDetailTime = fTime;
				return;
			}

			Vector3 flatPos = checkPos;
			flatPos.y = 0f;
			float reachDist_WithAccelerate = player.Calc_ReachDist_WithAccelerate(checkTime - fDelay, -1f);
			Vector3 reachPos = player.m_Player.GetFootStepPos_YZero() + Vector3.Normalize(flatPos - player.m_Player.GetFootStepPos_YZero()) * reachDist_WithAccelerate;
			reachPos.y = 0f;
			// This is the gap left after running toward the point for the available time, minus
			// the catch reach radius. If covering that gap takes less than the available time, the
			// sample is catchable.
			float remainDist = Vector3.Distance(reachPos, flatPos) - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Bound_Catch_Possible_Distance);

			if (player.Calc_ReachTime_WithAccelerate(remainDist, -1f, -1f) < checkTime - fDelay)
			{
				fDetailTime = checkTime;
				return;
			}
		}
		fDetailTime = fTime;
	}

    // Bounce랑 비슷한 알고리즘
	private void CheckDetailRollCatch(DefenseAI player, BallRollItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime)
	{
		Vector3 position = player.m_Player.GetFootStepPos_YZero();
		position.y = 0f;

		if (Vector3.Distance(vPos, position) / fTime >= player.DefenseRunSpeed * 0.9f)
		{
			fDetailTime = fTime;
			return;
		}

		// Uses the same idea as the bound case, but with samples spaced 0.1 apart in roll distance
		// from the segment start. For example, a distance of 2.37 gives 23 samples.
		int stepCount = (int)(Vector3.Distance(Ball.GetStartPos(), vPos) * 100f) / 10;
		float startTime = Ball.GetStartTime();

		for (int i = 0; i < stepCount; i++)
		{
			float rollTime = Ball.CalcZPosTime(0.1f * (float)i);
			float catchTime = rollTime + startTime;
			if (catchTime - fDelay < 0f)
			{
				fDetailTime = fTime;
				return;
			}
            // i번 만큼 이동했을 때 위치
			Vector3 rollPos = Ball.CalcPosition(rollTime);
			rollPos.y = 0f;

			float reachDist_WithAccelerate = player.Calc_ReachDist_WithAccelerate(catchTime - fDelay, -1f);
            // 그 시간에 도달하는 위치
			Vector3 reachPos = player.m_Player.GetFootStepPos_YZero() + Vector3.Normalize(rollPos - player.m_Player.GetFootStepPos_YZero()) * reachDist_WithAccelerate;
			reachPos.y = 0f;

			float remainDist = Vector3.Distance(reachPos, rollPos) - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Bound_Catch_Possible_Distance);

			if (player.Calc_ReachTime_WithAccelerate(remainDist, -1f, -1f) < catchTime - fDelay)
			{
				fDetailTime = catchTime;
				return;
			}
		}
		fDetailTime = fTime;
	}

	private void CheckRollCatch(BallPhysics Ball, bool bOnlyOutfielder = false, bool bForceAfterFense = false)
	{
		// Roll catches are not considered when a fly catch already exists.
		if (this.FlyCatchDictionary.Count > 0)
		{
			return;
		}

		// 굴러가는 구간별 시작 위치와 끝 위치
		List<Vector3> startPosList = new List<Vector3>();
		List<Vector3> endPosList = new List<Vector3>();
		// Collects start and end positions of each used roll segment. After-fence segments are
		// included only when bForceAfterFense is true.
		for (int rollIndex = 0; rollIndex < PhysicsUtil.cfBallRollCount; rollIndex++)
		{
			BallRollItem ballRollItem = Ball.GetBallRollItem(rollIndex);
			if (ballRollItem == null)
			{
				continue;
			}
			if (!ballRollItem.GetUseItem())
			{
				continue;
			}
			if (ballRollItem.AfterFence && !bForceAfterFense)
			{
				continue;
			}
			float startTime = ballRollItem.GetStartTime();
			float endTime = ballRollItem.GetEndTime();
			startPosList.Add(ballRollItem.GetStartPos());
			endPosList.Add(ballRollItem.CalcPosition(endTime - startTime));
		}

		for (int i = 0; i < this.m_DefensePlayerList.Length; i++)
		{
			if (bOnlyOutfielder && this.m_DefensePlayerList[i].IsInFielder)
			{
				continue;
			}
			float delay = 0f;
			Vector3 footStepPos_YZero = this.m_DefensePlayerList[i].m_Player.GetFootStepPos_YZero();
			footStepPos_YZero.y = 0f;
			// The first two list entries get the catcher/pitcher delay. Position keys are the list
			// index plus one.
			if (i < 2)
			{
				delay = DefenseConst_No_TBL.Default_CatcherPitcher_Delay;
			}

			for (int n = 0; n < startPosList.Count; n++)
			{
				Vector3 startPos = new Vector3(startPosList[n].x, 0f, startPosList[n].z);
				Vector3 endPos = new Vector3(endPosList[n].x, 0f, endPosList[n].z);
				// Each segment is sampled at 11 evenly spaced points, both ends included.
				Vector3 stepVector = (endPos - startPos) / 10f;

				for (int step = 0; step <= 10; step++)
				{
					Vector3 checkPos = startPos + stepVector * (float)step;
					float rollDist = Vector3.Distance(Ball.GetBallRollItem(n).GetStartPos(), checkPos);
					float rollTime = Ball.GetBallRollItem(n).CalcZPosTime(rollDist) + Ball.GetBallRollItem(n).GetStartTime();
					// Ball times earlier than Min_Normal_Catch_Time are skipped.
					if (rollTime < DefenseConst_No_TBL.Min_Normal_Catch_Time)
					{
						continue;
					}

					float playerDist = Vector3.Distance(footStepPos_YZero, checkPos);

                    // 내야수는 너무 먼 공은 안잡는다.
					if (this.m_DefensePlayerList[i].IsInFielder && Vector3.Distance(Vector3.zero, checkPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
					{
						continue;
					}
					if (rollTime - delay < 0f)
					{
						continue;
					}

					// The player qualifies when he can get within Bound_Catch_Possible_Distance
					// before the ball arrives, net of delay. Only the first qualifying sample per
					// position is stored, after refinement by CheckDetailRollCatch.
					if (this.m_DefensePlayerList[i].Calc_ReachTime_WithAccelerate(playerDist - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Bound_Catch_Possible_Distance), -1f, -1f) < rollTime - delay)
					{
						if (!this.RunningBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(i + 1)))
						{
							float detailTime = 0f;
							this.CheckDetailRollCatch(this.m_DefensePlayerList[i], Ball.GetBallRollItem(n), checkPos, stepVector, rollTime, delay, out detailTime);
							this.RunningBoundCatchDictionary.Add((E_PLAYER_POSITION)(i + 1), detailTime);
						}
					}
					else if (this.m_DefensePlayerList[i].IsInFielder && i >= 2)
					{
                        // 달려가서 잡으려다 놓치는 내야수
						if (this.m_DefensePlayerList[i].Calc_ReachTime_WithAccelerate(playerDist - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Bound_Catch_Try_Distance), -1f, -1f) < rollTime - delay && !this.RunningCatch_Fail_Dictionary.ContainsKey((E_PLAYER_POSITION)(i + 1)))
						{
							this.RunningCatch_Fail_Dictionary.Add((E_PLAYER_POSITION)(i + 1), rollTime);
						}
					}
				}
			}
		}
	}
}
