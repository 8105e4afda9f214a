using UnityEngine;
using LitJson;
using Season;
using Match;
using Team = Season.Team;
using TeamManager = Season.TeamManager;

public class SeasonManager : Singleton<SeasonManager> {
	//
	// MARK:- Property
	//

	// 진행 상태
	public SeasonStatus status { get; private set; }

	// 시즌 데이터
	public SeasonInfo seasonInfo { get; private set; }
	public SeasonSetInfo seasonSetInfo { get { return seasonInfo.setInfo; } }

	// 현재 진행 정보
	public int seasonYear { get { return seasonInfo.seasonYear; } }
	/// <summary>
	/// seasonLevel selects the spec data that InitSeasonTeams loads its teams from.
	/// </summary>
	public int seasonLevel { get { return seasonInfo.seasonLevel; } }
	public SeasonSeries seriesType { get { return seasonInfo.seriesType; } }
	public int roundNumber { get { return seasonInfo.roundNumber; } }
	public int userTeamID { get { return seasonInfo.userTeamID; } }
	public Team userTeam { get { return teamMgr.FindTeam(userTeamID); } }

	// 경기 시뮬 설정 타입
	public Match.PlayType playType { get; private set; }

	// 경기 시뮬 빠른 진행 상태
	public bool playQuick { get; private set; }

	// 경기 종료 횟수
	public int playCount { get; private set; }

	// 경기 시뮬 로스터 번호
	public int playRoster { get; private set; }

	// 경기 시뮬 전략
	public Match.PlayPart playStyle { get; private set; }

	// 경기 시뮬 패스 이닝
	public int passInning { get; private set; }
	// 쾌속 진행 차례(수비, 턴교체)
	public int quickCount { get; private set; }
	// 모의 진행 차례(수비, 턴교체)
	public int simulCount { get; private set; }
	// 자동진행 횟수
	public int autoPlayCount { get { return playType == Match.PlayType.Relay ? (!playQuick ? simulCount : quickCount) : 0; } }

	// 시즌 진행 환경 설정
	public Season.IConfig config { get; private set; }

	// 시즌 선택 정보
	public SeasonLobbyInfo lobbyInfo { get; private set; }

	// 시즌 생성 정보
	public CreateInfo createInfo { get; private set; }

	// 다시 하기 정보
	public ResumeInfo resumeInfo { get; private set; }

	// 시즌 팀 관리
	public TeamManager teamMgr { get; private set; }

	// 팀 순위 관리
	public TeamRankingEx teamRanking { get; private set; }

	// 페넌트레이스게임
	public PennantRace pennantRace { get; private set; }

	// 포스트시즌게임
	public PostSeason postSeason { get; private set; }

	// 시즌 이벤트
	public MatchMission matchMission { get; private set; }

	// 시즌 미션
	public MissionManager missionMgr { get; private set; }

	// 개인 기록 순위
	public PlayerRecRankingEx playerRecRankingEx { get; private set; }

	// 포지션 순위
	public PlayerPosRankingEx playerPosRankingEx { get; private set; }

	// 선수 상훈 정보
	public PlayerAwardManager playerAwardMgr { get; private set; }

	// 보상 정보(미션, 상훈)
	public RewardInfo rewardInfo { get; private set; }

	// 홈런 랭커들
	public HomerunRankers homerunRankers { get; private set; }

	// 홈런킹 경기
	public HRDerbyManager hrDerbyMgr { get; private set; }

	// 올스타 경기
	public AllStarFactory asFactory { get; private set; }

	// 내 팀 리그
	public int userTeamLeague { get; private set; }

	// 순위 정보
	public PlayerRecRanking playerRecRanking { get { return playerRecRankingEx.GetRecRanking(userTeamLeague); } }
	public PlayerPosRanking playerPosRanking { get { return playerPosRankingEx.GetPosRanking(userTeamLeague); } }

	// 진행 정보 데이터 관리
	public Match.DataManager matchDataMgr { get; private set; }

	// 시즌 등록 상태
	public bool isValid			{ get { return seasonInfo.isValid; } }

	// 페넌트레이스 상태
	public bool isPennantRace	{ get { return seasonInfo.isPennantRace; } }

