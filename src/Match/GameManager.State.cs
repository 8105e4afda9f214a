using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// 게임 매니저: the match's managers, its two teams and the state machine that the play
	/// module drives.
	/// </summary>
	public partial class GameManager
	{
		#region managers
		public DataManager dataMgr { get; private set; }
		public GameInfo gameInfo { get; private set; }
		public GameInterface gameInterface { get; private set; }
		public GameModule gameModule { get; private set; }
		public GameModuleUI gameModuleUI { get; private set; }
		public GameKeeper gameKeeper { get; private set; }
		public GameRecorder gameRecorder { get; private set; }
		public GameSituation gameSituation { get; private set; }
		public List<GameSituationInfo> sendSituation { get; private set; }
		public GameSound gameSound { get; private set; }
		public GameCamera gameCamera { get; private set; }
		public GameForce gameForce { get; private set; }
		public PlayerManager playerMgr { get; private set; }
		public BallManager ballMgr { get; private set; }
		public DefenseAIManager defenseAIMgr { get; private set; }
		public AIPlayerFunction aiPlayerFunc { get; private set; }
		public ChangeManager changeMgr { get; private set; }
		public CommentaryManager commentaryMgr { get; private set; }
		public EffectManager effectMgr { get; private set; }
		public StadiumManager stadiumMgr { get; private set; }
		public ResourceCacheManager resourceCacheMgr { get; private set; }
		public SkillCasting skillCasting { get; private set; }
		public TeamAbilityCasting teamAbilityCasting { get; private set; }
		#endregion

		#region teams
		public Team homeTeam { get; private set; }
		public Team awayTeam { get; private set; }
		/// <summary> The away side bats in the top half, the home side in the bottom. </summary>
		public Team attackTeam { get { return gameInfo.inningType == InningType.Top ? awayTeam : homeTeam; } }
		public Team defenseTeam { get { return gameInfo.inningType == InningType.Top ? homeTeam : awayTeam; } }
		public bool isDefenseControl { get { return isNetworkGame ? defenseTeam.isControl : defenseTeam.isAI == false; } }
		#endregion

		#region mode
		public PlayModuleType curModuleType { get { return gameModule.curModule != null ? gameModule.curModule.GetModuleType() : PlayModuleType.Max; } }
		public int playCount { get { return dataMgr != null ? dataMgr.playCount : 0; } }
		public bool isAllStar { get { return dataMgr != null && dataMgr.isAllStar; } }
		public bool isNetworkGame { get { return curModuleType == PlayModuleType.Network || curModuleType == PlayModuleType.NetworkAI || curModuleType == PlayModuleType.NetworkView; } }
		public bool isLocalGame { get { return isNetworkGame == false; } }
		public bool isAIGame { get { return curModuleType == PlayModuleType.SingleAI || curModuleType == PlayModuleType.NetworkAI; } }
		public bool isViewGame { get { return curModuleType == PlayModuleType.SingleView || curModuleType == PlayModuleType.NetworkView; } }
		public bool isManualGame { get { return curModuleType == PlayModuleType.Single || curModuleType == PlayModuleType.Network || curModuleType == PlayModuleType.Tutorial || curModuleType == PlayModuleType.TurnVersus; } }
		public bool isTutorial { get { return curModuleType == PlayModuleType.Tutorial; } }
		public bool isGameStop { get { return gameInfo.isGameStop; } }
		public PlayType playType { get { return dataMgr.playType; } }
		public bool isTurnVersus { get { return curModuleType == PlayModuleType.TurnVersus; } }
		public bool isHomerunDerby { get { return curModuleType == PlayModuleType.HomerunDerby; } }
		public bool isHomerunMode { get { return curModuleType == PlayModuleType.HomerunMode; } }
		public bool isHomerun { get { return isHomerunMode || isHomerunDerby; } }
		public bool isAutoTracking { get { return GameSetting.IsPlayOptionAutoTracking; } }
		public bool isAutoThrow { get { return GameSetting.IsPlayOptionAutoThrow; } }
		public bool isAutoRunning { get { return GameSetting.IsPlayOptionAutoRunning; } }
		public bool isCatcherLead { get { return GameSetting.IsPlayOptionCatcherLead; } }
		#endregion

		private StateType gameState = StateType.None;
		private readonly Queue<StateType> queueState = new Queue<StateType>();
		private readonly Dictionary<AnimatorEventType, AnimatorEventDelegate> animatorEvents = new Dictionary<AnimatorEventType, AnimatorEventDelegate>();

		/// <summary>
		/// Builds the managers and both teams from the data manager's lineups. False when a
		/// team is missing from the data.
		/// </summary>
		public bool Initialize(DataManager data, bool simulator)
		{
			dataMgr = data;
			gameInfo = new GameInfo();
			gameInfo.Reset(1, data.inningLimit);
			gameInfo.gameRule = data.gameRule;
			gameInfo.playStyle = data.playStyle;
			gameInfo.passInning = data.passInning;

			TeamInfo homeInfo = data.teamMgr.GetTeam(FieldType.Home);
			TeamInfo awayInfo = data.teamMgr.GetTeam(FieldType.Away);
			if (homeInfo == null || awayInfo == null)
			{
				Debug.LogError("GameManager.Initialize: a team is missing");
				return false;
			}
			homeTeam = new Team(homeInfo);
			awayTeam = new Team(awayInfo);
			// The homerun mode's and the season derby's batting side is its batter alone.
			if (!homeTeam.IsValidLineup() || (!awayTeam.IsValidLineup() && data.moduleType != PlayModuleType.HomerunMode && data.moduleType != PlayModuleType.HomerunDerby))
			{
				Debug.LogError("GameManager.Initialize: a lineup is not complete");
				return false;
			}

			gameInterface = new GameInterface();
			gameModule = new GameModule();
			gameModuleUI = new GameModuleUI();
			gameKeeper = new GameKeeper();
			gameRecorder = new GameRecorder(homeTeam, awayTeam);
			gameSituation = new GameSituation();
			sendSituation = new List<GameSituationInfo>();
			gameForce = new GameForce();
			aiPlayerFunc = new AIPlayerFunction();
			changeMgr = new ChangeManager();
			effectMgr = new EffectManager();
			stadiumMgr = new StadiumManager();
			resourceCacheMgr = new ResourceCacheManager();
			skillCasting = new SkillCasting();
			teamAbilityCasting = new TeamAbilityCasting();
			// The runners are kept in a simulated match too; only their models are not loaded.
			playerMgr = new PlayerManager();
			playerMgr.Initialize(simulator);
			// The 3D side of the match (players, ball, defense AI, camera, sound) is built by the
			// scene's loader; a simulated match runs without it.
			if (simulator == false)
			{
				gameSound = new GameSound();
				gameCamera = new GameCamera();
				ballMgr = new BallManager();
				defenseAIMgr = new DefenseAIManager();
				commentaryMgr = new CommentaryManager();
			}

			Singleton<GameGlobal>.Inst.gameMgr = this;
			Singleton<GameGlobal>.Inst.playerMgr = playerMgr;

			gameState = StateType.None;
			queueState.Clear();
			// The play module is set by the scene's loader once the match is loaded (a simulated
			// match is played by the MatchSimulator alone and has none).
			return true;
		}

		public void Destroy()
		{
			if (gameModule != null && gameModule.curModule != null)
				gameModule.curModule.Destroy();
			queueState.Clear();
			animatorEvents.Clear();
			Singleton<GameGlobal>.Inst.gameMgr = null;
			Singleton<GameGlobal>.Inst.playerMgr = null;
		}

		/// <summary> Switches the play module; force enters it at once in the current state. </summary>
		public void ChangeModule(PlayModuleType type, bool force)
		{
			gameModule.Change(type, force);
			if (force == false)
				gameModule.OnChange();
			if (gameModuleUI.onGetModuleUI != null)
				gameModuleUI.Change(type, force);
		}

		/// <summary>
		/// The module reserved from the match menu (GameModule.nextModuleType) takes over, entered
		/// with its screens in the current state; the menu hears of it.
		/// </summary>
		public void ChangeReservedModule()
		{
			if (gameModule.curModule == null || gameModule.nextModuleType == curModuleType)
				return;
			ChangeModule(gameModule.nextModuleType, true);
			gameInterface.OnChangeSimulModule();
		}

		public StateType GetGameState()
		{
			return gameState;
		}

		/// <summary>
		/// Leaves the current state and enters the new one. With enqueue the change waits for the
		/// next Update, so a state may be set from inside another state's handlers.
		/// </summary>
		public void SetGameState(StateType state, bool enqueue = false)
		{
			if (enqueue || updatingUI)
			{
				queueState.Enqueue(state);
				return;
			}

			StateType prev = gameState;
			if (prev != StateType.None)
			{
				// A module that moves on inside its Enter gives its screens the state it leaves first.
				if (uiPending == prev)
				{
					uiPending = StateType.None;
					gameModuleUI.Enter(prev);
				}
				gameModule.Exit(prev);
				gameInterface.OnExit(prev);
				gameModuleUI.Exit(prev);
			}

			gameState = state;
			// A module reserved from the match menu takes over as the next batter comes up; the
			// forced change has entered it and its screens in this state.
			bool reserved = state == StateType.BatterAdmission && gameModule.curModule != null && gameModule.nextModuleType != curModuleType;
			if (reserved)
				ChangeReservedModule();
			Time.timeScale = gameModule.curModule != null ? gameModule.curModule.CalcTimeScale(state) : 1f;
			gameInterface.OnEnter(state);
			if (reserved)
				return;
			uiPending = state;
			gameModule.Enter(state);
			// A module that moved on inside its Enter has already shown this state and the newer one.
			if (gameState != state)
				return;
			uiPending = StateType.None;
			gameModuleUI.Enter(state);
		}

		// The state whose screens wait for the module's Enter to end.
		StateType uiPending = StateType.None;

		public void Update()
		{
			while (queueState.Count > 0)
				SetGameState(queueState.Dequeue());

			if (gameState == StateType.None)
				return;

			gameModule.Update(gameState);
			gameInterface.OnUpdate(gameState);
			// A screen that ends its state while the screens update (the relay's last effect played
			// out) moves the game on at the next frame, once every screen has had this one.
			updatingUI = true;
			try
			{
				gameModuleUI.Update(gameState);
			}
			finally
			{
				updatingUI = false;
			}
		}

		bool updatingUI;

		public void FixedUpdate()
		{
			if (ballMgr != null)
				ballMgr.FixedUpdate();
		}

		#region animator events
		public void SetOnAnimatorEventFunction(AnimatorEventType type, AnimatorEventDelegate func)
		{
			animatorEvents[type] = func;
		}

		public void OnAnimatorEvent(AnimatorEventType type, Player player)
		{
			AnimatorEventDelegate func;
			if (animatorEvents.TryGetValue(type, out func) && func != null)
				func(player);
		}
		#endregion

		#region play commands
		/// <summary> The batter swings at the indicator the interface last set. </summary>
		public void OnSwing()
		{
			playerMgr.OnSwing(gameInfo.hitIndicatorPos);
		}

		public void OnBunt()
		{
			playerMgr.OnBunt();
		}

		/// <summary> An AI pitcher picks his pitch from his repertoire. </summary>
		public void OnSelectPitchType()
		{
			gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
		}

		/// <summary> The AI decides the pitch (its pitcher's) and whether the batter swings, bunts or a runner of its own steals. </summary>
		public void CalcAIPitchAndSteal()
		{
			if (defenseTeam.isAI)
			{
				OnSelectPitchType();
				aiPlayerFunc.CalcPitching(defenseTeam.pitcher, false);
				aiPlayerFunc.CalcBatting(attackTeam.curBatter, gameInfo);
			}
			for (int runnerBase = 1; attackTeam.isAI && runnerBase <= 3; ++runnerBase)
				if (aiPlayerFunc.CalcSteal(runnerBase))
					SetStealToggle(E_PLAYER_POSITION.ePP_RUNNER_1B + (runnerBase - 1), true);
		}

		/// <summary> Plays the strikeout direction of the batter just out. </summary>
		public void OnDirectionSO()
		{
			float playTime;
			PlayDirection(IngameDirectionType.StrikeOut_R, out playTime, false);
		}

		/// <summary>
		/// A judge's call: a runner reaching his base is safe, a fielder's catch or tag at the
		/// base puts the runner there out.
		/// </summary>
		public void OnJudgeReport(AI_REPORT report, Player player, DefenseAI defender)
		{
			if (player == null)
				return;
			switch (report)
			{
				case AI_REPORT.eAR_ATTACKER_BASE_REACH:
					OnJudgeRunnerOut(player.playerRole, false);
					break;
				case AI_REPORT.eAR_DEFENDER_BASE_CATCH:
				case AI_REPORT.eAR_DEFENDER_BASE_TAG:
					OnJudgeRunnerOut(player.playerRole, true);
					break;
			}
		}

		/// <summary>
		/// The sides have changed: the runners leave the bases and, outside a simulation, the new
		/// fielding side takes the field and its batter steps in.
		/// </summary>
		public void ChangeInning(InningType inningType, bool simul)
		{
			if (playerMgr == null)
				return;
			playerMgr.runnerMgr.ChangeInning();
			if (simul == false)
			{
				playerMgr.CreatePitcher();
				playerMgr.CreateDefender();
				playerMgr.CreateBatter();
			}
		}

		/// <summary> Applies a list of substitutions to the team on that side. </summary>
		public void ChangePlayer(FieldType fieldType, List<ChangeData> datas, int[] positions)
		{
			Team team = fieldType == FieldType.Home ? homeTeam : awayTeam;
			for (int i = 0; i < datas.Count; ++i)
			{
				team.ChangePlayer(datas[i].outPlayerID, datas[i].inPlayerID);
				if (gameRecorder != null)
					(fieldType == FieldType.Home ? gameRecorder.homeTeam : gameRecorder.awayTeam).Enter(team.FindPlayer(datas[i].inPlayerID));
			}
			if (datas.Count > 0)
				SetGameState(StateType.ChangePlayer, true);
		}
		#endregion

		/// <summary> Length of an effect path; an unset path is shorter than any real one. </summary>
		private int PathLength(string path)
		{
			return path == null ? 0 : path.Length;
		}
	}
}
