/*
 * Runs a fielder's per-frame pursuit of a fly ball and the setup calls that start that pursuit.
 * UpdateFlyCatch works as a state machine over the Stop, Catch and SlowDown flags, which are read
 * and set through GetValueDelegate and AddValueDelegate. It compares the current time with
 * StartTime, MotionStartTime and ReachTime and writes animator parameters. The start methods set
 * RunType from the direction of m_TargetPos relative to m_vOrigPos before firing RunTrigger. The
 * rotation helpers reset the Rotator and then face a chosen point.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	/// <summary>
	/// Updates the fly catch.
	/// </summary>
	private void UpdateFlyCatch()
	{
		// Until StartTime passes, the player is pinned to the original position every frame and no
		// flags change.
		if( m_Manager.CurTime <= StartTime )
		{
			m_Player.SetPosition( m_vOrigPos, true, false );
			return;
		}

		// While stopped but not yet catching, the random idle wait is refreshed, and a new wait is
		// set up once FlyRandomWaitTime has passed.
		if( GetValueDelegate( DefenseValueType.Stop ) && GetValueDelegate( DefenseValueType.Catch ) == false )
		{
			UpdateRadomFlyBallWait();
			if( FlyRandomWaitTime < m_Manager.CurTime )
			{
				SetupRandomFlyBallWait( false );
			}
		}

		// Setting Catch here makes the StartCatch trigger fire only once, and it also blocks every
		// later branch that requires Catch to be false.
		if( MotionStartTime < m_Manager.CurTime && GetValueDelegate( DefenseValueType.Catch ) == false )
		{
			int iCatchType = CatchType;
			// Vector3.zero - Position points from the player toward the origin. The listed catch
			// types and the catcher keep their current facing.
			if( iCatchType != 205 && iCatchType != 206 && iCatchType != 307 && iCatchType != 308 && iCatchType != 802
				&& m_Player.playerRole != E_PLAYER_POSITION.ePP_C )
			{
				// 対象プレイヤーの向きを変更
				Rotator.SetRotate( Vector3.zero - Position, 0.2f, -1.0f );
			}
			PlayerAnimatorParameterManager parameter = m_Player.parameter;
			parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0 );
			AddValueDelegate( DefenseValueType.Catch, true );
		}

		if( GetValueDelegate( DefenseValueType.SlowDown ) )
		{
			// From one second before ReachTime, and only while the Rotator is idle, the player is
			// turned toward the origin from the flattened foot position.
			if( m_Manager.CurTime + 1.0f >= ReachTime && Rotator.IsStart == false )
			{
				// プレイヤーの向きを強制的にセット
				Vector3 look = m_Player.GetFootStepPos();
				look.y = 0;
				m_Player.aiDefense.Rotator.SetRotate( Vector3.zero - look, 1.0f, -1.0f );
			}

			// If ReachTime passes without a stop or a catch, the player stops with StepType 7, and
			// the random-wait block above takes over on later frames.
			if( m_Manager.CurTime > ReachTime
				&& GetValueDelegate( DefenseValueType.Stop ) == false
				&& GetValueDelegate( DefenseValueType.Catch ) == false )
			{
				AddValueDelegate( DefenseValueType.Stop, true );
				PlayerAnimatorParameterManager parameter = m_Player.parameter;
				parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), 7 );
				parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0 );
				SetupRandomFlyBallWait( true );
			}
			// This branch always returns, so once SlowDown is set the FullSpeed and FullSpeedStop
			// logic below never runs again.
			return;
		}

		if( GetValueDelegate( DefenseValueType.Stop ) )
		{
			return;
		}

		if( BallCatchMoveType == BALL_CATCH_MOVE_TYPE.FullSpeed
			&& GetValueDelegate( DefenseValueType.Catch ) == false
			&& GetValueDelegate( DefenseValueType.Stop ) == false )
		{
			// For example, at 2.5 units from the target a full-speed runner switches to slow-down,
			// while at 3.0 it keeps running.
			if( Vector3.Distance( Position, m_TargetPos ) < 3.0f )
			{
				AddValueDelegate( DefenseValueType.SlowDown, true );
				PlayerAnimatorParameterManager parameter = m_Player.parameter;
				// A RunType not listed, such as 2, leaves StepType at its previous value.
				switch( RunType )
				{
				case 1: parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1 );  break;
				case 3: parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), 8 );  break;
				case 4: parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), 10 ); break;
				case 5: parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), 2 );  break;
				case 6: parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), 3 );  break;
				}
				parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0 );
				parameter.ResetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartRun.ToString() );

				if( IsInFielder )
				{
					m_Manager.Event_BaseCoverSlowDown( DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN );
				}

				// The remaining movement is re-planned from the current time and position so that
				// it still ends at m_TargetPos at ReachTime.
				SetupMoveDelegate( m_Manager.CurTime, ReachTime, Position, m_TargetPos );
			}
			return;
		}

		if( BallCatchMoveType != BALL_CATCH_MOVE_TYPE.FullSpeedStop || GetValueDelegate( DefenseValueType.Catch ) )
		{
			return;
		}

		int runType = RunType;
		int iStepType;
		if( runType == 5 )		iStepType = 5;
		else if( runType == 6 )	iStepType = 6;
		else					iStepType = 4;

		// For example, with MotionStartTime 10 the player stops at CurTime 9.4 (10 > 9.9) but not
		// at 9.6, so a late arrival runs straight into the catch.
		if( GetValueDelegate( DefenseValueType.Stop ) == false
			&& Vector3.Distance( Position, m_TargetPos ) < 2.0f
			&& MotionStartTime > m_Manager.CurTime + 0.5f )
		{
			AddValueDelegate( DefenseValueType.Stop, true );
			PlayerAnimatorParameterManager parameter = m_Player.parameter;
			parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.StepType.ToString(), iStepType );
			parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0 );
		}
	}

	/// <summary>
	/// Froent進行方向に対してBodyを向ける.
	/// </summary>
	public void BodyRotation_BallOrCatcher()
	{
		// Resetting first keeps an active Rotator turn from overriding the LookAt.
		Rotator.ResetRotator();
		
		if( m_Manager.BallCatchDone == true )
		// 球がキャッチされた後はキャッチャー方向に向く
		{
			m_Player.LookAt( m_Manager.CatcherPos );
		}
		// キャッチする前は球のキャッチ予定位置方向に向く
		else
		{
			Vector3 pos = ballMgr.GetBallPos();
			pos.y = 0;
			m_Player.LookAt( pos );
		}
	}
	
	/// <summary>
	/// Froent進行方向に対してBodyを向ける（TargetPos）.
	/// </summary>
	public void BodyRotation_TargetPos()
	{
		Rotator.ResetRotator();
		
		m_Player.LookAt( m_TargetPos );
	}
	
	/// <summary>
	/// Froent進行方向に対してBodyを向ける（TargetPos）.
	/// </summary>
	public void BodyRotation_180TargetPos()
	{
		Rotator.ResetRotator();
		
		Vector3 pos = m_Player.GetFootStepPos();
		pos.y = 0;
		// The player faces the point mirrored through their own position. For a player at (0,0,0)
		// and a target at (2,0,0), the look point is (-2,0,0).
		m_Player.LookAt( pos + (pos - m_TargetPos) );
	}
	
	/// <summary>
	/// いる位置を向く360
	/// </summary>
	public void BodyRotation_Home()
	{
		Rotator.ResetRotator();
		
		m_Player.LookAt( Vector3.zero );
	}
	
	/// <summary>
	/// Threwのセットアップ.
	/// </summary>
	/// <param name='fAngle'>
	/// 角度.
	/// </param>
	/// <param name='fSpeed'>
	/// スピード.
	/// </param>
	public void SetupThrow( float fAngle, float fSpeed, THROW_ERROR_TYPE Error = THROW_ERROR_TYPE.None  )
	{
		// Only stores the values; nothing here performs the throw.
		m_fThrowAngle		= fAngle;
		m_fThrowSpeed		= fSpeed;
		this.ThrowError		= Error;
	}
	
	private void StartRunAndStop( float fTime, int runType = -1, bool bNormalSpeed = false )
	{
		BALL_CATCH_DIRECTION dir = Is_Forehand_Or_BackHand_Or_Front_Or_Back( m_TargetPos - m_vOrigPos );
		if( runType == -1 )
		{
			runType = (int)dir;
		}
		// The offset of 10 marks normal speed, so a direction value of 2 becomes 12.
		if( bNormalSpeed ) runType += 10;
		
		// The catch motion is scheduled 0.8 seconds before fTime.
		MotionStartTime = fTime - 0.8f;

		RunType = runType;
		RunTrigger( 0 );
		if( !IsInFielder )
		{
			m_Player.parameter.SetParameterFLOAT( E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value );
		}
	}

	private void StartWalk( float fTime, int runType = -1 )
	{
		// Trigger 201 is used in place of trigger 0, and the Rotator turns along m_vOrigPos -
		// TargetPosition over 0.4.
		RunTrigger( 201 );

		Rotator.SetRotate( m_vOrigPos - TargetPosition, 0.4f, -1.0f );
	}
	
	private void StartRunAndCatch_GoFirst( BALL_CATCH_DIRECTION dir = BALL_CATCH_DIRECTION.None )
	{
		// No dir means derive the direction from the run displacement.
		if( dir == BALL_CATCH_DIRECTION.None )
		{
			dir = Is_Forehand_Or_BackHand_Or_Front_Or_Back( m_TargetPos - m_vOrigPos );
		}

		// dir1 is read only in the Back case, to pick between back-run types 5 and 6.
		BALL_CATCH_DIRECTION dir1 = Is_Forehand_Or_BackHand( m_TargetPos - m_vOrigPos );
		// With no default case, a direction outside these four leaves RunType unchanged.
		switch( dir )
		{
		case BALL_CATCH_DIRECTION.Front:
		case BALL_CATCH_DIRECTION.ForeHand:
		case BALL_CATCH_DIRECTION.BackHand:
			RunType = (int)dir;
			break;
		case BALL_CATCH_DIRECTION.Back:
			if( dir1 == BALL_CATCH_DIRECTION.ForeHand )
				 RunType = 5;
			else RunType = 6;
			break;
		}
		
		RunTrigger( 0 );
		
		// Clears CatchFail so a failure from an earlier play does not carry into this run.
		m_Player.parameter.SetParameterBOOL( E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0 );
		if( !IsInFielder )
		{
			m_Player.parameter.SetParameterFLOAT( E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value );
		}
	}
	
	private void StartRun( bool bFrontRun = false )
	{
		BALL_CATCH_DIRECTION dir = Is_Forehand_Or_BackHand_Or_Front_Or_Back( m_TargetPos - m_vOrigPos );

		{
			// The detailed classification only decides whether to use back-run types, while the
			// coarse dir supplies the default RunType.
			BALL_CATCH_DIRECTION dir_Detail = Is_Forehand_Or_BackHand_Or_Front_Or_Back_New( m_TargetPos - m_vOrigPos );
			RunType = (int)dir;
			
			if( bFrontRun )
			{
				RunType = 1;
			}
			else
			if( dir_Detail == BALL_CATCH_DIRECTION.Back
				|| dir_Detail == BALL_CATCH_DIRECTION.Back_BackHand
				|| dir_Detail == BALL_CATCH_DIRECTION.Back_ForeHand )
			{
				BALL_CATCH_DIRECTION dir1 = Is_Forehand_Or_BackHand( m_TargetPos - m_vOrigPos );
				// If the side is neither forehand nor backhand, RunType keeps the coarse direction
				// value.
				if( dir1 == BALL_CATCH_DIRECTION.ForeHand )
					RunType = 5;
				else
				if( dir1 == BALL_CATCH_DIRECTION.BackHand )
					RunType = 6;
			}
		}
		
		RunTrigger( 0 );
		
		if( !IsInFielder )
		{
			m_Player.parameter.SetParameterFLOAT( E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value );
		}
	}
}
