/*
 * Advances the defense manager's clock each frame and fires scheduled events whose time has come.
 * Work that runs even outside play happens first; everything else needs Play and a ball with
 * physics. In order, it handles a pending throw recheck, then a buffered throw action for the
 * catching player, and then, only in time-based simulation, scheduled catches and the scheduled
 * throw. Every scheduled time is compared against CurTime.
 */
using UnityEngine;

public partial class DefenseAIManager
{
	public void Update()
	{
		Update_Even_Not_Play_Defense();
		if (!Play) return;

		UpdateBaseTag();

		if( ballMgr == null ) return;

		BallPhysics ballPhysics = ballMgr.ballPhysics;
		if( ballPhysics == null ) return;

		// CurTime advances only after the Play, ballMgr and ballPhysics checks pass, so scheduled
		// times are measured in played time.
		CurTime += Time.deltaTime;

		if( Recheck_Throw )
		{
			// While the window is open, the throw is re-planned only if the runner now tied to the
			// rechecked base is a different object from the recorded one. Once the window passes,
			// it is re-planned anyway.
			if( m_fRecheck_ThrowTime > CurTime )
			{
				PlayerAIAttack target_runner = null;
				switch(RechekcTargetBase)
				{ 
				case DEFENSE_ACTION_BASE.Base1:
				case DEFENSE_ACTION_BASE.Base2:
				case DEFENSE_ACTION_BASE.Base3:
					{
						target_runner = playerMgr.runnerMgr.GetRunner( playerMgr.runnerMgr.GetRunnerAheadToBase((int)RechekcTargetBase));
					}
					break;
				case DEFENSE_ACTION_BASE.BaseH:
					{
						// Home plate is looked up as target base 4, not through the ahead-of-base
						// query used for bases 1 to 3.
						target_runner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false );
					}	
					break;
				}

				// 대상 주자가 변했으면 던질 곳을 다시 정한다.
				if( ReferenceEquals( target_runner, RecheckTargetRunner ) == false )
				{
					MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
					Recheck_Throw = false;
					m_fRecheck_ThrowTime = float.MaxValue;
				}
			}
			else
			{
				// 재체크 할 구간이 지났음
				MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
				Recheck_Throw = false;
				m_fRecheck_ThrowTime = float.MaxValue;
			}
		}

		if( m_bSwitchThrowAction && ThrowActionStartTime <= CurTime )
		{
			m_bSwitchThrowAction = false;

			GetDefensePlayer(CatchPlayerPosition).PushThrowAction( m_PacketThrowAction, m_vPacketThrowTargetPos , m_PacketThrowTargetBase , m_fPacketThrowStartTime );

			if( GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG ||
				GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP ||
				GetDefensePlayer(CatchPlayerPosition).ThrowAction == DEFENSE_ACTION.eDR_BASE_STEP )
			{
				// The player who gave up base cover loses their base assignments and is sent to
				// give up toward the thrower's action base. The field is then reset so this runs
				// once.
				if( BaseCoverGiveUpPlayer != E_PLAYER_POSITION.ePP_NONE )
				{
					Vector3 vBaseCoveMovePos = Match.Utility.GetBasePos((int)GetDefensePlayer(CatchPlayerPosition).ActionBase);
					GetDefensePlayer(BaseCoverGiveUpPlayer).MyBase = DEFENSE_ACTION_BASE.None;
					GetDefensePlayer(BaseCoverGiveUpPlayer).ActionBase = DEFENSE_ACTION_BASE.None;
					GetDefensePlayer(BaseCoverGiveUpPlayer).SetAction( DEFENSE_ACTION.eDR_GIVEUP, vBaseCoveMovePos, CurTime, DEFENSE_ACTION.eDR_NONE);
					BaseCoverGiveUpPlayer = E_PLAYER_POSITION.ePP_NONE;
				}
			}

			GetDefensePlayer(CatchPlayerPosition).TryThrowAction();
		}

		if( SIMULATION_TIME_BASE == false ) return;

		if( BallCatchDone == false )
		{
			switch(CatchType)
			{
			case BALL_CATCH_TYPE.Hitball:
			case BALL_CATCH_TYPE.ThrowBall:
			case BALL_CATCH_TYPE.ThrowBall_Error:
				{
					if( CatchTargetTime <= CurTime )
					{
						// The gap keeps the delay anchored to the scheduled catch time. For
						// example, with a target of 2.00, a CurTime of 2.03 and a delay d,
						// HitCatchDelayTime becomes 2.00 + d.
						float gap = CurTime - CatchTargetTime;
						DefenseAI defenseAI = GetDefensePlayer(CatchPlayerPosition);
						if( defenseAI != null )
						{
							if( defenseAI.OnBaseCatch )
								defenseAI.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Base_Catch_Delay_Time - gap;
							else
								defenseAI.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Catch_Delay_Time - gap;

							CatchBall( true , true );
						}
					}
				}
				break;

			case BALL_CATCH_TYPE.BaseStep:
			case BALL_CATCH_TYPE.BaseStep_Tag:
				{
					if( CatchTargetTime <= CurTime )
					{
						float gap = CurTime - CatchTargetTime;
						DefenseAI defenseAI = GetDefensePlayer(CatchPlayerPosition);
						if( defenseAI != null )
						{
							defenseAI.HitCatchDelayTime = CurTime + DefenseConst_No_TBL.Simul_Catch_Delay_Time - gap;
							CatchBall( false , true );
						}
					}
				}
				break;
			}
		}

		if( m_bSimul_SwitchThrow == false ) return;
		if( m_fSimul_ThrowTime > CurTime ) return;

		// The thrower is told how late this frame is, through throw_gap. The flag clears only if a
		// catcher exists; otherwise the throw is retried next frame.
		float throw_gap = CurTime - m_fSimul_ThrowTime;
		DefenseAI new_catcher = GetDefensePlayer(CatchPlayerPosition);
		if( new_catcher != null )
		{
			new_catcher.SetupThrow(m_fSimul_ThrowAngle , m_fSimul_ThrowSpeed , m_Simul_ThrowError);
			new_catcher.TargetPosition = m_vPacketThrowTargetPos;
			new_catcher.ThrowBall( throw_gap );
			m_bSimul_SwitchThrow = false;
		}
	}
}
