using UnityEngine;
using Match;

/// <summary>
/// The fielder's action clock: the action under way and its times (start, reach, motion), the
/// action queued after it, the action forced at a set time and the throw waiting for the catch,
/// and the movement and value hooks of the DefenseMoveController on his body.
/// </summary>
public partial class DefenseAI : PlayerAI
{
	public DefenseAIManager m_Manager;

	public AIHeadLookAt HeadLookComponent { get; set; }
	public AIRotator Rotator { get; set; }

	public AddValue AddValueDelegate;
	public GetValue GetValueDelegate;
	public ResetValue ResetValueDelegate;
	public ResetMove ResetMoveDelegate;
	public SetMove SetupMoveDelegate;
	public SetMoveAccel SetupMoveAccelDelegate;

	public DEFENSE_ACTION CurAction { get; private set; }
	public DEFENSE_ACTION BeforeAction { get; private set; }

	/// <summary> When the current action starts and when the fielder reaches its target. </summary>
	public float StartTime;
	public float ReachTime;
	/// <summary> When the catch (or tag) motion starts within the action. </summary>
	public float MotionStartTime;
	public float BaseReachTime;
	public float HitCatchDelayTime = float.MaxValue;
	public float FlyRandomWaitTime;
	public float m_ThrowCheckTick;

	/// <summary> Top running speed (m/s), the time to reach it, and throwing speed (m/s). </summary>
	public float DefenseRunSpeed = 7f;
	public float AccelTime = 0.5f;
	public float fThrowSpeed = DefenseConst_No_TBL.Move_Target_Throw_Power;
	private float m_fThrowSpeed;
	private float m_fThrowAngle;
	public THROW_ERROR_TYPE ThrowError;

	/// <summary> The base he covers, and the base of the current action. </summary>
	public DEFENSE_ACTION_BASE MyBase;
	public DEFENSE_ACTION_BASE ActionBase;

	public bool bStart;
	public bool Play;
	public bool OnBaseCatch;
	public int RunType;
	public int CatchType;
	public int FastThrowMotion;
	public TAG_MOTION_TYPE TagType;
	public HITBALL_CATCH_TYPE MyMissCatchType;
	public BALL_CATCH_MOVE_TYPE BallCatchMoveType;
	public int currentTurnErrorCount;

	/// <summary> Queued after the current action (TryNextAction starts it). </summary>
	public DEFENSE_ACTION NextAction { get; private set; }
	private Vector3 m_NextTargetPos;
	private float m_fNextActionTime;
	private bool m_bNextActionTimeAbsolute;

	/// <summary> Started by Update_ReserveAction once ForcedNextActionStartTime has passed. </summary>
	public DEFENSE_ACTION ForcedNextAction;
	public Vector3 ForcedNextTargetPos;
	public float ForcedNextActionStartTime = float.MaxValue;
	public float ForcedNextActionTargetTime;
	public DEFENSE_ACTION_BASE ForcedNextActionTargetBase;

	/// <summary> Played out after the catch (TryThrowAction starts it). </summary>
	public DEFENSE_ACTION ThrowAction = DEFENSE_ACTION.None;
	public Vector3 ThrowTargetPos;
	private DEFENSE_ACTION_BASE m_ThrowTargetBase;
	private float m_fThrowActionTime;

	public DEFENSE_ACTION ReserveDirectionAction;
	public float ReserveDirectionTime;

	protected GameManager gameMgr { get { return Singleton<GameGlobal>.Inst.gameMgr; } }
	public BallManager ballMgr { get { return gameMgr.ballMgr; } }
	private bool isAI { get { return gameMgr.defenseTeam.isAI; } }

	public Vector3 Position { get { return m_Player.GetFootStepPos_YZero(); } }
	public Vector3 OrigPosition { get { return m_vOrigPos; } }
	public Vector3 TargetPosition { get { return m_TargetPos; } set { m_TargetPos = value; } }

	/// <summary> Pitcher, catcher and the four infielders. </summary>
	public bool IsInFielder
	{
		get { return m_Player.playerRole >= E_PLAYER_POSITION.ePP_P && m_Player.playerRole <= E_PLAYER_POSITION.ePP_SS; }
	}

	/// <summary> Whether the action he missed his catch in is a failing one. </summary>
	public bool IsCatchFailType { get { return CheckCatchFailType(CurAction); } }

	public override void Init(Player player)
	{
		base.Init(player);
		if (player.playerObject != null)
		{
			HeadLookComponent = player.playerObject.GetComponent<AIHeadLookAt>();
			if (HeadLookComponent == null)
				HeadLookComponent = player.playerObject.AddComponent<AIHeadLookAt>();
			DefenseMoveController move = player.playerObject.GetComponent<DefenseMoveController>();
			if (move == null)
				move = player.playerObject.AddComponent<DefenseMoveController>();
			move.enabled = true;
			move.Setup(player);
			AddValueDelegate = move.AddValue;
			GetValueDelegate = move.GetValue;
			ResetValueDelegate = move.ResetValue;
			ResetMoveDelegate = move.ResetMove;
			SetupMoveDelegate = move.SetMove;
			SetupMoveAccelDelegate = move.SetMoveAccel;
		}
		if (Rotator == null)
			Rotator = new AIRotator();
		if (player.playerObject != null)
			Rotator.SetTarget(player.playerObject.transform);
	}