	// 시즌 종료 상태
	public bool isSeasonResult	{ get { return seasonInfo.isSeasonResult; } }

	// 쾌속 진행 상태
	public bool isQuickPlay		{ get { return matchDataMgr.isQuickPlay || isTestMode; } }

	// 테스트 모드 상태
	public bool isTestMode { get; set; }

	//
	// MARK:- 초기화(재시작/이어하기 설정)
	//

	// 초기화
	public void Initialize (Season.IConfig cfg = null) {
		// 진행 상태
		status = SeasonStatus.None;

		// 초기화
		this.config = (cfg == null) ? new Season.DefaultConfig() : cfg;
		// Every sub-object is recreated here, so calling Initialize again discards all previous
		// season state.
		this.seasonInfo = new SeasonInfo();
		this.lobbyInfo = new Season.SeasonLobbyInfo();
		this.createInfo = new Season.CreateInfo();
		this.resumeInfo = new Season.ResumeInfo();
		// Capacities come from config, which falls back to DefaultConfig when none is given.
		this.teamMgr = new Season.TeamManager(config.maxTeamCount);
		this.teamRanking = new Season.TeamRankingEx(config.maxRankGroup);
		this.pennantRace = new Season.PennantRace();
		this.postSeason = new Season.PostSeason();
		this.matchMission = new Season.MatchMission();
		this.missionMgr = new Season.MissionManager();
		this.playerRecRankingEx = new Season.PlayerRecRankingEx(config.maxLeagueCount);
		this.playerPosRankingEx = new Season.PlayerPosRankingEx(config.maxLeagueCount);
		this.playerAwardMgr = new Season.PlayerAwardManager();
		this.rewardInfo = new Season.RewardInfo();
		this.matchDataMgr = new Match.DataManager(GameMode.Season);

		// 시뮬 설정
		userTeamLeague = 0;
		playType = Match.PlayType.View;
		playQuick = false;
		playCount = 0;
		playRoster = Roster.defRosterNo;
		playStyle = Match.PlayPart.All;
		passInning = 0;
		quickCount = 0;
		simulCount = 0;
		matchDataMgr.SetPlayType(playType);
		matchDataMgr.SetPlayQuick(playQuick);
		matchDataMgr.SetPlayCount(playCount);
		matchDataMgr.SetPlayRoster(playRoster);
		matchDataMgr.SetPlayStyle(playStyle);
		matchDataMgr.SetPassInning(passInning);

		// 테스트 모드
		isTestMode = false;
	}

	// 레지스트리에 저장된 데이타 읽어오기
	public void RegLoad () {
		playType = Season.Utility.playType;
		playQuick = Season.Utility.playQuick;
		playCount = Season.Utility.playCount;
		playRoster = Season.Utility.playRoster;
		playStyle = Season.Utility.playStyle;
		passInning = Season.Utility.passInning;
		quickCount = Season.Utility.quickCount;
		simulCount = Season.Utility.simulCount;

		// RegLoad can run before Initialize. In that case the values are stored on this object but
		// not pushed to a data manager.
		if (matchDataMgr != null) {
			matchDataMgr.SetPlayType(playType);
			matchDataMgr.SetPlayQuick(playQuick);
			matchDataMgr.SetPlayCount(playCount);
			matchDataMgr.SetPlayRoster(playRoster);
			matchDataMgr.SetPlayStyle(playStyle);
			matchDataMgr.SetPassInning(passInning);
		}
	}

