/*
 * Shows the end-of-turn result effect for the relay simulation. When played, it reads the
 * simulator's latest result, plays a matching call or crowd sound, and turns on one of five effect
 * groups with a chosen child index. The game state machine controls visibility through OnEnter:
 * the UI stays shown only in the TurnEnd state, and any other state hides it and resets the
 * effects. The relay side controls playback: OnPlay sets isPlaying, resets and applies the effect,
 * and then OnUpdate polls the effect animations and, once none is playing, clears isPlaying and
 * reports playIndex through onComplete once.
 */
using UnityEngine;
using System;

public class MatchRelayHitResultUI : UIBase, RelayEffect, Match.IGameStateUI
{
    //결과 이펙트
    [SerializeField] MatchResultEffect result_Hit;
    [SerializeField] MatchResultEffect result_Out;
    [SerializeField] MatchResultEffect result_Steal;
    [SerializeField] MatchResultEffect result_Homerun;
    [SerializeField] MatchResultEffect result_Balls;

    private Match.TurnResult currResult { get; set; }
    /// <summary>
    /// These accessors go through Match.Instance on every read, so they use whatever game manager
    /// and simulator the singleton currently holds.
    /// </summary>
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private RelayMatchSimulator simulator { get { return Match.Instance.relaySimulator; } }
    private Match.GameSound gameSound { get { return gameMgr.gameSound; } }

    #region UIBase
    /// <summary>
    /// Starts with every effect group hidden and isPlaying false, so isComplete reads true until
    /// OnPlay is called.
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetString();

        Reset();

        isPlaying = false;
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetString()
    {
    }
    #endregion
    

    public void Apply()
    {
        // Apply does not run the simulation itself, so it shows whatever result the simulator last
        // stored.
        var result = simulator.simulationResult;

        // A result not listed in any case shows nothing new. Completion then depends only on
        // whether an effect animation is still playing.
        switch (result)
        {
            case SimulationResult._BALLS:
            case SimulationResult._BALLS_1POINT:
                if (result_Balls == null) return;

                gameSound.PlaySound(EffectSoundType.CallBaseOnBalls);

                result_Balls.SetActive(true);
                result_Balls.Apply();
                break;

            case SimulationResult._STRIKE_OUT:
                if (result_Out == null) return;

                gameSound.PlaySound(EffectSoundType.CallStrikeOut);

                result_Out.SetActive(true);
                // Strike-outs pick child 0 of the Out group. The fly-out and single infield-out
                // cases below pick 1, and the second infield group picks 2.
                result_Out.Apply(0);
                break;

            case SimulationResult._HIT:
            case SimulationResult._HIT_1POINT:
            case SimulationResult._HIT_2POINT:
                if (result_Hit == null) return;

                gameSound.PlaySound(EffectSoundType.CrowdCheerHit_Home);

                result_Hit.SetActive(true);
                result_Hit.Apply(0);
                break;

            case SimulationResult._HIT_2BASE:
            case SimulationResult._HIT_2BASE_1POINT:
            case SimulationResult._HIT_2BASE_2POINT:
            case SimulationResult._HIT_2BASE_3POINT:
                if (result_Hit == null) return;

                gameSound.PlaySound(EffectSoundType.CrowdCheerHit_Home);

                result_Hit.SetActive(true);
                // Two-base results pass index 2 and three-base results pass index 1 to the same
                // Hit group. The index only selects which child of result_Hit is shown.
                result_Hit.Apply(2);
                break;

            case SimulationResult._HIT_3BASE:
            case SimulationResult._HIT_3BASE_1POINT:
            case SimulationResult._HIT_3BASE_2POINT:
            case SimulationResult._HIT_3BASE_3POINT:
                if (result_Hit == null) return;

                gameSound.PlaySound(EffectSoundType.CrowdCheerHit_Home);

                result_Hit.SetActive(true);
                result_Hit.Apply(1);
                break;

            case SimulationResult._OUTFIELD_F_OUT: //아웃
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE: // 1, 2 루 진루 주자 2루, 3루 진루.
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT: //3루 진루 주자 홈 선취득점
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT://2루 득점, 3루 진루 주자 홈 선취득점
                if (result_Out == null) return;

                gameSound.PlaySound(EffectSoundType.CallOut);

                result_Out.SetActive(true);
                result_Out.Apply(1);

                break;

            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
                {
                    if (result_Out == null) return;

                    gameSound.PlaySound(EffectSoundType.CallOut);

                    result_Out.SetActive(true);

                    break;
                }

            case SimulationResult._INFIELD_B_OUT: //아웃
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT: //3루 진루 주자 홈 선취득점
                {
                    if (result_Out == null) return;

                    gameSound.PlaySound(EffectSoundType.CallOut);

                    result_Out.SetActive(true);
                    result_Out.Apply(1);
                    break;
                }

            case SimulationResult._INFIELD_B_2OUT:
            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
            case SimulationResult._INFIELD_B_2BASE_2_3BASE_OUT:
            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT://2루 득점, 3루 진루 주자 홈 선취득점
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
                {
                    if (result_Out == null) return;

                    gameSound.PlaySound(EffectSoundType.CallOut);

                    result_Out.SetActive(true);
                    result_Out.Apply(2);

                    break;
                }

            case SimulationResult._STEAL_12BASE:
            case SimulationResult._STEAL_23BASE:
            case SimulationResult._STEAL_3HBASE:
                {
                    if (result_Steal == null) return;

                    gameSound.PlaySound(EffectSoundType.CallSafe);

                    result_Steal.SetActive(true);
                    // A successful steal shows child 1 with a safe call, while the failed cases
                    // below show child 0 with an out call.
                    result_Steal.Apply(1);

                    break;
                }
            case SimulationResult._STEAL_12BASE_FAIL:
            case SimulationResult._STEAL_23BASE_FAIL:
            case SimulationResult._STEAL_3HBASE_FAIL:
                {
                    if (result_Steal == null) return;

                    gameSound.PlaySound(EffectSoundType.CallOut);

                    result_Steal.SetActive(true);
                    result_Steal.Apply(0);

                    break;
                }
            case SimulationResult._HOMERUN_1RUNNER: // 솔로 홈런
                {
                    // SE : HomeRun이 터졌을 때.
                    if (result_Homerun == null) return;

                    gameSound.PlaySound(EffectSoundType.CrowdCheerHomerun_Home);

                    result_Homerun.SetActive(true);
                    // Home runs pick child 0 to 3 from the runner count; for example, a
                    // three-runner home run calls Apply(2). The extra PlayHomerunEffect runs only
                    // when the attacking team is the home team.
                    result_Homerun.Apply(0);

                    if (gameMgr.homeTeam == gameMgr.attackTeam)
                        gameMgr.PlayHomerunEffect();

                    break;
                }
            case SimulationResult._HOMERUN_2RUNNER:
                {
                    // SE : HomeRun이 터졌을 때.
                    if (result_Homerun == null) return;

                    gameSound.PlaySound(EffectSoundType.CrowdCheerHomerun_Home);

                    result_Homerun.SetActive(true);
                    result_Homerun.Apply(1);

                    if (gameMgr.homeTeam == gameMgr.attackTeam)
                        gameMgr.PlayHomerunEffect();

                    break;
                }
            case SimulationResult._HOMERUN_3RUNNER:
                {
                    // SE : HomeRun이 터졌을 때.
                    if (result_Homerun == null) return;

                    gameSound.PlaySound(EffectSoundType.CrowdCheerHomerun_Home);

                    result_Homerun.SetActive(true);
                    result_Homerun.Apply(2);

                    if (gameMgr.homeTeam == gameMgr.attackTeam)
                        gameMgr.PlayHomerunEffect();

                    break;
                }
            case SimulationResult._HOMERUN_4RUNNER://만루홈런
                {
                    // SE : HomeRun이 터졌을 때.
                    if (result_Homerun == null) return;

                    gameSound.PlaySound(EffectSoundType.CrowdCheerHomerun_Home);

                    result_Homerun.SetActive(true);
                    result_Homerun.Apply(3);

                    if (gameMgr.homeTeam == gameMgr.attackTeam)
                        gameMgr.PlayHomerunEffect();

                    break;
                }
        }
    }

