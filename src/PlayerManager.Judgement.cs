/*
 * Judges the result of a play for PlayerManager: whether a batted ball is foul, whether a pitch
 * hit the batter, which HitResult to record, which runners may steal, and whether the turn can
 * end. The foul and hit-by-pitch checks read ballMgr's physics and spline data. SetHitReport turns
 * the ball's fence results and the gameInfo flags into gameInfo.hitResult, which JudgeRunnerOut
 * checks before an umpire makes a call. The umpire helpers map base numbers to judge positions and
 * set their animator parameters, and the situation setters pass play types on to runners or
 * defenders.
 */
using UnityEngine;

using Match;

//플레이어 매니져
public partial class PlayerManager 
{	
	#region FOUL_DISTINGUISH 파울 판정
	//파울 체크
	public bool CheckFoulBall(int checkBoundIdx = -1)
	{
		// With no ball physics the ball is never judged foul.
		if(ballMgr.ballPhysics == null)
			return false;

		BallPhysics ball = ballMgr.ballPhysics;
		// Impact 0 is the first landing point, and landing behind home plate (negative z) is foul
		// at once.
		Vector3 v3Bound = ball.GetImpactPosition(0);

		//홈 뒤쪽에 떨어지면 파울
		if(v3Bound.z < 0.0f) 
			return true;

		//바로 펜스를 넘어가면 파울이 아니다.
		int fenceIdx = 0;
		// Index 0 means the ball cleared the fence before any bounce, so it is fair.
		if(ball.IsOverFence(out fenceIdx) && fenceIdx == 0)
			return false;

		float	fZpos		= 0.0f;
		int		bounceIdx	= 0;
		Vector3 v3impactPos = Vector3.zero;
		
		// A caller-given bounce index is judged at that impact; otherwise the ball is sampled at
		// the distance to first base.
		if(checkBoundIdx >= 0) 
			v3impactPos = ball.GetImpactPosition(checkBoundIdx);
		else
		{
			Vector3 v3Base = Utility.GetBasePos(BaseType.Base_1);
			fZpos          = ball.GetZPosTime(v3Base.magnitude) ;		
			// A non-positive result means the ball never reaches that distance, so its final
			// position at the end of its live time is used.
			if(0.0f < fZpos)
			{
				// 1루 거리까지 바운스가 있으면 바운스 위치로 검사
				if(ball.IsBounce(fZpos, out bounceIdx))
					v3impactPos = ball.GetImpactPosition(bounceIdx);
				else
					v3impactPos = ball.GetPosition(fZpos);
			}
			else 
				v3impactPos = ball.GetPosition(ball.GetLiveTime());
		}

		// The foul lines run at 45 degrees from home, so a point is foul when |x| >= z, e.g. (3,
		// 0, 2) is foul, (1, 0, 2) is fair, and a point exactly on the line counts as foul.
		if(Mathf.Abs(v3impactPos.x) >= v3impactPos.z) 
			return true;

		return false;
	}

	//파울 체크를 위한 OLD
    public bool CheckFoulBall_OLD(int checkBoundIdx = 0)
	{
		if(ballMgr.ballPhysics == null)
			return false;

		BallPhysics ball = ballMgr.ballPhysics;

		float LR = ball.GetLRDegree();
		// A left-right angle beyond ±45 degrees returns not foul here before any position is
		// checked.
		if(LR > 45.0f || LR < -45.0f) {
			//페어보다 멀다
			return false;
		}

		float LH = ball.GetLHDegree();
		BallBounceItem item = ball.GetBallBounceItem(checkBoundIdx);
		Vector3 position = item.GetImpactPos();
		int idx = 0;
		Vector3 direction = Vector3.zero;

		float velocity = 0f;
		if(ball.IsOverFence(out idx) && idx == 0)
		{
			//바로 펜스를 넘어가면 파울이 아니다.
			return false;
		}

		Vector3 basePos = Utility.GetBasePos(BaseType.Base_1);
		float fBasePos  = basePos.magnitude;
		Vector3 v3ImPact = ball.GetImpactPosition(PhysicsUtil.cfBallImpactCount - 1);
		// The sample distance is the shorter of the first-base distance and the last impact's
		// distance, e.g. 27 and 15 give 15.
		velocity		 = Mathf.Min(fBasePos, v3ImPact.magnitude);
		
		float zPos = ball.GetZPosTime(velocity);
		if(zPos > 0f)
			position = ball.GetPosition(zPos);
		else 
			position = ball.GetPosition(ball.GetLiveTime());

		//방향에따라서 다르구나!
		direction = position;
		if(Mathf.Abs(direction.x) >= direction.z) 
			return true;

		return false;
	}
	#endregion
	