	// 해제
	public void Destroy () {
		if (seasonInfo != null) {
			seasonInfo.Clear();
			seasonInfo = null;
		}
		if (lobbyInfo != null) {
			lobbyInfo.Clear();
			lobbyInfo = null;
		}
		if (createInfo != null) {
			createInfo.Clear();
			createInfo = null;
		}
		if (resumeInfo != null) {
			resumeInfo.Clear();
			resumeInfo = null;
		}
		if (teamMgr != null) {
			teamMgr.Clear();
			teamMgr = null;
		}
		if (teamRanking != null) {
			teamRanking.Clear();
			teamRanking = null;
		}
		if (pennantRace != null) {
			pennantRace.Destroy();
			pennantRace = null;
		}
		if (postSeason != null) {
			postSeason.Destroy();
			postSeason = null;
		}
		if (matchMission != null) {
			matchMission.Clear();
			matchMission = null;
		}
		if (missionMgr != null) {
			missionMgr.Clear();
			missionMgr = null;
		}
		if (playerRecRankingEx != null) {
			playerRecRankingEx.Clear();
			playerRecRankingEx = null;
		}
		if (playerPosRankingEx != null) {
			playerPosRankingEx.Clear();
			playerPosRankingEx = null;
		}
		if (playerAwardMgr != null) {
			playerAwardMgr.Clear();
			playerAwardMgr = null;
		}
		if (rewardInfo != null) {
			rewardInfo.Clear();
			rewardInfo = null;
		}
		if (matchDataMgr != null) {
			matchDataMgr.Destroy();
			matchDataMgr = null;
		}

		homerunRankers = null;
		hrDerbyMgr = null;
		asFactory = null;

		userTeamLeague = 0;
	}

	// 경기 후 클리어
	public void Cleanup () {
		if (seasonInfo != null)			seasonInfo.Clear();
		if (lobbyInfo != null)			lobbyInfo.Clear();
		if (createInfo != null)			createInfo.Clear();
		if (resumeInfo != null)			resumeInfo.Clear();
		if (teamMgr != null)			teamMgr.Clear();
		if (teamRanking != null)		teamRanking.Clear();
		if (pennantRace != null)		pennantRace.Destroy();
		if (postSeason != null)			postSeason.Destroy();
		if (matchMission != null)		matchMission.Clear();
		if (missionMgr != null)			missionMgr.Clear();
		if (playerRecRankingEx != null)	playerRecRankingEx.Clear();
		if (playerPosRankingEx != null)	playerPosRankingEx.Clear();
		if (playerAwardMgr != null)		playerAwardMgr.Clear();
		if (rewardInfo != null)			rewardInfo.Clear();
		if (matchDataMgr != null)		matchDataMgr.Destroy();

		homerunRankers = null;
		hrDerbyMgr = null;
		asFactory = null;

		userTeamLeague = 0;
	}

	// 시즌 상태 수정 : 이벤트 연결
	public void OnStatus (SeasonStatus _status) {
		Debug.LogFormat("시즌 상태 수정 : {0} -> {1}", status.ToString(), _status.ToString());
		// 갱신
		status = _status;
	}

	// 경기 상태 수정 : 이벤트 연결
	public void OnMatchStatus (SeasonMatchStatus _status) {
		seasonInfo.OnMatchStatus(_status);
	}

	//
	// MARK:- 진행 정보 갱신 처리
	//

	public bool IsUserTeam(int teamID) {
		// A zero all-star team ID means no all-star team is set (ClearAllStarTeams resets it to
		// 0). Only a positive ID is matched before falling back to the season's own user-team
		// check.
		return (0 < userAllStarTeamID && teamID == userAllStarTeamID) || seasonInfo.IsUserTeam(teamID);
	}

	public bool IsUserSeasonTeam(int teamID) {
		return seasonInfo.IsUserSeasonTeam(teamID);
	}

	public int ConvertToUserTeamID(int teamID) {
		return seasonInfo.ConvertToUserTeamID(teamID);
	}

	public int ConvertToSeasonTeamID(int teamID) {
		return seasonInfo.ConvertToSeasonTeamID(teamID);
	}

	public int GetSortID(int teamID) {
		// A sort ID of 0 puts the user's team ahead of every other team, which all get 1.
		return IsUserTeam(teamID) ? 0 : 1;
	}

	// 시즌 초기화
	public bool Start (int year, int level, int selTeamID, bool isCount) {
		return Start(new SeasonSetInfo(year, level, selTeamID), isCount);
	}
	public bool Start (SeasonSetInfo setInfo, bool isCount) {
		// playCount is kept in three places: this property, Season.Utility (read back by RegLoad)
		// and matchDataMgr. All three are updated together.
		seasonInfo.Start(setInfo);

		if (isCount) {
			playCount += 1;
			Season.Utility.playCount = playCount;
			matchDataMgr.SetPlayCount(playCount);
		}

		// 설정 데이터 : 이어하는 시즌(isCount 아님)도 팀이 있어야 순위를 받는다.
		this.InitSeasonTeams();

		return true;
	}
	// 다음진행 설정
	public bool Next (SeasonSeries type, int round = 0, bool isCount = false) {
		if (isCount) {
			playCount += 1;
			Season.Utility.playCount = playCount;
			matchDataMgr.SetPlayCount(playCount);
		}

		// 진행 환경 초기화
		seasonInfo.Next(type, round);
		return true;
	}

