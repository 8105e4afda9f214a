/*
 * Builds and tracks the on-field participants of a match: the batter, the runners, the pitcher and
 * four judges. Initialize allocates the slot arrays and creates the runner AI manager. Outside the
 * simulator, it also registers Load and LoadJudge with the resource loader. Those callbacks cache
 * prefabs and animator controllers, build the home and away player hashes, bind the Throw and Hit
 * animator events, and instantiate judges. The Create methods then fill the slots from the current
 * teams, so Initialize must run first. Runner slot 0, 1 and 2 stand for first, second and third
 * base throughout.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 관리
/// </summary>
public partial class PlayerManager
{
    private GameObject m_LoadGameObject_Player = null;
    List<PlayerHash> listHomePlayer = new List<PlayerHash>();
    List<PlayerHash> listAwayPlayer = new List<PlayerHash>();
	GameObject m_LoadGameObjectJudge_H = null;
	GameObject m_LoadGameObjectJudge = null;
	Object m_LoadAnimatorAttackerR = null;
	Object m_LoadAnimatorAttackerL = null;
	Object m_LoadAnimatorJudge = null;
	Object m_LoadAnimatorJudgeCH = null;
    Object m_LoadAnimatorDefender = null;
	Match.Player m_PlayerBatter			= null;
	Match.Player	m_PlayerPitcher			= null;
	Match.Player	m_PlayerCatcher			= null;
	Match.Player[]		m_PlayerDefender		= null;
	Match.Player[]		m_PlayerRunner			= null;
    Match.Judge[] m_PlayerJudge = null;
    public E_PLAYER_POSITION catchPlayer { get; set; }
    public E_PLAYER_POSITION throwCatchPlayer { get; set; }
    public AttackAIManager runnerMgr { get; set; }
	/// <summary>
	/// Each of these accessors resolves through Match.Instance.gameMgr at the moment it is read, so
	/// they only work once the game manager exists.
	/// </summary>
	private DefenseAIManager	defenseAIMgr		{ get { return gameMgr.defenseAIMgr; } }
	private Match.GameManager	gameMgr				{ get { return Match.Instance.gameMgr; } }
	private Match.GameInfo		gameInfo			{ get { return gameMgr.gameInfo; } }
	private Match.GameSound		gameSound			{ get { return gameMgr.gameSound; } }
	private Match.Team			defenseTeam			{ get { return gameMgr.defenseTeam; } }
	private Match.Team			attackTeam			{ get { return gameMgr.attackTeam; } }
	private Match.GameCamera	gameCamera			{ get { return gameMgr.gameCamera; } }
	private BallManager			ballMgr				{ get { return gameMgr.ballMgr; } }
	public AIPlayerFunction		aiPlayerFunc		{ get { return gameMgr.aiPlayerFunc; } }
	public Match.Player			pitcher				{ get { return GetPlayer(E_PLAYER_POSITION.ePP_P); }}
    public Match.Player         batter             { get { return GetPlayer(E_PLAYER_POSITION.ePP_BATTER); }}
    /// <summary>
    /// Counts the occupied bases whose runner reached base against the pitcher now on the mound.
    /// For example, with runners on first and third where only the first-base runner faced the
    /// current pitcher, the result is 1. It needs m_PlayerRunner to be allocated, so Initialize
    /// must have run.
    /// </summary>
    public int                  responsibleRunnerCount
    {
        get
        {
            int ret = 0;
            // 현재 투수가 내보낸 주자만 카운트.
            if (	m_PlayerRunner[0]	!= null	&& m_PlayerRunner[0].recorder.opponentPitcher == defenseTeam.pitcher.recorder ) ret++;
		    if (	m_PlayerRunner[1]	!= null	&& m_PlayerRunner[1].recorder.opponentPitcher == defenseTeam.pitcher.recorder ) ret++;
		    if (	m_PlayerRunner[2]	!= null	&& m_PlayerRunner[2].recorder.opponentPitcher == defenseTeam.pitcher.recorder ) ret++;
		    return ret;
        }
    }
	public void Initialize( bool simulator )
	{
        // Defender slots are reallocated on every call, while the runner and judge arrays below
        // are kept if they already exist.
        m_PlayerDefender = new Match.Player[ 7 ];
        runnerMgr = new AttackAIManager();
        runnerMgr.Initialize( simulator );
        if (m_PlayerRunner == null) m_PlayerRunner = new Match.Player[ 3 ];
        if (m_PlayerJudge == null) m_PlayerJudge = new Match.Judge[4];
        // In the simulator nothing is loaded, so no prefabs are cached and no judges are created.
        if ( !simulator)// 시뮬레이터에서는 로딩 할 필요 없다.
        {
             Match.RescLoader.ADD( Match.RescType.Player, Load );

             Match.RescLoader.ADD(Match.RescType.Player, LoadJudge);
        }
	}

	/// <summary>
	/// Caches the shared player prefab and five animator controllers, builds player hashes for the
	/// home team (true) and the away team (false), and hooks the pitch release and bat contact
	/// animator events. It returns true whether or not the assets were found.
	/// </summary>
	private bool Load()
	{
		m_LoadGameObject_Player		= AssetLoader.LoadAsset<GameObject>( ResourcePathConfig.g_PlayerBaseModelPath );
		m_LoadAnimatorAttackerR		= AssetLoader.LoadAsset<Object>( ResourcePathConfig.g_AniCtrlAttackerR );
		m_LoadAnimatorAttackerL		= AssetLoader.LoadAsset<Object>( ResourcePathConfig.g_AniCtrlAttackerL );
		m_LoadAnimatorJudge			= AssetLoader.LoadAsset<Object>( ResourcePathConfig.g_AniCtrlJudge );
		m_LoadAnimatorJudgeCH		= AssetLoader.LoadAsset<Object>( ResourcePathConfig.g_AniCtrlJudgeCH );
        m_LoadAnimatorDefender      = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlDefender);


        MakePlayerObjectHash(gameMgr.homeTeam, true);
        MakePlayerObjectHash(gameMgr.awayTeam, false);

        gameMgr.SetOnAnimatorEventFunction( Match.AnimatorEventType.Throw,	new Match.GameManager.AnimatorEventDelegate( this.OnPitcherThrow	) );
        gameMgr.SetOnAnimatorEventFunction(Match.AnimatorEventType.Hit, new Match.GameManager.AnimatorEventDelegate(this.HitBall));

		return true;
	}
	/// <summary>
	/// Loads two judge prefabs: the first is used for judge slot 0 and the second for every other
	/// slot. Each path is a base path plus an option suffix; a trailing '/' is stripped, so a path
	/// built as "X/" becomes "X". It returns false if either prefab is missing, and creates no
	/// judges in the two home-run modes.
	/// </summary>
	private bool LoadJudge()
    {
        m_LoadGameObjectJudge_H = null;
        m_LoadGameObjectJudge = null;

        string strJudgePrefabPath = ResourcePathConfig.g_JudgeAModelPath + gameMgr.resourceCacheMgr.GetOptionEndofWord();
        if (strJudgePrefabPath[strJudgePrefabPath.Length - 1] == '/')
            strJudgePrefabPath = strJudgePrefabPath.Substring(0, strJudgePrefabPath.Length - 1);
        m_LoadGameObjectJudge_H = AssetLoader.LoadAsset<GameObject>(strJudgePrefabPath);

        strJudgePrefabPath = ResourcePathConfig.g_JudgeBModelPath + gameMgr.resourceCacheMgr.GetOptionEndofWord();
        if (strJudgePrefabPath[strJudgePrefabPath.Length - 1] == '/')
            strJudgePrefabPath = strJudgePrefabPath.Substring(0, strJudgePrefabPath.Length - 1);
        m_LoadGameObjectJudge = AssetLoader.LoadAsset<GameObject>(strJudgePrefabPath);

        if (m_LoadGameObjectJudge_H == null) return false;
        if (m_LoadGameObjectJudge == null) return false;

        if (Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunDerby ||
            Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunMode)
            return true;

        CreateJudge();

        return true;
    }

    /// <summary>
    /// Only forwards to the runner manager, so Initialize must have created runnerMgr first.
    /// </summary>
    public void Destoy()
    {
        runnerMgr.Destroy();
    }

    /// <summary>
    /// Slot i is assigned position ePP_JUDGE_H + i, so the four judge positions must be consecutive
    /// in E_PLAYER_POSITION. The animator is set before judge.Initialize. When no parent transform
    /// is found, the instantiated object stays unparented and its slot is not written.
    /// </summary>
    public void CreateJudge()
	{
        Match.Judge judge;
        GameObject _objJudge;
        for (int i = 0; i < m_PlayerJudge.Length; i++)
        {
            judge = new Match.Judge();
            _objJudge = null;

            if (i == 0)
            {
                _objJudge = GameObject.Instantiate<GameObject>(m_LoadGameObjectJudge_H);
            }
            else
            {
                _objJudge = GameObject.Instantiate<GameObject>(m_LoadGameObjectJudge);
            }

            SetAnimator(_objJudge, (E_PLAYER_POSITION)( (int)E_PLAYER_POSITION.ePP_JUDGE_H + i ), true);

            judge.Initialize((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_JUDGE_H + i), _objJudge, false);

            Transform transParent = GetPlayerParents((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_JUDGE_H + i), false);
            if (transParent == null) continue;
            if (_objJudge == null) continue;
            _objJudge.transform.SetParent(transParent.transform);
            m_PlayerJudge[i] = judge;
        }
	}
	/// <summary>
	/// Hides any scene object named after the batter position, then takes the attack team's current
	/// batter. If the defense has no pitcher, it returns before any batter model is created.
	/// </summary>
	public void CreateBatter()
	{
        E_PLAYER_POSITION position = E_PLAYER_POSITION.ePP_BATTER;
        GameObject objBatter = GameObject.Find(position.ToString());
        if (objBatter != null)
        {
            objBatter.SetActive(false);
        }

        m_PlayerBatter = gameMgr.attackTeam.curBatter;
		if( Match.Instance.gameMgr.defenseTeam.pitcher				== null 	)
		{
			return;
		}

        // Only LTBH and RTBH count as switch hitters here; any other hand value is used directly
        // to pick the batting side.
        if (m_PlayerBatter.playerBase.batterHand != PlayerHand.LTBH && m_PlayerBatter.playerBase.batterHand != PlayerHand.RTBH)
		{
			_CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, Match.Utility.IsLeftHand( false, m_PlayerBatter.playerBase.batterHand ), true);
		}
		else
		{
			// 스위치 타자는 투수의 반대손으로 친다.
			_CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, !Match.Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true), true);
		}

        if (m_PlayerBatter != null)
        {
            m_PlayerBatter.parts.CheckSwitchParts();
            m_PlayerBatter.runState = E_RUN_STATE.OnBatterBox;
            m_PlayerBatter.playerShadowPJ.SetActive(false);
        }

        // The batter's ground shadow is on and its playerShadowPJ is off, the reverse of what
        // CreatePitcher sets for the pitcher.
        m_PlayerBatter.playerShadow.SetActive(true);
        runnerMgr.SetRunnerPlayer(m_PlayerBatter);

        // 타자가 다시 세팅되는 경우 심판도 다시 세팅하자
        Match.Judge judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
        // Sends the batter's handedness to the home-plate judge's bLeft parameter (1 for a
        // left-handed batter), so a newly set batter also updates the judge.
        if (judge != null)
            judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bLeft.ToString(), m_PlayerBatter.isLeftHand ? 1 : 0);
    }
	/// <summary>
	/// Maps the base role to a runner slot, then searches the lineup for the batter with a matching
	/// playerID. The slot and role are written before _CreatePlayer runs. Only a successful
	/// creation sets the runner flag and base state, registers the runner with runnerMgr, starts
	/// the "Run_WL" animation, and ends the search.
	/// </summary>
	public void CreateRunner( E_PLAYER_POSITION eRole, int nPlayerID )
	{
        int order = -1;

		if(	eRole == E_PLAYER_POSITION.ePP_RUNNER_1B		) order = 0;
		else if(	eRole == E_PLAYER_POSITION.ePP_RUNNER_2B	) order = 1;
		else if(	eRole == E_PLAYER_POSITION.ePP_RUNNER_3B	) order = 2;

        for (int i = 0; i < attackTeam.batters.Length; i++)
		{
			if(attackTeam.batters[i]		== null				)			continue;			// 베이스만 있는경우.
			if( attackTeam.batters[i].playerBase.playerID != nPlayerID  )
			{
				continue;
			}

            attackTeam.batters[i].playerRole = eRole;
            m_PlayerRunner[ order ] = attackTeam.batters[i];

			if(	_CreatePlayer( m_PlayerRunner[ order ], eRole, Match.Utility.IsLeftHand( false, m_PlayerRunner[ order ].playerBase.batterHand ), true ) )
			{
				m_PlayerRunner[ order ].parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bRunner.ToString(), 1 );
                m_PlayerRunner[ order ].parts.ActivePlayerRoleParts(true);
                m_PlayerRunner[ order ].playerShadowPJ.SetActive(false);

                if (eRole == E_PLAYER_POSITION.ePP_RUNNER_1B)
                    m_PlayerRunner[ order ].runState = E_RUN_STATE.OnBase1B;
                else if (eRole == E_PLAYER_POSITION.ePP_RUNNER_2B)
                    m_PlayerRunner[ order ].runState = E_RUN_STATE.OnBase2B;
                else if (eRole == E_PLAYER_POSITION.ePP_RUNNER_3B)
                    m_PlayerRunner[ order ].runState = E_RUN_STATE.OnBase3B;

				runnerMgr.SetRunnerPlayer( m_PlayerRunner[ order ] );

				m_PlayerRunner[ order ].PlayAnimationState( "Run_WL" );
				m_PlayerRunner[ order ].Reset();
                m_PlayerRunner[ order ].playerShadow.SetActive(true);
				break;
			}
		}
	}

    /// <summary>
    /// Unlike CreateRunner, this picks the batter by lineup index instead of by ID. It sets the
    /// runner parameters, shadows and base state before the model is created. Registration and the
    /// "Batter_Running_WL" animation happen only if _CreatePlayer succeeds. A first-base request is
    /// ignored while both first and third are occupied.
    /// </summary>
    public void CreateRunnerTool(E_PLAYER_POSITION eType, int nOrder)
    {
        if (eType == E_PLAYER_POSITION.ePP_RUNNER_1B && m_PlayerRunner[0] != null && m_PlayerRunner[2] != null)
            return;

        int order = -1;

        if (eType == E_PLAYER_POSITION.ePP_RUNNER_1B)
        {
            order = 0;
        }
        else if (eType == E_PLAYER_POSITION.ePP_RUNNER_2B)
        {
            order = 1;
        }
        else if (eType == E_PLAYER_POSITION.ePP_RUNNER_3B)
        {
            order = 2;
        }

        if (order == -1)
            return;

        m_PlayerRunner[order] = gameMgr.attackTeam.batters[nOrder];

        m_PlayerRunner[order].parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
        m_PlayerRunner[order].parts.ActivePlayerRoleParts(true);
        m_PlayerRunner[order].playerShadowPJ.SetActive(false);
        m_PlayerRunner[order].playerShadow.SetActive(true);
        
        if (eType == E_PLAYER_POSITION.ePP_RUNNER_1B)
        {
            m_PlayerRunner[0].runState = E_RUN_STATE.OnBase1B;  
        }
        else if (eType == E_PLAYER_POSITION.ePP_RUNNER_2B)
        {
            m_PlayerRunner[1].runState = E_RUN_STATE.OnBase2B;
        }
        else if (eType == E_PLAYER_POSITION.ePP_RUNNER_3B)
        {
            m_PlayerRunner[2].runState = E_RUN_STATE.OnBase3B;
        }

        if (!_CreatePlayer(m_PlayerRunner[order], eType, Match.Utility.IsLeftHand(false, m_PlayerRunner[order].playerBase.batterHand), true))
            return;

        runnerMgr.SetRunnerPlayer(m_PlayerRunner[order]);
        m_PlayerRunner[order].PlayAnimationState("Batter_Running_WL");
    }

	/// <summary>
	/// The pitcher is looked up and created only once. Later calls reuse the cached m_PlayerPitcher
	/// and only reapply the visibility settings below. Unlike the batter and runner calls, it
	/// passes false as the last _CreatePlayer argument and uses the pitching hand instead of the
	/// batting hand.
	/// </summary>
	public void CreatePitcher()
	{
		if(	m_PlayerPitcher					== null )
		{
            gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.P, out m_PlayerPitcher);

            if (!_CreatePlayer(m_PlayerPitcher, E_PLAYER_POSITION.ePP_P, Match.Utility.IsLeftPitch(m_PlayerPitcher.playerBase.pitcherHand), false))
            {
                return;
            }
		}

        // The pitcher is hidden and only playerShadowPJ is enabled, the reverse of the batter's
        // shadow setup.
        m_PlayerPitcher.SetActive( false );

        m_PlayerPitcher.playerShadowPJ.SetActive(true);
        m_PlayerPitcher.playerShadow.SetActive(false);
	}
}
