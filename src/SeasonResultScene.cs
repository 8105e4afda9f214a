using UnityEngine;

/// <summary>
/// Season awards, one page after another: golden gloves, best control point, best pitcher, best
/// batter, MVP, pennant race, post-season and the final page. The last page ends the season on the server.
/// </summary>
public class SeasonResultScene : SeasonSubScene
{
	public enum Page
	{
		GoldenGlove,
		BestCP,
		BestPitcherAward,
		BestBatterAward,
		MVPAward,
		PennantRace,
		PostSeason,
		SeasonFinal,
		Max
	}

	SeasonResultSceneUI resultUI;
	public Page currPage { get; private set; }

	public SeasonResultScene(SeasonScene root) : base(root, Type.SeasonResult) {}

	public override void Enter()
	{
		base.Enter();

		seasonMgr.RefreshAwardPlayers(false);
		resultUI = sceneUI.ActiveSeasonResultUI();
		ActivePage(Page.GoldenGlove);
	}

	public override void Exit()
	{
		resultUI = sceneUI.InactiveSeasonResultUI();
		base.Exit();
	}

	public override bool OnBack()
	{
		return true;
	}

	/// <summary>
	/// The post-season page is skipped when the season had none. After the final page the
	/// season is ended; the reply returns to the main menu.
	/// </summary>
	public void OnNextPage()
	{
		Page next = currPage + 1;
		if (next == Page.PostSeason && seasonInfo.isHasPostSeason == false) {
			next++;
		}
		if (next >= Page.Max) {
			sceneProtocol.OnSend_R_SEASON_END();
			return;
		}
		ActivePage(next);
	}

	void ActivePage(Page page)
	{
		currPage = page;
		if (resultUI == null) {
			return;
		}
		switch (page) {
		case Page.GoldenGlove:		resultUI.ActiveGoldenGloveResultPage(this);			break;
		case Page.BestCP:			resultUI.ActiveBestCPResultPage(this);				break;
		case Page.BestPitcherAward:	resultUI.ActiveBestPitcherAwardResultPage(this);	break;
		case Page.BestBatterAward:	resultUI.ActiveBestBatterAwardResultPage(this);		break;
		case Page.MVPAward:			resultUI.ActivePennantRaceMVPResultPage(this);		break;
		case Page.PennantRace:		resultUI.ActivePennantRaceResultPage(this);			break;
		case Page.PostSeason:		resultUI.ActivePostSeasonResultPage(this);			break;
		case Page.SeasonFinal:		resultUI.ActiveSeasonFinalResultPage(this);			break;
		}
	}
}
