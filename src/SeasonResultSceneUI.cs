/*
 * Shows one season-result page at a time for a SeasonResultScene. Each Active…Page method hides
 * every slot, opens its page prefab in a fixed slot, fills it with ApplyResult, and hands it the
 * scene's OnNextPage callback, so the scene moves through the pages by calling the next method.
 * The award pages all use SeasonResultMVPAwardPageUI and differ only in prefab and the award type
 * passed to ApplyResult. Init must run first so the eight slots exist.
 */
using UnityEngine;

public class SeasonResultSceneUI : UIManager
{
	/// <summary>
	/// Values name the slot indices that the page methods pass to Active; Max equals the slot count
	/// given to NewBases.
	/// </summary>
	public enum UI
	{
		GoldenGlove = 0,
		BestCP = 1,
		BestPitcherAward = 2,
		BestBatterAward = 3,
		MVPAward = 4,
		PennantRace = 5,
		PostSeason = 6,
		SeasonFinal = 7,
		Max = 8
	}

	public override void Init()
	{
		// Allocates eight slots, one per UI value below Max, and everything starts hidden until a
		// page method opens one.
		NewBases(8);
		base.Init();
		SetActiveAll(false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void ActiveGoldenGloveResultPage(SeasonResultScene scene)
	{
		// Hiding every slot first leaves only the requested page visible.
		SetActiveAll(false);
		SeasonResultGoldenGlovePageUI seasonResultGoldenGlovePageUI = Active<SeasonResultGoldenGlovePageUI>(0, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_GoldenGlove_SeasonResult"));
		// If the page does not come up, neither its result nor the scene's OnNextPage callback is
		// set on it.
		if (!(seasonResultGoldenGlovePageUI == null))
		{
			seasonResultGoldenGlovePageUI.ApplyResult();
			seasonResultGoldenGlovePageUI.onNextPage = scene.OnNextPage;
		}
	}

	public void ActiveBestCPResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		// Best CP reuses the MVP-award prefab, so only the award type tells this page apart.
		SeasonResultMVPAwardPageUI seasonResultMVPAwardPageUI = Active<SeasonResultMVPAwardPageUI>(1, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_MVPAward_SeasonResult"));
		if (!(seasonResultMVPAwardPageUI == null))
		{
			seasonResultMVPAwardPageUI.ApplyResult(Season.PlayerAwardType.Best_CP);
			seasonResultMVPAwardPageUI.onNextPage = scene.OnNextPage;
		}
	}

	public void ActiveBestPitcherAwardResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		SeasonResultMVPAwardPageUI seasonResultMVPAwardPageUI = Active<SeasonResultMVPAwardPageUI>(2, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_MVPAward_SeasonResult"));
		if (!(seasonResultMVPAwardPageUI == null))
		{
			seasonResultMVPAwardPageUI.ApplyResult(Season.PlayerAwardType.Best_Pitcher);
			seasonResultMVPAwardPageUI.onNextPage = scene.OnNextPage;
		}
	}

	public void ActiveBestBatterAwardResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		// Uses the same component as the other award pages but a separate batter prefab.
		SeasonResultMVPAwardPageUI seasonResultMVPAwardPageUI = Active<SeasonResultMVPAwardPageUI>(3, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_BestBatter_SeasonResult"));
		if (!(seasonResultMVPAwardPageUI == null))
		{
			seasonResultMVPAwardPageUI.ApplyResult(Season.PlayerAwardType.Best_Batter);
			seasonResultMVPAwardPageUI.onNextPage = scene.OnNextPage;
		}
	}

	public void ActivePennantRaceMVPResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		// Slot 4 is shared with the post-season MVP page, which loads a series-MVP prefab into the
		// same slot.
		SeasonResultMVPAwardPageUI seasonResultMVPAwardPageUI = Active<SeasonResultMVPAwardPageUI>(4, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_MVPAward_SeasonResult"));
		if (!(seasonResultMVPAwardPageUI == null))
		{
			seasonResultMVPAwardPageUI.onNextPage = scene.OnNextPage;
			// On this page the callback is assigned before ApplyResult runs, unlike most other
			// pages.
			seasonResultMVPAwardPageUI.ApplyResult(Season.PlayerAwardType.Season_MVP);
		}
	}

	public void ActivePennantRaceResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		SeasonResultPennantRacePageUI seasonResultPennantRacePageUI = Active<SeasonResultPennantRacePageUI>(5, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_PennantRace_SeasonResult"));
		if (!(seasonResultPennantRacePageUI == null))
		{
			seasonResultPennantRacePageUI.onNextPage = scene.OnNextPage;
			seasonResultPennantRacePageUI.ApplyResult();
		}
	}

	public void ActivePostSeasonMVPResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		// Uses slot 4, the MVPAward index, rather than PostSeason (6).
		SeasonResultMVPAwardPageUI seasonResultMVPAwardPageUI = Active<SeasonResultMVPAwardPageUI>(4, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_SeriesMVPAward_SeasonResult"));
		if (!(seasonResultMVPAwardPageUI == null))
		{
			seasonResultMVPAwardPageUI.ApplyResult(Season.PlayerAwardType.Series_MVP);
			seasonResultMVPAwardPageUI.onNextPage = scene.OnNextPage;
		}
	}

	public void ActivePostSeasonResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		SeasonResultPostSeasonPageUI seasonResultPostSeasonPageUI = Active<SeasonResultPostSeasonPageUI>(6, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_PostSeason_SeasonResult"));
		if (!(seasonResultPostSeasonPageUI == null))
		{
			seasonResultPostSeasonPageUI.ApplyResult();
			seasonResultPostSeasonPageUI.onNextPage = scene.OnNextPage;
		}
	}

	public void ActiveSeasonFinalResultPage(SeasonResultScene scene)
	{
		SetActiveAll(false);
		// Last value before Max in the enum order; it still receives OnNextPage.
		SeasonResultFinalPageUI seasonResultFinalPageUI = Active<SeasonResultFinalPageUI>(7, new UIResc("UI/UIPrefab/Result/SeasonResult/UI_SeasonFinal_SeasonResult"));
		if (!(seasonResultFinalPageUI == null))
		{
			seasonResultFinalPageUI.ApplyResult();
			seasonResultFinalPageUI.onNextPage = scene.OnNextPage;
		}
	}
}
