/*
 * Runs the screen shown after a season match as three ordered pages: the match result, a reward
 * pick, and a reward summary. The pages are stepped forward and back by doing arithmetic on the
 * page counter. Enter connects the UI's buttons to this scene's handlers, reads from the season
 * status whether a reward was already picked, and forces the first page to show. OnNextPage and
 * OnPrevPage work out the neighbouring page, skip the reward pick once a reward is taken, and pass
 * the result to OnChangePage. If a page cannot be filled, OnChangePage keeps moving in the same
 * direction. Going past the last page starts the next round, and going before the first page shows
 * a message.
 */
using System.Collections.Generic;
using UnityEngine;
using Auction.App;
using Manage;
using Manage.App;


public class SeasonMatchResultScene : SeasonSubScene {
	// Classes --------------------------
	public enum Page {
		/// <summary>
		/// Paging relies on these values being consecutive: ResultView is 0, so stepping back from
		/// it gives None, and Max is one past RewardView, so stepping forward from RewardView ends
		/// the result screen.
		/// </summary>
		None = -1,
		ResultView,
		RewardPick,
		RewardView,

		Max
	}

	// Public methods -------------------
	public SeasonMatchResultScene(SeasonScene root) : base(root, Type.MatchResult) {}

	// Get property
	public Page resultPage { get { return currPage; } }

	public override void Enter() {
		AppSound.PlayRandomBGM();

		base.Enter();

		MainTopUI.Active(true, Manage.Utility.GetString(916000), Manage.Utility.GetString(915054), null, -1);
		MainBottomUI.Active(MainBottomUI.Type.Default, null, -1);
		seasonMgr.RefreshAwardPlayers(false);

		// Exit unlocks the bottom buttons and shows the top-right group again when the scene is
		// left.
		MainBottomUI.SetBtnLock(true);
		MainTopUI.SetTopRightGroup(false);
		MainTopUI.SetGuideButton(false);

		// Get Result UI
		matchResultUI = sceneUI.ActiveMatchResultUI();

		// Set Event
		if(matchResultUI != null) {
			// All three pages send their Next button to OnNextPage, so the order of the pages is
			// decided here and not in the UI.
			matchResultUI.uiResultView.onClickGameRecord = OnClickGameRecord;
			matchResultUI.uiResultView.onClickNext = OnNextPage;
			matchResultUI.uiResultView.onClickOtherMatchRecord = OnClickOtherMatchResult;

			matchResultUI.uiRewardPick.onPickItem = OnPickItem;
			matchResultUI.uiRewardPick.onClickNext = OnNextPage;

			matchResultUI.uiRewardView.onClickMatchMission = OnClickMatchMissionReward;
			matchResultUI.uiRewardView.onClickSeasonMission = OnClickSeasonMissionReward;
			matchResultUI.uiRewardView.onClickNext = OnNextPage;
		}

		// Refresh isEnd
		isRewardPickEnd = (seasonMgr.status == SeasonStatus.MatchResultEx);

		// force is true because currPage is not reset in Exit, so a later visit may already hold
		// ResultView, and without force that page would not be redrawn.
		OnChangePage(Page.ResultView, true, true);
	}

	public override void Exit() {
		matchResultUI = null;
		sceneUI.InactiveMatchResultUI();

		MainTopUI.RefreshMyMoney();
		MainBottomUI.SetBtnLock(false);
		MainTopUI.SetTopRightGroup(true);

		base.Exit();
	}

	public override bool OnBack() {
		AppSound.PlayUISound(UIEffectSound.Cancel);

		// Returning true means this scene always handles back itself; on the first page it shows a
		// message instead of leaving.
		OnPrevPage();
		
		return true;
	}

	public void OnPrevPage() {
		// Example: going back from RewardView (2) gives RewardPick (1), which becomes ResultView
		// (0) once a reward was picked; going back from ResultView (0) gives None.
		Page newPage = currPage - 1;

		// 전에 페이지로 넘어감
		if(newPage == Page.None) {
			MessageUI.Active(910978);
		}
		else {
			if(isRewardPickEnd && newPage == Page.RewardPick) {	// 보상 선택이 끝난 상태에서는 보상 선택 페이지를 건너뜀
				newPage = newPage - 1;
			}

			Debug.LogFormat("Result Back Page {0} -> {1}", currPage, newPage);
			// next is false, so if the earlier page cannot be shown the search keeps moving
			// backward.
			OnChangePage(newPage, false, false);
		}
	}

	public void OnNextPage() {
		// Example: ResultView (0) + 1 gives RewardPick (1), which becomes RewardView (2) once a
		// reward was picked; RewardView + 1 equals Max, which starts the next round.
		Page newPage = currPage + 1;

		if(newPage == Page.Max) {
			scene.OnNextRound(true);
		}
		else {
			if(isRewardPickEnd && newPage == Page.RewardPick) {	// 보상 선택이 끝난 상태에서는 보상 선택 페이지를 건너뜀
				newPage = newPage + 1;
			}

			Debug.LogFormat("Result Next Page {0} -> {1}", currPage, newPage);
			OnChangePage(newPage);
		}
	}

	// 보상 선택이 완료되면 진행으로 이미 보상을 선택했으므로 이 교육 퇴각 화면에서 뒤로 보삭 선택화면으로 넘어가는 것을 막음
	void OnPickItem() {
		// The season status is set to MatchResultEx, the same status Enter reads, so the pick page
		// stays skipped when this scene is entered again.
		isRewardPickEnd = true;
		matchResultUI.uiRewardPick.SetActiveButtonNext(true);
		seasonMgr.OnStatus(SeasonStatus.MatchResultEx);
	}

