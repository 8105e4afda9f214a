/// <summary>
/// Holds the title bar and the three page panels of the friendly-match result screen in slots
/// indexed by the UI enum, all built hidden in Init. Each Active method hides every panel, shows
/// the title for its page, then shows and fills one page and returns whether it could; the scene
/// skips a page that returns false. The title's result is ignored, so a missing title never fails a
/// page.
/// </summary>
public class FriendShipMatchResultSceneUI : UIManager
{
    public enum UI
    {
        MatchTitle,
        ResultView,
        RewardPick,
        RewardView,

        Max
    }

    public FriendShipMatchTitleUI       uiMatchTitle       { get; set; }
    public FriendShipMatchResultViewUI  uiResultView       { get; set; }
    public FriendShipMatchRewardPickUI  uiRewardPick       { get; set; }
    public FriendShipMatchRewardViewUI  uiRewardView       { get; set; }

    public override void Init()
    {
        // Reserves one slot per UI entry, with Max as the count, so a new panel needs an enum
        // value placed before Max.
        NewBases( (int)UI.Max );
        {
            uiMatchTitle       = Active<FriendShipMatchTitleUI>     ( (int)UI.MatchTitle, new UIResc( "UIs/MatchResultShipSceneUI/TitleFriendUI" ) );
            uiResultView       = Active<FriendShipMatchResultViewUI>( (int)UI.ResultView, new UIResc( "UIs/MatchResultShipSceneUI/ResultFriendView" ) );
            uiRewardPick       = Active<FriendShipMatchRewardPickUI>( (int)UI.RewardPick, new UIResc( "UIs/MatchResultShipSceneUI/RewardPickFriendship" ) );
            uiRewardView       = Active<FriendShipMatchRewardViewUI>( (int)UI.RewardView, new UIResc( "UIs/MatchResultShipSceneUI/RewardView" ) );
        }
        // All panels start hidden, and only the Active methods show them.
        SetActiveAll( false );
    }

    public override void Clear()
    {
        base.Clear();
    }

    public bool ActiveTopTitle( VersusManager versusMgr, UI type )
    {
        if ( uiMatchTitle != null )
        {
            uiMatchTitle.SetActive( true );

            uiMatchTitle.Apply( versusMgr, type );
            return true;
        }
        return false;
    }

    public bool ActiveResultView( VersusManager versusMgr )
    {
        SetActiveAll( false );

        ActiveTopTitle( versusMgr, UI.ResultView );

        if ( uiResultView != null )
        {
            uiResultView.SetActive( true );

            uiResultView.Apply( versusMgr );

            return true;
        }
        return false;
    }

    public bool ActiveRewardPick( VersusManager versusMgr )
    {
        SetActiveAll( false );

        ActiveTopTitle( versusMgr, UI.RewardPick );

        Match.GameReward    reward = versusMgr.matchDataMgr.gameReward;

        // Without reward data there is no pick page, and returning false makes the scene skip past
        // it.
        if ( reward == null ) return false;

        if ( uiRewardPick != null )
        {
            // The panel is shown only after Apply succeeds, so a failed fill leaves it hidden. The
            // other pages are shown before they are filled.
            if ( uiRewardPick.Apply( reward ) )
            {
                uiRewardPick.SetActive( true );
                return true;
            }
        }
        return false;
    }

    public bool ActiveRewardView( VersusManager versusMgr )
    {
        SetActiveAll( false );

        ActiveTopTitle( versusMgr, UI.RewardView );

        if ( uiRewardView != null )
        {
            uiRewardView.SetActive( true );

            uiRewardView.Apply( versusMgr );

            return true;
        }
        return false;
    }
}