	#region HITBYPITCH
	
	//사구 체크
	public bool CheckHitByPitch()
	{
		Vector3 v3BatPos = attackTeam.curBatter.GetPosition();
		// For a batter at x <= 0 the pitch hits him only when the spline x lies in [-0.98, -0.48],
		// e.g. -0.7 hits and -0.3 does not; the other side mirrors this with [0.48, 0.98].
		if(v3BatPos.x <= 0)
		{
			Vector2 v2Spline = ballMgr.splineZeroPos;
			if(-0.48f < v2Spline.x)
				return false;

			if(ballMgr.splineZeroPos.x < -0.98f)
				return false;

			return true;
		}
		else
		{
			Vector2 v2Spline = ballMgr.splineZeroPos;
			if(v2Spline.x < 0.48f)
				return false;
			
			if(0.98f < ballMgr.splineZeroPos.x)
				return false;

			return true;
		}
	}
	#endregion

	//히트리포드 셋팅
	public void SetHitReport()
	{
		int Idx = 0;
		// If no branch below matches, hitResult keeps its previous value.
		BallPhysics ball = ballMgr.ballPhysics;

		if(ball == null)
			return;

		//펜스를 넘어간 경우, 바로 넘어가면 홈런, 바운드 후 넘어가면 2루타
		if(ball.IsOverFence(out Idx))
		{
			// Idx 0 means no bounce before the fence: a home run; clearing it after a bounce is a
			// ground-rule double.
			if(Idx == 0)
				gameInfo.hitResult = HitResult.Homerun;
			else
				gameInfo.hitResult = HitResult.GroundDouble;
		}
		//페어 후 펜스 밖으로 나간 경우
		else if(ball.IsOutSideFenceAfterFair(out Idx))
			gameInfo.hitResult = HitResult.GroundDouble;
		//파울, 투스트라이크 번트 파울은 번트아웃
		else if(gameInfo.isFoul)
		{
			// A bunt attempt fouled with two or more strikes is a bunt out instead of a foul.
			if(gameInfo.isBuntReady && 2 <= gameInfo.strikeCount)
				gameInfo.hitResult = HitResult.BuntOut;
			else
				gameInfo.hitResult = HitResult.Foul;
		}
		//사구
		else if(gameInfo.isHitByPitch)
			gameInfo.hitResult = HitResult.HitByPitch;
		//안타
		else if(gameInfo.isHit)
			gameInfo.hitResult = HitResult.GroundBall;
	}
	
	

	//대기상태를 푼다.
	public void ActiveSteal(bool bHold = false)
	{
		// Steals are settled lead runner first, because each trailing runner may go only if the
		// base ahead is empty or its runner is also stealing.
		Player firstPlay  = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player secondPlay = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player thirdPlay  = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		if(firstPlay == null)
			gameInfo.stealInfo.steal1Bto2B = false;

		if(secondPlay == null)
			gameInfo.stealInfo.steal2Bto3B = false;

		if(thirdPlay != null)
		{
			if(gameInfo.stealInfo.steal3BtoHome)
				runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_3B, true, bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime3BtoHome);
		}
		else
			gameInfo.stealInfo.steal3BtoHome = false;

