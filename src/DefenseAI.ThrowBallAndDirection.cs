/*
 * Throws the ball for a defensive fielder and sorts an incoming ball or target into catch heights
 * and catch sides. ThrowBall picks the target (TargetPosition, or for Relay and CutMan the
 * receiving fielder's foot position), picks a release point from the throwing hand or the body,
 * and hands direction, angle, scaled speed and ThrowError to the manager's ThrowBall. The other
 * methods either sample the ball's predicted position at a time or measure a signed XZ angle from
 * the player's facing. They map that value to a height or a Forehand, Backhand, Front or Back
 * bucket, and isLeftHand mirrors the two sides.
 */
using UnityEngine;
using System;
using Match;

public partial class DefenseAI : PlayerAI
{
    public void ThrowBall( float fForceTimeDiff = 0.0f )
    {
        // Without a player or its scene object there is no hand or transform to throw from, so the
        // call returns without throwing and without changing the action.
        if( m_Player == null )
            return;

        if( m_Player.playerObject == null )
            return;

        // No throw target means no throw: the Wait trigger is cleared and the fielder goes to a
        // delayed catch wait at its own Position instead.
        if( m_Manager.ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE )
        {   //-- Animator Param 복구
            m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false );
            SetAction( DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Position, 1.0f, DEFENSE_ACTION.eDR_NONE );
            return;
        }

        // Zeroing y, together with handPos.y below, keeps the direction passed to the manager
        // flat; the vertical part is left to m_fThrowAngle.
        Vector3 targetPos = TargetPosition;
        targetPos.y = 0.0f;

        // Relay and CutMan aim at where the receiving fielder is standing now rather than at
        // TargetPosition.
        if( ActionBase == DEFENSE_ACTION_BASE.Relay || ActionBase == DEFENSE_ACTION_BASE.CutMan )
            targetPos = m_Manager.GetDefensePlayer( m_Manager.ThrowTargetPlayer ).m_Player.GetFootStepPos_YZero( );

		gameMgr.gameSound.PlaySound(EffectSoundType.DefenseThrow);

