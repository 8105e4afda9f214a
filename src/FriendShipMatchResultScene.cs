/// <summary>
/// Drives the friendly-match result screen as a three-step pager over result view, reward pick and
/// reward view. Enter wires the result UI's panel callbacks to this scene, then forces the first
/// page. OnNextPage and OnPrevPage step through the Page order, and OnChangePage asks the UI to
/// show each page, moving on in the same direction when a page cannot be shown. The isRewardPick
/// flag is seeded from the manager's status and set when an item is picked, and it makes both
/// directions skip the pick page. Stepping past the last page resets the versus status and loads
/// the main menu.
/// </summary>
public class FriendShipMatchResultScene : VersusSubScene
{
    FriendShipMatchResultSceneUI   matchResultUI;

    bool    isRewardPick;

    public FriendShipMatchResultScene( VersusScene root ) : base( root, Type.FriendShipResult )
    {
    }

    public enum Page
    {
        None = -1,

        ResultView,
        RewardPick,
        RewardView,

        Max,
    }

    /// <summary>
    /// Starts at Max, a bound that OnChangePage never shows; Enter forces the first page anyway.
    /// </summary>
    Page            currPage = Page.Max;
    public Page     resultPage { get { return currPage; } }

    ////////////////////////////////////////////////

    public override void Enter()
    {
        base.Enter();

        // Apply Resc
        matchResultUI = sceneUI.ActiveFriendResultUI();

        if ( matchResultUI != null )
        {
            matchResultUI.uiRewardPick.onPickItem   = OnPickItem;

            matchResultUI.uiResultView.onClickNext          = OnNextPage;
            matchResultUI.uiResultView.onClickSomething     = OnClickSomething;
            matchResultUI.uiResultView.onClickGameRecord    = OnClickGameRecord;

            matchResultUI.uiRewardPick.onClickNext          = OnNextPage;

            matchResultUI.uiRewardView.onClickNext          = OnNextPage;
        }

        MainTopUI.SetTopRightGroup( false );

        // OnPickItem sets this status, so a scene entered with it treats the reward as already
        // picked and skips the pick page.
        bool    isFriendlyResultEx = (versusMgr.status == Versus.eStatus.FriendlyResultEx);

        isRewardPick = isFriendlyResultEx;

        // Forced so the result page is rebuilt even if currPage already holds ResultView.
        OnChangePage( Page.ResultView, true );

        MainBottomUI.Active( MainBottomUI.Type.Default );

        MainBottomUI.SetBtnLock( true );

        AppSound.StopBGMSound();
        AppSound.PlayRandomBGM();
    }

    public override void Exit()
    {
        // The reference is dropped before the UI is deactivated, and base.Exit runs only after the
        // bottom buttons are unlocked and the top bar is restored.
        matchResultUI = null;

        sceneUI.InactiveFriendResultUI();

        MainBottomUI.SetBtnLock( false );

        MainTopUI.SetTopRightGroup( true );
        MainTopUI.RefreshMyMoney();

        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );

        OnPrevPage();

        // Returns true on every back press, including on the first page where OnPrevPage only
        // shows a message.
        return true;
    }

    public void OnPrevPage()
    {
        Page    prevPage = currPage - 1;

        // Example: from RewardView with isRewardPick set, RewardView - 1 gives RewardPick, which
        // is skipped to ResultView.
        if ( prevPage == Page.RewardPick && isRewardPick ) prevPage--;

        ////////////////////////////////////////////////

        if ( prevPage == Page.None )
        {
            // Stepping back from ResultView gives None, so the page stays put and a timed message
            // is shown instead.
            MessageUI.Active( 910978, 3.0f, true, false );
            return;
        }

        ////////////////////////////////////////////////

        OnChangePage( prevPage, false, false );
    }

    public void OnNextPage()
    {
        Page    nextPage = currPage + 1;

        // After a pick, ResultView + 1 skips RewardPick and lands on RewardView.
        if ( nextPage == Page.RewardPick && isRewardPick ) nextPage++;

        if ( nextPage == Page.Max )
        {
            // Past RewardView the pager ends, and the versus status is reset to None before the
            // main menu loads.
            versusMgr.OnStatus( Versus.eStatus.None );

            AppScene.Load( SceneType.MainMenuScene );
            return;
        }

        OnChangePage( nextPage );
    }

    ////////////////////////////////////////////////

    void OnChangePage( Page page, bool forced = false, bool next = true )
    {
        // Unforced requests for the page already shown are ignored.
        if ( currPage == page && forced == false ) return;

        // currPage is set before the UI call so that, on failure, OnNextPage or OnPrevPage steps
        // on from the failed page. The recursion ends because each step moves toward Max or None.
        currPage = page;

        ////////////////////////////////////////////////

        bool    isValid = false;

        switch ( page )
        {
            case Page.ResultView :
              { isValid = matchResultUI.ActiveResultView( versusMgr ); }
                break;

            case Page.RewardPick :
              { isValid = matchResultUI.ActiveRewardPick( versusMgr ); }
                break;

            case Page.RewardView :
              { isValid = matchResultUI.ActiveRewardView( versusMgr ); }
                break;

            // None and Max are bounds, not pages, so nothing is shown.
            default : 
                return;
        }

        // A page the UI cannot show, such as RewardPick with no reward, is passed over in the
        // direction of travel: next from RewardPick goes to RewardView, and back goes to
        // ResultView.
        if ( isValid == false )
        {
            if ( next ) OnNextPage();
            else        OnPrevPage();
        }
    }

    ////////////////////////////////////////////////

    void OnClickSomething()
    {
    }

    ////////////////////////////////////////////////

    void OnClickGameRecord()
    {
        var gameResult = versusMgr.matchDataMgr.gameResult;
        var teamMgr = versusMgr.matchDataMgr.teamMgr;

        TeamRecord  myRec, tmRec;

        // myRec is the user's team record and tmRec the opponent's, chosen by which side is the
        // user team.
        if ( teamMgr.homeTeam.isUserTeam )  { myRec = gameResult.homeTeamRecord;    tmRec = gameResult.awayTeamRecord; }
        else                                { myRec = gameResult.awayTeamRecord;    tmRec = gameResult.homeTeamRecord; }

        var ui = VersusMatchRecordBoxUI.Open( gameResult.gameSituation, myRec, tmRec,
                                              teamMgr.awayTeam.teamName,
                                              teamMgr.homeTeam.teamName );
    }

    ////////////////////////////////////////////////

    void OnPickItem()
    {
        // Marks the pick as done so both directions skip RewardPick from now on. It also shows the
        // Next button that the pick page hid in Apply and records the state in the versus status.
        isRewardPick = true;

        matchResultUI.uiRewardPick.SetActiveButtonNext( true );

        versusMgr.OnStatus( Versus.eStatus.FriendlyResultEx );
    }

    ////////////////////////////////////////////////

    void OnClickPlayerGrow( int uID )
    {
        var card = Manage.Utility.FindPlayerCard( uID );
        // Nothing opens for an unknown uID.
        if ( card == null ) return;

        var ui = PlayerDetailBoxUI.Open( card, null );
    }

    void OnClickEquip( int uID )
    {
        AppScene.Load( SceneType.TeamManageScene, 8 );
    }

    void OnClickPrice( int uID )
    {
        Auction.App.Utility.SearchPlayerOtherScene( uID );
    }

    void OnClickSkill( int uID )
    {
        Manage.App.PlayerSkill.OnPlayerSkillChange( uID );
    }
}
