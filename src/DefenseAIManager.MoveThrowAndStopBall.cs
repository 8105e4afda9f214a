/*
 * Plans throws and ground-ball pickups for the fielding AI, using the shared ballCalculator
 * simulation and the DefenseConst_No_TBL and AIDefenseConstTBL tuning values. CalcRealThrowTime
 * simulates a throw to get its flight time. CalculateMoveThrow looks for a point between a moving
 * receiver and a base where the ball and the receiver arrive together, and otherwise falls back to
 * a throw picked from the catching player's FastThrowMotion. CheckStopBallCatch records, per
 * position, how long each eligible fielder needs to reach a stopped ball. Arrival times are
 * absolute, offset by CurTime.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public partial class DefenseAIManager
{
	#region function

	/// <summary>
	/// Returns the flight time of a throw from throwPos toward targetPos at the given force and
	/// launch angle, found by running the ball simulation on the shared ballCalculator.
	/// </summary>
	public float CalcRealThrowTime(Vector3 throwPos, Vector3 targetPos, float force, float fAngle)
	{
		float fTime = 0.0f;

		Vector3 vStartPos = throwPos;
		// Distance and direction are measured on the ground plane; only the simulated release
		// point gets the 1.8 height.
		targetPos.y = vStartPos.y = 0.0f;
		throwPos.y = 1.8f;

		float fDist = Vector3.Distance(vStartPos, targetPos);
		Vector3 vDir = targetPos - vStartPos;
		vDir.Normalize();

		// ballCalculator is shared, so it is reset before setup and again after reading the
		// result, leaving no throw state for the next caller.
		BallPhysics ball = ballCalculator.GetComponent<BallPhysics>();
		ball.Initialize();
		ball.SetRotation(Quaternion.LookRotation(vDir));
		ball.SetMass(0.145f);
		ball.SetLHDegree(fAngle);
		ball.SetStartPos(throwPos);

		bool bAddForce = false;
		// While AddForce refuses the throw, the angle rises one degree and the throw is retried;
		// only the local fAngle changes.
		while (bAddForce == false)
		{
			bAddForce = ball.AddForce(force * 0.145f, true, true, true);
			if (bAddForce == false)
			{
				//힘을 줄 수 없으면 각도를 올려서 다시 시도
				fAngle++;
				ball.SetLHDegree(fAngle);
			}
		}

		fTime = ball.GetZPosTime(fDist);
		ball.Initialize();

		return fTime;
	}

	/// <summary>
	/// Chooses the target point, arrival time, ball speed and angle for a throw to a receiver
	/// moving toward vBasePos. Every path returns true.
	/// </summary>
	private bool CalculateMoveThrow(E_PLAYER_POSITION CatchPlayer, E_PLAYER_POSITION TargetPlayer, Vector3 vBasePos, float fActionDelay, PlayerAIAttack runner, out Vector3 vTargetPos, out float fTime, out float Speed, out float Angle)
	{
		float fRunMeterPerSec = DefenseConst_No_TBL.Move_Target_Throw_Power;

		Vector3 vBaseStep = GetDefensePlayer(CatchPlayer).m_Player.GetFootStepPos_YZero();
		Vector3 vTargetStep = GetDefensePlayer(TargetPlayer).m_Player.GetFootStepPos_YZero();

		bool bToss = false;
		float fDist = 0.0f;
		fTime = 0.0f;

		{
			// Tries 19 candidate points; for example, i = 5 is 25% of the way from the receiver's
			// foot position toward vBasePos.
			for (int i = 1; i < 20; i++)
			{
				// (i * (1 / 20) * 100) % 의 위치로 이동의 경우로 가정하고 오차를 구한다.
				vTargetPos = Vector3.Lerp(vTargetStep, vBasePos, (float)i / 20.0f);

				// Base_Catch_Dist is subtracted, so the ball only needs to come within catching
				// reach of the candidate.
				fDist = Vector3.Distance(vBaseStep, vTargetPos) - DefenseConst_No_TBL.Base_Catch_Dist;

				if (fDist <= DefenseConst_No_TBL.Move_Target_Toss_Dist_Max)
				{
					bToss = true;

					// Fly time grows linearly with distance: at fDist = Toss_Dist_New / 2 it is
					// halfway between Toss_Fly_Time_Min and Toss_Fly_Time_Max.
					fTime = DefenseConst_No_TBL.Toss_Fly_Time_Min + ((DefenseConst_No_TBL.Toss_Fly_Time_Max - DefenseConst_No_TBL.Toss_Fly_Time_Min) * (fDist / DefenseConst_No_TBL.Toss_Dist_New));

					PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, fTime, out fRunMeterPerSec, out Angle);
				}
				else
				{
					bToss = false;
					fRunMeterPerSec = DefenseConst_No_TBL.Move_Target_Throw_Power;
				}

				Vector3 vStepPos = GetDefensePlayer(CatchPlayer).m_Player.GetFootStepPos_YZero();

				float fRunMeter = Vector3.Distance(vStepPos, vTargetPos);

				float fRunProcessTime = 0.0f;
				//공을 잡기까지 걸리는 시간 계산
				if (bToss == false)
				{
					// Example: a 100 m time of 10 s with offset 1 gives 10 m/s, so a 20 m run
					// arrives at CurTime + 2.
					float Run100MeterTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time) / AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_Offset);

					float fBest100MeterSpeed = 100.0f / Run100MeterTime;
					fRunProcessTime = fRunMeter / fBest100MeterSpeed + CurTime;

					// In this branch fTime holds only what an earlier toss iteration set, or 0.
					if (fTime > fRunProcessTime)
					{
						//각도는 상관없다
						Angle = 0.0f;
						Speed = fRunMeterPerSec;
						return true;
					}
				}
				else
				{
					//토스 동작
					float fActionTime = DefenseConst_No_TBL.Toss_Action_Time; //동작시간으로 미리 재계산하겠쥬~

					// Ball flight time left after the action delay and the toss motion.
					float fReverseThrowTime = fTime - fActionDelay - fActionTime;
					float fAngleNew = 0.0f;
					float fBallSpeed = 0.0f;
					PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, fReverseThrowTime, out fBallSpeed, out fAngleNew);
					// Rejects the candidate when the ball's speed per remaining second is above
					// the planned toss speed.
					if (fBallSpeed / (fTime - CurTime) > fRunMeterPerSec)
					{
						continue;
					}


					// The toss check uses the worst runner's speed, the slowest arrival.
					float Run100MeterTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time) / AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_Offset);

					float fBest100MeterSpeed = 100.0f / Run100MeterTime;

					fRunProcessTime = fRunMeter / fBest100MeterSpeed + CurTime;

					// Arrivals within 0.1 s of the ball are treated as simultaneous.
					if (Mathf.Abs(fTime - fRunProcessTime) < 0.1f)
					{
						fRunProcessTime = fTime;
					}

					if (fTime >= fRunProcessTime)
					{
						float fAngleWorst = 0.0f;
						Angle = fAngleWorst;
						Speed = fRunMeterPerSec;
						return true;

					}
					else
					{
						//공의 체공 시간이 가장 중요하다.
						if (fRunProcessTime >= DefenseConst_No_TBL.Toss_Fly_Time_Min)
						{
							//기본 토스 던지기
							fTime = fActionDelay + DefenseConst_No_TBL.Toss_Action_Time + fRunProcessTime;
							// The ball is timed to fly as long as the receiver's run, and the
							// target goes back to the receiver's current foot position.
							PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, fRunProcessTime, out fRunMeterPerSec, out Angle);
							vTargetPos = vTargetStep;
							Speed = fRunMeterPerSec;
							return true;

						}
						else
						{
							//패스트볼 던지기
							fTime = fActionDelay + DefenseConst_No_TBL.Fast_Throw_Action_Time + DefenseConst_No_TBL.Toss_Fly_Time_Min;
							// Uses the minimum toss flight time, but Angle is replaced by
							// fAngleNew, which was computed from fReverseThrowTime.
							PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, DefenseConst_No_TBL.Toss_Fly_Time_Min, out fRunMeterPerSec, out Angle);
							vTargetPos = vTargetStep;
							Angle = fAngleNew;
							Speed = fRunMeterPerSec;
							return true;
						}
					}
				}

			}
		}



		// Reached only when no candidate returned. Speed stays 0 on every path below.
		fTime = DefenseConst_No_TBL.Toss_Fly_Time_Min;
		vTargetPos = vBasePos;
		Speed = 0.0f;
		Angle = 0.0f;
		int FastThrowMotion = GetDefensePlayer(CatchPlayer).FastThrowMotion;
		// These motion codes force a toss or a fast throw; with any other value bToss keeps its
		// value from the last iteration. fDist here is from the last candidate, i = 19.
		switch (FastThrowMotion)
		{
			case 602:
			case 603:
			case 604:
			case 605:
			case 606:
			case 608:
			case 609:
			case 610:
				//토스해야 하는 상황
				{
					bToss = true;
					fTime = Mathf.Lerp(DefenseConst_No_TBL.Toss_Fly_Time_Min, DefenseConst_No_TBL.Toss_Fly_Time_Max, (fDist / DefenseConst_No_TBL.Toss_Dist_New));
					PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, fTime, out fRunMeterPerSec, out Angle);
				}
				break;
			case 607:
				//패스트볼해야 하는 상황
				{
					bToss = false;
					fRunMeterPerSec = fRunMeterPerSec = DefenseConst_No_TBL.Move_Target_Throw_Power;
				}
				break;
		}

		//공을 잡기까지 걸리는 시간 계산
		if (bToss == false)
		{
			// Compares the ball's arrival at throw power with the receiver's sprint and keeps the
			// earlier time.
			float fBestRunProcessTime = fDist / fRunMeterPerSec + CurTime;

			//전력 질주
			float Run100MeterTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time) / AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_Offset);

			float fBest100MeterSpeed = 100.0f / Run100MeterTime;
			float fRunProcessTime = fDist / fBest100MeterSpeed + CurTime;

			if (fBestRunProcessTime <= fRunProcessTime)
			{
				//최고 시간보다도 빠르게 도착한다면 똑같이 최고 시간으로 도착했다고 계산한다
				fTime = fBestRunProcessTime;
			}
			else
			{
				//최고 시간보다 늦게 도착한다면 최고 시간으로 도착한다고 계산
				fTime = fRunProcessTime;
			}

			//각도는 상관없다
			Angle = 0.0f;
			return true;
		}
		else
		{
			//토스 동작
			float fActionTime = DefenseConst_No_TBL.Toss_Action_Time; //동작시간으로 미리 재계산하겠쥬~

			// fRunMeterPerSec here is the toss speed set in the switch.
			float fRunProcessTime = fDist / fRunMeterPerSec + CurTime;

			float Run100MeterTime = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time) / AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_Offset);

			float fBest100MeterSpeed = 100.0f / Run100MeterTime;
			float fBestRunProcessTime = fDist / fBest100MeterSpeed + CurTime;
			float fReverseBallTime;
			if (fBestRunProcessTime <= fRunProcessTime)
			{
				//최고 시간보다도 빠르게 도착한다면 똑같이 최고 시간으로 도착했다고 계산한다
				fReverseBallTime = fTime - fActionTime - fBestRunProcessTime;
				PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, fReverseBallTime, out fRunMeterPerSec, out Angle);
				fTime = fTime + fActionDelay;
				vTargetPos = vBasePos;

			}
			else
			{
				Speed = 0.0f;

				//토스해야 하는 상황
				if (fDist > DefenseConst_No_TBL.Move_Target_Toss_Dist_Max)
				{
					bToss = true;
				}
				else
				{
					bToss = false;
				}

				if (bToss)
				{

					//토스 동작
					fActionTime = DefenseConst_No_TBL.Toss_Action_Time; //동작시간으로 미리 재계산하겠쥬~

					fRunProcessTime = fDist / fRunMeterPerSec + CurTime;

					fBest100MeterSpeed = 100.0f / Run100MeterTime;
					fBestRunProcessTime = fDist / fBest100MeterSpeed + CurTime;
					if (fBestRunProcessTime <= fRunProcessTime)
					{
						//최고 시간보다도 빠르게 도착한다면 똑같이 최고 시간으로 도착했다고 계산한다
						fReverseBallTime = fTime - fActionTime - fBestRunProcessTime;

						PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, fReverseBallTime, out fRunMeterPerSec, out Angle);
						fTime = fTime + fActionDelay;
						if (Vector3.Distance(vTargetPos, vBasePos) > 1.0f)
						{
							vTargetPos = vBasePos;
						}

					}
					else
					{
						//최고 시간보다 늦게 도착한다면 최고 시간으로 도착한다고 계산
						fReverseBallTime = fTime - fActionDelay - fActionTime - fRunProcessTime - 0.5f;

						// Flight time is clamped up to Toss_Fly_Time_Min.
						if (fReverseBallTime >= DefenseConst_No_TBL.Toss_Fly_Time_Min)
						{
							PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, fReverseBallTime, out fRunMeterPerSec, out Angle);
						}
						else
						{
							fReverseBallTime = DefenseConst_No_TBL.Toss_Fly_Time_Min;
							PhysicsUtil.CalcDegreeAndVel_ByTime2(fDist, DefenseConst_No_TBL.Toss_Fly_Time_Min, out fRunMeterPerSec, out Angle);
						}

						// Writes the catching player's FastThrowMotion, which this method reads on
						// its next fallback.
						GetDefensePlayer(CatchPlayer).FastThrowMotion = DefenseConst_No_TBL.GP_INFIELD_POSE_FASTTOSS_FRONT;

						// Total time adds the delay, the toss motion, a fixed 0.6 s and the
						// flight.
						fTime = fActionDelay + fActionTime + 0.6f + fReverseBallTime;
						vTargetPos = vTargetStep;

					}

					return true;
				}


			}

			return true;
		}
	}
	/// <summary>
	/// Records in RunningBoundCatchDictionary the reach time of each fielder who can pick up a ball
	/// that has stopped or bounced. It does nothing once a fly catcher exists.
	/// </summary>
	private void CheckStopBallCatch(BallPhysics Ball, bool bOnlyOutfielder = false, bool bForceAfterFense = false, bool bForceNotFloor = false)
	{
		//이미 잡을 수 있는 선수가 있는 경우
		if (FlyCatchDictionary.Count > 0)
		{
			return;
		}

		// The ball's position at the end of its simulated life is used as the pickup point.
		Vector3 vImpactPos = Ball.GetPosition(Ball.GetLiveTime());

		if (false == Match.Utility.IsFloor_NotCheckFromSky(vImpactPos))
		{
			if (false == bForceNotFloor)
			{
				return;
			}
		}

		// bForceNotFloor and bForceAfterFense let off-floor and fence-hit balls through.
		if (false == bForceAfterFense && Ball.CheckFenseImpact())
		{
			return;
		}

		int nDefenseCount;
		float fDist;
		float fTime;

		for (nDefenseCount = 0; nDefenseCount < m_DefensePlayerList.Length; nDefenseCount++)
		{
			if (bOnlyOutfielder == true)
			{
				if (m_DefensePlayerList[nDefenseCount].IsInFielder == true)
				{
					continue; //내야수는 제외
				}
			}

			// Keys are index + 1, so list index 0 maps to position value 1; already registered
			// positions are skipped, which keeps Add from getting a duplicate key.
			if (RunningBoundCatchDictionary.ContainsKey((E_PLAYER_POSITION)(nDefenseCount + 1)))
			{
				continue; //이미 등록된 선수는 제외
			}

			// Indexes 0 to 5 are skipped when the ball lies past Infielder_Distance_Limit from the
			// origin.
			if (nDefenseCount < 6)
			{
				if (Vector3.Distance(Vector3.zero, vImpactPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
				{
					//내야 반경 밖이면 투수, 포수, 내야수는 제외
					continue;
				}
			}

			if (nDefenseCount < 2)
			{
				// Indexes 0 and 1 are compared against the foot position of list entry 0.
				if (vImpactPos.z > m_DefensePlayerList[0].m_Player.GetFootStepPos_YZero().z)
				{
					//포수 위치보다 앞이면 투수와 포수는 제외
					continue;
				}
			}

			// The fielder only needs to come within Bound_Catch_Possible_Distance of the ball.
			fDist = Vector3.Distance(vImpactPos, m_DefensePlayerList[nDefenseCount].m_Player.GetFootStepPos_YZero()) - AIDefenseConstTBL.GetData(AIDefenseConstantsType.Bound_Catch_Possible_Distance);
			fTime = m_DefensePlayerList[nDefenseCount].Calc_ReachTime_WithAccelerate(fDist);

			//투수와 포수는 지연 시간을 더한다
			if (nDefenseCount < 2)
			{
				fTime += DefenseConst_No_TBL.Default_CatcherPitcher_Delay;
			}

			// The stored time includes the fixed extra delay for indexes 0 and 1.
			RunningBoundCatchDictionary.Add((E_PLAYER_POSITION)(nDefenseCount + 1), fTime);
		}
	}
	#endregion
}
