/*
 * Shows a ball trail and hit effect for the result of the last simulated turn, with a matching
 * sound, and reports when that animation has finished. Entering the TurnEnd state shows this
 * component and clears all four trail sets; any other state hides it. OnPlay marks the effect as
 * playing and calls Apply, which reads the relay simulator's current result and turns on one trail
 * set. OnUpdate then polls the trail sets each frame and calls onComplete with playIndex once none
 * is animating. A Reset is needed between plays, because a trail set ignores Apply until it has
 * been reset.
 */
using System;
using DG.Tweening;
using UnityEngine;

using Match;

public class MatchRelayBallTrailUI : UIBase, RelayEffect, Match.IGameStateUI
{
    /// <summary>
    /// Any of these sets may be left unassigned: every use below checks for null, so a missing set
    /// also mutes its sound and shows nothing.
    /// </summary>
    [SerializeField] MatchResultBallTrail out_Infield;
    [SerializeField] MatchResultBallTrail hit_Infield;
    [SerializeField] MatchResultBallTrail hit_Outfield;
    [SerializeField] MatchResultBallTrail hit_HomeRun;

    TurnResult currResult { get; set; }
    /// <summary>
    /// These resolve through Match.Instance on each access, so that instance must be set up before
    /// Apply or OnPlay runs.
    /// </summary>
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    RelayMatchSimulator simulator { get { return Match.Instance.relaySimulator; } }
    GameSound gameSound { get { return gameMgr.gameSound; } }

    public override void Init()
    {
        base.Init();

        // Clearing here means every trail and hit effect starts hidden.
        Reset();

        // SetLayer only changes descendants, so the root object's own layer is set on the next
        // line.
        SetLayer(transform);
        gameObject.layer = 8;
    }

    /// <summary>
    /// Walks the hierarchy depth first, setting each child's subtree before the child itself.
    /// </summary>
    void SetLayer(Transform root)
    {
        if(root == null) return;

        for(int cl = 0; cl < root.childCount; cl++)
        {
            Transform child = root.GetChild(cl);
            if(child != null)
            { 
                SetLayer(child);
                child.gameObject.layer = 8;
            }
        }
    }
    public void Apply()
	{
		// Results with no case here play no sound and show no trail; for example,
		// _HIT_2BASE_1POINT plays Hit3 and turns on hit_Outfield.
		SimulationResult result = simulator.simulationResult;
		switch (result)
		{
		// These cases play only a sound and show no trail, so IsPlaying stays false and completion
		// is reported on the next OnUpdate.
		case SimulationResult._BALLS:
		case SimulationResult._BALLS_1POINT:
			gameSound.PlaySound (EffectSoundType.DefenseCatch);
			break;

		case SimulationResult._STRIKE_OUT:
			gameSound.PlaySound (EffectSoundType.CatcherCatch);
			break;

		case SimulationResult._INFIELD_B_OUT:
			if(out_Infield != null)
			{
				gameSound.PlaySound (EffectSoundType.Hit1);
				out_Infield.Apply ();
			}
			break;

		case SimulationResult._STEAL_12BASE:
		case SimulationResult._STEAL_12BASE_FAIL:
		case SimulationResult._STEAL_23BASE:
		case SimulationResult._STEAL_23BASE_FAIL:
		case SimulationResult._STEAL_3HBASE:
		case SimulationResult._STEAL_3HBASE_FAIL:
			gameSound.PlaySound (EffectSoundType.DefenderSliding);
			break;

		case SimulationResult._HIT:
		case SimulationResult._HIT_1POINT:
		case SimulationResult._HIT_2POINT:
			if(hit_Infield != null)
			{
				gameSound.PlaySound (EffectSoundType.Hit2);
				hit_Infield.Apply ();
			}
			break;

		case SimulationResult._HIT_2BASE:
		case SimulationResult._HIT_2BASE_1POINT:
		case SimulationResult._HIT_2BASE_2POINT:
		case SimulationResult._HIT_2BASE_3POINT:
			if(hit_Outfield != null)
			{
				gameSound.PlaySound (EffectSoundType.Hit3);
				hit_Outfield.Apply ();
			}
			break;

		case SimulationResult._HIT_3BASE:
		case SimulationResult._HIT_3BASE_1POINT:
		case SimulationResult._HIT_3BASE_2POINT:
		case SimulationResult._HIT_3BASE_3POINT:
			if(hit_Outfield != null)
			{
				gameSound.PlaySound (EffectSoundType.Hit3);
				hit_Outfield.Apply ();
			}
			break;

		// Fly-outs reuse the outfield trail set but with the Hit1 sound, whereas two- and
		// three-base hits use Hit3.
		case SimulationResult._OUTFIELD_F_OUT:
		case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
		case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
		case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
			if(hit_Outfield != null)
			{
				gameSound.PlaySound (EffectSoundType.Hit1);
				hit_Outfield.Apply ();
			}
			break;

		case SimulationResult._HOMERUN_1RUNNER:
		case SimulationResult._HOMERUN_2RUNNER:
		case SimulationResult._HOMERUN_3RUNNER:
		case SimulationResult._HOMERUN_4RUNNER:
			if(hit_HomeRun != null)
			{
				gameSound.PlaySound (EffectSoundType.Hit3);
				hit_HomeRun.Apply ();
			}
			break;

		case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
		case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
		case SimulationResult._INFIELD_B_2OUT:
		case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
		case SimulationResult._INFIELD_B_2BASE_2_3BASE_OUT:
		case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
		case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
		case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
		case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
		case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
			if(out_Infield != null)
			{
				gameSound.PlaySound (EffectSoundType.Hit1);
				out_Infield.Apply ();
			}
			break;
		}
	}

