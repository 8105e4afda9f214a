using UnityEngine;

/// <summary>
/// Every callback is overridden without calling base, so entering a state here never runs
/// ShadowUpdateChecker.
/// </summary>
public class PlayerDefenderStateChangeInning : PlayerStateMachineBase {
    #region Constructor
    /// <summary>
    /// Sets no hash path: m_szHashPath stays null and m_nStateMachineHash stays zero, so
    /// IsEqualHash must not be called on this instance.
    /// </summary>
    public PlayerDefenderStateChangeInning()
    {

    }
    #endregion

    #region Override(OnStateMachineEnter)
    /// <summary>
    /// OnStateMachineEnter is called when entering a state machine
    /// </summary>
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }
    #endregion

    #region Override(OnStateMachineExit)
    /// <summary>
    /// OnStateMachineExit is called when exiting a state machine
    /// </summary>
    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
    }
    #endregion

    #region Override(OnStateEnter)
    /// <summary>
    /// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion

    #region Override(OnStateExit)
    /// <summary>
    /// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion

    #region Override(OnStateUpdate)
    /// <summary>
    /// OnStateUpdate is called right after Animator.OnAnimatorMove()
    /// </summary>
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion

}
