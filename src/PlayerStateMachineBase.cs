using UnityEngine;
using System.Collections.Generic;
using Match;

/// <summary>
/// 플레이어 정보 : Pitcher, Batter, Defender
/// </summary>
public class PlayerStateMachineBase : StateMachineBehaviour {

    protected string m_szHashPath { get; set; }
    protected int m_nStateMachineHash { get; set; }

    protected Match.Player m_Player;
    protected CustomTimer m_Timer = new CustomTimer();

    /// <summary>
    /// Gives "Command.&lt;m_szHashPath&gt;.&lt;szPath&gt;". AddHash hashes this, so m_szHashPath
    /// must be set first.
    /// </summary>
    protected string GetHashPath(string szPath) {
        return string.Format("Command.{0}.{1}", m_szHashPath, szPath);
    }

    /// <summary>
    /// Until this is called m_Player is null, and ShadowUpdateChecker does nothing.
    /// </summary>
    public virtual void Initialize(Match.Player player)
    {
        m_Player = player;
    }

    /// <summary>
    /// Compares the path string, not a hash. m_szHashPath must be non-null, since Equals is called
    /// on it.
    /// </summary>
    public bool IsEqualHash(string hash)
    {
        return m_szHashPath.Equals(hash);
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
        // Runs for every state entered under this behaviour; an override that does not call base
        // skips it.
        ShadowUpdateChecker(stateInfo.fullPathHash);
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

    #region State Hash Debug
    /// <summary>
    /// Maps a full state hash to the short name given to AddHash. Each instance has its own map,
    /// filled only by AddHash.
    /// </summary>
    protected Dictionary<int, string> dicState = new Dictionary<int, string>();

    /// <summary>
    /// With bReg false the hash is returned without being registered, so FindHash cannot resolve
    /// it. On a repeated hash the first name is kept.
    /// </summary>
    protected int AddHash(string name, bool bReg = true)
    {
        int nHash = Animator.StringToHash(GetHashPath(name));
        if (bReg)
        {
            if (!dicState.ContainsKey(nHash))
            {
                dicState.Add(nHash, name);
            }
        }

        return nHash;
    }

    protected string FindHash(int stateHash)
    {
        string strState;
        if (dicState.TryGetValue(stateHash, out strState))
        {
            return strState;
        }

        return string.Empty;
    }
    #endregion

    #region IsUsingShadowUpdate
    /// <summary>
    /// The shadow table is keyed by the short name, not the full path. The state must be registered
    /// with AddHash first, because unregistered hashes give string.Empty.
    /// </summary>
    public bool CheckShadowUpdateAnimation(AnimationShadowType type, int stateHash)
    {
        return AnimationShadowTBL.IsUseShadowUpdate(type, FindHash(stateHash));
    }

    protected void ShadowUpdateChecker(int stateHash)
    {
        if (m_Player != null)
        {
            AnimationShadowType type = AnimationShadowType.none;

            // Batter and runners count as attacker, umpires as judge, and base coaches as coach.
            // Every other position falls to defenser.
            switch (m_Player.playerRole)
            {
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    type = AnimationShadowType.attacker;
                    break;

                case E_PLAYER_POSITION.ePP_JUDGE_H:
                case E_PLAYER_POSITION.ePP_JUDGE_1B:
                case E_PLAYER_POSITION.ePP_JUDGE_2B:
                case E_PLAYER_POSITION.ePP_JUDGE_3B:
                    type = AnimationShadowType.judge;
                    break;

                case E_PLAYER_POSITION.ePP_COACH_1B:
                case E_PLAYER_POSITION.ePP_COACH_3B:
                    type = AnimationShadowType.coach;  
                    break;

                default:
                    type = AnimationShadowType.defenser;
                    break;
            }

            m_Player.isUseShadowUpdate = CheckShadowUpdateAnimation(type, stateHash);
        }
    }
    #endregion
}
