/*
 * Drives the post-match result screen as a three-page sequence: result, reward pick, then reward
 * view. Enter wires the UI's button callbacks to this scene and shows the first page. OnNextPage
 * and OnPrevPage step through the Page values and skip RewardPick once a reward has been picked.
 * OnChangePage asks the UI to show each page, and when a page cannot be shown it keeps moving in
 * the same direction. Stepping past the last page leaves the scene for a sub-scene chosen by the
 * match mode.
 */
using Match;
using UnityEngine;

public class VersusMatchResultScene : VersusSubScene
{
    /// <summary>
    /// Pages are visited in numeric order; None and Max are the bounds that OnPrevPage and
    /// OnNextPage test for.
    /// </summary>
    public enum Page
    {
        None = -1,
        ResultView,
        RewardPick,
        RewardView,
        Max
    }

    private VersusMatchResultSceneUI matchResultUI;
    /// <summary>
    /// True once a reward item has been picked, either in this visit or earlier (status
    /// MatchResultEx); it makes both page-stepping methods jump over RewardPick.
    /// </summary>
    private bool isRewardPickEnd;
    /// <summary>
    /// Starts at Max so that no real page counts as the current one before the first OnChangePage.
    /// </summary>
    private Page currentPage = Page.Max;

    public Page resultPage
    {
        get
        {
            return currentPage;
        }
    }

    public VersusMatchResultScene(VersusScene root)
        : base(root, Type.MatchResult)
    {
    }

    public override void Enter()
    {
        base.Enter();

        // set ui events
        matchResultUI = sceneUI.ActiveMatchResultUI();
        if (matchResultUI != null)
        {
            // "RewardPickUI" events
            matchResultUI.uiRewardPick.onClickNext = OnNextPage;
            matchResultUI.uiRewardPick.onPickItem = OnPickItem;
            // "RewardViewUI" events
            matchResultUI.uiRewardView.onClickNext = OnNextPage;
            // "ResultViewUI" events
            matchResultUI.uiResultView.onClickNext = OnNextPage;
            matchResultUI.uiResultView.onClickFriend = OnClickFriend;
            matchResultUI.uiResultView.onClickGameRecord = OnClickGameRecord;
        }

        // A reward picked before re-entering is kept, so the pick page stays skipped.
        isRewardPickEnd = versusMgr.status == Versus.eStatus.MatchResultEx;
        // Forced, because Exit does not reset currentPage and a later visit could still hold
        // ResultView, which would otherwise be ignored as unchanged.
        OnChangePage(Page.ResultView, true);

        AppSound.StopBGMSound();
        AppSound.PlayRandomBGM();

        MainBottomUI.SetBtnLock(true);
        MainTopUI.SetTopRightGroup(false);
    }

    public override void Exit()
    {
        matchResultUI = null;
        sceneUI.InactiveMatchResultUI();

        MainTopUI.RefreshMyMoney();
        MainTopUI.SetTopRightGroup(true);
        MainBottomUI.SetBtnLock(false);

        base.Exit();
    }

    public override bool OnBack()
    {
        // OnPrevPage returns true on every path, so OnBack always reports the back key as handled.
        bool result = OnPrevPage();
        if (result == false)
        {
            // exit
            AppSound.PlayUISound(UIEffectSound.Cancel);
            MessageUI.Active(912031, 1f, true, false, null, true);
        }
        return true;
    }

    public bool OnPrevPage()
    {
        // From ResultView (0) this gives None (-1): the first page has no predecessor, so a
        // message is shown and the page stays put.
        Page page = currentPage - 1;
        if (page == Page.None)
        {
            MessageUI.Active(910978, 3f, true, false, null, true);
            return true;
        }

        // Example: after a pick, going back from RewardView (2) lands on RewardPick (1), which
        // this loop lowers to ResultView (0).
        while ((isRewardPickEnd == true) && (page == Page.RewardPick))
        {
            --page;
        }

        // next is false so that if this page cannot be shown, OnChangePage keeps stepping backward
        // rather than forward.
        OnChangePage(page, false, false);
        return true;
    }