    /// <summary>
    /// Hides every assigned group. OnPlay calls this before Apply, so only the group for the new
    /// result is left turned on.
    /// </summary>
    public void Reset()
    {
        if (result_Hit != null) result_Hit.SetActive(false);
        if (result_Steal != null) result_Steal.SetActive(false);
        if (result_Out != null) result_Out.SetActive(false);
        if (result_Homerun != null) result_Homerun.SetActive(false);
        if (result_Balls != null) result_Balls.SetActive(false);
    }

    #region IGameStateUI
    public void OnEnter(Match.StateType state)
    {
        // Visibility is decided first, and the method returns early when the state left the UI
        // hidden.
        SetActive(state);

        if (!isActive)
            return;

        if (state == Match.StateType.TurnEnd)
        {
        }
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        // Only TurnEnd shows the UI. Any other state hides it and first resets every effect group,
        // so no result stays visible into the next showing.
        if (state == Match.StateType.TurnEnd)
        {
            bActive = true;
        }

        if (!bActive)
            Reset();

        SetActive(bActive);
    }
    #endregion

    #region RelayEffect
    /// <summary>
    /// isComplete is just the inverse of isPlaying, so it turns true as soon as OnUpdate sees that
    /// all animations have finished.
    /// </summary>
    public bool isComplete { get { return (isPlaying == false); } }
    public int playIndex { get; set; }
    public bool isPlaying { get; set; }
    public Action<int> onComplete { get; set; }

    public void OnPlay()
    {
        //결과 재설정
        isPlaying = true;

        Reset();
        Apply();
    }

    public void OnUpdate()
    {
        // The inner isPlaying check makes onComplete fire once per OnPlay rather than on every
        // poll after the animations end.
        if (!IsPlaying())
        {
            if (isPlaying)
            {
                isPlaying = false;
                if (onComplete != null)
                    onComplete(playIndex);
            }
        }
    }

    bool IsPlaying()
    {
        // Returns true while any assigned group has an Animation still playing. Groups without an
        // Animation count as finished, so a result shown only by such a group completes on the
        // next poll.
        if (result_Hit != null && result_Hit.IsPlaying())
            return true;
        if (result_Steal != null && result_Steal.IsPlaying())
            return true;
        if (result_Homerun != null && result_Homerun.IsPlaying())
            return true;
        if (result_Out != null && result_Out.IsPlaying())
            return true;
        if (result_Balls != null && result_Balls.IsPlaying())
            return true;

        return false;
    }
    #endregion
}