	// 다음진행 초기화
	public bool Reset(SeasonSeries type, int round, SeasonMatchStatus status) {
		// Captured before seasonInfo.Reset, because seriesType reads seasonInfo and the comparison
		// must use the series held before this call.
		bool isChanged = (this.seriesType != type);

		// 진행 환경 초기화
		seasonInfo.Reset(type, round, status);

		if (isChanged) {
			// 설정 환경 초기화
			switch (type) {
			case SeasonSeries.PennantRace:
			case SeasonSeries.PennantResult:
				{
					// 페넌트레이스 초기화
					InitPennantRace();
				}
				break;

			case SeasonSeries.PostSeason_S:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_C:
			case SeasonSeries.SeriesResult:
				{
					// 포스트시즌 초기화
					if (!postSeason.isValid) {
						InitPostSeason();
					}
				}
				break;
			}
		}

		return true;
	}

	// 라운드 진행 : 팀 순위 갱신, 포스트시즌 진출 설정
	public bool Result(int seriesRank, int pennantRaceRank, bool isPostSeason) {
		seasonInfo.Result(seriesRank, pennantRaceRank, isPostSeason);
		return true;
	}
	public bool Result(int seriesRank) {
		seasonInfo.Result(seriesRank);
		return true;
	}
	public bool isPlayBreakTime { get; private set; }
	public void OnPlayBreakTime(bool value) {
		isPlayBreakTime = value;
		Debug.LogFormat("Break Time = {0}", value);
	}

	// 홈런킹 모드
	public bool isPlayHRDerby {
		get {
			MatchPlaying matchPlaying = GetMatchPlaying();
			if (matchPlaying != null) {
				// The contest counts as playing only while the match is still waiting to start,
				// not just when the contest index matches.
				return matchPlaying.IsPlayHRDerby(seasonInfo.hrDerbyIndex) && seasonInfo.isMatchWaiting;
			}
			return false;
		}
	}
	// 쾌속 진행 설정
	public bool isQuickHRDerby { get; private set; }
	// 홈런킹 유효 여부
	public bool isValidHRDerby {
		get {
			return (hrDerbyMgr != null);
		}
	}
	// 홈런킹 수정
	public void SetHRDerby(int hrDerby) {
		seasonInfo.SetHRDerby(hrDerby);
	}
	// 쾌속 진행 설정
	public void SetQuickHRDerby(bool isQuick) {
		isQuickHRDerby = isQuick;
	}

	// 홈런 랭커 설정
	public bool ApplyHomerunRankers() {
		if (homerunRankers == null) {
			// The first call creates the ranker list with 8 slots. Later calls reuse it until the
			// contest consumes it or ClearHomerunDerby drops it.
			homerunRankers = new Season.HomerunRankers(8);
		}
		return homerunRankers.Apply(playerRecRankingEx, userTeamID, userTeamLeague);
	}

	// 홈런킹 설정
	public bool ApplyHomerunDerby() {
		this.hrDerbyMgr = new Season.HRDerbyManager();

		if (!this.hrDerbyMgr.ApplyRounds()) {
			return false;
		}
		// The rankers are dropped only after they are applied successfully. If ApplyRankers fails,
		// they stay held, along with the new hrDerbyMgr.
		if (this.homerunRankers != null) {
			if (!this.hrDerbyMgr.ApplyRankers(this.homerunRankers, this.userTeamID)) {
				return false;
			}
			this.homerunRankers = null;
		}

		matchDataMgr.ApplyHRDerby(this.hrDerbyMgr.hrDerby);

		return true;
	}

	public bool ClearHomerunDerby() {
		// Passing null detaches the contest from the match data before the references are
		// released.
		matchDataMgr.ApplyHRDerby(null);

		this.homerunRankers = null;
		this.hrDerbyMgr = null;

		return true;
	}