	public void Reset()
	{
        if(out_Infield != null) out_Infield.Reset ();
        if(hit_Infield != null) hit_Infield.Reset ();
        if(hit_Outfield != null) hit_Outfield.Reset ();
        if(hit_HomeRun != null) hit_HomeRun.Reset ();
	}

    public void OnEnter(StateType state)
    {
        SetActive(state);

        if (!isActive) return;
    }

    public void OnUpdate(StateType state) 
    {
    }
  
    public void OnExit(StateType state) 
    {
    }

    /// <summary>
    /// Every state other than TurnEnd hides the component; TurnEnd also resets the trails so a new
    /// Apply is not blocked by the previous turn's trail.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool bActive = false;
        
        if(state == StateType.TurnEnd)
        {
            bActive = true;
            Reset();
        }

        SetActive(bActive);
    }

    public bool isComplete { get { return !isPlaying; } }
    public int playIndex { get; set; }
    public bool isPlaying { get; set; }
    public Action<int> onComplete { get; set; }

    public void OnPlay()
    {
        isPlaying = true;

        Apply();
    }
  
    public void OnUpdate() 
    {
        // Checking isPlaying as well as IsPlaying() makes onComplete fire once per OnPlay, since
        // the flag is cleared before the callback.
        if(!IsPlaying() && isPlaying)
        {
            isPlaying = false;
            if(onComplete != null) onComplete(playIndex);
        }
    }
    
    /// <summary>
    /// Returns true as soon as any assigned set reports a running animation; the order of the
    /// checks does not change the result.
    /// </summary>
    bool IsPlaying()
    {
        if(out_Infield != null)
        {
            if(out_Infield.IsPlaying()) return true;
        }

        if(hit_Infield != null)
        {
            if(hit_Infield.IsPlaying()) return true;
        }

        if(hit_Outfield != null)
        {
            if(hit_Outfield.IsPlaying()) return true;
        }

        if(hit_HomeRun != null)
        {
            if(hit_HomeRun.IsPlaying()) return true;
        }

        return false;
    }
}
