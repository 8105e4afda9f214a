using UnityEngine;

/// <summary>
/// Season main screen: the info, record and mission pages, and the start of the round's event
/// (the user's match, the home-run derby or the all-star game).
/// </summary>
public class SeasonMainScene : SeasonSubScene
{
	/// <summary>
	/// Values index the tab toggles of SeasonMainTabUI.
	/// </summary>
	public enum Page
	{
		MainInfo,
		Record,
		Mission,
		Max
	}

	/// <summary>
	/// What the round holds; the state panel of the info page shows the matching view.
	/// </summary>
	public enum Mode
	{
		Match,
		HomerunDerby,
		AllStar,
		BreakTime,
	}

	SeasonMainSceneUI mainUI;
	SeasonMatchStart matchStart = new SeasonMatchStart();

	public Page currPage { get; private set; }

	public Mode mode
	{
		get {
			if (seasonMgr.isPlayHRDerby) return Mode.HomerunDerby;
			if (seasonMgr.isPlayAllStar) return Mode.AllStar;
			if (seasonMgr.isPlayBreakTime) return Mode.BreakTime;
			return Mode.Match;
		}
	}

	public SeasonMainScene(SeasonScene root) : base(root, Type.SeasonMain) {}

	public override void Enter()
	{
		base.Enter();

		mainUI = sceneUI.ActiveSeasonMainUI();
		if (mainUI != null) {
			mainUI.onMatchStart = OnMatchStart;
			mainUI.onSeasonExit = OnSeasonExit;
			mainUI.onSeasonProgressInfo = OnSeasonProgressInfo;
			mainUI.onRosterChange = OnRosterChange;
		}

		// Refreshed on every visit, so the record page shows the latest round.
		seasonMgr.RefreshPlayerRecRanking();
		seasonMgr.RefreshPlayerPosRanking();

		OnChangePage(Page.MainInfo, true);
	}

	public override void Exit()
	{
		matchStart.Clear();
		mainUI = sceneUI.InactiveSeasonMainUI();
		base.Exit();
	}

	public override bool OnBack()
	{
		scene.OnMoveMain(MsgID.Ok);
		return true;
	}

	public void OnChangePage(Page selPage, bool forced)
	{
		if (forced == false && selPage == currPage) {
			return;
		}
		currPage = selPage;
		if (mainUI == null) {
			return;
		}

		mainUI.ActiveMainTab(this, selPage);
		switch (selPage) {
		case Page.MainInfo:	mainUI.ActiveMainInfoPage(this, mode);	break;
		case Page.Record:	mainUI.ActiveMainRecordPage(this);		break;
		case Page.Mission:	mainUI.ActiveMainMissionPage(this);		break;
		}
	}

	/// <summary>
	/// Season missions arrived: the mission page shows them if it is open.
	/// </summary>
	public void RefreshMission()
	{
		if (currPage == Page.Mission) {
			OnChangePage(Page.Mission, true);
		}
	}

	public void RefreshMainInfo()
	{
		if (mainUI != null && currPage == Page.MainInfo) {
			mainUI.RefreshMainInfo(seasonMgr);
		}
	}

	/// <summary>
	/// Starts what the round holds; after the pennant race, its result. A round without a match of the user's team (a post-season
	/// series the team is out of) moves the season on.
	/// </summary>
	public void OnMatchStart()
	{
		// The pennant race is over: its awards are asked for, the reply moves the season on.
		if (seasonInfo.isPennantRaceResult) {
			sceneProtocol.OnSend_R_SEASON_REWARD();
			return;
		}

		switch (mode) {
		case Mode.HomerunDerby:
			// The derby is asked for first when it is not known yet; the reply opens the box.
			if (seasonMgr.isValidHRDerby == false) {
				sceneProtocol.OnSend_R_SEASON_HRDERBY_INFO();
				return;
			}
			scene.OnHRDerbyOpen();
			return;
		case Mode.AllStar:
			// The two all-star teams come from the position rankings; the all-star screen shows them.
			seasonMgr.ApplyAllStarTeams();
			sceneMgr.ChangeState(Type.AllStarGame, true);
			return;
		}

		if (seasonMgr.GetUserMatchPlay() == null) {
			scene.OnNextRound(true);
			return;
		}

		matchStart.Apply(scene);
		matchStart.OnCheckPlayerRecharter();
	}

	/// <summary>
	/// Confirmed in the season init dialog: the dialog closes and the season is given up on the
	/// server; the reply loads the season again, which offers a new one.
	/// </summary>
	public void OnSeasonExit()
	{
		MainUI.InactiveUI<SeasonInitUI>(UI.SeasonInitUI);
		sceneProtocol.OnSend_R_SEASON_EXIT();
	}

	/// <summary>
	/// How the season's games are played: the play select box keeps the choice (and the count of
	/// games an auto play plays in a row) in the season manager.
	/// </summary>
	public void OnSeasonProgressInfo()
	{
		SeasonMatchPlaySelectBoxUI.Open(OnSeasonProgressInfoEx);
	}

	void OnSeasonProgressInfoEx(MsgID id)
	{
		RefreshMainInfo();
	}

	public void OnRosterChange(int roster)
	{
		seasonMgr.ApplyPlayRoster(roster);
		RefreshMainInfo();
	}
}