	// 올스타전
	public bool isPlayAllStar {
		get {
			// While the home-run contest is playing, the all-star check is skipped entirely and
			// reports false.
			MatchPlaying matchPlaying = isPlayHRDerby ? null : GetMatchPlaying();
			return (matchPlaying != null) ? matchPlaying.IsPlayAllStar(seasonInfo.allStarIndex) : false;
		}
	}
	// 올스타전 쾌속 진행 상태
	public bool isPlayAllStarFX { get; private set; }
	// 올스타전 팀 ID
	public int userAllStarTeamID { get; private set; }
	// 올스타전 적용
	public void SetAllStar(int allStar) {
		seasonInfo.SetAllStar(allStar);
	}
	// 올스타전 팀 ID
	public void SetUserAllStarTeamID(int teamID) {
		userAllStarTeamID = teamID;
	}
	// 올스타전 팀 설정
	public bool ApplyAllStarTeams() {
		// An existing factory with valid user players is reused, and the match is played normally.
		// Otherwise it is cleared and rebuilt, and the all-star game is flagged as quick play.
		if (asFactory != null) {
			if (asFactory.isValidUserPlayers) {
				isPlayAllStarFX = false;
				return true;
			}
			asFactory.Clear();
		}

		// 쾌속 경기
		isPlayAllStarFX = true;

		if (asFactory == null) {
			asFactory = new Season.AllStarFactory();
		}
		return asFactory.Apply(matchDataMgr);
	}
	// 올스타전 팀 해제
	public void ClearAllStarTeams() {
		asFactory = null;
		userAllStarTeamID = 0;
	}

	// 시즌 액션 포인트
	public void SetActionPoint(int actionPoint) {
		seasonInfo.SetActionPoint(actionPoint);
	}

	//
	// MARK:- 시즌 팀 설정
	//

	bool InitSeasonTeams () {
		SeasonSpecData specData = Season.Utility.GetSeasonSpecData(seasonLevel);
		if (specData == null) {
			Debug.LogErrorFormat("{0} SpecData is invalid :{1}", Module1.kf("ICIF"), seasonLevel);
			return false;
		}

		// 시즌팀들 초기화
		foreach (int origTeamID in specData.teams) {
			int teamID = ConvertToUserTeamID(origTeamID);
			int sortID = GetSortID(origTeamID);
			TeamGroupData groupData = Season.Utility.GetTeamGroupData(teamID);
			// Teams without group data default to league 0, division 0.
			int teamLeague = 0, teamDivision = 0;
			if (groupData != null) {
				teamLeague = groupData.teamLeague;
				teamDivision = groupData.teamDivision;
			}
			bool isUserTeam = IsUserSeasonTeam(origTeamID);
			if (isUserTeam) {
				// The user's team is always placed in league 1, whatever its group data says.
				// userTeamLeague then selects which league's rankings playerRecRanking and
				// playerPosRanking return.
				teamLeague = 1;
				userTeamLeague = teamLeague;
			}
			teamMgr.AddTeam(new Season.Team(teamID, sortID, teamLeague, teamDivision, isUserTeam));
		}

		// 시즌팀 순위 데이터들
		foreach (Season.Team team in teamMgr.teams) {
			// 팀 순위 초기화
			teamRanking.Add(team.rankInfo, config.maxRankCount, config.isDivisionRank);
		}

		// 개인 기록 순위 초기화
		playerRecRankingEx.Init(teamMgr, 5);
		playerPosRankingEx.Init(teamMgr);

		return true;
	}

	// 페넌트레이스 초기화
	bool InitPennantRace() {
		if (!pennantRace.Initialize(this)) {
			Debug.LogError(Module1.kh("QUAR-EGQ"));
			return false;
		}

		Debug.Log(Module1.ke("PSRI-UMIT"));
		return true;
	}

	// 포스트시즌 초기화
	bool InitPostSeason() {
		if (!postSeason.Initialize()) {
			Debug.LogError(Module1.kh("WEDB-NUI"));
			return false;
		}

		Debug.Log(Module1.kg("OFSC-WWDP"));
		return true;
	}

	//
	// MARK:- 중간 등록처리
	// 1. 경기 결과 또는 다음 라운드 진행
	//

