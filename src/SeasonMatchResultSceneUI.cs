/*
 * Creates and switches the panels of the match result screen: a shared top title and one panel for
 * each result page. Init loads every panel into a slot indexed by the UI enum and then hides them
 * all. Each Active method hides everything, shows the title for its page, and shows its own panel
 * only when that panel can be filled. It returns whether the panel was shown, and the scene skips
 * a page when it gets false.
 */
using UnityEngine;
using Manage;
using DG.Tweening;

public class SeasonMatchResultSceneUI : UIManager {
	// Enums ----------------------------
	public enum UI {
		SeasonTitle,
		ResultView,
		RewardPick,
		RewardView,
		
		Max
	};

	// Get Property ---------------------
	public SeasonMatchTopTitleUI uiTopTitle { get; private set; }
	public SeasonMatchResultViewUI uiResultView { get; private set; }
	public SeasonMatchRewardPickUI uiRewardPick { get; private set; }
	public SeasonMatchRewardViewUI uiRewardView { get; private set; }

	// Public Methods ---------------
	public override void Init() {
		// Sizing the slots by UI.Max gives each enum value its own slot.
		NewBases((int)UI.Max);

		uiTopTitle = Active<SeasonMatchTopTitleUI>((int)UI.SeasonTitle, new UIResc("UI/SeasonResultUI/ResultTopTitle"));
		uiResultView = Active<SeasonMatchResultViewUI>((int)UI.ResultView, new UIResc("UI/SeasonResultUI/ResultView"));
		uiRewardPick = Active<SeasonMatchRewardPickUI>((int)UI.RewardPick, new UIResc("UI/SeasonResultUI/RewardPick"));
		uiRewardView = Active<SeasonMatchRewardViewUI>((int)UI.RewardView, new UIResc("UI/SeasonResultUI/RewardView"));

		base.Init();

		// Every panel stays hidden until the scene asks for a page.
		SetActiveAll(false);
	}

	public override void Clear() {
		uiTopTitle = null;
		uiResultView = null;
		uiRewardPick = null;
		uiRewardView = null;

		base.Clear();
	}

	bool ActiveTopTitle(SeasonManager seasonMgr, SeasonMatchResultScene.Page page) {
		if(uiTopTitle != null) {
			uiTopTitle.SetActive(true);
			uiTopTitle.Apply(seasonMgr, page);
			return true;
		}

		return false;
	}

	public bool ActiveResultView(SeasonManager seasonMgr) {
		// Hiding everything first means only one page panel is visible at a time.
		SetActiveAll(false);

		ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.ResultView);

		if(uiResultView != null) {
			// The title stays shown even when Apply fails and false is returned.
			if(uiResultView.Apply(seasonMgr)) {
				uiResultView.SetActive(true);
				return true;
			}
		}

		return false;
	}

	public bool ActiveRewardPick(SeasonManager seasonMgr) {
		SetActiveAll(false);

		ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.RewardPick);

		if(uiRewardPick != null) {
			Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
			// Without the user's match or its reward there is nothing to pick, so false is
			// returned and the page is skipped.
			if(matchPlay != null && matchPlay.matchReward != null) {
				if(uiRewardPick.Apply(matchPlay.matchReward)) {
					uiRewardPick.SetActive(true);
					return true;
				}
			}
		}

		return false;
	}

	public bool ActiveRewardView(SeasonManager seasonMgr) {
		SetActiveAll(false);

		ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.RewardView);

		if(uiRewardView != null) {
			// The result of Apply is not checked, so this page is shown whenever its panel exists.
			uiRewardView.SetActive(true);
			uiRewardView.Apply(seasonMgr);
			return true;
		}

		return false;
	}
}
