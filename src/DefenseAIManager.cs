/*
 * Holds the shared state for a defensive play: a nine-slot table of DefenseAI fielders, catch,
 * throw and base-reach timings, error and fumble flags, and per-position catch dictionaries.
 * Initialize calls Reset and creates one hidden ballCalculator object carrying BallPhysics.
 * SetDefensePlayer must then fill the table from the current defense team before GetDefensePlayer
 * can return fielders. Reset clears per-play state, using float.MaxValue for times not yet set.
 * Update_Even_Not_Play_Defense advances GlobalTime and an optional pitcher-throw timer by
 * Time.deltaTime on every call.
 */
using System.Collections.Generic;
using Match;
using UnityEngine;

public partial class DefenseAIManager
{
	/// <summary>
	/// Starts at float.MaxValue, and Reset restores that value, so a check such as CurTime &gt;=
	/// ThrowActionStartTime cannot pass until a real start time is stored.
	/// </summary>
	public float ThrowActionStartTime = float.MaxValue;

	public DEFENSE_SITUATION Situation;

	public BALL_CATCH_TYPE m_CatchType_ForJudge;

	public E_PLAYER_POSITION m_CatchPlayer_ForJudge;

	private bool m_baseReachDone;

	private bool m_bSwitchThrowAction;

	private DEFENSE_ACTION m_PacketThrowAction;

	private DEFENSE_ACTION_BASE m_PacketThrowTargetBase;

	private Vector3 m_vPacketThrowTargetPos = Vector3.zero;

	/// <summary>
	/// Reset does not touch this field or the other m_Packet fields, so their values carry over
	/// from one play to the next.
	/// </summary>
	private float m_fPacketThrowStartTime = float.MaxValue;

	public E_PLAYER_POSITION ErrorJudgeThrowPlayer;

	public E_PLAYER_POSITION FumblePlayer;

	public DEFENSE_ACTION_BASE ThrowTargetIfNotFumble;

	/// <summary>
	/// None of the m_fSimul_ and m_bSimul_ fields are cleared by Reset.
	/// </summary>
	public float m_fSimul_ThrowTime = float.MaxValue;

	private bool m_bSimul_SwitchThrow;

	private float m_fSimul_ThrowAngle = float.MaxValue;

	private float m_fSimul_ThrowSpeed = float.MaxValue;

	private MOVE_CATCH_TYPE m_bSimul_MoveCatch;

	private THROW_ERROR_TYPE m_Simul_ThrowError;

	public float m_fSimul_PitcherThrowEndTime = float.MaxValue;

	private bool m_bSimul_OnPitcherThrowCheckTimer;

	/// <summary>
	/// Update_Even_Not_Play_Defense adds Time.deltaTime only while
	/// m_bSimul_OnPitcherThrowCheckTimer is true. Added to float.MaxValue, a small step rounds away
	/// and the sum stays float.MaxValue, so the timer shows elapsed time only after a smaller start
	/// value is assigned.
	/// </summary>
	private float m_fSimul_PitcherThrowCheckTimer = float.MaxValue;

	private float m_fRecheck_ThrowTime = float.MaxValue;

	/// <summary>
	/// Slot 0 holds the pitcher, slot 1 the catcher, and slots 2 to 8 the defenders at
	/// PlayerPosition 3 to 9. GetDefensePlayer reads slot (int)position - 1.
	/// </summary>
	private DefenseAI[] m_DefensePlayerList = new DefenseAI[9];

	/// <summary>
	/// Each dictionary maps a fielder position to a float. All fourteen, including
	/// FencePlayDictionary, are emptied by ResetDictionary on every Reset.
	/// </summary>
	private Dictionary<E_PLAYER_POSITION, float> FlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> DivingFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> LineDriveFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> JumpFlyCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> LineDriveBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> StopAndBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> RunningBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> DivingBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> JumpBoundCatchDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> RunningCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> DivingCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> JumpCatch_Fail_Dictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, float> LineDriveFailDictionary = new Dictionary<E_PLAYER_POSITION, float>();

	private Dictionary<E_PLAYER_POSITION, DefenseFencePlay> FencePlayDictionary = new Dictionary<E_PLAYER_POSITION, DefenseFencePlay>();

	public float CurTime
	{
		get;
		set;
	}

	public float GlobalTime
	{
		get;
		set;
	}

	public bool BallCatchDone
	{
		get;
		set;
	}

	public BALL_CATCH_TYPE CatchType
	{
		get;
		set;
	}

	public E_PLAYER_POSITION CatchPlayerPosition
	{
		get;
		set;
	}

	public E_PLAYER_POSITION ThrowTargetPlayer
	{
		get;
		set;
	}

	public E_PLAYER_POSITION BaseCoverGiveUpPlayer
	{
		get;
		set;
	}

	public E_PLAYER_POSITION ThrowPlayer
	{
		get;
		set;
	}

	public float ThrowStartTime
	{
		get;
		set;
	}

	public float CatchTargetTime
	{
		get;
		set;
	}

	public float CatchedTime
	{
		get;
		set;
	}