	// 경기 설정 정보 등록 : 경기가 끝난 후 다음 경기를 준비한다.
	public bool ApplyPostSeason () {
		// An invalid post season is logged and pauses the editor, but execution still continues
		// into ApplySeries.
		if (!postSeason.isValid) {
			Debug.LogError(Module1.kg("TORF-GFF"));
			Debug.Break();
		}

		if (!postSeason.ApplySeries(this)) {
			Debug.LogError(Module1.ke("WASU-ML"));
			return false;
		}
		if (!postSeason.ApplySchedules(this)) {
			Debug.LogError(Module1.kg("ITDQ-HC"));
			return false;
		}

		Debug.Log(Module1.kg("APPS-DONE"));
		return true;
	}

	// 경기 설정 정보 등록 : 다음 시리즈로 넘어감
	public bool ApplyNextSeries(SeasonSeries nextSeries) {
		// An invalid post season is logged and pauses the editor, but execution still continues
		// into ApplyNextSeries.
		if (!postSeason.isValid) {
			Debug.LogError(Module1.kh("OSZG-OTY"));
			Debug.Break();
		}

		if (!postSeason.ApplyNextSeries(this, nextSeries)) {
			Debug.LogErrorFormat(Module1.kh("AIOB-PEMU"), nextSeries);
			return false;
		}

		Debug.LogFormat(Module1.ki("PFSD-GY"), nextSeries);

		return true;
	}

	// 다음 라운드 진행
	public bool ApplyNextRound() {
		switch (seriesType) {
			case SeasonSeries.PennantRace:
				// Each pennant round starts without all-star teams. Resetting userAllStarTeamID to
				// 0 also stops IsUserTeam and GetMatchPlayNo from matching the all-star team.
				ClearAllStarTeams();

				return pennantRace.ApplyNextRound(this);

			// No further rounds follow the pennant result.
			case SeasonSeries.PennantResult:
				return false;

			case SeasonSeries.PostSeason_S:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_C:
				return postSeason.ApplyNextRound(this);
		}
		return false;
	}

	//
	// MARK:- 중간 진행 처리
	// 1. 경기 결과 또는 다음 라운드 진행
	//

	// 라운드 종료 : 유저 경기 결과 반영 > 남은 경기 모의 진행 및 결과 반영
	public bool ApplyRoundFinish(bool isUserMatch, bool isRandom = false) {
		if (isUserMatch) {
			// 경기 결과 적용
			if (!ApplyMatchResult()) {
				Debug.LogErrorFormat("{0} Season {1} is MatchResult FAIL!!!", Module1.kh("MBDJ"), matchDataMgr.gameNo);
				return false;
			}
		}

		// 남은 경기는 모의 경기로 진행
		while (ApplyMatchStart()) {
			if (!Season.Utility.ApplySimulationEx(matchDataMgr, isRandom)) {
				Debug.LogErrorFormat("{0} Season {1} is MatchSimulation FAIL!!!", Module1.kf("BKXH"), matchDataMgr.gameNo);
				return false;
			}

			// 경기 결과 적용
			if (!ApplyMatchResult()) {
				Debug.LogErrorFormat("{0} Season {1} is MatchResult FAIL!!!", Module1.kf("BKXI"), matchDataMgr.gameNo);
				return false;
			}
		}

		return true;
	}

	// 라운드 결과 : 팀 순위 갱신
	public bool ApplyRoundResult() {
		switch (seriesType) {
		case SeasonSeries.PennantRace:
			// Rankings and awards are cleared before the round result is recorded. Afterwards
			// playerAwardMgr.isValid is false, so the next RefreshAwardPlayers rebuilds them.
			playerRecRankingEx.ClearPlayerRecRanking();
			playerPosRankingEx.ClearPlayerPosList();
			playerAwardMgr.ClearPlayerAwards();

			// 페넌트레이스 기록 처리
			return pennantRace.ApplyRoundResult(this);

		case SeasonSeries.PennantResult:
			return false;

		case SeasonSeries.PostSeason_S:
		case SeasonSeries.PostSeason_A:
		case SeasonSeries.PostSeason_B:
		case SeasonSeries.PostSeason_C:
			// 포스트시즌 기록 처리
			return postSeason.ApplyRoundResult(this);
		}
		return false;
	}

	//
	// MARK:- 시즌 경기 설정
	//

