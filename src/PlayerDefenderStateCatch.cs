/*
 * Runs a defender through the catch animations of the "Base Layer.DefenderCatch" state machine by
 * turning Animator callbacks into calls on the player's defense AI and its manager. The
 * constructor hashes a catch state and a delay state for every E_DEF_CATCH_TYPE_NEW name, and each
 * callback finds the catch type by looking up the entered state's full path hash in those tables.
 * Entering a state triggers the catch or schedules the throw time, picks the next action and sets
 * the facing. Updates flag error catches and hold back the base update until the catch target
 * time. Exits reposition the player and chain the next action, and bErrorCatch carries the error
 * state from one callback to the next.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using DG.Tweening;
using LitJson;
using UnityEngine.Video;
using Match;

public class PlayerDefenderStateCatch : PlayerStateMachineBase
{
    /// <summary>
    /// Full path hashes of each catch type's ".catch" and ".CatchDelay" states, at the same index
    /// as that type in CatchActionEnumValue, so an index found in either array reads the type
    /// directly.
    /// </summary>
    private int[] CatchActionMotion;
    private int[] CatchDelayMotion;

    /// <summary>
    /// Filled from Enum.GetValues, which lists values in the same order Enum.GetNames lists names,
    /// so index i here matches names[i] used to build the hash arrays.
    /// </summary>
    private E_DEF_CATCH_TYPE_NEW[] CatchActionEnumValue;

    /// <summary>
    /// OnStateMove skips the outside-position check for NORMAL_CATCH_FAIL_TURN, DIVING_DE_OUT and
    /// DIVING_DE_SPECIAL; NORMAL_CATCH_FAIL is not read there and gets the check like any other
    /// state.
    /// </summary>
    private int NORMAL_CATCH_FAIL;
    private int NORMAL_CATCH_FAIL_TURN;
    private int DIVING_DE_OUT;
    private int DIVING_DE_SPECIAL;

    /// <summary>
    /// Set when an error catch is seen, either on entering a delay state or in OnStateUpdate, and
    /// cleared only on entering a catch state.
    /// </summary>
    private bool bErrorCatch;

    public PlayerDefenderStateCatch() : base()
    {
        // ステートから勝手に追加
        m_szHashPath = "Base Layer.DefenderCatch";
        // ハッシュの計算方法は"Hoge.hoge"でHoge.hogeのハッシュと同じ	
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		//CATCH_TYPE
		string[] names = Enum.GetNames(typeof(E_DEF_CATCH_TYPE_NEW));
        CatchActionEnumValue = (E_DEF_CATCH_TYPE_NEW[])Enum.GetValues(typeof(E_DEF_CATCH_TYPE_NEW));

        CatchActionMotion = new int[names.Length];
        CatchDelayMotion = new int[names.Length];

        for (int CatchCount = 0; CatchCount < names.Length; CatchCount++)
        {
            // Each path is the name with any "CatchType" text removed, then "Defender Catch", then
            // the full name, passed through GetHashPath; the two hashes differ only in the final
            // ".catch" or ".CatchDelay" part.
            string HashPath = GetHashPath(Regex.Replace(names[CatchCount], "CatchType", string.Empty) + "Defender Catch" + names[CatchCount]);
            this.CatchActionMotion[CatchCount] = Animator.StringToHash(HashPath + ".catch");
            this.CatchDelayMotion[CatchCount] = Animator.StringToHash(HashPath + ".CatchDelay");
        }

		NORMAL_CATCH_FAIL		= Animator.StringToHash(GetHashPath("Defender Catch.CommonCatchFail"));
		NORMAL_CATCH_FAIL_TURN	= Animator.StringToHash(GetHashPath("Defender Catch.CatchFailDeTurn"));

		DIVING_DE_OUT = Animator.StringToHash(GetHashPath("Defender Catch.DEDivingOut"));
		DIVING_DE_SPECIAL = Animator.StringToHash(GetHashPath("Defender Catch.DESpecial"));
	}


	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( m_Player == null) return;
		if ( m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null ) return;

		// キャッチをしようとしているのでキャッチモーションに切り替える
		m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, true);

		Vector3 lookingTarget = Vector3.zero;

		int CatchIndex = System.Array.IndexOf( CatchActionMotion, stateInfo.fullPathHash );
		if ( CatchIndex != -1 )
		{
			// float.MaxValue marks the throw time as not yet scheduled; the first entry that
			// reaches the scheduling branch replaces it, so later entries of the same catch do not
			// schedule again.
			m_Player.aiDefense.HitCatchDelayTime = float.MaxValue;
			bErrorCatch = false;
			// lookingTarget holds the player's ground position only for catch states; in delay
			// states it stays zero, so the vector passed to SetRotate below is zero too.
			lookingTarget = m_Player.GetPosition();
			lookingTarget.y = 0f;
		}
		else
		{
			CatchIndex = System.Array.IndexOf( CatchDelayMotion, stateInfo.fullPathHash );
			// A state in neither table leaves here with OnCatchMotion still true; OnStateExit sets
			// it back to false for every state.
			if ( CatchIndex == -1 ) return;

			if ( m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL
				|| m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL )
			{
				bErrorCatch = true;
			}
		}

		// Once an error catch is flagged, later entries of that catch stop here, before any
		// sound, scheduling or turning; the next catch state clears the flag.
		if ( m_Player.playerObject == null || m_Player.aiDefense == null || bErrorCatch ) return;

		// Catch and delay hashes share the enum's index, so a delay state resolves to the same
		// catch type as its catch state.
		E_DEF_CATCH_TYPE_NEW catchType = CatchActionEnumValue[CatchIndex];

		if ( catchType == E_DEF_CATCH_TYPE_NEW.SLIDING1 )
		{
			if ( Match.Instance.gameMgr != null && Match.Instance.gameMgr.gameSound != null )
			{
				Match.Instance.gameMgr.gameSound.PlaySound(EffectSoundType.DefenderSliding);
			}
		}
		// Timing and next-action logic runs only outside SIMULATION_TIME_BASE mode; the facing
		// switch below runs in either mode.
		if ( m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false )
		{
			if ( m_Player.aiDefense.CheckCatchFailType( m_Player.aiDefense.CurAction ) == false )
			{
				// Before the manager records the catch, this entry triggers it; after that, an
				// entry schedules the throw instead, and only while HitCatchDelayTime still holds
				// the sentinel.
				if ( m_Player.aiDefense.m_Manager.BallCatchDone == false )
				{
					m_Player.aiDefense.m_Manager.CatchBall( false, false );
				}
				else if ( m_Player.aiDefense.HitCatchDelayTime == float.MaxValue )
				{
					// The throw is set for the end of this state's clip. Step and diving types
					// keep that time, and other types are moved earlier by
					// Catch_Delay_Minus_Value. Line drives and STEP9 then overwrite either result
					// with a fixed 0.2 s. At CurTime 10 with a 1.5 s clip, STEP1 gets 11.5 and
					// LINEDRIVE1 gets 10.2.
					m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + stateInfo.length;

					bool isStepMotion = false;
					bool isDivingMotion = false;

					switch ( catchType )
					{
						case E_DEF_CATCH_TYPE_NEW.STEP1:
						case E_DEF_CATCH_TYPE_NEW.STEP2:
						case E_DEF_CATCH_TYPE_NEW.STEP3:
						case E_DEF_CATCH_TYPE_NEW.STEP4:
						case E_DEF_CATCH_TYPE_NEW.STEP5:
						case E_DEF_CATCH_TYPE_NEW.STEP6:
						case E_DEF_CATCH_TYPE_NEW.STEP7:
						case E_DEF_CATCH_TYPE_NEW.STEP8:
						case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP1:
						case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP2:
						case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP3:
						case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP4:
						case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP5:
						case E_DEF_CATCH_TYPE_NEW.DOUBLE_STEP6:
							isStepMotion = true;
							break;

						case E_DEF_CATCH_TYPE_NEW.DIVING1:
						case E_DEF_CATCH_TYPE_NEW.DIVING2:
						case E_DEF_CATCH_TYPE_NEW.DIVING3:
						case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
						case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2:
						case E_DEF_CATCH_TYPE_NEW.SLIDING1:
						case E_DEF_CATCH_TYPE_NEW.JUMP:
							isDivingMotion = true;
							break;
					}

					if ( isStepMotion == false && isDivingMotion == false )
					{
						m_Player.aiDefense.HitCatchDelayTime -= DefenseConst_No_TBL.Catch_Delay_Minus_Value;
					}

					switch ( catchType )
					{
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE1:
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE2:
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE3:
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE4:
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE5:
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE6:
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE7:
						case E_DEF_CATCH_TYPE_NEW.LINEDRIVE8:
						case E_DEF_CATCH_TYPE_NEW.STEP9:
							m_Player.aiDefense.HitCatchDelayTime = m_Player.aiDefense.m_Manager.CurTime + 0.2f;
							break;
					}

					m_Player.aiDefense.m_Manager.MakeDefenseSenario_ThrowBall( DEFENSE_ACTION_BASE.None );
				}
			}

			// For base cover, pitcher backup, relay and just-look actions the body is only turned
			// home; any other next action is tried at once, whether or not the current action is a
			// fail type.
			if ( m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER
				|| m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER
				|| m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_PITCHER_BACKUP
				|| m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_RELAY
				|| m_Player.aiDefense.NextAction == DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL )
			{
				m_Player.aiDefense.BodyRotation_Home();
			}
			else
			{
				m_Player.aiDefense.TryNextAction();
			}
		}

		//アニメーションのタイプごとに 向きを変える
		switch ( catchType )
		{
			// Catch states face the flattened direction from the player toward the world origin,
			// turning over 0.2 or 0.4. FENSE_JUMP1 uses the unflattened position, and the diving
			// types and STEP6 turn toward the target position instead.
			case E_DEF_CATCH_TYPE_NEW.SIDE_STEP1:
			case E_DEF_CATCH_TYPE_NEW.SIDE_STEP2:
				m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - lookingTarget, 0.2f, -1f);
				break;

			case E_DEF_CATCH_TYPE_NEW.SIDE_STEP3:
				m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - lookingTarget, 0.4f, -1f);
				break;

			case E_DEF_CATCH_TYPE_NEW.SIDE_SLIDE1:
			case E_DEF_CATCH_TYPE_NEW.BACK_STEP2:
				m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - lookingTarget, 0.4f, -1f);
				break;

			case E_DEF_CATCH_TYPE_NEW.DIVING1:
			case E_DEF_CATCH_TYPE_NEW.DIVING2:
			case E_DEF_CATCH_TYPE_NEW.DIVING3:
			case E_DEF_CATCH_TYPE_NEW.STEP6:
				m_Player.aiDefense.BodyRotation_TargetPos();
				break;

			case E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1:
				m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - m_Player.GetPosition(), 0.4f, -1f);
				break;

			case E_DEF_CATCH_TYPE_NEW.BACK_STEP1:
				// Reverses the facing instantly on each entry that gets this far, so entering both
				// the catch and the delay state of BACK_STEP1 turns the player twice.
				m_Player.playerObject.transform.rotation = Quaternion.LookRotation(-m_Player.playerObject.transform.forward);
				break;
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( m_Player == null ) return;
		if ( m_Player.aiDefense == null ) return;

		// Cleared on every exit, including exits from states that OnStateEnter left early, so the
		// flag set on entry is undone.
		m_Player.aiDefense.AddValueDelegate(DefenseValueType.OnCatchMotion, false);

		/*
		 * 返球してきた場合自分がいる座標が判定外にいることがあるので、あたり判定内の場所に戻す
		 */
		int CatchIndex = Array.IndexOf( CatchDelayMotion, stateInfo.fullPathHash );
		if ( CatchIndex != -1 && m_Player.playerObject != null )
		{
			Vector3 hitPos;
			// When the player is off the floor, the ground point is pulled 0.5 toward the origin
			// along its own direction. For example, hitPos (30, 0, 40) is 50 away and becomes 49.5
			// × (0.6, 0, 0.8) = (29.7, 0, 39.6).
			if ( Match.Utility.IsFloor_NotCheckFromSky( m_Player.GetPosition(), out hitPos ) == false )
			{
				hitPos.y = 0.0f;

				Vector3 checkPos = ( Vector3.Distance( Vector3.zero, hitPos ) - 0.5f ) * Vector3.Normalize( hitPos );
				m_Player.SetPosition( checkPos, true, false );
			}
		}

		CatchIndex = Array.IndexOf( CatchActionMotion, stateInfo.fullPathHash );
		if ( CatchIndex != -1 )
		{
			// Muffed fly balls and fumbled tunnel plays only play the miss sound when the catch
			// state ends; otherwise the next action is tried unless it is fast base cover or
			// relay.
			if ( ( m_Player.aiDefense.m_Manager.MufPlay && m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL )
				|| ( m_Player.aiDefense.m_Manager.FumblePlay && m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL ) )
			{
				Singleton<GameGlobal>.Inst.gameMgr.gameSound.PlaySound( EffectSoundType.CatchMiss );
			}
			else if ( m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER
				&& m_Player.aiDefense.NextAction != DEFENSE_ACTION.eDR_RELAY )
			{
				m_Player.aiDefense.TryNextAction();
			}
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( m_Player == null ) return;

		if
		(
			m_Player.playerObject != null &&
			m_Player.aiDefense != null &&
			m_Player.aiDefense.m_Manager != null
		)
		{
			// Checked every frame. While the manager has the catch recorded and the current action
			// is an error throw or a fail type, outside SIMULATION_TIME_BASE mode, the error flag
			// is raised and CatchBall is called each time.
			if
			(
			   m_Player.aiDefense.m_Manager.BallCatchDone == true  &&
			   (
				m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL ||
				m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL ||
				m_Player.aiDefense.CheckCatchFailType( m_Player.aiDefense.CurAction )
				)
				&& m_Player.aiDefense.m_Manager.SIMULATION_TIME_BASE == false
			)	//ME側で（着弾位置を　行き過ぎるとき）キャッチの開始を宣言するため
			{
				bErrorCatch = true;
				m_Player.aiDefense.m_Manager.CatchBall( false, false );	//フライゾーンに時間を合わせるため キャッチモーションがここに来る
			}

			// The base update is skipped until the manager clock reaches CatchTargetTime; if the
			// player object, defense AI or manager is missing, the base update runs at once.
			if ( m_Player.aiDefense.m_Manager.CurTime < m_Player.aiDefense.m_Manager.CatchTargetTime )
			{
				return;
			}
		}

		base.OnStateUpdate(animator, stateInfo, layerIndex);
	}


	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		// Only the null guard runs; leaving the sub-state machine does no other work.
		if ( m_Player == null ) return; //途中で試合シーンが終了した

	}


	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( m_Player == null ) return;
		if ( m_Player.aiDefense == null || m_Player.aiDefense.m_Manager == null ) return;

		// Root rotation is always applied. setPos asks for the outside-position check, and
		// rotateOnly keeps the animated position off the transform.
		bool setPos = false;
		bool rotateOnly = false;

		int CatchIndex = System.Array.IndexOf( CatchActionMotion, stateInfo.fullPathHash );
		if ( CatchIndex != -1 )
		{
			// A fence jump while reaching before the ball turns with the animation but does not
			// move, though the outside check below still receives the root position.
			if ( ( CatchActionEnumValue[CatchIndex] == E_DEF_CATCH_TYPE_NEW.FENSE_JUMP1
				|| CatchActionEnumValue[CatchIndex] == E_DEF_CATCH_TYPE_NEW.FENSE_JUMP2 )
				&& m_Player.aiDefense.CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL )
			{
				setPos = true;
				rotateOnly = true;
			}
			else
			{
				setPos = true;
			}
		}
		else
		{
			rotateOnly = false;
			CatchIndex = System.Array.IndexOf( CatchDelayMotion, stateInfo.fullPathHash );
			if ( CatchIndex != -1 )
			{
				setPos = true;
			}
			else if ( stateInfo.fullPathHash != NORMAL_CATCH_FAIL_TURN
				&& stateInfo.fullPathHash != DIVING_DE_OUT
				&& stateInfo.fullPathHash != DIVING_DE_SPECIAL )
			{
				setPos = true;
			}
			else
			{
				setPos = false;
			}
		}

		// Rotation is written to the player object while position is written to the animator's own
		// game object.
		m_Player.playerObject.transform.rotation = animator.rootRotation;
		if ( rotateOnly == false )
		{
			animator.gameObject.transform.position = animator.rootPosition;
		}

		if ( setPos == true )
		{
			Match.Utility.Move_PlayerPos_Check_Outside( animator.rootPosition, m_Player );
		}
	}
}