    public void OnNextPage()
    {
        Page page = currentPage + 1;
        // Past RewardView the result screen is finished; the manager status is set first and then
        // the sub-scene is changed according to the mode.
        if (page == Page.Max)
        {
            if (versusMgr.curModeType == Versus.eModeType.Simulation)
            {
                // reset match data
                versusMgr.OnStatus(Versus.eStatus.None);
                sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul);
            }
            else if (versusMgr.curModeType == Versus.eModeType.Friendly)
            {
                versusMgr.OnStatus(Versus.eStatus.FriendlyWait);
                sceneMgr.ChangeState(VersusSubScene.Type.FriendShipMain);
            }
            else
            {
                // reset match data
                versusMgr.OnStatus(Versus.eStatus.None);
                sceneMgr.ChangeState(VersusSubScene.Type.VersusAction);
            }
        }
        else
        {
            // Example: from ResultView (0) the next page is RewardPick (1), which is raised to
            // RewardView (2) when the pick is already done.
            while ((isRewardPickEnd == true) && (page == Page.RewardPick))
            {
                ++page;
            }

            OnChangePage(page);
        }
    }

    private void OnChangePage(Page page, bool forced = false, bool next = true)
    {
        // A repeated request for the current page is ignored unless forced.
        if (currentPage == page && forced == false)
        {
            return;
        }

        // Stored before the UI is shown, so a failed page still becomes the starting point for the
        // next step.
        currentPage = page;

        bool result = false;
        switch (page)
        {
            case Page.ResultView:
                result = matchResultUI.ActiveResultView(versusMgr);
                break;

            case Page.RewardPick:
                result = matchResultUI.ActiveRewardPick(versusMgr);
                break;

            case Page.RewardView:
                result = matchResultUI.ActiveRewardView(versusMgr);
                break;
        }

        // A page whose UI reports false (for example, RewardPick with no reward data) is skipped
        // by recursing in the direction of travel; failing at the very end goes through
        // OnNextPage's scene change.
        if (!result)
        {
            if (next == true)
            {
                OnNextPage();
            }
            else
            {
                OnPrevPage();
            }
        }
    }

    public void OnClickFriend(string name)
    {
        sceneProtocol.OnSend_R_FRIEND_REQUEST(name);        
    }

    public void OnClickGameRecord()
    {        
        Match.GameResult gameResult = versusMgr.matchDataMgr.gameResult;
        Match.TeamInfo homeTeam = versusMgr.matchDataMgr.teamMgr.homeTeam;
        Match.TeamInfo awayTeam = versusMgr.matchDataMgr.teamMgr.awayTeam;

        // The records are chosen by which side is the user's team and swapped when the home team
        // is not the user's, while the team names below are passed as away then home without any
        // swap.
        TeamRecord homeTeamRecord = !homeTeam.isUserTeam ? gameResult.awayTeamRecord : gameResult.homeTeamRecord;
        TeamRecord awayTeamRecord = !homeTeam.isUserTeam ? gameResult.homeTeamRecord : gameResult.awayTeamRecord;

        VersusMatchRecordBoxUI.Open(gameResult.gameSituation, homeTeamRecord, awayTeamRecord, awayTeam.teamName, homeTeam.teamName);
    }    

    public void OnPickItem()
    {
        // Setting the status as well as the flag keeps the pick page skipped if the scene is
        // entered again.
        isRewardPickEnd = true;
        matchResultUI.uiRewardPick.SetActiveButtonNext(true);
        versusMgr.OnStatus(Versus.eStatus.MatchResultEx);
    }

    public void OnClickPlayerGrow(int uID)
    {
        PlayerBase playerBase = Manage.Utility.FindPlayerCard(uID);
        // An unknown card id opens nothing.
        if (playerBase == null)
        {
            return;
        }

        PlayerDetailBoxUI.Open(playerBase, null, PlayerDetailBoxUI.Type.Defalut, 0, 0);
    }

    // 해당 씬 로드
    private void OnClickEquip(int uID)
    {
        AppScene.Load(SceneType.TeamManageScene,8);
    }

    private void OnClickPrice(int uID)
    {
        Auction.App.Utility.SearchPlayerOtherScene(uID);
    }

    private void OnClickSkill(int uID)
    {
        TeamManage.Utility.PlayerSkillChange(uID);
    }
}
