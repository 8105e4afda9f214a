/*
 * Builds and drives the home run derby play screen. Init creates one slot per MatchUI value and
 * loads each panel prefab into its slot. Panels that also implement IGameStateUI are collected
 * into a GameStateUI group; Init then wires the menu and pause callbacks and hides everything. The
 * state machine calls OnEnter, OnUpdate and OnExit. OnEnter first decides this screen's own
 * visibility from the state and forwards the state to the collected panels only when the screen
 * ends up visible. OnUpdate and OnExit forward to the panels whenever the group exists.
 */
using LitJson;
using UnityEngine;
using Match;


public class GameHRDerbyPlayUI : UIManager, IGameStateUI
{
	//=========================================================================
	//---------------------------------------------------------
	//! UI管理用定数
	//---------------------------------------------------------
	
	/// <summary>
	/// MatchのUIの管理用定数
	/// </summary>
	private enum MatchUI
	{
		/// <summary>
		/// Each value is cast to int and used as the slot index passed to NewBases and Active. Max
		/// is the slot count, so a new panel needs its value placed before Max.
		/// </summary>
		Start,			///< StartUI
		Record,			///< RecordUI
		Reward,			///< RewardUI
		Timer,			///< タイマー
		Concentrate,	///< 集中力
		Result,			///< Result
		GameMenu,		///< メニュー
		Option,			///< Option
		Pause,			///< Pause
		HitResult,		///< ヒット結果
		Max
	};

	/// <summary>
	/// These are set only by Init through LoadUI and may be null when a load yields nothing, which
	/// is why the event wiring and handlers check them first.
	/// </summary>
	[HideInInspector] public HRDerbyStartUI		uiStart		{ get; private set; }	///< StartUI管理用クラス
	[HideInInspector] public MatchGameMenuUI		gameMenuUI	{ get; private set; }	///< メニュー管理用クラス
	[HideInInspector] public HRDerbyRewardUI		uiReward	{ get; private set; }	///< RewardUI管理用クラス
	[HideInInspector] public GameHRTimerUI		uiTimer		{ get; private set; }	///< タイマー管理用クラス
	[HideInInspector] public HRDerbyRecordUI		uiRecord	{ get; private set; }	///< RecordUI管理用クラス
	[HideInInspector] public HRDerbyConcentrateUI	uiConcentrate{ get; private set; }	///< 集中力管理用クラス
	[HideInInspector] public HRDerbyResultUI		uiResult	{ get; private set; }	///< Result管理用クラス
	[HideInInspector] public MatchHitResultUI		uiHitResult	{ get; private set; }	///< ヒット結果管理用クラス

	[HideInInspector] public GameOptionUI			uiOption	{ get; private set; }	///< Option管理用クラス
	[HideInInspector] public MatchPausePopupUI	uiPause		{ get; private set; }	///< Pause管理用クラス

	//・ゲームステート
	private GameStateUI	stateUIs	{ get; set; }


	//=========================================================================
	//---------------------------------------------------------
	//! ゲームインスタンス
	//---------------------------------------------------------
	private GameManager gameMgr			{ get { return Instance.gameMgr; } }
	/// <summary>
	/// Both accessors go through the shared Instance on every read rather than holding their own
	/// reference.
	/// </summary>
	private GameInfo gameInfo			{ get { return this.gameMgr.gameInfo; } }
	private GameInterface gameInterface	{ get { return this.gameMgr.gameInterface; } }


	//=========================================================================
	//---------------------------------------------------------
	//! 関数
	//---------------------------------------------------------
	public override void Init()
	{
		// The group must exist before the LoadUI calls below, because LoadUI skips registration
		// while stateUIs is null, and those panels would then never receive state events.
		this.stateUIs = new GameStateUI();

		//---------------------------------------------------------
		//- UIの初期化

		this.NewBases( (int)MatchUI.Max );

		//---------------------------------------------------------
		//- UIの取得

		base.Init();

		this.uiStart		= this.LoadUI<HRDerbyStartUI>		( MatchUI.Start, "Prefab/UI/Match/StartHRDerbyUI" );
		this.uiReward		= this.LoadUI<HRDerbyRewardUI>		( MatchUI.Reward, "Prefab/UI/Match/RewardHRDerbyUI" );
		this.uiTimer		= this.LoadUI<GameHRTimerUI>		( MatchUI.Timer , "Prefab/UI/Match/TimerHRDerbyUI" );
		this.uiRecord		= this.LoadUI<HRDerbyRecordUI>		( MatchUI.Record, "Prefab/UI/Match/PlayerHRDerbyUI" );
		this.uiConcentrate	= this.LoadUI<HRDerbyConcentrateUI>	( MatchUI.Concentrate, "Prefab/UI/Match/ConcentrateHRDerbyUI" );
		this.uiResult		= this.LoadUI<HRDerbyResultUI>		( MatchUI.Result, "Prefab/UI/Match/ResultHRDerbyUI" );

		this.uiPause		= this.LoadUI<MatchPausePopupUI>	( MatchUI.Pause , "Prefab/UI/Match/PauseInfo" );
		this.uiHitResult	= this.LoadUI<MatchHitResultUI>		( MatchUI.HitResult , "Prefab/UI/Match/HitResult" );
		this.uiOption		= this.LoadUI<GameOptionUI>	( MatchUI.Option, "Prefab/UI/Match/GameOptionUI" );
		this.gameMenuUI		= this.LoadUI<MatchGameMenuUI>		( MatchUI.GameMenu , "Prefab/UI/Match/GameMenuInfo" );

		//---------------------------------------------------------
		//- イベント登録
		
		if (this.gameMenuUI != null)
		{	//.タイムスキップイベント
			// The menu's time-skip action reuses OnTime, which opens the pause popup and notifies
			// the game interface.
			this.gameMenuUI.onTime = OnTime;
		}
		if (this.uiPause != null)
		{	//.設定イベント
			this.uiPause.onClickConfig = OnOpenConfig;
			// The object[] overload is registered under the name "OnTime" so the game interface
			// can trigger the same time-skip path. It is attached only inside this check because
			// the handler does nothing without the pause popup.
			this.gameMgr.gameInterface.AttachDelegate( "OnTime", OnTime );
		}

		// Every panel starts hidden; the first OnEnter decides what becomes visible.
		this.SetActiveAll( false );
	}

