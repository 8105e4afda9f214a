/*
 * Keeps the relay score board and the ball, strike and out display in step with the game's state
 * changes. Init and Apply fill the board from both teams' info and the score, while Refresh
 * updates only the scores and counts. The isRepositionNow flag makes the board reset its position
 * and drag once after the first fill, and again after each ChangeInningEnd. OnEnter and OnExit
 * redraw or clear the counts at specific state boundaries, and SetActive(state) decides
 * visibility.
 */
using UnityEngine;
using Match;

public class GameRelayScoreBoardUI : UIBase, IGameStateUI
{
    [SerializeField]
    MatchScoreBoardUI match_ScoreBoardUI;

    [SerializeField]
    GameInningInfoUI game_InningInfoUI;

    GameManager gameMgr { get { return Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    GameScore gameScore { get { return gameInfo.gameScore; } }
    Team awayTeam { get { return gameMgr.awayTeam; } }
    Team homeTeam { get { return gameMgr.homeTeam; } }

    /// <summary>
    /// Starts true, so the first Apply or Refresh repositions the board. ChangeInningEnd sets it
    /// again, which makes the next Apply or Refresh reposition.
    /// </summary>
    bool isRepositionNow = true;

    public override void Init()
    {
        base.Init();

        if (match_ScoreBoardUI != null)
        {
            Apply();
            // Set after Apply, so its first reposition has already run.
            match_ScoreBoardUI.isViewRepos = false;
        }

        if (game_InningInfoUI != null)
        {
            game_InningInfoUI.Apply(gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
        }
    }

    public void Apply()
    {
        if (match_ScoreBoardUI != null)
        {
            match_ScoreBoardUI.Apply(awayTeam.teamInfo, homeTeam.teamInfo, gameScore);

            if (isRepositionNow)
            {
                Reposition();
                isRepositionNow = false;
            }
        }
    }

    public void Refresh()
    {
        if (match_ScoreBoardUI != null)
        {
            match_ScoreBoardUI.RefreshScore(gameScore);

            if (isRepositionNow)
            {
                Reposition();
                isRepositionNow = false;
            }
        }

        if (game_InningInfoUI != null)
        {
            game_InningInfoUI.Apply(gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
        }
    }

    public void Reposition()
    {
        if (match_ScoreBoardUI != null)
        {
            match_ScoreBoardUI.ResetPosition();
            match_ScoreBoardUI.SetDrag(1f, 1f);
        }
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);

        // On TurnEnd only balls and strikes are redrawn; the out display is left as it was.
        if (state == StateType.TurnEnd)
        {
            if (game_InningInfoUI != null)
            {
                game_InningInfoUI.ApplyBallsStrikes(gameInfo.ballCount, gameInfo.strikeCount);
            }
        }
        else if (state == StateType.ChangeInningEnd)
        {
            // Refresh runs before the flag is set, so this Refresh repositions only if a
            // reposition was already pending. A fresh one is queued for the next update.
            Refresh();
            isRepositionNow = true;
        }
    }

    public void OnUpdate(StateType state)
    {

    }

    public void OnExit(StateType state)
    {
        if (state == StateType.Score)
        {
            if (match_ScoreBoardUI != null)
            {
                // The score is redrawn when leaving Score, not when entering it.
                match_ScoreBoardUI.RefreshScore(gameScore);
            }
        }
        else if (state == StateType.ChangeInningEnd)
        {
            if (game_InningInfoUI != null)
            {
                // Leaving ChangeInningEnd clears all three counts for the new half inning.
                game_InningInfoUI.Apply(0, 0, 0);
            }
        }
        else if (state == StateType.TurnEnd)
        {
            if (game_InningInfoUI != null)
            {
                // Leaving TurnEnd clears balls and strikes but keeps the current out count.
                game_InningInfoUI.Apply(0, 0, gameInfo.outCount);
            }
        }
    }

    public void SetActive(StateType state)
    {
        bool isActive = false;

        switch (state)
        {
            case StateType.PitcherAdmission:
            case StateType.BatterAdmission:
            case StateType.PitchAndSteal:
                isActive = true;
                break;

            case StateType.Score:
            case StateType.ChangePlayer:
                isActive = true;
                break;

            // TurnEnd keeps whatever visibility the board already had. Any state not listed here
            // hides the board.
            case StateType.TurnEnd:
                isActive = this.isActive;
                break;
        }

        SetActive(isActive);
    }
}