		//앞 주자가 도루하지 않으면 뒤 주자도 도루할 수 없다.
		if(gameInfo.stealInfo.steal2Bto3B)
		{
			// If the runner on third stays, the 2B steal is cancelled and the method returns, so
			// the 1B steal is dropped too.
			if(thirdPlay == null || gameInfo.stealInfo.steal3BtoHome)
				runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_2B, true, bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime2Bto3B);
			else
			{
				gameInfo.stealInfo.steal1Bto2B = false;
				gameInfo.stealInfo.steal2Bto3B = false;
				return;
			}
		}

		if(gameInfo.stealInfo.steal1Bto2B)
		{
			// The runner on first goes only if second is empty or that runner is stealing.
			if(secondPlay == null || gameInfo.stealInfo.steal2Bto3B)
				runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true, bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime1Bto2B);
			else
				gameInfo.stealInfo.steal1Bto2B = false;
		}
	}



	//턴 종료 
	public bool IsEnableTurnEnd()
	{
		// Three outs or a hit-by-pitch ends the turn before any runner or fielder state is
		// checked.
		if(2 < gameInfo.outCount || gameInfo.isHitByPitch)
			return true;

		//파울은 무조건 종료 되도록!
		if(gameMgr.gameInfo.hitResult == HitResult.Foul)
			return true;

		// 번트아웃도 종료
		if(gameMgr.gameInfo.hitResult == HitResult.BuntOut) 
			return true;

		//런너 진행이 턴종료 가능한 상태여야함
		if( ! runnerMgr.IsEnableTurnEnd() )
			return false;

		// With a defense that is neither player-controlled nor AI, the turn ends once the runners
		// allow it.
		if(defenseTeam.isControl == false && defenseTeam.isAI == false)
			return true;

		DefenseAI ai = defenseAIMgr.GetDefensePlayer(defenseAIMgr.CatchPlayerPosition);
		// A catcher-position fielder who is an infielder ends the turn when the ball was not
		// batted.
		if(ai != null && ai.IsInFielder && ballMgr.ballType != BallType.HitBall)
			return true;

		//볼을 잡지 않았으면 턴 엔드 불가
		if(defenseAIMgr.BallCatchDone == false)
			return false;

		//쓰로잉 중이면 턴 엔드 불가
		if(defenseAIMgr.ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
			return true;

		// A throw target is still set, so the throw is in progress.
		return false;
	}

	//주자 아웃 판정
	public void JudgeRunnerOut(bool bOut, int nBase, bool isCompete)
	{
		Judge judge;
		// Strikeouts get no runner call.
		if(gameInfo.hitResult == HitResult.StrikeOut)
			return;
		judge = FindJudgeOnBase(nBase);
		if(judge != null)
			judge.SetOut(bOut, isCompete);
	}
	
	//심판 찾기
	public Judge FindJudgeOnBase(int nBase)
	{
		switch(nBase)
		{
		// Bases 0 and 4 both map to the home-plate umpire; other values return null.
		case 0: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
		case 1: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_1B);
		case 2: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_2B);
		case 3: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_3B);
		case 4: return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
		}
		return null;
	}
	
	//대기 셋팅
	public void SetJudgementWait(int nBase)
	{
		// nBase is added to ePP_JUDGE_H as an offset, so 4 and out-of-range values are folded to
		// 0, the home umpire.
		if(4 <= nBase || nBase < 0)
			nBase = 0;

		Judge judge = GetJudge((E_PLAYER_POSITION.ePP_JUDGE_H+nBase));
		if(judge != null)
			judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), true);
	}
	
	//심판 시선 셋팅
	public void SetJudgementLookat(bool bEnable)
	{
		// The loop starts at 1, so the judge at index 0 is never changed; turning the look-at off
		// also resets each judge's position.
		for(int i=1; i<m_PlayerJudge.Length; i++)
		{
			if(m_PlayerJudge[i] != null) {
				LookAtComponent(m_PlayerJudge[i].HeadLookComponent, bEnable);
				
				if(bEnable == false) m_PlayerJudge[i].SetDefaultPosition();
			}
		}
	}



	//런너 상황을 세팅한다.
	public void SetAtkSituation( E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true )
	{
		runnerMgr.SetSituation(ePosition, nType, nDetailType, bPlay);
	}
	
	//수비 상황을 세팅한다.
	public void SetDefSituation( E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true )
	{
		Player player = GetPlayer(ePosition);
		if(player == null)
			return;
		
		// Pitcher and catcher get both type and detail plus their own trigger; the other fielders
		// get only the detail and the shared tSituationD trigger, so nType is ignored for them,
		// and any other position is left unchanged.
		switch(ePosition)
		{
		case E_PLAYER_POSITION.ePP_P:
			player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
			player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
			player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationP.ToString(), true);
			break;
			
		case E_PLAYER_POSITION.ePP_C:
			player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
			player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
			player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), true);
			break;
			
		case E_PLAYER_POSITION.ePP_1B:
		case E_PLAYER_POSITION.ePP_2B:
		case E_PLAYER_POSITION.ePP_3B:
		case E_PLAYER_POSITION.ePP_SS:
		case E_PLAYER_POSITION.ePP_LF:
		case E_PLAYER_POSITION.ePP_CF:
		case E_PLAYER_POSITION.ePP_RF:
			player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
			player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationD.ToString(), true);
			break;
		}
	}
}
