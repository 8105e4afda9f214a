/*
 * Shows the score board and the ball, strike and out counts during play, reading the live game
 * from Match.Instance. Init registers Refresh with the game interface under the score key and then
 * draws the full board. Later reports refresh the scores and counts. As a game state listener, it
 * turns itself on for pitching, batting and fielding states. On entering such a state, it
 * repositions the board once before refreshing.
 */
using UnityEngine;

public class GameSimulScoreBoardUI : UIBase, Match.IGameStateUI {
    [SerializeField]
    MatchScoreBoardUI   match_ScoreBoardUI    = null;
    [SerializeField]
    GameInningInfoUI    game_InningInfoUI     = null;

    /// <summary>
    /// Starts true so the first Apply or Refresh resets the board position. OnEnter sets it again,
    /// so each activation returns the board once.
    /// </summary>
    bool                isRepositionNow       = true;

    // The game interface key under which score changes are reported.
    const string        uiHashScore           = "OnRefreshScoreBoard";


    Match.GameManager   gameMgr { get { return Match.Instance.gameMgr; } }
    Match.GameInfo      gameInfo { get { return gameMgr.gameInfo; } }
    Match.GameScore     gameScore { get { return gameInfo.gameScore; } }
    Match.Team          awayTeam { get { return gameMgr.awayTeam; } }
    Match.Team          homeTeam { get { return gameMgr.homeTeam; } }

    
    // Public Methods.
    public override void Init() {

        base.Init();

        gameMgr.gameInterface.AttachDelegate( uiHashScore, Refresh );

        if( match_ScoreBoardUI != null ) {
            match_ScoreBoardUI.isViewRepos = false;
        }
        game_InningInfoUI.Apply( gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount );

        Apply();
    }

    public void Apply() {
        if( match_ScoreBoardUI != null ) {
            if( isRepositionNow ) {
                Reposition();
                isRepositionNow = false;
            }
            match_ScoreBoardUI.Apply( awayTeam.teamInfo, homeTeam.teamInfo, gameScore );
        }
    }

    /// <summary>
    /// Updates balls and strikes but not outs. Outs change only through the args overload and the
    /// TurnEnd state.
    /// </summary>
    public void Refresh() {
        if( match_ScoreBoardUI != null ) {
            if( isRepositionNow ) {
                Reposition();
                isRepositionNow = false;
            }
            match_ScoreBoardUI.RefreshScore( gameScore );
        }
        if( game_InningInfoUI != null ) {
            game_InningInfoUI.ApplyBallsStrikes( gameInfo.ballCount, gameInfo.strikeCount );
        }
    }
    public void Refresh( object[] args ) {
        Refresh();
        game_InningInfoUI.ApplyOuts( gameInfo.outCount );
    }

    public void Reposition() {
        if( match_ScoreBoardUI != null ) {
            match_ScoreBoardUI.ResetPosition();
            match_ScoreBoardUI.SetDrag( 1.0f, 1.0f );
        }
    }


    // Implement Methods. (Match.IGameStateUI)
    public void OnEnter( Match.StateType state ) {
        SetActive( state );

        // isActive reflects the visibility just set by SetActive, so hidden states skip the
        // refresh.
        if( isActive ) {
            isRepositionNow = true;
            Refresh();
        }
    }
    public void OnUpdate( Match.StateType state ) {
    }
    public void OnExit( Match.StateType state ) {
    }

    /// <summary>
    /// States outside the listed ones hide the board. TurnEnd keeps the current visibility and
    /// updates only outs, so the balls and strikes from the last pitch stay shown.
    /// </summary>
    public void SetActive( Match.StateType state ) {
        bool    bActive = false; 
        switch( state ) {
        case Match.StateType.PitcherAdmission :
        case Match.StateType.BatterAdmission :
        case Match.StateType.PitchAndSteal :
        case Match.StateType.ThrowWait :
        case Match.StateType.ThrowStart :
        case Match.StateType.Throw :
        case Match.StateType.Hit :
        case Match.StateType.ThrowEnd :
        case Match.StateType.Hold :
        case Match.StateType.Control :
        case Match.StateType.ControlEnd :
        case Match.StateType.ChangePlayer :
            bActive = true;
            game_InningInfoUI.ApplyBallsStrikes( gameInfo.ballCount, gameInfo.strikeCount );
            break;
        case Match.StateType.TurnEnd :
            bActive = isActive;
            game_InningInfoUI.ApplyOuts( gameInfo.outCount );
            break;
        }

        SetActive( bActive );
    }
}
