/*
 * Estimates fielding times for the defense AI: throw arrival at a base from the catcher or
 * pitcher, and when a backup fielder can reach the ball. CheckBackupTime samples the ball's
 * predicted bounce and then roll segments on the ground, returns the first reachable sample's time
 * through the detail helpers, and otherwise falls back to the ball's final resting point.
 * IsEnableTryDivingFlyCatch decides from score and runners whether a diving fly catch is allowed.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public partial class DefenseAIManager
{
	/// <summary>
	/// 해당 베이스까지 갈때 걸이는 시간 
	///   -1 이면 공을 못잡는다
	/// </summary>
	/// <param name="nBase">N base.</param>
	public float GetExpectedThrowTime (int nBase, bool bThrow = false)
	{
		// Each missing prerequisite (no catch position, ball manager, physics or fielder) yields
		// the -1 sentinel, so callers must test for a negative result before using it as a time.
		if (E_PLAYER_POSITION.ePP_NO == CatchPlayerPosition) {
			return -1;
		}
		if (null == ballMgr) {
			return -1;
		}
		if (null == ballMgr.ballPhysics) {
			return -1;
		}
		DefenseAI player = GetDefensePlayer (CatchPlayerPosition);
		if (null == player) {
			return -1;
		}
		if (null == player.m_Player) {
			return -1;
		}

		Vector3 ExceptedCatchPos;
		// When already throwing, the throw starts from the ball's current position; otherwise from
		// where physics predicts the ball at CatchTargetTime.
		if (true == bThrow) {
			ExceptedCatchPos = ballMgr.GetBallPos ();
		} else {
			ExceptedCatchPos = ballMgr.ballPhysics.GetPosition (CatchTargetTime);
		}

		// The total is catch time plus flight to the base, e.g. 1.2s catch + 0.8s throw gives 2.0.
		float Time = CatchTargetTime;
		Time += Utility.GetExpectedThrowTime (ExceptedCatchPos, Utility.GetBasePos (nBase), player.fThrowSpeed);


		return Time;
	}
	
	/// <summary>
	/// 투수의 던지는 모션 개수는 고정값.
	/// </summary>
	/// <returns>The expected hold time.</returns>
	/// <param name="nBase">N base.</param>
	public float GetExpectedHoldTime(int nBase)
	{
		float Time;
		DefenseAI player = GetDefensePlayer (E_PLAYER_POSITION.ePP_P);
		if(null == player)
			return -1;
		if (null == player.m_Player)
			return -1;

		if( true == DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION )
		{
			// Both branches measure from the pitcher's ground-level foot position and include the
			// fixed hold motion time; the table flag only selects which throw-time formula is
			// used.
			Time = Utility.GetExpectedThrowTimeNew( player.m_Player.GetFootStepPos_YZero(),  Utility.GetBasePos(nBase), player.fThrowSpeed 
				                                                  , DefenseConst_No_TBL.Pitcher_Hold_Motion_Time, true );
		}
		else
		{
			Time = Utility.GetExpectedThrowTime( player.m_Player.GetFootStepPos_YZero(),  Utility.GetBasePos(nBase), player.fThrowSpeed 
				                                                   , DefenseConst_No_TBL.Pitcher_Hold_Motion_Time );
		}
		
		return Time;
	}

	public float CheckBackupTime( BallPhysics Ball, E_PLAYER_POSITION pos, float fDelay, Vector3 vPlayerPos )
	{
		DefenseAI player = GetDefensePlayer(pos);
		if (player == null)
			return fDelay;
		
		// The three lists stay index-aligned: entry k of Starts and Ends bounds a segment of the
		// ball item at itemList[k].
		List<BallBounceItem> itemList = new List<BallBounceItem>();
		List<Vector3> Starts = new List<Vector3>();
		List<Vector3> Ends = new List<Vector3>();
		
		const int nDetailCheckTime = 10;

		float fStart1, fEnd1, fStart2, fEnd2;
		for (int i = 1; i < PhysicsUtil.cfBallImpactCount; ++i)
		{
			BallBounceItem item = Ball.GetBallBounceItem(i);
			if (item == null)
				continue;

			if (float.IsNaN(item.m_v3StartPos.y))
				continue;

			// Each catchable item contributes two segments: its first catchable window, and the
			// later half of its second window, from its midpoint to its end.
			if (item.GetCatchableRange(2.3f, out fStart1, out fEnd1, out fStart2, out fEnd2) == false)
				continue;

			Starts.Add(item.CalcPosition(fStart1));
			Ends.Add(item.CalcPosition(fEnd1));
			itemList.Add(item);

			Starts.Add(item.CalcPosition((fStart2 + fEnd2) / 2f));
			Ends.Add(item.CalcPosition(fEnd2));
			itemList.Add(item);
		}

		for (int i = 1; i < itemList.Count; ++i)
		{
			if (itemList[i] == null)
				continue;

			Vector3 vStart = new Vector3(Starts[i].x, 0, Starts[i].z);
			Vector3 vEnd = new Vector3(Ends[i].x, 0, Ends[i].z);
			// Each segment is split into 10 steps on the ground plane; samples run j=0..9, so the
			// segment end is never tested. E.g. (0,0,0)→(10,0,20) gives steps of (1,0,2), last
			// sample (9,0,18).
			Vector3 vDist = (vEnd - vStart) / nDetailCheckTime;

			if (player.IsInFielder == true)
			{
				// Infielders ignore segments whose start lies beyond the infield distance limit
				// from the origin.
				if (Vector3.Distance(Vector3.zero, vStart) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
					continue;
			}

			for (int j = 0; j < nDetailCheckTime; ++j)
			{
				Vector3 vPos = vStart + vDist * (float)j;

				Vector3 vBallStart = itemList[i].GetStartPos();
				vBallStart.y = 0;

				float to_distance = Vector3.Distance(vBallStart, vPos);
				// Catch time is when the ball item has covered the horizontal distance from its
				// start to this sample, offset by the item's start time.
				float fCatchTime = itemList[i].GetZPosTime(to_distance) + itemList[i].GetStartTime();

				if (player.IsInFielder == true)
				{
					if (Vector3.Distance(Vector3.zero, vPos) > AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit))
						continue;
				}

				if (fCatchTime < DefenseConst_No_TBL.Min_Normal_Catch_Time)
					continue;

				if (fCatchTime - fDelay < 0)
					continue;

				float distance = Vector3.Distance(vPlayerPos, vPos);
				// The sample is rejected unless the fielder, starting after fDelay, arrives
				// strictly before the ball.
				if (player.Calc_ReachTime_WithAccelerate(distance, -1, -1) >= (fCatchTime - fDelay))
					continue;

				if (fDelay >= fCatchTime)
					continue;

				float fDetailTime;
				// The first acceptable sample ends the search; later segments are not considered.
				BackupDetailTime(player, vPlayerPos, itemList[i], vPos, vDist, fCatchTime, fDelay, out fDetailTime);
				return fDetailTime;
			}
		}

		Starts.Clear();
		Ends.Clear();

		// Roll segments are checked only when no bounce sample was reachable, using each active
		// roll item from start to end time.
		for (int i = 0; i < PhysicsUtil.cfBallRollCount; ++i)
		{
			BallRollItem item = Ball.GetBallRollItem(i);
			if (item == null)
				continue;

			if (item.GetUseItem() == false)
				continue;

			Starts.Add(item.GetStartPos());
			Ends.Add(item.CalcPosition(item.GetEndTime() - item.GetStartTime()));
		}

		for (int i = 0; i < Starts.Count; ++i)
		{
			Vector3 vStart = new Vector3(Starts[i].x, 0, Starts[i].z);
			Vector3 vEnd = new Vector3(Ends[i].x, 0, Ends[i].z);
			Vector3 vDist = (vEnd - vStart) / nDetailCheckTime;

			for (int j = 0; j < nDetailCheckTime; ++j)
			{
				Vector3 vPos = vStart + vDist * (float)j;

				float to_distance = Vector3.Distance(Ball.GetBallRollItem(i).GetStartPos(), vPos);
				float fCatchTime = Ball.GetBallRollItem(i).CalcZPosTime(to_distance) + Ball.GetBallRollItem(i).GetStartTime();

				if (fCatchTime < DefenseConst_No_TBL.Min_Normal_Catch_Time)
					continue;

				float distance = Vector3.Distance(vPlayerPos, vPos);
				if (fCatchTime - fDelay < 0)
					continue;

				if (player.Calc_ReachTime_WithAccelerate(distance, -1, -1) < (fCatchTime - fDelay))
				{
					float fDetailTime = 0;
					BackupDetailTimeRoll(player, vPlayerPos, Ball.GetBallRollItem(i), vPos, vDist, fCatchTime, fDelay, out fDetailTime);
					return fDetailTime;
				}
			}
		}

		// Fallback when nothing is reachable: time to run to the ball's position at the end of its
		// live time, plus the delay.
		float fLastDistance = Vector3.Distance(Ball.GetPosition(Ball.GetLiveTime()), vPlayerPos);
		return player.Calc_ReachTime_WithAccelerate(fLastDistance, -1, -1) + fDelay;
	}

	private void BackupDetailTime(DefenseAI player, Vector3 DelayPos, BallBounceItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime)
	{
		// Step count is the step length ×100, integer-divided by 10, e.g. length 1.5 → 150 → 15
		// sub-steps. Lengths under 0.1 give 0 steps, so the loop is skipped and fTime is returned.
		var Distance = Vector3.Distance (Vector3.zero, vDiff) * 100;
		var Count = (int)(Distance)/10;
		Vector3 nDiv = vDiff / Count;
		fDetailTime = fTime;

		Vector3 StartPos = DelayPos;
		for (int i = 0; i < Count; ++i) 
		{
			// Sub-positions walk from the previous coarse sample (vPos - vDiff) toward vPos.
			Vector3 nTempPos = vPos - vDiff + (nDiv * i);
			
			float CatchTime;
			float ReachTime;
			
			// This catch time does not depend on the sub-position, so it is identical on every
			// iteration.
			CatchTime = Ball.GetZPosTime(2.3f) + Ball.GetStartTime();
			if( CatchTime >= Ball.GetStartTime() + 0.05f)
			{
				float Dist = Vector3.Distance( Ball.GetStartPos(), nTempPos );
				
				ReachTime = player.Calc_ReachTime_WithAccelerate( Dist, -1, -1);
				if( ReachTime < (CatchTime - fDelay) )
				{
					var distance = Vector3.Distance(StartPos, nTempPos);
					distance = distance / fTime;
					if(distance >= ( player.DefenseRunSpeed * 0.9f))
					{
						fDetailTime = fTime;

						return;
					}
				}				
			}
			
			StartPos.y = 0;
			// If the average speed needed from StartPos to vPos within fTime is under 90% of run
			// speed, fTime is returned on either inner branch.
			if( Vector3.Distance( vPos, StartPos ) / fTime < player.DefenseRunSpeed * 0.9f )
			{
				if((CatchTime - fDelay) >= 0)
				{
					fDetailTime = fTime;
					
					return;
				}
				fDetailTime = fTime;
				
				return;
			}
			
			// Only when every iteration passes through does the result become the item's catch
			// time for the 2.3 distance.
			fDetailTime = Ball.GetZPosTime(2.3f) + Ball.GetStartTime();
		}	
	}
	
	private void BackupDetailTimeRoll(DefenseAI player, Vector3 DelayPos, BallRollItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime)
	{
		var Distance = Vector3.Distance (Vector3.zero, vDiff) * 100;
		var Count = (int)(Distance)/10;
		Vector3 nDiv = vDiff / Count;
		fDetailTime = fTime;
		
		Vector3 StartPos = DelayPos;
		for (int i = 0; i < Count; ++i) 
		{
			Vector3 nTempPos = vPos - vDiff + (nDiv * i);
			
			float CatchTime;
			float ReachTime;
			
			CatchTime = Ball.CalcZPosTime(2.3f) + Ball.GetStartTime();
			if( CatchTime >= Ball.GetStartTime() + 0.05f)
			{
				float Dist = Vector3.Distance( Ball.GetStartPos(), nTempPos );
				
				ReachTime = player.Calc_ReachTime_WithAccelerate( Dist, -1, -1);
				// Unlike the bounce version, this branch is taken when the fielder does not arrive
				// before the catch time.
				if( ReachTime >= (CatchTime - fDelay) )
				{
					var distance = Vector3.Distance(StartPos, nTempPos);
					distance = distance / fTime;
					if(distance >= ( player.DefenseRunSpeed * 0.9f))
					{
						fDetailTime = fTime;
						
						return;
					}
				}				
			}
			
			StartPos.y = 0;
			if( Vector3.Distance( vPos, StartPos ) / fTime < player.DefenseRunSpeed * 0.9f )
			{
				// The final result is fTime if the catch time precedes the delay, otherwise
				// CatchTime; if no iteration returns, fTime stands.
				if((CatchTime - fDelay) < 0)
				{
					fDetailTime = fTime;
					
					return;
				}
				fDetailTime = CatchTime;
				
				return;
			}
		}	
	}
	
	bool IsEnableTryDivingFlyCatch()
	{
		int iScoreDiff = 0;
		// The score difference is taken from the fielding side: in the top half the home team
		// defends, so home minus away.
		if( gameMgr.gameInfo.inningType == InningType.Top )
			iScoreDiff = gameMgr.gameInfo.homeScore - gameMgr.gameInfo.awayScore;		
		else			
			iScoreDiff = gameMgr.gameInfo.awayScore - gameMgr.gameInfo.homeScore;

		int iTargetRunnerCount = playerMgr.runnerMgr.GetBaseRunnerCount();
		// A trailing defense may always dive; otherwise the lead must be at least the number of
		// runners, e.g. lead 2 with 3 runners → false, tied with none on base → true.
		if (0 <= iScoreDiff)
			return (iScoreDiff >= iTargetRunnerCount);

		return true;		
	}
}