	public void SetDefenseManager(DefenseAIManager manager)
	{
		m_Manager = manager;
	}

	public DEFENSE_ACTION GetDefenseAction()
	{
		return CurAction;
	}

	/// <summary>
	/// Starts action from where the fielder stands toward vTarget (zero keeps the target he has),
	/// to be reached at fReachTime (none given: now); prevAction, when given, is taken as the action before.
	/// </summary>
	public void SetAction(DEFENSE_ACTION action, Vector3 vTarget, float fReachTime = -1f, DEFENSE_ACTION prevAction = DEFENSE_ACTION.eDR_NONE)
	{
		BeforeAction = prevAction != DEFENSE_ACTION.eDR_NONE ? prevAction : CurAction;
		CurAction = action;
		if (m_Player != null && m_Player.playerObject != null)
			m_vOrigPos = m_Player.GetFootStepPos_YZero();
		if (vTarget != Vector3.zero)
			m_TargetPos = vTarget;
		ReachTime = (fReachTime < 0f && m_Manager != null) ? m_Manager.CurTime : fReachTime;
		bStart = false;
		OnEnterAction();
	}

	/// <summary> Queues action after the current one: at fTime (absolute) or fTime after it is tried. </summary>
	public void PushNextAction(DEFENSE_ACTION action, Vector3 vTarget, float fTime, bool bAbsoluteTime = false)
	{
		NextAction = action;
		m_NextTargetPos = vTarget;
		m_fNextActionTime = fTime;
		m_bNextActionTimeAbsolute = bAbsoluteTime;
	}

	/// <summary> Starts the queued action, if any. </summary>
	public void TryNextAction()
	{
		if (NextAction == DEFENSE_ACTION.eDR_NONE || m_Manager == null)
			return;
		DEFENSE_ACTION action = NextAction;
		NextAction = DEFENSE_ACTION.eDR_NONE;
		StartTime = m_Manager.CurTime;
		SetAction(action, m_NextTargetPos, m_bNextActionTimeAbsolute ? m_fNextActionTime : m_Manager.CurTime + m_fNextActionTime, CurAction);
	}

	/// <summary> Sets the action that takes over at fStartTime, reaching vTarget at fTargetTime, covering targetBase. </summary>
	public void ForceNextAction(DEFENSE_ACTION action, Vector3 vTarget, float fStartTime, float fTargetTime, DEFENSE_ACTION_BASE targetBase)
	{
		ForcedNextAction = action;
		ForcedNextTargetPos = vTarget;
		ForcedNextActionStartTime = fStartTime < 0f ? float.MaxValue : fStartTime;
		ForcedNextActionTargetTime = fTargetTime;
		ForcedNextActionTargetBase = targetBase;
	}

	/// <summary> Sets the throw (or base run) he makes once he holds the ball. </summary>
	public void PushThrowAction(DEFENSE_ACTION action, Vector3 vTarget, DEFENSE_ACTION_BASE targetBase, float fTime)
	{
		ThrowAction = action;
		ThrowTargetPos = vTarget;
		m_ThrowTargetBase = targetBase;
		m_fThrowActionTime = fTime;
	}

	/// <summary> Starts the throw set by PushThrowAction, if any. </summary>
	public void TryThrowAction()
	{
		if (ThrowAction == DEFENSE_ACTION.None || m_Manager == null)
			return;
		DEFENSE_ACTION action = ThrowAction;
		ThrowAction = DEFENSE_ACTION.None;
		ActionBase = m_ThrowTargetBase;
		StartTime = m_Manager.CurTime;
		SetAction(action, ThrowTargetPos, m_fThrowActionTime, CurAction);
	}

	/// <summary> Whether a catch in action is one that fails (a miss, a muff, a fumble). </summary>
	public bool CheckCatchFailType(DEFENSE_ACTION action)
	{
		switch (action)
		{
			case DEFENSE_ACTION.eDR_DIVING_MISS:
			case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
			case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS:
			case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
			case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
				return true;
		}
		return false;
	}

	/// <summary> The catch update of the current catching action. </summary>
	private void UpdateCatch()
	{
		switch (CurAction)
		{
			case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
			case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
				UpdateFlyCatch();
				break;
			case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
			case DEFENSE_ACTION.eDR_DIVING_MISS:
			case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
				UpdateFlyCatchFail();
				break;
			case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
			case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
				UpdateStopAndCatch();
				break;
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
				UpdateStopAndCatch_FensePlay();
				break;
		}
	}

	/// <summary> Starts the run once the start time has come (a run that stops at its target). </summary>
	private void UpdateRunAndStop()
	{
		if (!bStart && m_Manager.CurTime >= StartTime && GetValueDelegate(DefenseValueType.Run))
		{
			bStart = true;
		}
	}

	public override void Update()
	{
		base.Update();
		if (m_Manager == null)
			return;
		if (Rotator != null)
			Rotator.Update();
		Update_ReserveAction();
		OnUpdateAction();
	}

	public void OnDrawGizmos()
	{
	}
}
