/*
 * Runs a networked match on a client that only watches, without taking control. Each per-state
 * update hook waits on the shared timer. Only the main client then sends the next match status or
 * pause message through the match protocol. A hook that sends clears timer.Active first, so the
 * message goes out once per activation of the timer. Non-main clients still run local effects,
 * such as choosing the pitch type and playing the throw-end direction.
 */
using UnityEngine;
using DG.Tweening;
namespace Match
{
    public class NetViewPlayModule : NetPlayModule
    {
        public NetViewPlayModule() { }

        /// <summary>
        /// Reads Instance.matchProtocol on every access instead of caching it.
        /// </summary>
        MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }
        public override bool Initialize()
        {
            // A status of exactly MatchStatus.Max reports Loading and shows the pre-game wait
            // camera. Any other status reports View and gives both teams AI control.
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Loading);
                gameCamera.ActiveCamera(CameraType.GameStart_Wait_01);
            }
            else 
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
                gameMgr.awayTeam.controlType = ControlType.AI;
                gameMgr.homeTeam.controlType = ControlType.AI;
            }

            return true;
        }

        public override void Destroy()
        {

        }
        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetworkView;
        }

        protected override void OnUpdateDefenseLineupInfo()
        {
            // The main client waits more than 5 seconds of timer time, then sends IntroComplete.
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    if (timer.Time > 5f)
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                    }
                }
            }
        }
        protected override void OnUpdatePlayerStatusView()
        {
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    // The wait limit comes from GameCommonTBL, and the timer must exceed it, not
                    // merely equal it.
                    if (GameCommonTBL.GetData(GameCommonData.PVP_Information_Limit_Time) < timer.Time)
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                    }
                }
            }
        }

        protected override void OnUpdatePitchAndSteal()
        {
            // Only the main client clears the timer and rolls the pitch ID from the defending
            // pitcher. Every client with an active timer still selects the pitch type and moves to
            // ThrowWait.
            if (timer.Active == true)
            {
                if (gameInfo.mainClient)
                {
                    timer.Active = false;
                    gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
                }
                gameMgr.OnSelectPitchType();
                gameMgr.SetGameState(StateType.ThrowWait);
            }
        }
        protected override void OnUpdateThrowEnd()
        {
            // The direction runs once, 0.3 seconds in, on every client, because the flag is
            // cleared. Separately, the main client ends the play after 1 second.
            if (throwEndDirection)
            {
                if (timer.Time > 0.3f)
                {
                    throwEndDirection = false;
                    gameMgr.OnDirectionSO();
                }
            }
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    if (timer.Time > 1f)
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    }
                }
            }
        }
        protected override void OnUpdateTurnEnd()
        {
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    if (timer.Time > 1f)
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
                    }
                }
            }
        }

        protected override void OnUpdateControl()
        {
            // While turn end is not enabled, the timer is held at zero. The 2-second wait
            // therefore counts from when IsEnabledTurnEnd first returns true. After that, the main
            // client sends InPlayEnd and switches to ControlEnd.
            if (IsEnabledTurnEnd())
            {
                if (timer.Time > 2f)
                {
                    if (gameInfo.mainClient)
                    {
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                        gameMgr.SetGameState(StateType.ControlEnd);
                    }
                }
            }
            else
            {
                timer.Time = 0f;
            }
        }

        protected override void OnUpdateHomeRun()
        {
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    // homerunTime replaces a fixed delay here, so the replay length sets when
                    // InPlayEnd is sent.
                    if (timer.Time > homerunTime)
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    }
                }
            }
        }

        protected override void OnUpdateScore()
        {
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    if (timer.Time > 2f)
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
                    }
                }
            }
        }

        protected override void OnUpdateChangeInningEnd()
        {
            // There is no delay: the main client sends ChangeInningComplete on the first update
            // with an active timer.
            if (timer.Active)
            {
                if (gameInfo.mainClient)
                {
                    timer.Active = false;
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
                }
            }
        }

        protected override void OnUpdateChangePlayer()
        {
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    if (timer.Time > 3f)
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                    }
                }
            }
        }

        protected override void OnUpdatePause()
        {
            // changePlayerTime is the time left, which every client updates. For example, a limit
            // of 30 and a timer of 12.5 give 17.5. The value turns negative once the timer passes
            // the limit.
            float time = GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime);
            gameInfo.changePlayerTime = time - timer.Time;
            if (gameInfo.mainClient)
            {
                if (timer.Active)
                {
                    // The check uses >= here, unlike the other hooks. When the main client reaches
                    // the limit, it sends a pause message with false.
                    if (timer.Time >= GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime))
                    {
                        timer.Active = false;
                        matchProtocol.OnSend_N_MATCH_PAUSE(false);
                    }
                }
            }
        }
    }
}