        if( m_Player.playerThrowHand != null )
        {
            // startPos keeps the real hand height as the release point, while the flattened copy
            // handPos is used only to build the direction.
            Vector3 startPos = m_Player.playerThrowHand.transform.position;
            Vector3 handPos = m_Player.playerThrowHand.transform.position;
            handPos.y = 0.0f;

            // This height override applies in both modes, but when SIMULATION_TIME_BASE is set the
            // switch below sets startPos.y again for every motion value.
            if( FastThrowMotion == DefenseConst_No_TBL.GP_INFIELD_POSE_FASTTOSS_FRONT || FastThrowMotion == 611 )
                startPos.y = 1.6f;

            // In this mode the release height depends only on the motion, not on the hand. For
            // example, motion 1001 releases at 1.0, 611 at 1.6, and any unlisted value at 2.1.
            if( m_Manager.SIMULATION_TIME_BASE == true )
            {
                switch(FastThrowMotion)
                {
                case 602:
                case 603:
                case 604:
                case 605:
                case 606:
                case 608:
                case 609:
                case 610:
                case 611: 
                    startPos.y = 1.6f;
                    break;
                case 1001:
                case 1002:
                    startPos.y = 1.0f;
                    break;
                case 1101:
                    startPos.y = 1.6f;
                    break;
                default:
                    startPos.y = 2.1f;
                    break;
                }
            }

            //-- 모션
            m_Manager.ThrowBall( startPos, targetPos - handPos, m_fThrowAngle, m_fThrowSpeed*0.145f, this.ThrowError, m_Player.playerRole, fForceTimeDiff );
        }
        else
        {
            // With no throwing hand, the release point is 1.8 above the player's position, and the
            // direction is measured from that position.
            m_Manager.ThrowBall( m_Player.GetPosition( ) + new Vector3(0,1.8f,0), targetPos - m_Player.GetPosition( ), m_fThrowAngle, m_fThrowSpeed*0.145f, this.ThrowError, m_Player.playerRole, fForceTimeDiff );
        }
    }

    //-- BALL_CATCH_HEIGHT
    public BALL_CATCH_HEIGHT GetBallCatchHeight(float fTime)
    {
        // Uses the ball's predicted position at fTime, and each upper bound is inclusive: y = 1.0
        // gives Low and y = 1.05 gives Front.
        Vector3 temp = ballMgr.ballPhysics.GetPosition(fTime);

        if (temp.y <= 0.5f)             { return BALL_CATCH_HEIGHT.Ground;  }
        else if (temp.y <= 1.0f)        { return BALL_CATCH_HEIGHT.Low;     }
        else if (temp.y <= 1.7f)        { return BALL_CATCH_HEIGHT.Front;   }
        else if (temp.y <= 2.1f)        { return BALL_CATCH_HEIGHT.High;    }
        else                            { return BALL_CATCH_HEIGHT.TooHigh; }    
    }

    //-- BALL_CATCH_POSITION
    public BALL_CATCH_DIRECTION GetBallCatchLR(float fTime)
    {
        // The side is decided only by the ball's x against m_vOrigPos.x. A tie goes to the second
        // return, which is Backhand for left-handers and Forehand for right-handers.
        if (m_Player.isLeftHand)
        {
            if (ballMgr.ballPhysics.GetPosition(fTime).x > m_vOrigPos.x)  { return BALL_CATCH_DIRECTION.Forehand; }
            return BALL_CATCH_DIRECTION.Backhand;
        }
        else
        {
			if (ballMgr.ballPhysics.GetPosition(fTime).x > m_vOrigPos.x)  { return BALL_CATCH_DIRECTION.Backhand; }
            return BALL_CATCH_DIRECTION.Forehand;
        }
    }

    //-- BALL_CATCH_POSITION
    public BALL_CATCH_DIRECTION GetBallCatchLRCenter(float fTime)
    {
        float x = ballMgr.ballPhysics.GetPosition(fTime).x;
        // Adds a 0.8-wide band around the original x that counts as Front, with both edges
        // inclusive. With an original x of 10, a ball at 10.3 or 9.6 is Front, and a ball at 10.5
        // is on a side.
        if (x > m_vOrigPos.x + 0.4f)            //-- 좌우를 40cm
        {
            if (m_Player.isLeftHand)    { return BALL_CATCH_DIRECTION.Forehand; }
            return BALL_CATCH_DIRECTION.Backhand;
        }
        else if (x >= m_vOrigPos.x - 0.4f)      { return BALL_CATCH_DIRECTION.Front;    }
        else
        {
            if (m_Player.isLeftHand)    { return BALL_CATCH_DIRECTION.Backhand; }
            return BALL_CATCH_DIRECTION.Forehand;
        }
    }

    //-- LEFT, RIGHT
    public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(Vector3 targetPos, out float fAngle)
    {
        // Negating here and subtracting from zero below cancel out, so the reference is
        // transform.forward itself; the sign of GetAngleXZ chooses the side.
        Vector3 frontVector = -m_Player.playerObject.transform.forward;
        targetPos.Normalize();

        fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);
        if (m_Player.isLeftHand)
        {
            // Only 40 up to but not including 140 counts as a side. Angles beyond ±140, which
            // point behind the player, fall through to Front.
            if (fAngle >= 40 && fAngle < 140) { return BALL_CATCH_DIRECTION.Forehand; }
            if (fAngle >= -140 && fAngle <= -40) { return BALL_CATCH_DIRECTION.Backhand; }
            return BALL_CATCH_DIRECTION.Front;
        }
        else
        {
            if (fAngle >= 40 && fAngle < 140) { return BALL_CATCH_DIRECTION.Backhand; }
            if (fAngle >= -140 && fAngle <= -40) { return BALL_CATCH_DIRECTION.Forehand; }
            return BALL_CATCH_DIRECTION.Front;
        }
    }

    /// <summary>
    /// This overload has no upper limit, so any angle of 40 or more on either side, including
    /// behind the player, is a side; the angle is not returned.
    /// </summary>
    public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(Vector3 targetPos)
    {
        Vector3 frontVector = -m_Player.playerObject.transform.forward;
        targetPos.Normalize();

        float fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);

        if (m_Player.isLeftHand)
        {
            if (fAngle >= 40) { return BALL_CATCH_DIRECTION.Forehand; }
            if (fAngle <= -40) { return BALL_CATCH_DIRECTION.Backhand; }
            return BALL_CATCH_DIRECTION.Front;
        }
        else
        {
            if (fAngle >= 40) { return BALL_CATCH_DIRECTION.Backhand; }
            if (fAngle <= -40) { return BALL_CATCH_DIRECTION.Forehand; }
            return BALL_CATCH_DIRECTION.Front;
        }
    }

    public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(Vector3 targetPos, Vector3 frontVector)
    {
        // The caller gives the facing instead of the transform. It is normalized and then negated
        // twice, so it acts as the same reference as in the other overloads.
        frontVector = -Vector3.Normalize(frontVector);
        targetPos.Normalize();

        float fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);

        if (m_Player.isLeftHand)
        {
            if (fAngle >= 40) { return BALL_CATCH_DIRECTION.Forehand; }
            if (fAngle <= -40) { return BALL_CATCH_DIRECTION.Backhand; }
            return BALL_CATCH_DIRECTION.Front;
        }
        else
        {
            if (fAngle >= 40) { return BALL_CATCH_DIRECTION.Backhand; }
            if (fAngle <= -40) { return BALL_CATCH_DIRECTION.Forehand; }
            return BALL_CATCH_DIRECTION.Front;
        }
    }

    /// <summary>
    /// Like the 40-degree overload without an upper limit, but the side threshold is 45, and the
    /// measured angle is returned through fAngle.
    /// </summary>
    public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back2(Vector3 targetPos, out float fAngle)
    {
        Vector3 frontVector = -m_Player.playerObject.transform.forward;

        targetPos.Normalize();

        fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);

        if (m_Player.isLeftHand)
        {
            if (fAngle >= 45) { return BALL_CATCH_DIRECTION.Forehand; }
            if (fAngle <= -45) { return BALL_CATCH_DIRECTION.Backhand; }
            return BALL_CATCH_DIRECTION.Front;
        }
        else
        {
            if (fAngle >= 45) { return BALL_CATCH_DIRECTION.Backhand; }
            if (fAngle <= -45) { return BALL_CATCH_DIRECTION.Forehand; }
            return BALL_CATCH_DIRECTION.Front;
        }
    }

    /// <summary>
    /// Same 45-degree split as above, without returning the angle.
    /// </summary>
    public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back2(Vector3 targetPos)
    {
        Vector3 frontVector = -m_Player.playerObject.transform.forward;
        targetPos.Normalize();

        float fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);

        if (m_Player.isLeftHand)
        {
            if (fAngle >= 45) { return BALL_CATCH_DIRECTION.Forehand; }
            if (fAngle <= -45) { return BALL_CATCH_DIRECTION.Backhand; }
            return BALL_CATCH_DIRECTION.Front;
        }
        else
        {
            if (fAngle >= 45) { return BALL_CATCH_DIRECTION.Backhand; }
            if (fAngle <= -45) { return BALL_CATCH_DIRECTION.Forehand; }
            return BALL_CATCH_DIRECTION.Front;
        }
    }

    /// <summary>
    /// frontAngle is the full width of the Front cone. With the default 90, Front is under ±45, the
    /// sides run from 45 to 135, and the rest is Back. With 60, Front is under ±30 and Back starts
    /// at 150.
    /// </summary>
    public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back_Angle(Vector3 targetPos, float frontAngle = 90.0f)
    {
        Vector3 frontVector = -m_Player.playerObject.transform.forward;
        targetPos.Normalize();

        float fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - frontVector, targetPos);

        if (m_Player.isLeftHand)
        {
            // The ranges leave ±135 (for the default) out of every side test, so exactly ±(180 −
            // half) returns Back.
            if (fAngle >= 0.5 * frontAngle && fAngle < 180 - 0.5 * frontAngle) { return BALL_CATCH_DIRECTION.Forehand; }
            if (fAngle <= -0.5 * frontAngle && fAngle > -180 + 0.5 * frontAngle) { return BALL_CATCH_DIRECTION.Backhand; }
            if (fAngle > -0.5 * frontAngle && fAngle < 0.5 * frontAngle) { return BALL_CATCH_DIRECTION.Front; }
            return BALL_CATCH_DIRECTION.Back;
        }
        else
        {
            if (fAngle >= 0.5 * frontAngle && fAngle < 180 - 0.5 * frontAngle) { return BALL_CATCH_DIRECTION.Backhand; }
            if (fAngle <= -0.5 * frontAngle && fAngle > -180 + 0.5 * frontAngle) { return BALL_CATCH_DIRECTION.Forehand; }
            if (fAngle > -0.5 * frontAngle && fAngle < 0.5 * frontAngle) { return BALL_CATCH_DIRECTION.Front; }
            return BALL_CATCH_DIRECTION.Back;
        }
    }
}