	public float BaseReachTargetTime
	{
		get;
		set;
	}

	private DEFENSE_ACTION_BASE Reserved_ThrowTarget
	{
		get;
		set;
	}

	public MOVE_CATCH_TYPE CurMoveCatchType
	{
		get;
		set;
	}

	public THROW_ERROR_TYPE CurrentThrowError
	{
		get;
		set;
	}

	public DEFENSE_ACTION_BASE ErrorJudgeBase
	{
		get;
		set;
	}

	public PlayerAIAttack ThrowErrorJudgeTargetPlayer
	{
		get;
		set;
	}

	public E_PLAYER_POSITION CatchErrorPlayerPosition
	{
		get;
		set;
	}

	public DEFENSE_ACTION CatchErrorAction
	{
		get;
		set;
	}

	public float CatchErrorTargetTime
	{
		get;
		set;
	}

	public bool Play
	{
		get;
		set;
	}

	public bool BuntDefense
	{
		get;
		set;
	}

	public bool IsInfieldFly
	{
		get;
		set;
	}

	/// <summary>
	/// Computed on every read from the current module type. It is true only for the SingleAI and
	/// NetworkAI modules.
	/// </summary>
	public bool SIMULATION_TIME_BASE
	{
		get
		{
			if (Singleton<GameGlobal>.Inst.gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.SingleAI || Singleton<GameGlobal>.Inst.gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.NetworkAI)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Read-only view of the public field m_CatchPlayer_ForJudge. Writes must go to the field
	/// itself.
	/// </summary>
	public E_PLAYER_POSITION GET_CATCH_PLAYER_FOR_JUDGE
	{
		get
		{
			return m_CatchPlayer_ForJudge;
		}
	}

	public bool MufPlay
	{
		get;
		set;
	}

	public bool FumblePlay
	{
		get;
		set;
	}

	public bool ThrowErrorPlay
	{
		get;
		set;
	}

	public bool Recheck_Throw
	{
		get;
		set;
	}

	private DEFENSE_ACTION_BASE RechekcTargetBase
	{
		get;
		set;
	}

	private PlayerAIAttack RecheckTargetRunner
	{
		get;
		set;
	}

	public DefenseAI TagDoPlayer
	{
		get;
		set;
	}

	public PlayerAIAttack TagTargetPlayer
	{
		get;
		set;
	}

	public HITBALL_CATCH_TYPE HitBallCatchType
	{
		get;
		set;
	}

	/// <summary>
	/// Nothing is cached here. gameMgr, gameInfo, ballMgr and playerMgr each go through
	/// Match.Instance on every access.
	/// </summary>
	public GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	public GameInfo gameInfo
	{
		get
		{
			return gameMgr.gameInfo;
		}
	}

	public BallManager ballMgr
	{
		get
		{
			return gameMgr.ballMgr;
		}
	}

	public PlayerManager playerMgr
	{
		get
		{
			return gameMgr.playerMgr;
		}
	}

	/// <summary>
	/// The six fence counters are zeroed only in Initialize and not in Reset, so they add up across
	/// plays.
	/// </summary>
	public int HomeHomerunFenceTryCount
	{
		get;
		set;
	}

	public int HomeHomerunFenceFailCount
	{
		get;
		set;
	}

	public int HomeHomerunFenceGiveupCount
	{
		get;
		set;
	}

	public int AwayHomerunFenceTryCount
	{
		get;
		set;
	}

	public int AwayHomerunFenceFailCount
	{
		get;
		set;
	}

	public int AwayHomerunFenceGiveupCount
	{
		get;
		set;
	}

	public bool DoublePlaySituation
	{
		get;
		set;
	}

	private GameObject ballCalculator;

	/// <summary>
	/// Reset runs first, so a fielder table filled by an earlier SetDefensePlayer is also returned
	/// to eDR_NONE.
	/// </summary>
	public void Initialize()
	{
		Reset();
		// The calculator object is built once. Later calls to Initialize reuse it.
		if (ballCalculator == null)
		{
			ballCalculator = new GameObject();
			ballCalculator.SetLayerRecursively("BallCalculator");
			ballCalculator.AddComponent<BallPhysics>();
		}
		HomeHomerunFenceTryCount = 0;
		HomeHomerunFenceFailCount = 0;
		HomeHomerunFenceGiveupCount = 0;
		AwayHomerunFenceTryCount = 0;
		AwayHomerunFenceFailCount = 0;
		AwayHomerunFenceGiveupCount = 0;
	}

	/// <summary>
	/// A defender slot whose PlayerPosition is null keeps its previous value, which is null on the
	/// first call.
	/// </summary>
	public void SetDefensePlayer()
	{
		m_DefensePlayerList[0] = gameMgr.defenseTeam.pitcher.aiDefense;
		m_DefensePlayerList[1] = gameMgr.defenseTeam.catcher.aiDefense;
		for (int i = 0; i < 7; i++)
		{
			if (gameMgr.defenseTeam.defender[(PlayerPosition)(3 + i)] != null)
			{
				m_DefensePlayerList[i + 2] = gameMgr.defenseTeam.defender[(PlayerPosition)(3 + i)].aiDefense;
			}
		}
		// In HomerunDerby and HomerunMode, every fielder except the pitcher in slot 0 is hidden.
		if (Match.Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby || Match.Instance.dataMgr.moduleType == PlayModuleType.HomerunMode)
		{
			for (int k = 1; k < m_DefensePlayerList.Length; k++)
			{
				m_DefensePlayerList[k].m_Player.playerObject.SetActive(false);
			}
		}
		// Only non-null slots receive this manager, so empty positions are skipped.
		for (int j = 0; j < m_DefensePlayerList.Length; j++)
		{
			if (m_DefensePlayerList[j] != null)
			{
				m_DefensePlayerList[j].SetDefenseManager(this);
			}
		}
	}

	/// <summary>
	/// The nine listed positions read slot (int)position - 1; for example, a value of 4 reads slot
	/// 3. Any other value, such as ePP_NONE, returns null.
	/// </summary>
	public DefenseAI GetDefensePlayer(E_PLAYER_POSITION position)
	{
		switch (position)
		{
		case E_PLAYER_POSITION.ePP_P:
		case E_PLAYER_POSITION.ePP_C:
		case E_PLAYER_POSITION.ePP_1B:
		case E_PLAYER_POSITION.ePP_2B:
		case E_PLAYER_POSITION.ePP_3B:
		case E_PLAYER_POSITION.ePP_SS:
		case E_PLAYER_POSITION.ePP_LF:
		case E_PLAYER_POSITION.ePP_CF:
		case E_PLAYER_POSITION.ePP_RF:
			return m_DefensePlayerList[(int)position - 1];
		default:
			return null;
		}
	}

	/// <summary>
	/// An index outside 0 to 8 returns null instead of throwing.
	/// </summary>
	private DefenseAI GetDefensePlayer_ByInt(int i)
	{
		if (i >= 0 && i < m_DefensePlayerList.Length)
		{
			return m_DefensePlayerList[i];
		}
		return null;
	}

	/// <summary>
	/// Each present fielder gets action eDR_NONE with a zero position and time -1, and its
	/// currentTurnErrorCount is set to 0. GlobalTime, Play, BuntDefense, ThrowErrorPlay,
	/// ErrorJudgeBase and the simulation fields keep their values.
	/// </summary>
	public void Reset()
	{
		BallCatchDone = false;
		// CurTime is set back to 0 for the new play, while GlobalTime keeps running.
		CurTime = 0f;
		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			if (m_DefensePlayerList[i] != null)
			{
				m_DefensePlayerList[i].SetAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
				m_DefensePlayerList[i].currentTurnErrorCount = 0;
			}
		}
		CatchType = BALL_CATCH_TYPE.None;
		ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
		CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
		CatchTargetTime = float.MaxValue;
		BaseReachTargetTime = float.MaxValue;
		m_baseReachDone = false;
		Reserved_ThrowTarget = DEFENSE_ACTION_BASE.None;
		m_bSwitchThrowAction = false;
		ThrowActionStartTime = float.MaxValue;
		MufPlay = false;
		HitBallCatchType = HITBALL_CATCH_TYPE.None;
		CatchErrorPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
		CatchErrorTargetTime = float.MaxValue;
		FumblePlay = false;
		ThrowTargetIfNotFumble = DEFENSE_ACTION_BASE.None;
		IsInfieldFly = false;
		DoublePlaySituation = false;
		Recheck_Throw = false;
		RechekcTargetBase = DEFENSE_ACTION_BASE.None;
		RecheckTargetRunner = null;
		m_fRecheck_ThrowTime = float.MaxValue;
		// Runs last, after the scalar state has been cleared, so the catch dictionaries also start
		// empty.
		ResetDictionary();
	}

	private void ResetDictionary()
	{
		FlyCatchDictionary.Clear();
		DivingFlyCatchDictionary.Clear();
		LineDriveFlyCatchDictionary.Clear();
		LineDriveBoundCatchDictionary.Clear();
		StopAndBoundCatchDictionary.Clear();
		RunningBoundCatchDictionary.Clear();
		RunningCatch_Fail_Dictionary.Clear();
		DivingBoundCatchDictionary.Clear();
		DivingCatch_Fail_Dictionary.Clear();
		JumpCatch_Fail_Dictionary.Clear();
		LineDriveFailDictionary.Clear();
		JumpFlyCatchDictionary.Clear();
		JumpBoundCatchDictionary.Clear();
		FencePlayDictionary.Clear();
	}

	/// <summary>
	/// GlobalTime advances on every call, whether or not a play is running. For example, 30 calls
	/// at a deltaTime of about 0.0167 add roughly 0.5.
	/// </summary>
	public void Update_Even_Not_Play_Defense()
	{
		if (m_bSimul_OnPitcherThrowCheckTimer)
		{
			m_fSimul_PitcherThrowCheckTimer += Time.deltaTime;
		}
		GlobalTime += Time.deltaTime;
	}
}
