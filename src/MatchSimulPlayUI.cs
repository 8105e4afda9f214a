/*
 * Builds and drives the UI layer shown while a match runs as a simulation. Init creates the
 * state-UI collection, sizes the panel slots from MatchUI.Max, then loads each panel through
 * LoadUI, which also registers any panel carrying an IGameStateUI component. The game's state
 * callbacks reach those panels through OnEnter, OnUpdate and OnExit, and OnEnter first shows or
 * hides the whole layer with SetActive. Button callbacks link the panels: the menu's time button
 * and the interface's menu-reserve event open the pause popup, the popup opens the options, and
 * the lineup button swaps the lineup and situation panels.
 */
using UnityEngine;
using Match;

public class MatchSimulPlayUI : UIManager, IGameStateUI
{
	/// <summary>
	/// Each value is a slot index in the inherited panel array, and Max sets that array's size, so
	/// a new panel needs a value placed before Max.
	/// </summary>
	enum MatchUI : int
	{
		GameMenu,
		ScoreBoard,
		HitResult,
		Situation,
		GetScore,
		InningChange,
		ChangeView,
		Lineup,
		SimulMenu,
		GameOption,
		PausePopup,
		Max
	}
	
	[HideInInspector]	public MatchGameMenuUI		gameMenuUI		{ get; private set; }				// 경기 메인 메뉴

	[HideInInspector]	public GameSimulScoreBoardUI			scoreBoardUI		{ get; private set; }				// 스코어 보드
	[HideInInspector]	public MatchHitResultUI			hitResultUI		{ get; private set; }				// 타격 결과
	[HideInInspector]	public MatchSimulSituationUI			situationUI		{ get; private set; }				// 투구 정보
	[HideInInspector]	public GameGetScoreUI			getScoreUI		{ get; private set; }				// 점수 획득
	[HideInInspector]	public GameSimulInningChangeUI		inningChangeUI	{ get; private set; }				// 이닝 교체
	[HideInInspector]	public GameSimulChangeViewUI		changeViewUI	{ get; private set; }				// 시점 변경
	[HideInInspector]	public GameSimulLineupUI			lineupUI		{ get; private set; }				// 라인업 보기

	[HideInInspector]	public GameSimulMenuUI				simulMenuUI		{ get; private set; }				// 시뮬 메뉴
	[HideInInspector]	public MatchPausePopupUI				pausePopupUI		{ get; private set; }				// 일시정지 팝업
	[HideInInspector]	public GameOptionUI					optionUI		{ get; private set; }				// 옵션

	/// <summary>
	/// Holds the IGameStateUI components found on loaded panels; it is null after Clear, which is
	/// why every use checks it.
	/// </summary>
	GameStateUI	stateUIs		{ get; set; }
	DataManager	dataMgr			{ get { return Match.Instance.dataMgr ; }}
	GameManager	gameMgr			{ get { return Match.Instance.gameMgr ;	}}
	GameInfo	gameInfo		{ get { return gameMgr.gameInfo ;		}}
	GameInterface	gameInterface	{ get { return gameMgr.gameInterface ;		}}
	PlayModuleType	playModule		{ get { return gameMgr.curModuleType; }}
	
	public override void Init()
	{
		// This has to exist before the LoadUI calls below, because LoadUI skips registration while
		// it is null.
		stateUIs = new GameStateUI();

		NewBases((int)MatchUI.Max);
		
		base.Init();

		gameMenuUI			= LoadUI<MatchGameMenuUI>(MatchUI.GameMenu			, "App/UI/MatchGameMenu");
		if(gameMenuUI != null)
		{
			gameMenuUI.onTime = OnTime;
			gameMenuUI.onReserve_Manual = OnChangeManual;
		}

		scoreBoardUI		= LoadUI<GameSimulScoreBoardUI>(MatchUI.ScoreBoard			, "App/UI/GameSimulScoreBoard");
		hitResultUI			= LoadUI<MatchHitResultUI>(MatchUI.HitResult		, "App/UI/MatchHitResult");
		situationUI			= LoadUI<MatchSimulSituationUI>(MatchUI.Situation		, "App/UI/MatchSimulSituation");
		getScoreUI			= LoadUI<GameGetScoreUI>(MatchUI.GetScore			, "App/UI/GameGetScore");
		inningChangeUI		= LoadUI<GameSimulInningChangeUI>(MatchUI.InningChange		, "App/UI/GameSimulInningChange");
		changeViewUI			= LoadUI<GameSimulChangeViewUI>(MatchUI.ChangeView		, "App/UI/GameSimulChangeView");
		lineupUI			= LoadUI<GameSimulLineupUI>(MatchUI.Lineup				, "App/UI/GameSimulLineup");

		simulMenuUI		= LoadUI<GameSimulMenuUI>(MatchUI.SimulMenu			, "App/UI/GameSimulMenu");
		if(simulMenuUI != null)
			simulMenuUI.onLinup = OnLineup;
		optionUI			= LoadUI<GameOptionUI>(MatchUI.GameOption			, UIPathRes.MatchDir + "GameOptionUI");
		pausePopupUI		= LoadUI<MatchPausePopupUI>(MatchUI.PausePopup		, "App/UI/MatchPausePopup");
		if(pausePopupUI != null)
			pausePopupUI.onClickConfig = OnOpenConfig;

		// Hooks the params overload of OnTime, so the menu-reserve event takes the same path as
		// the menu's time button.
		gameMgr.gameInterface.AttachDelegate(GameInterface.INTERFACE_MENU_RESER , OnTime);
	}
	