	// 경기 방식 설정
	public void ApplyPlayType(Match.PlayType selType, Match.PlayPart selStyle, bool selQuick) {
		// Each choice is also written to Season.Utility, so RegLoad restores the same values
		// later.
		playType = selType;
		Season.Utility.playType = selType;

		playStyle = selStyle;
		Season.Utility.playStyle = selStyle;

		playQuick = selQuick;
		Season.Utility.playQuick = selQuick;
	}

	// 경기 로스터 설정
	public void ApplyPlayRoster(int selRoster) {
		playRoster = selRoster;
		Season.Utility.playRoster = selRoster;
	}

	// 경기 패스 설정
	public void ApplyPassInning(int selPassInning) {
		passInning = selPassInning;
		Season.Utility.passInning = selPassInning;
	}

	// 쾌속 차례 설정
	public void ApplyQuickCount(int selQuickCount) {
		// Zero or negative counts are ignored, so the previous count stays in effect.
		if (0 < selQuickCount) {
			int count = selQuickCount;
			quickCount = count;
			Season.Utility.quickCount = count;
		}
	}

	// 모의 차례 설정
	public void ApplySimulCount(int selSimulCount) {
		// Zero or negative counts are ignored, so the previous count stays in effect.
		if (0 < selSimulCount) {
			int count = selSimulCount;
			simulCount = count;
			Season.Utility.simulCount = count;
		}
	}

	// 경기 진행 설정 적용하기
	public bool ApplyMatchStart() {
		switch (seriesType) {
			case SeasonSeries.PennantRace:
				return pennantRace.ApplyMatchStart(this);

			case SeasonSeries.PostSeason_S:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_C:
				return postSeason.ApplyMatchStart(this);
		}
		return false;
	}

	// 경기 진행 결과 적용하기
	public bool ApplyMatchResult() {
		SeasonSeries type = this.seriesType;
		switch (type) {
			case SeasonSeries.PennantRace:
				return pennantRace.ApplyMatchResult(this);

			case SeasonSeries.PostSeason_S:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_C:
				return postSeason.ApplyMatchResult(this);
		}
		return false;
	}

	//
	// MARK:- 미션 관련 처리
	//

	public void RefreshMissionInfo () {
		missionMgr.ApplyMissionInfo();
	}

	//
	// MARK:- 개인 기록 순위 관련 처리
	//

	public void RefreshPlayerRecRanking () {
		playerRecRankingEx.RefreshPlayerRecRanking(userTeamID, false);
	}
	public void RefreshPlayerRecRanking (bool isUsePrevRankRecord) {
		playerRecRankingEx.RefreshPlayerRecRanking(userTeamID, !isUsePrevRankRecord);
	}
	public void RefreshPlayerPosRanking () {
		playerPosRankingEx.RefreshPlayerPosRanking(false);
	}

	//
	// MARK:- 선수 상훈 처리
	//

	public bool RefreshAwardPlayers (bool forced = false) {
		// 강제 갱신 또는 상훈 미처리 상태
		if (forced || !playerAwardMgr.isValid) {
			playerAwardMgr.ClearPlayerAwards();

			// 포지션 상훈 처리
			if (!playerAwardMgr.ApplyPlayerPosAwards(playerPosRanking, userTeamID)) {
				Debug.LogWarningFormat(Module1.kf("TDFNQ-PMEI"), seasonLevel);
			}

			// 개인 기록 상훈 처리
			if (!playerAwardMgr.ApplyPlayerRecAwards(playerRecRanking, userTeamID)) {
				Debug.LogWarningFormat(Module1.ki("OSCFI-KFWSIL"), seasonLevel);
			}

			// 예상 보상 처리
			rewardInfo.expectedRewardInfo.RefreshRewardInfo(this);
			Debug.Log(Module1.kh("BCZC-FXLU"));
		}

		return playerAwardMgr.isValid;
	}

	// 레벨 업 처리
	public void RefreshSeasonLevel (int level) {
		// 난이도 수정 (임시)
		seasonInfo.UpdateSeasonLevel(level);

		// 선수 데이타 갱신
		if (isValid) {
			// Awards are rebuilt for the new level only while a season is registered.
			RefreshAwardPlayers(true);
		}
	}

