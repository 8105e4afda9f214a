/*
 * Holds the match-wide managers as static state shared by the rest of the match code. Initialize
 * stores the data manager, creates the game manager, protocol, optional simulator and loader, and
 * sets the rule, config and constant tables to the data's game level before initializing the game
 * manager. Update and FixedUpdate forward to the game manager only while it exists and no load is
 * in progress. Destroy tears the game manager down and clears the references, so Initialize must
 * run before Loading or the per-frame calls do anything useful.
 */
namespace Match
{
	public static class Instance
	{
		/// <summary> データマネージャ </summary>
		public static DataManager dataMgr { get; private set; } = null;

		/// <summary> ゲームマネージャ </summary>
		public static GameManager gameMgr { get; private set; } = null;

		/// <summary>
		/// Falls back to GameMode.None when no data manager is set, as before Initialize or after
		/// Destroy, so isTutorial is then false.
		/// </summary>
		public static GameMode gameMode => ( dataMgr == null ) ? GameMode.None : dataMgr.gameMode;

		/// <summary> マッチコマンドプロトコル </summary>
		public static MatchProtocol matchProtocol { get; private set; } = null;

		/// <summary> マッチシミュレータ </summary>
		public static MatchSimulator matchSimulator { get; private set; } = null;

		/// <summary>
		/// 連戦用シミュレータ
		/// </summary>
		public static RelayMatchSimulator relaySimulator { get; private set; } = null;

		/// <summary>
		/// リソースローダ
		/// </summary>
		public static RescLoader rescLoader { get; private set; } = null;

		/// <summary>
		/// ローディング中
		/// </summary>
		public static bool isLoading => ( rescLoader != null ) ? !rescLoader.isDone : false;

		/// <summary> チュートリアル中 </summary>
		public static bool isTutorial => ( gameMode == GameMode.Tutorial );

		/// <summary>
		/// 初期化
		/// </summary>
		public static bool Initialize( DataManager data , RescLoader loader = null , bool simulator = false )
		{
			dataMgr = data;
			gameMgr = new GameManager();

			matchProtocol = new MatchProtocol();
			// The match simulator exists only when requested; otherwise it stays null.
			matchSimulator = ( simulator ) ? new MatchSimulator() : null;

			// A caller-supplied loader is kept; otherwise a fresh one is created, so rescLoader is
			// never null after Initialize.
			rescLoader = ( loader != null ) ? loader : new RescLoader();

			// One game level is cast to each table's own level enum, so rules, config and
			// constants are all set before the game manager is initialized.
			GameLevel level = data.setInfo.gameLevel;
			GameRuleTBL.SetLevel( (GameRuleLevel)level );
			GameConfigTBL.SetLevel( (GameConfigLevel)level );
			GlobalConstTBL.SetLevel( (GlobalConstLevel)level );

			//ゲームマネージャ初期化
			if ( !gameMgr.Initialize( data , simulator ) )
				return false;

			return true;
		}

		public static bool Loading()
		{
			// Relies on Initialize having set rescLoader; the loader's result is passed straight
			// back.
			if ( rescLoader.Loading() )
				return true;

			return false;
		}

		/// <summary>
		/// 解放
		/// </summary>
		public static void Destroy()
		{
			if ( gameMgr != null )
			{
				gameMgr.Destroy();
				gameMgr = null;
			}

			// relaySimulator is not cleared here, so one created by Create_RelaySimulator outlives
			// Destroy.
			dataMgr = null;
			matchProtocol = null;
			matchSimulator = null;
			rescLoader = null;
		}

		/// <summary>
		/// Update本体
		/// </summary>
		public static void Update()
		{
			// isLoading is false when there is no loader, so ticks are skipped only while an
			// existing loader reports not done.
			if ( gameMgr != null && !isLoading )
				gameMgr.Update();
		}

		/// <summary>
		/// FixedUpdate本体
		/// </summary>
		public static void FixedUpdate()
		{
			if ( gameMgr != null && !isLoading )
				gameMgr.FixedUpdate();
		}


		#region 連戦用シミュレータ関係

		public static void Create_RelaySimulator()
		{
			// Creates the relay simulator once; later calls keep the existing instance.
			if ( relaySimulator == null )
				relaySimulator = new RelayMatchSimulator();
		}

		#endregion 連戦用シミュレータ関係
	}
}