	public override void Clear()
	{
		gameMenuUI			= null;
		scoreBoardUI		= null;
		hitResultUI			= null;
		situationUI			= null;
		getScoreUI			= null;
		inningChangeUI		= null;
		changeViewUI			= null;

		lineupUI			= null;

		simulMenuUI		= null;
		pausePopupUI		= null;
		optionUI			= null;

		// Once this is null, the state callbacks do nothing until Init runs again.
		stateUIs.Clear();
		stateUIs			= null;
		
		base.Clear();
	}
	
	private T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
		// The result can be null, so callers check it before wiring callbacks.
		T	ui		= this.Active<T>((int)type, new UIResc(path));
		
		if(stateUIs != null)
		{
			IGameStateUI	istateUI	= null;
			
			// Only panels with an IGameStateUI component get state callbacks; other panels are
			// loaded but not registered.
			if(ui != null)	istateUI	= ui.GetComponent<IGameStateUI>();
			
			if(istateUI != null)
				stateUIs.Add(istateUI);
		}
		
		return ui;
	}
	
	void OnChangeManual()
	{
		gameInterface.OnManualMode(false);
	}
	
	void OnTime()
	{
		// With no pause popup, the time-out request to the game interface is skipped as well.
		if(pausePopupUI == null)	return;
		
		((UIBase)pausePopupUI).SetActive(true);

		gameInterface.OnTime();
	}
	/// <summary>
	/// Adapter for AttachDelegate in Init; it ignores its arguments.
	/// </summary>
	void OnTime(params object[] args)
	{
		OnTime();
	}
	
	void OnLineup()
	{
		if(lineupUI != null)
		{
			// Refreshes before showing; the same flag, GameUISetting.isSimulLineup, shows one of
			// the lineup and situation panels and hides the other.
			lineupUI.Refresh();
			((UIBase)lineupUI).SetActive(GameUISetting.isSimulLineup);
		}
		if(situationUI != null)
			((UIBase)situationUI).SetActive(!GameUISetting.isSimulLineup);
	}
	
	void OnOpenConfig()
	{
		if(optionUI != null)	optionUI.OnOpen();
	}

	public void OnClickOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClickCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	/// <summary>
	/// Uses the game's effect sound rather than the AppSound UI sounds used above.
	/// </summary>
	public void OnTimeSound()
	{
		gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);

		// This reads the flag that SetActive just set, so in a non-AI game the panels get no
		// OnEnter; OnUpdate and OnExit forward without this check.
		if(!isActive)	return;

		if(stateUIs != null)stateUIs.OnEnter(state);
	}

	public void OnUpdate(StateType state)
	{
		if(stateUIs != null)stateUIs.OnUpdate(state);
	}

	public void OnExit(StateType state)
	{
		if(stateUIs != null)stateUIs.OnExit(state);
	}

	public void SetActive(StateType state)
	{
		// Any state not listed below leaves this false and hides the UI; for example StateType.Hit
		// shows it only when gameMgr.isAIGame is true.
		bool	isActive	= false;

		switch(state)
		{
		case	StateType.None				:
		case	StateType.StartWait			:
		case	StateType.Wait				:
		case	StateType.MatchInfo			:
		case	StateType.AttackLineupInfo	:
		case	StateType.DefenseLineupInfo	:
		case	StateType.PitcherAdmission	:
		case	StateType.BatterAdmission	:
		case	StateType.PitchAndSteal		:
		case	StateType.ThrowWait			:
		case	StateType.ThrowStart		:
		case	StateType.Throw				:
		case	StateType.Hit				:
		case	StateType.ThrowEnd			:
		case	StateType.Hold				:
		case	StateType.Control			:
		case	StateType.ControlEnd		:
		case	StateType.TurnEnd			:
		case	StateType.HomeRun			:
		case	StateType.Score				:
		case	StateType.ChangeInning		:
		case	StateType.ChangeInningEnd	:
		case	StateType.ChangePlayer		:
		case	StateType.Pause				:
		case	StateType.GameEnd			:
		case	StateType.GameExit			:
			isActive	= gameMgr.isAIGame;
			break;
		}

		((UIBase)this).SetActive(isActive);
	}
}
