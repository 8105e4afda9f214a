/*
 * Fills the friendly-match result page from the versus manager's team and game-result data, and
 * forwards its button clicks to callbacks that the scene assigns. Each result group is filled only
 * when it is valid, so a prefab that lacks a group simply leaves it out.
 */
using UnityEngine;

public class FriendShipMatchResultViewUI : MatchResultGroupUI
{
    [SerializeField]   Unit.StringUIs    stringUIs;

    public override void Init()
    {
        base.Init();
        {
            // Sets fixed text entries on the page's labels, addressed by index.
            Unit.StringUIs.SetLabel( stringUIs, 0, 0 );
            Unit.StringUIs.SetLabel( stringUIs, 1, 910902 );
            Unit.StringUIs.SetLabel( stringUIs, 2, 900081 );
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public System.Action    onClickSomething    { get; set; }
    public System.Action    onClickGameRecord   { get; set; }
    public System.Action    onClickNext         { get; set; }

    public void Apply( VersusManager versusMgr )
    {
        var teamMgr = versusMgr.matchDataMgr.teamMgr;
        var awayTeam = teamMgr.awayTeam;
        var homeTeam = teamMgr.homeTeam;

        var gameResult = versusMgr.matchDataMgr.gameResult;

        // RecordBoard
        if ( groupResultBoard.isValid ) groupResultBoard.uiObject.Apply( awayTeam, homeTeam, gameResult.gameScore );

        // PitcherRecord
        if ( groupPitcherRec.isValid ) groupPitcherRec.uiObject.Apply( gameResult, homeTeam.isUserTeam );

        // EntryRecord
        if ( groupMyTeamRec.isValid )
        {
            // Shows the user's own team record, chosen by whether the user is the home team.
            groupMyTeamRec.uiObject.Apply( 913024, homeTeam.isUserTeam ? gameResult.homeTeamRecord : gameResult.awayTeamRecord );
        }

        // ScoreBoard        
        if ( groupScoreBoard.isValid ) groupScoreBoard.uiObject.Apply( awayTeam, homeTeam, gameResult.gameScore );
    }

    public void OnClickSomething()
    {
        // A click does nothing while no callback is assigned, and the same holds for the other two
        // buttons.
        if ( onClickSomething != null )
        {
            onClickSomething();
        }
    }

    public void OnClickGameRecord()
    {
        if ( onClickGameRecord != null )
        {
            onClickGameRecord();
        }
    }

    public void OnClickNext()
    {
        if ( onClickNext != null )
        {
            onClickNext();
        }
    }
}