	// Private methods ------------------
	void OnChangePage(Page page, bool force = false, bool next = true) {
		if(currPage == page && !force) { return; }

		// currPage is set before the page is tried, so a failed page becomes the starting point
		// for the next step.
		currPage = page;

		bool isActive = false;

		if(page == Page.ResultView) {
			isActive = matchResultUI.ActiveResultView(seasonMgr);
		}
		else if(page == Page.RewardPick) {
			isActive = matchResultUI.ActiveRewardPick(seasonMgr);
		}
		else if(page == Page.RewardView) {
			isActive = matchResultUI.ActiveRewardView(seasonMgr);
		}

		if(!isActive) {		// 번호가 잘못 셋됐으면 이전 번호 셋팅
			if(next) {
				// This recursion stops at Max, which starts the next round, or at None, which
				// shows the message.
				OnNextPage();
			}
			else {
				OnPrevPage();
			}
		}
	}

	// Click : Other match result
	void OnClickOtherMatchResult() {

		// Only results from matches that do not involve the user, that have a stored result, and
		// whose home team is in the user's league are collected.
		int userTeamLeague = seasonMgr.userTeamLeague;				// 유저팀의 리그
		List<SeasonMatchOtherRecordBoxUI.Result> results = new List<SeasonMatchOtherRecordBoxUI.Result>();

		Season.MatchPlaying matchPlaying = seasonMgr.GetMatchPlaying();
		if(matchPlaying != null) {
			foreach(Season.MatchPlay match in matchPlaying.roundMatches) {
				SeasonMatchOtherRecordBoxUI.Result result = new SeasonMatchOtherRecordBoxUI.Result();

				result.awayTeamNo = Manage.Utility.GetTeamNoFromTeamID(match.awayTeamID);
				result.homeTeamNo = Manage.Utility.GetTeamNoFromTeamID(match.homeTeamID);
				result.awayScore = match.matchResult.awayScore;
				result.homeScore = match.matchResult.homeScore;
				result.winPitcherID = match.matchResult.winPitcherUID;
				result.losePitcherID = match.matchResult.losePitcherUID;

				if(match.isUserMatch == false && match.IsExitsResult()) {
					TeamGroupData homeTeam = Manage.Utility.GetTeamGroupData(result.homeTeamNo);
					if(userTeamLeague == homeTeam.teamLeague) {
						results.Add(result);
					}
				}
			}
		}

		// When no match qualifies, no popup is opened.
		if(0 < results.Count) {
			SeasonMatchOtherRecordBoxUI ui = SeasonMatchOtherRecordBoxUI.Open(results, seasonMgr.roundNumber);
		}
	}

	// Click : 게임 보기
	void OnClickGameRecord() {

		Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();

		// 어웨이일 경우 home과 away를 바꿔줌
		Match.TeamInfo awayTeam = matchPlay.awayTeam;
		Match.TeamInfo homeTeam = matchPlay.homeTeam;

		Match.GameSituation gameSituation = matchPlay.matchResult.gameSituation;
		// If the match has no game situation, nothing is opened.
		if(gameSituation == null) { return; }

		TeamRecord homeTeamRecord;
		TeamRecord awayTeamRecord;

		// change order for away team
		if(!homeTeam.isUserTeam) {
			homeTeamRecord = matchPlay.matchResult.awayTeamRecord;
			awayTeamRecord = matchPlay.matchResult.homeTeamRecord;
		}
		else {	// user team is home
			homeTeamRecord = matchPlay.matchResult.homeTeamRecord;
			awayTeamRecord = matchPlay.matchResult.awayTeamRecord;
		}

		// Team names are in Korean unless Config.isCYVERA is set.
		UnitEnum.Language lang = UnitEnum.Language.Korean;
		if(Config.isCYVERA) lang = UnitEnum.Language.Origin;

		// Arguments are the situation, then the home and away records, then the away name followed
		// by the home name.
		SeasonMatchRecordBoxUI ui = SeasonMatchRecordBoxUI.Open(
			gameSituation
			, homeTeamRecord
			, awayTeamRecord
			, Manage.Utility.GetTeamNameFromID(awayTeam.teamID, lang, UnitEnum.Length.Full)
			, Manage.Utility.GetTeamNameFromID(homeTeam.teamID, lang, UnitEnum.Length.Full)
		);
	}

	// 매치 미션 보상 확인
	void OnClickMatchMissionReward() {
		SeasonMatchMissionBoxUI ui = SeasonMatchMissionBoxUI.Open(SeasonMatchMissionBoxUI.Type.Result, seasonMgr.matchMission, seasonMgr.seasonLevel);
	}

	// 시즌 미션 보상 확인
	void OnClickSeasonMissionReward() {
		SeasonMatchSeasonMissionBoxUI ui = SeasonMatchSeasonMissionBoxUI.Open(seasonMgr.missionMgr);
	}

	void OnClickPlayerGrow(int uID) {
		PlayerBase playerBase = Manage.Utility.FindPlayerCard(uID);
		if(playerBase != null) {
			PlayerDetailBoxUI p = PlayerDetailBoxUI.Open(playerBase, null, PlayerDetailBoxUI.Type.Defalut);
		}
	}

	void OnClickEquip(int uID) {
		AppScene.Load(SceneType.TeamManageScene, 8);
	}

	void OnClickPrice(int uID) {
		Auction.App.Utility.SearchPlayerOtherScene(uID);
	}

	void OnClickSkill(int uID) {
		PlayerSkill.OnPlayerSkillChange(uID);
	}

	SeasonMatchResultSceneUI matchResultUI = null;
	/// <summary>
	/// Starts at None and keeps its value after Exit.
	/// </summary>
	Page currPage = Page.None;

	/// <summary>
	/// Also set by Enter from the season status, so a pick made earlier is still remembered.
	/// </summary>
	bool isRewardPickEnd = false;
}
