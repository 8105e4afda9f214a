using UnityEngine;

namespace Match
{
	/// <summary>
	/// What a match is set up with before it starts (mode, teams, rules, how it is played) and
	/// the result it leaves behind. A mode's manager keeps one and hands it to Instance.Initialize.
	/// </summary>
	public class DataManager
	{
		/// <summary> Where and how hard the match is played. </summary>
		public class SetInfo
		{
			public GameLevel gameLevel;
			public int stadiumID;
		}

		public const int DEFAULT_INNING_LIMIT = 9;

		public GameMode gameMode { get; private set; }
		public PlayModuleType moduleType { get; private set; }
		public SetInfo setInfo { get; private set; }
		public TeamManager teamMgr { get; private set; }
		public GameResult gameResult { get; set; }
		public HRDerby hrDerby { get; set; }
		public GameLoader gameLoader { get; private set; }
		public GameModeInfo gameModeInfo { get; private set; }
		public GameReward gameReward { get; private set; }
		public int gameNo { get; set; }
		public bool isClubWarMatch { get; set; }
		public bool isPanelty { get; set; }

		public GameRule gameRule { get; set; }
		public int inningLimit { get; set; }
		public PlayType playType { get; private set; }
		public PlayPart playStyle { get; private set; }
		public int passInning { get; private set; }
		public int playCount { get; private set; }
		public bool playQuick { get; private set; }
		public int playRoster { get; private set; }
		public bool isAllStar { get; set; }
		public bool isContinuGame { get; set; }
		public bool isQuickPlay { get { return playQuick; } }

		public int homeTeamID { get { return teamMgr.homeTeam != null ? teamMgr.homeTeam.teamID : 0; } }
		public int awayTeamID { get { return teamMgr.awayTeam != null ? teamMgr.awayTeam.teamID : 0; } }
		public TeamInfo userTeamInfo { get { return teamMgr.GetUserTeam(); } }

		public DataManager(GameMode mode)
		{
			gameMode = mode;
			Initialize();
		}

		/// <summary> Back to a fresh set-up: no teams, nine innings, normal rules, local single play. </summary>
		public void Initialize()
		{
			moduleType = PlayModuleType.Single;
			setInfo = new SetInfo();
			teamMgr = new TeamManager();
			gameResult = null;
			gameRule = GameRule.Normal;
			inningLimit = DEFAULT_INNING_LIMIT;
			playType = PlayType.Play;
			playStyle = PlayPart.All;
			passInning = 0;
			playQuick = false;
			gameLoader = null;
			gameModeInfo = null;
			gameReward = new GameReward();
			isClubWarMatch = false;
			isPanelty = false;
		}

		public void Destroy()
		{
			teamMgr = new TeamManager();
			gameResult = null;
			hrDerby = null;
		}

		/// <summary> Puts a home run tournament into the match data (null takes it out). </summary>
		public void ApplyHRDerby(HRDerby derby) { hrDerby = derby; }
		public void SetModuleType(PlayModuleType type) { moduleType = type; }
		public void SetPlayType(PlayType type) { playType = type; }
		public void SetPlayStyle(PlayPart style) { playStyle = style; }
		public void SetPassInning(int inning) { passInning = inning; }
		public void SetPlayCount(int count) { playCount = count; }
		public void SetPlayQuick(bool quick) { playQuick = quick; }
		public void SetPlayRoster(int roster) { playRoster = roster; }

		/// <summary> The state a match resumes from (or is shown from), as the server sent it. </summary>
		public void ApplyGameLoader(GameLoader loader) { gameLoader = loader; }
		public void ApplyGameModeInfo(GameModeInfo info) { gameModeInfo = info; }
		public T GetGameModeInfo<T>() where T : GameModeInfo { return gameModeInfo as T; }

		/// <summary>
		/// The play type decides the module: a relayed or simulated match is played by the AI,
		/// a watched one is only shown.
		/// </summary>
		public void AdjustPlayType()
		{
			switch (playType)
			{
				case PlayType.Relay: moduleType = PlayModuleType.SingleAI; break;
				case PlayType.View: moduleType = PlayModuleType.SingleView; break;
				case PlayType.Simul: moduleType = PlayModuleType.SingleAI; break;
				default: moduleType = PlayModuleType.Single; break;
			}
		}
	}
}