	public override void Clear()
	{
		base.Clear();

		// After this, stateUIs is null, so later OnEnter, OnUpdate and OnExit calls no longer
		// reach any panel.
		this.stateUIs.Clear();
		this.stateUIs = null;

		this.uiStart		= null;
		this.uiReward		= null;
		this.uiRecord		= null;
		this.uiConcentrate	= null;
		this.uiResult		= null;
	}

	//	更新
	public void Update()
	{
	}
	/// <summary>
	/// UI読み込み
	/// </summary>
	/// <param name="type">タイトルのUIの管理</param>
	/// <param name="path">プレハブまでのパス</param>
	private T LoadUI<T>( MatchUI type, string path ) where T : UIBase
	{
		// Active loads the prefab at path into the slot for type. The returned component is then
		// checked for IGameStateUI so that only state-aware panels join the group.
		var ui = Active<T>( (int)type, new UIResc(path) );

		// UIの設定
		if( this.stateUIs != null )
		{
			IGameStateUI stateUI = ( ui != null ) ? ui.GetComponent<IGameStateUI>() : null;
			if( stateUI != null )
			{
				this.stateUIs.Add( stateUI );
			}
		}
		return ui;
	}

	/// <summary>
	/// タイムスキップを押した時
	/// </summary>
	private void OnTime()
	{
		if (uiPause != null)
		{
			this.uiPause.SetActive( true );
			// The pause popup is shown before the interface is told that time skip is on.
			this.gameInterface.OnTime( true );
		}
	}
	/// <summary>
	/// This adapter matches the delegate signature used by AttachDelegate; the arguments are
	/// ignored.
	/// </summary>
	private void OnTime(object[] args)
	{
		OnTime();
	}

	private void OnOpenConfig()
	{
		if( this.uiOption != null )
		{
			this.uiOption.OnOpen();
		}
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// OKボタンを押した時の音再生
	/// </summary>
	public void OnClickOKSound()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );
	}

	/// <summary>
	/// CANCELボタンを押した時の音再生
	/// </summary>
	public void OnClickCancelSound()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );
	}

	/// <summary>
	/// 選択時の音再生
	/// </summary>
	public void OnSelectSound()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
	}

	/// <summary>
	/// コールタイムの再生
	/// </summary>
	public void OnTimeSound()
	{
		this.gameMgr.gameSound.PlaySound( EffectSoundType.CallTime );
	}

	/// <summary>
	/// ステート入り
	/// </summary>
	public void OnEnter(StateType state)
	{
		// The visibility decided here is checked right after. When the screen is hidden, the
		// panels are not told about the state at all.
		this.SetActive( state );

		if( !this.isActive )
		{
			return;
		}

		if( this.stateUIs != null )
		{
			this.stateUIs.OnEnter( state );
		}
	}

	/// <summary>
	/// ステート更新
	/// </summary>
	public void OnUpdate(StateType state)
	{
		// Unlike OnEnter, this forwards regardless of whether the screen is visible.
		if( this.stateUIs != null )
		{
			this.stateUIs.OnUpdate( state );
		}
	}

	/// <summary>
	/// ステート出
	/// </summary>
	public void OnExit(StateType state)
	{
		if( this.stateUIs != null )
		{
			this.stateUIs.OnExit( state );
		}
	}

	/// <summary>
	/// ゲームステートによる画面の表示切替
	/// </summary>
	public void SetActive( StateType state )
	{		
		// Any state not listed below, including PlayerStatusView, leaves this false and hides the
		// whole screen.
		var isActive = false;

		switch( state )
		{
		// TOP画面共通
		case StateType.None:
		case StateType.StartWait:
		case StateType.Wait:
		case StateType.MatchInfo:		// 試合情報表示ステート
		case StateType.AttackLineupInfo:
		case StateType.DefenseLineupInfo:
		case StateType.PitcherAdmission:
		case StateType.BatterAdmission:
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.Throw:
		case StateType.Hit:
		case StateType.ThrowEnd:
		case StateType.Hold:
		case StateType.Control:				// 操作ステート
		case StateType.ControlEnd:			// 操作終了ステート
		case StateType.TurnEnd:				// ターン終了ステート	
		case StateType.HomeRun:
		case StateType.Score:				// 得点ステート
		case StateType.ChangeInning:		// イニング変更ステート
		case StateType.ChangeInningEnd:		// イニング変更終了ステート
		case StateType.ChangePlayer:		// 選手交代ステート
		case StateType.Pause:				// ポーズステート
		case StateType.GameEnd:				// 試合結果表示ステート
		case StateType.GameExit:			// ゲーム終了ステート
					// Visibility depends only on the game mode. For example, Throw during a home
					// run derby shows the screen, while Throw in any other mode hides it.
					isActive = gameMgr.isHomerunDerby;
					break;

		case StateType.PlayerStatusView:
					break;				
		}

		SetActive( isActive );
	}
}
