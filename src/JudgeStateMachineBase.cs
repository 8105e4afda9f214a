using UnityEngine;
using Match;
/// <summary>
/// 심판 정보 : Chief, Base
/// </summary>
public class JudgeStateMachineBase : StateMachineBehaviour {

    /// <summary>
    /// Set by a subclass constructor; GetHashPath reads it, so it must be assigned before any clip
    /// name is hashed.
    /// </summary>
    protected string m_szHashPath { get; set; }
    protected int m_nStateMachineHash { get; set; }

    protected Match.Judge m_Judge;
    /// <summary>
    /// One timer per behaviour instance, created along with it.
    /// </summary>
    protected CustomTimer m_Timer = new CustomTimer();

    /// <summary>
    /// Same format as PlayerStateMachineBase: path "Base Layer.Wait" and name "Pose" give
    /// "Command.Base Layer.Wait.Pose".
    /// </summary>
    protected string GetHashPath(string szPath)
    {
        return string.Format("Command.{0}.{1}", m_szHashPath, szPath);
    }

    /// <summary>
    /// Until this is called m_Judge is null. Unlike the player base, no callback here sets a
    /// shadow-update flag.
    /// </summary>
    public virtual void Initialize(Match.Judge judge)
    {
        m_Judge = judge;
    }

    #region Override(OnStateEnter)
    /// <summary>
    /// OnSlotStateEnter is called when entering a slot
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion

    #region Override(OnStateExit)
    /// <summary>
    /// OnSlotStateExit is called when exiting a slot
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion

    #region Override(OnStateIK)
    /// <summary>
    /// OnSlotStateIK is called 
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion

    #region Override(OnStateMachineEnter)
    /// <summary>
    /// OnSlotStateMachineEnter is called when entering a slot
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateMachinePathHash"></param>
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }
    #endregion

    #region Override(OnStateMachineExit)
    /// <summary>
    /// OnSlotStateMachineExit is called when exiting a slot
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateMachinePathHash"></param>
    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {

    }
    #endregion

    #region Override(OnStateMove)
    /// <summary>
    /// OnSlotStateMove is called right after Animator.OnAnimatorMove().
    /// Code that processes and affects root motion should be implemented here
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion

    #region Override(OnStateUpdate)
    /// <summary>
    /// OnSlotStateUpdate is called right after Animator.OnAnimatorMove()).
    /// Code that processes and affects root motion should be implemented here
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    #endregion
}
