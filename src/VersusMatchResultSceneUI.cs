/*
 * Holds the four panels of the match result screen and shows one page at a time. Init loads each
 * panel into a slot indexed by UIs and hides them all. Each Active method hides everything, shows
 * the title for that page, and then tries to show the page's panel. It returns false when the
 * panel cannot be shown, which the scene uses to skip the page.
 */
using UnityEngine;

public class VersusMatchResultSceneUI : UIManager
{
    public enum UIs
    {
        MatchTitle,
        ResultView,
        RewardPick,
        RewardView,
        Max
    }

    public VersusMatchResultSceneUI()
        : base()
    { }

    public VersusMatchTitleUI uiMatchTitle { get; private set; }
    public VersusMatchResultViewUI uiResultView { get; private set; }
    public VersusMatchRewardPickUI uiRewardPick { get; private set; }
    public VersusMatchRewardViewUI uiRewardView { get; private set; }

    public override void Init()
    {
        // One slot per UIs value, so the enum order must match the indices passed to Active below.
        NewBases((int)UIs.Max);

        uiMatchTitle = this.Active<VersusMatchTitleUI>((int)UIs.MatchTitle, new UIResc("UI/Etc/VersusMatchTitleUI"));
        uiResultView = this.Active<VersusMatchResultViewUI>((int)UIs.ResultView, new UIResc("UI/Versus/Match_MainUI/VersusMatchResultViewUI"));
        uiRewardPick = this.Active<VersusMatchRewardPickUI>((int)UIs.RewardPick, new UIResc("UI/Versus/Match_MainUI/VersusMatchRewardPickUI"));
        uiRewardView = this.Active<VersusMatchRewardViewUI>((int)UIs.RewardView, new UIResc("UI/Versus/Match_MainUI/VersusMatchRewardViewUI"));
        // Everything starts hidden; panels appear only through the Active methods.
        SetActiveAll(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    // general

    public void ActiveMatchTitle(VersusManager versusMgr, UIs type)
    {
        if (uiMatchTitle != null)
        {
            // Shown before the page panel is checked, so the title stays visible even when that
            // page fails.
            uiMatchTitle.SetActive(true);
            uiMatchTitle.Apply(versusMgr, type);
        }
    }

    public bool ActiveResultView(VersusManager versusMgr)
    {
        SetActiveAll(false);
        ActiveMatchTitle(versusMgr, UIs.ResultView);
        if (uiResultView != null)
        {
            if (uiResultView.Apply(versusMgr))
            {
                uiResultView.SetActive(true);
                return true;
            }
        }
        return false;
    }

    public bool ActiveRewardPick(VersusManager versusMgr)
    {
        SetActiveAll(false);
        ActiveMatchTitle(versusMgr, UIs.RewardPick);

        Match.GameReward data = versusMgr.matchDataMgr.gameReward;
        // With no reward data the page reports false and the caller moves on past it.
        if (data != null && uiRewardPick != null)
        {
            if (uiRewardPick.Apply(data))
            {
                uiRewardPick.SetActive(true);
                return true;
            }
        }
        return false;
    }

    public bool ActiveRewardView(VersusManager versusMgr)
    {
        SetActiveAll(false);
        ActiveMatchTitle(versusMgr, UIs.RewardView);
        if (uiRewardView == null)
        {
            return false;
        }

        // Unlike the other pages, the result of Apply is not checked, so this page only fails when
        // its panel is missing.
        uiRewardView.SetActive(true);
        uiRewardView.Apply(versusMgr);
        return true;
    }
}
