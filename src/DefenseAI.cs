/*
 * Sets up a defender's head look-at from the current defensive action in CurAction.
 * SetupHeadLookAt first turns HeadLookComponent off, then sorts the action into one of three
 * branches. Ball-tracking, catching, base-covering and movement actions turn the component back on
 * and refresh its target through UpdateHeadLookAt. A second group, covering line drives, throws,
 * tags, give-ups and base steps, leaves it off and only sets a weight of 0.3. Every other action
 * leaves it off and gets a weight of either 0.6 or 0.3.
 */
using UnityEngine;
using DG.Tweening;

public partial class DefenseAI : PlayerAI
{
    /// <summary>
    /// Picks whether the head look-at is active and at what weight, using CurAction as it stands
    /// when called.
    /// </summary>
    private void SetupHeadLookAt()
    {   
        // Takes the action on entry; the default branch compares it with the pitcher look action
        // to set the rollback flag.
        DEFENSE_ACTION lastAction = CurAction;

        // Turning the component off first means only the first case group ends with it on. The
        // other two branches change the weight on a disabled component.
        HeadLookComponent.enabled = false;
        switch(CurAction)
        {
            case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
            case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
            case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:                                                
            case DEFENSE_ACTION.eDR_JUMP_CATCH:
            case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:                        
            case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
            case DEFENSE_ACTION.eDR_DIVING_MISS:
            case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:                        
            case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
            case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
            case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
            case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
            case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW: 
            case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:                       
            case DEFENSE_ACTION.eDR_RELAY:        
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
            case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
            case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
            case DEFENSE_ACTION.eDR_BASE_REACHING:
            case DEFENSE_ACTION.eDR_BASE_REACH_END:
            case DEFENSE_ACTION.eDR_BASE_CLEAR:
            case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:            
            case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
            case DEFENSE_ACTION.eDR_BASE_ROAMING:
            case DEFENSE_ACTION.eDR_ON_BASE:
            case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
            case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:                        
            case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:                        
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
            case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:                                        
            case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
            case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
            case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
            case DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET:
            case DEFENSE_ACTION.eDR_SLOW_DOWN:
                // The target is refreshed straight after turning the component on, so it does not
                // keep an old look target from an earlier action.
                HeadLookComponent.enabled = true;
                UpdateHeadLookAt();
                break;        

            case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL:                
            case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL:                            
            case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS:            
            case DEFENSE_ACTION.eDR_HOME_CUT_MAN:
            case DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY:
            case DEFENSE_ACTION.eDR_GIVEUP:
            case DEFENSE_ACTION.eDR_GIVEUP_BASE:
            case DEFENSE_ACTION.eDR_CATCH_BACKUP:						
            case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
            case DEFENSE_ACTION.eDR_THROW_BALL:
            case DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP:
            case DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL:
            case DEFENSE_ACTION.eDR_TAG:                                    
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
            case DEFENSE_ACTION.eDR_BASE_STEP:
            case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:        
                // The component stays off from the earlier step. These actions only get a fixed
                // weight of 0.3.
                HeadLookComponent.SetWeight(0.3f);
                break;
            default:
                {
                    // True only when the action on entry is the pitcher look action, and this
                    // forces the higher weight below.
                    bool isRollBack = lastAction == DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL;

					// Gets 0.6 if the action is one of the listed base-cover, move-near-base,
					// start-toward-ball or fence-play actions, or if the rollback flag is set. Any
					// other action gets 0.3.
					float lookAtWeight = (CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER
	                	|| CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY
                    	|| CurAction == DEFENSE_ACTION.eDR_BASE_REACHING
                    	|| CurAction == DEFENSE_ACTION.eDR_BASE_REACH_END
                    	|| CurAction == DEFENSE_ACTION.eDR_BASE_CLEAR
                    	|| CurAction == DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE
              	        || CurAction == DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE
						|| CurAction == DEFENSE_ACTION.eDR_START_TOWARD_BALL
                    	|| CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING
                    	|| CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH
                    	|| isRollBack) ? 0.6f : 0.3f;

					// Sets the chosen weight while the component stays off, as in the second case
					// group.
					HeadLookComponent.SetWeight(lookAtWeight);                    
				}
				// Ends the default branch. Any action not named in the two case groups comes
				// through here, so a new action value gets this weight rule unless it is added to
				// a group.
				break;            
        }
    }
}
