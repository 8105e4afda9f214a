/*
 * Root manager for the match gameplay screen. Init allocates one slot per MatchUI entry, loads
 * each sub-UI prefab into its slot and registers every loaded UI that implements IGameStateUI into
 * a shared GameStateUI collection. Game state callbacks are forwarded to that collection, so each
 * sub-UI, such as the defence lineup, decides its own visibility. Clear drops all references and
 * the collection before the base cleanup.
 */
using UnityEngine;

using Match;

// ---- 試合のゲームプレイ画面 ----
public class MatchGamePlayUI : UIManager, IGameStateUI {
	/// <summary>
	/// Values double as slot indices for the loaded UIs; Max is the slot count (8) passed to
	/// NewBases.
	/// </summary>
	private enum MatchUI {
		// ゲーム画面
		GameStart,			// ゲーム開始画面
		OffenceLineup,		// 攻撃布陣
		DefenceLineup,		// 守備布陣
		GameResult,			// 結果
		StartWait,			// 試合開始待ち
		Wait,				// 待ち時間

		NameCard,			// 名前カード
		Bottom,				// 下方操作表示

		Max
	}

	// UI
	[HideInInspector] public MatchGameStartUI startUI{ get; private set; }					// 先手後手UI
	[HideInInspector] public MatchOffenceLineupUI offenceLineupUI{ get; private set; }		// 攻撃陣形UI
	[HideInInspector] public MatchDefenceLineupUI defenceLineupUI{ get; private set; }		// 守備陣形UI
	[HideInInspector] public GameResultUI resultUI{ get; private set; }						// 結果UI
	[HideInInspector] public GameStartWaitUI startWaitUI{ get; private set; }				// 試合開始待ち
	[HideInInspector] public GameWaitUI waitUI{ get; private set; }							// 待ち時間
	[HideInInspector] public GameNameCardUI nameCardUI{ get; private set; }					// 名前カード
	[HideInInspector] public GameBottomUI bottomUI{ get; private set; }						// 下方操作UI
	private GameStateUI stateUIs{ get; set; }								// 各ステート設定

	// ゲーム情報
	private GameManager gameMgr{ get{ return Instance.gameMgr; } }
	private GameInfo gameInfo{ get{ return gameMgr.gameInfo; } }
	private GameInterface gameInterface{ get{ return gameMgr.gameInterface; } }

	// 初期化
	override public void Init(){
		// Must be created before the LoadUI calls, because LoadUI only registers state listeners
		// while stateUIs is non-null.
		stateUIs = new GameStateUI();
		// 格納初期化
		NewBases( (int)MatchUI.Max );
		base.Init();
		// Load用
		startUI = LoadUI<MatchGameStartUI>( MatchUI.GameStart, "Prefab/MatchGame/MatchGameStart" );
		offenceLineupUI = LoadUI<MatchOffenceLineupUI>( MatchUI.OffenceLineup, "Prefab/MatchGame/MatchOffenceLineup" );
		defenceLineupUI = LoadUI<MatchDefenceLineupUI>( MatchUI.DefenceLineup, "Prefab/MatchGame/MatchDefenceLineup" );
		resultUI = LoadUI<GameResultUI>( MatchUI.GameResult, "Prefab/MatchGame/GameResult" );
		startWaitUI = LoadUI<GameStartWaitUI>( MatchUI.StartWait, "Prefab/MatchGame/GameStartWait" );
		waitUI = LoadUI<GameWaitUI>( MatchUI.Wait, "Prefab/MatchGame/GameWait" );
		nameCardUI = LoadUI<GameNameCardUI>( MatchUI.NameCard, "Prefab/MatchGame/GameNameCard" );
		bottomUI = LoadUI<GameBottomUI>( MatchUI.Bottom, "Prefab/MatchGame/GameBottom" );
	}
	override public void Clear(){
		startUI = null;
		
		offenceLineupUI = null;
		defenceLineupUI = null;
		resultUI = null;
		startWaitUI = null;
		waitUI = null;
		nameCardUI = null;
		bottomUI = null;
		
		// Assumes Init has run; stateUIs is null before Init and after an earlier Clear.
		stateUIs.Clear();
		stateUIs = null;
		
		base.Clear();
	}

	public void Update(){}

	// 個別読み込み
	private T LoadUI<T>( MatchUI type, string path )
		where T : UIBase {
		// Loads the prefab at the given resource path into the slot matching the enum value.
		var uibase = Active<T>( (int)type, new UIResc( path ) );
		if( uibase != null ){
			// あるようなら格納
			var stateui = uibase.GetComponent<IGameStateUI>();
			if( stateui != null && stateUIs != null ){
				stateUIs.Add( stateui );
			}
		}
		return uibase;
	}

	// 入退け----------------------------------------------:
	public void OnEnter( StateType state ){
		SetActive( state );
		// Sub-UIs get OnEnter only while this root is visible after SetActive, but OnUpdate and
		// OnExit are forwarded in every state.
		if( isActive && stateUIs != null ) stateUIs.OnEnter( state );
	}
	public void OnUpdate( StateType state ){
		if( stateUIs != null ) stateUIs.OnUpdate( state );
	}
	public void OnExit( StateType state ){
		if( stateUIs != null ) stateUIs.OnExit( state );
	}
	
	// 表示非表示
	public void SetActive( StateType state ){
		// Every state listed below, None included, shows the gameplay root, and any state not
		// listed hides it.
		var active = false;
		switch( state ){
		// 表示UI
		case StateType.None:
		case StateType.StartWait:			// 試合開始待ち
		case StateType.Wait:				// 待ち時間
		case StateType.MatchInfo:			// 対戦チーム
		case StateType.AttackLineupInfo:	// 攻撃表示中
		case StateType.DefenseLineupInfo:	// 守備表示中
		case StateType.PitcherAdmission:	// 投手登場
		case StateType.BatterAdmission:		// 打者登場
		case StateType.PlayerStatusView:	// 打者状態表示中
		case StateType.PitchAndSteal:		// 球種と盗塁の選択
		case StateType.ThrowWait:			// 投げ待ち
		case StateType.ThrowStart:			// 投球開始
		case StateType.Throw:				// 投球
		case StateType.Hit:					// ボールヒット
		case StateType.ThrowEnd:			// 投球終了
		case StateType.Hold:				// ホールド
		case StateType.Control:				// 操作
		case StateType.ControlEnd:			// 操作終了
		case StateType.TurnEnd:				// ターン終了
		case StateType.HomeRun:				// ホームラン演出
		case StateType.Score:				// 得点
		case StateType.ChangeInning:		// 回の変更
		case StateType.ChangeInningEnd:		// 回の変更終了
		case StateType.ChangePlayer:		// 選手交代
		case StateType.Pause:				// ポーズ
		case StateType.GameEnd:				// ゲーム終了時
		case StateType.GameExit:			// ゲーム退場
			active = true;
			break;
		}
		SetActive( active );
	}
}