	//
	// MARK:- 게임 설정 정보 관련 처리
	//

	#region 경기 번호

	// 경기 플레이 횟수 산출
	public int GetMatchPlayNo () {
		SeasonSeries type = this.seriesType;
		switch (type) {
		// 페넌트레이스 : 항상 경기가 있음
		case SeasonSeries.PennantRace:
			// 올스타전
			if (isPlayAllStar && 0 < userAllStarTeamID) {
				int no = pennantRace.GetMatchPlayNo(userAllStarTeamID);
				if (0 < no) {
					return no;
				}
			}

			return pennantRace.GetMatchPlayNo(userTeamID);

		// 포스트시즌 : 시리즈에 경기가 없을 수 있음
		case SeasonSeries.PostSeason_S:
		case SeasonSeries.PostSeason_A:
		case SeasonSeries.PostSeason_B:
		case SeasonSeries.PostSeason_C:
			return postSeason.GetMatchPlayNo(userTeamID);
		}

		return 0;
	}

	// 경기 설정 정보 산출
	public Season.MatchSchedule GetMatchSchedule (SeasonSeries type, int matchNo = 1) {
		switch (type) {
		// 페넌트레이스
		case SeasonSeries.PennantRace:
			return pennantRace.matchSchedule;

		// 포스트시즌
		case SeasonSeries.PostSeason_S:
		case SeasonSeries.PostSeason_A:
		case SeasonSeries.PostSeason_B:
		case SeasonSeries.PostSeason_C:
			PostSeasonSchedule postSchedule = postSeason.FindScheduleByMatchNo(type, matchNo);
			return (postSchedule != null) ? postSchedule.matchSchedule : null;
		}
		return null;
	}

	// 경기 설정 정보 산출
	public Season.MatchSchedule GetMatchSchedule (int matchNo = 1) {
		return GetMatchSchedule(this.seriesType, matchNo);
	}

	// 경기 팀 정보 산출
	public Season.MatchPlaying GetMatchPlaying () {
		SeasonSeries type = this.seriesType;
		switch (type) {
			// 페넌트레이스 : 항상 경기가 있음
			case SeasonSeries.PennantRace:
			case SeasonSeries.PennantResult:
				return pennantRace.matchPlaying;

			// 포스트시즌 : 시리즈에 경기가 없을 수 있음
			case SeasonSeries.PostSeason_S:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_C:
				return postSeason.matchPlaying;
		}
		return null;
	}

	// 유저의 팀 경기 정보 확인
	public Season.MatchPlay GetUserMatchPlay() {
		Season.MatchPlaying matchPlaying = GetMatchPlaying();
		if (matchPlaying != null) {
			// The all-star team's match is preferred when one exists for a positive all-star ID.
			// Otherwise the user's season team is looked up.
			Season.MatchPlay matchPlay = (0 < userAllStarTeamID) ?
				matchPlaying.FindMatchPlayByTeamID(userAllStarTeamID) : null;
			if (matchPlay != null) {
				return matchPlay;
			}
		}
		return matchPlaying != null ? matchPlaying.FindMatchPlayByTeamID(userTeamID) : null;
	}

	// 유저의 팀 경기 번호 확인
	public int GetUserMatchNo() {
		Season.MatchPlay matchPlay = GetUserMatchPlay();
		return (matchPlay != null) ? matchPlay.userMatchNo : 0;
	}

	// 시즌 모드 값
	public int GetSeasonModeValue(SeasonSeries type, int teamId) {
		switch (type) {
		// 페넌트레이스 시리즈 경기
		case SeasonSeries.PennantRace:
			{
				// In the pennant race the value is the team's ranking, or -1 when the team is not
				// found.
				Team team = teamMgr.FindTeam(teamId);
				if (team != null) {
					return team.ranking;
				}
				return -1;
			}
		// 시즌 시리즈 경기
		default:
			{
				// In other series it is the team's win count in its schedule, or -1 when there is
				// no post season or no schedule.
				PostSeasonSchedule schedule = (postSeason != null) ?
					postSeason.FindScheduleByMatchTeam(type, teamId, teamId) : null;
				return (schedule != null) ? schedule.GetTeamWinCount(teamId) : -1;
			}
		}
	}
	#endregion
}
