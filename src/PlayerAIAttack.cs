/*
 * Drives one attacking runner: where it heads, where it leads off, what happens when it is put
 * out, and its per-frame update. SetTargetBase splits a multi-base advance into nextBase (the
 * final goal) and targetBase (the next base). SetOut settles the runners queued in the manager's
 * workRunner list, either through SetCompleteRunner or by clearing them. Update advances the
 * shared timer and steal delay. Status changes go through SetActionStatus, which wraps
 * OnExitStatus/OnEnterStatus around a reset of the per-status fields.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public partial class PlayerAIAttack : PlayerAI
{
	private AttackAIManager m_Manager;

	private AttackStatus actionStatus;

	public float motionFadeDist;
	public int overrunDataIndex;
	private float overrunTime;
	public bool isOverrunMove;

	public float moveTime;
	public float moveSpeed;

	public bool useMoveRot;
	public float moveRotTime;
	public float moveRotAngle;

	public float fStealDelayTime;
	private float fStealTick;
	public bool bStealDelay;
	public float turnEndTimeForDefenseAI;

	private S_Overrun stOverrun;

	private List<S_Overrun> listOverRunMove = new List<S_Overrun>();

	private Vector3 overrunStartPos = Vector3.zero;
	private List<float> listSection = new List<float>();

	public S_Overrun overrunDugout = new S_Overrun();

	public PlayerAIAttack()
	{
	}

	private bool isIgnoreOverrunMove;

	private float fTotalDist;
	public Vector3 moveSrc;
	public Vector3 moveDst;

	private float reachTime { get; set; }

	public float speed { get; set; }

	public bool isBack { get; private set; }

	public float leadEndPosition { get; private set; }

	public bool isEndMotion { get; set; }

	public int startBase { get; private set; }

	public int targetBase { get; private set; }

	public int currentBase { get; private set; }

	public int safeBase { get; set; }

	public int mustBase { get; set; }

	public int nextBase { get; set; }

	/// <summary>
	/// True when either a force or a required return to base is in effect.
	/// </summary>
	public bool isBaseCatchOutState
	{
		get
		{
			return this.isForce || this.isMustReturnBase;
		}
	}

	public bool isForce { get; set; }

	public bool isOut { get; private set; }

	public bool isBaseReach { get; set; }

	public bool isScore { get; set; }

	public bool isHalfWay { get; set; }

	public bool isSteal { get; set; }

	public bool isHoldreturn { get; set; }

	public bool isCheckRun { get; set; }

	public bool isReachMotionCheck { get; set; }

	public bool isChangeInning { get; set; }

	public bool isTagUpReady { get; set; }

	public bool isCompete { get; set; }

	public bool checkreachDist { get; set; }

	public bool isJudgeResultWait { get; set; }

	public bool isMustReturnBase { get; set; }

	public bool isEnableRun { get; set; }

	public bool isEnableOverRun { get; set; }

	public bool isCatchRunHold { get; set; }

	public bool isLimitRun { get; set; }

	private bool isOnceUpdate { get; set; }

	public bool isControl
	{
		get
		{
			return Match.Instance.gameMgr.attackTeam.isControl;
		}
	}

	public bool isAI
	{
		get
		{
			return Match.Instance.gameMgr.attackTeam.isAI || Match.Instance.gameMgr.attackTeam.autoBaseRun;
		}
	}

	public int overrunCnt { get; set; }

	public AIHeadLookAt HeadLookComponent { get; set; }

	public AIRotator Rotator { get; set; }

	/// <summary>
	/// Time left until reachTime on the shared timer. It goes negative once the timer passes
	/// reachTime, and it equals the negated elapsed time right after SetActionStatus zeroes
	/// reachTime.
	/// </summary>
	public float RemainTime
	{
		get
		{
			return this.reachTime - this.m_Timer.Time;
		}
	}

	public void SetTargetBase(int nTargetBase, bool bFix = false)
	{
		// Clamps the request to the range [startBase, 4]. For example, with startBase 1, a request
		// of 0 becomes 1 and a request of 6 becomes 4.
		this.targetBase = Mathf.Min((nTargetBase >= this.startBase) ? nTargetBase : this.startBase, 4);
		if (this.startBase + 1 < this.targetBase && this.isEnableOverRun)
		{
			// This counts bases beyond the next one. For example, currentBase 1 and targetBase 3
			// give 3 - 1 - 1 = 1.
			this.overrunCnt = this.targetBase - this.currentBase - 1;
			this.motionFadeDist = 0f;
			float distToNextBase = Vector3.Distance(this.m_Player.GetPosition(), Utility.GetBasePos(this.currentBase + 1));
			// motionFadeDist was just zeroed, so this holds only when the player stands exactly on
			// the next base and no overrun move is running.
			if (this.motionFadeDist >= distToNextBase && !this.isOverrunMove)
			{
				this.isIgnoreOverrunMove = true;
			}
		}
		// An advance of more than one base drops the force flag, unless a judgment result is still
		// pending.
		if (this.targetBase > this.startBase + 1 && !this.isJudgeResultWait)
		{
			this.isForce = false;
		}
		if (!bFix)
		{
			if (this.isBack)
			{
				this.SetNextBase(this.currentBase);
			}
			else
			{
				this.SetNextBase(this.targetBase);
				this.targetBase = this.currentBase + 1;
			}
		}
	}

	public void SetNextBase(int nBase)
	{
		this.nextBase = nBase;
	}

	public void SetPlayerPosition(Vector3 vPos, bool force = false)
	{
		this.m_Player.SetPosition(vPos, force, false);
	}

	public void SetDefaultPosition()
	{
		this.m_Player.SetPosition(Utility.GetBasePos(this.currentBase), true, false);
	}

	public void SetOut(bool bOut)
	{
		this.isOut = bOut;
		// Mirrors the out flag into the animator parameters as 1 or 0.
		this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bOut.ToString(), bOut ? 1 : 0);
		// Asks the manager to re-check scoring runners when a forced runner is out and the game
		// already records two outs.
		if (this.isOut && Match.Instance.gameMgr.gameInfo.outCount == 2 && this.isForce)
		{
			this.m_Manager.CheckScoreRunner(this.m_Player.playerRole, this.isForce);
		}
		if (this.isOut)
		{
			this.isJudgeResultWait = false;
			if (!this.isForce)
			{
				this.SetCompleteRunner();
			}
			else
			{
				// settlePending decides whether queued runners are handled at all. reportPending
				// decides whether they are reported as reached or just dropped.
				bool settlePending = true;
				bool reportPending = true;
				int runnerOutCount = Match.Instance.gameMgr.playerMgr.runnerMgr.currOutCount;
				// With two runner outs already counted, the queued runners are cleared instead of
				// reported.
				if (runnerOutCount == 2)
				{
					reportPending = false;
				}
				else if (runnerOutCount == 1 || runnerOutCount == 0)
				{
					// If a runner holds the preceding role, nothing is settled here.
					PlayerAIAttack runner = this.m_Manager.GetRunner(this.m_Player.playerRole - 1);
					if (runner != null)
					{
						settlePending = false;
					}
					if (Match.Instance.gameMgr.gameInfo.outCount == 2 && this.m_Manager.CheckDoublePlay())
					{
						reportPending = false;
					}
				}
				if (settlePending)
				{
					if (reportPending)
					{
						this.SetCompleteRunner();
					}
					else
					{
						for (int i = 0; i < this.m_Manager.workRunner.Count; i++)
						{
							this.m_Manager.workRunner[i] = E_PLAYER_POSITION.ePP_NONE;
						}
					}
				}
			}
			if (this.m_Player.playerRole == E_PLAYER_POSITION.ePP_BATTER)
			{
				HitResult hitResult = Match.Instance.gameMgr.gameInfo.hitResult;
				bool isFoulFly = hitResult == HitResult.FlyOut && Match.Instance.gameMgr.gameInfo.isFoul;
				// The finish-out reach motion plays only for a batter put out before reaching
				// first on a ball in play. Strikeouts, bunt outs and foul flies are excluded.
				if (hitResult != HitResult.StrikeOut && hitResult != HitResult.BuntOut && !isFoulFly && this.currentBase == 0)
				{
					float distToFirst = Vector3.Distance(this.m_Player.GetPosition(), Utility.GetBasePos(1));
					// The motion needs the batter to be at least 7 units from first base, or to
					// have reached a base.
					if (distToFirst >= 7f || this.isBaseReach)
					{
						this.SetReachMotion(ReachType.finish_out);
					}
				}
				this.m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
			}
		}
		// This runs on every call, including when bOut is false.
		this.m_Manager.CheckForcePlayerInPlay(this.m_Player.playerRole, bOut);
	}

	/// <summary>
	/// Reports each runner queued in workRunner as having reached its base, and clears each slot it
	/// handles. Empty or unmatched slots are skipped.
	/// </summary>
	public void SetCompleteRunner()
	{
		for (int i = 0; i < this.m_Manager.workRunner.Count; i++)
		{
			PlayerAIAttack runner = this.m_Manager.GetRunner(this.m_Manager.workRunner[i]);
			if (runner != null)
			{
				E_RUN_STATE runState = runner.m_Player.runState;
				E_RUN_STATE newState = runState;
				// An OnBase state is temporarily turned into the matching RunTo state for the
				// report. Other states pass through unchanged.
				switch (runState)
				{
				case E_RUN_STATE.OnBase1B:
					newState = E_RUN_STATE.RunTo1B;
					break;
				case E_RUN_STATE.OnBase2B:
					newState = E_RUN_STATE.RunTo2B;
					break;
				case E_RUN_STATE.OnBase3B:
					newState = E_RUN_STATE.RunTo3B;
					break;
				case E_RUN_STATE.OnBaseH:
					newState = E_RUN_STATE.RunToH;
					// A runner on home is marked as scored. This flag is not undone when the state
					// is restored below.
					runner.isScore = true;
					break;
				}
				runner.m_Player.runState = newState;
				this.m_Manager.workRunner[i] = E_PLAYER_POSITION.ePP_NONE;
				Match.Instance.gameMgr.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.m_Player, null);
				// Restores the original run state after the report has seen the RunTo state.
				runner.m_Player.runState = runState;
			}
		}
	}

	public void SetPlayerRunState(E_RUN_STATE state)
	{
		if (this.m_Player != null)
		{
			this.m_Player.runState = state;
		}
	}

	public void SetPlayerLookAt(Vector3 lookPos)
	{
		if (this.m_Player != null)
		{
			this.m_Player.LookAt(lookPos);
		}
	}

	public override void Init(Player player)
	{
		base.Init(player);
		if (player.playerObject != null)
		{
			if (this.HeadLookComponent == null)
			{
				// Reuses an existing head-look component on the object and adds one only if none
				// is found.
				this.HeadLookComponent = player.playerObject.GetComponent<AIHeadLookAt>();
				if (this.HeadLookComponent == null)
				{
					this.HeadLookComponent = player.playerObject.AddComponent<AIHeadLookAt>();
				}
			}
			if (this.Rotator == null)
			{
				this.Rotator = new AIRotator();
			}
			// The Rotator is created once but is re-targeted on every Init.
			this.Rotator.SetTarget(this.m_Player.playerObject.transform);
			// If the status is already wait, the exit and enter hooks are skipped, because bExcept
			// is false.
			this.SetActionStatus(AttackStatus.wait, false);
		}
		if (this.listOverRunMove == null)
		{
			this.listOverRunMove = new List<S_Overrun>();
		}
		// Outside tool mode, the defense movement component is switched off so it does not move
		// this runner.
		if (!this.m_Player.bTool && player != null && player.playerObject != null)
		{
			DefenseMoveController moveController = player.playerObject.GetComponent<DefenseMoveController>();
			if (moveController != null)
			{
				moveController.enabled = false;
			}
		}
	}

	public void SetLeadPosition(float position)
	{
		this.leadEndPosition = position;
		// Clamps the lead between the table's default and maximum distances.
		if (this.leadEndPosition < AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DEFAULT_DISTANCE))
		{
			this.leadEndPosition = AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_DEFAULT_DISTANCE);
		}
		else if (this.leadEndPosition >= AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_MAXIMUM_DISTANCE))
		{
			this.leadEndPosition = AIRunnerConstTBL.GetData(AIRunnerConstType.LEAD_MAXIMUM_DISTANCE);
		}
		Vector3 basePos = Utility.GetBasePos(this.startBase);
		Vector3 nextBasePos = Utility.GetBasePos(this.startBase + 1);
		Vector3 direction = nextBasePos - basePos;
		direction.Normalize();
		// Places the runner along the line from startBase toward the next base. Both the player
		// and its transform are set directly.
		Vector3 leadPos = basePos + direction * this.leadEndPosition;
		this.m_Player.SetPosition(leadPos, true, false);
		this.m_Player.playerObject.transform.position = leadPos;
	}

	public override void Update()
	{
		if (this.m_Player != null && this.m_Player.playerObject != null && this.m_Player.animator != null)
		{
			if (this.m_Timer.Active)
			{
				// The timer advances only while active, which is what RemainTime measures against.
				this.m_Timer.Time += Time.deltaTime;
			}
			if (this.HeadLookComponent != null && this.HeadLookComponent.enabled)
			{
				this.UpdateHeadLook();
			}
			if (this.Rotator != null)
			{
				this.Rotator.Update();
			}
			if (this.isSteal && this.bStealDelay)
			{
				this.UpdateStealDelay();
			}
			this.OnUpdateStatus();
		}
	}

	private void UpdateHeadLook()
	{
		this.HeadLookComponent.TargetPos = Match.Instance.gameMgr.ballMgr.GetBallPos();
	}

	private void UpdateStealDelay()
	{
		this.fStealTick += Time.deltaTime;
		// When the delay elapses, the tick and delay are reset, and the steal status is entered
		// only if the runner is still stealing.
		if (this.fStealTick > this.fStealDelayTime)
		{
			this.fStealTick = 0f;
			this.fStealDelayTime = 0f;
			this.bStealDelay = false;
			if (this.isSteal)
			{
				this.SetActionStatus(AttackStatus.steal, false);
			}
		}
	}

	public AttackStatus GetActionStatus()
	{
		return this.actionStatus;
	}

	public void SetActionStatus(AttackStatus status, bool bExcept = false)
	{
		// Re-entering the current status is ignored unless bExcept forces the exit and enter hooks
		// to run again.
		if (this.actionStatus == status && !bExcept)
		{
			return;
		}
		// The exit hook runs while actionStatus still holds the old status.
		this.OnExitStatus();
		this.isEndMotion = false;
		this.isCheckRun = true;
		this.actionStatus = status;
		// Per-status values are reset before OnEnterStatus, so the enter hook can set its own
		// reachTime and speed.
		this.reachTime = 0f;
		this.speed = 1f;
		this.OnEnterStatus();
	}
}
