/*
 * Runs a networked match as an AI-versus-AI relay simulation. Initialize creates the relay
 * simulator, hands both teams to AI control, marks this client as main, and resets camera, speed
 * and team state. The turn-end, inning-change and game-end overrides then advance the batting
 * order and send the matching protocol messages. Destroy clears the main-client flag that
 * Initialize set.
 */
using UnityEngine;

namespace Match
{
    public class NetRelayPlayModule : RelayPlayModule
    {
        public NetRelayPlayModule() { }

        /// <summary>
        /// Looked up through Instance on every access rather than stored.
        /// </summary>
        MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

        public override bool Initialize()
        {
            Instance.Create_RelaySimulator();
            {
                relaySimulator.ResetTurnCount();

                gameMgr.awayTeam.controlType = ControlType.AI;
                gameMgr.homeTeam.controlType = ControlType.AI;
                gameInfo.mainClient = true;
                turnResult = SimulationTurnResult._NONE;

                // Only Ready moves on to MatchInfo; any other state is left unchanged.
                if (gameMgr.GetGameState() == StateType.Ready)
                    gameMgr.SetGameState(StateType.MatchInfo, false);

                gameCamera.SetLock(false);
                gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera, false, null);
                gameInfo.simulaionSpeed = GameSetting.simulGameSpeed;

                // In this class GetModuleType returns NetworkAI, so this branch selects the Versus
                // simulation type.
                if (GetModuleType() == PlayModuleType.NetworkAI)
                    AISimulationDataTBL.SetSimulType(AISimulationType.Versus);

                SetActive_Judge(false);
                SetActive_Runner(false);

                gameMgr.attackTeam.ClearPlayer();
                gameMgr.defenseTeam.ClearPlayer();

                gameInterface.RefreshPlayerStatus();
            }
            return true;
        }

        public override void Destroy()
        {
            gameInfo.mainClient = false;
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetworkAI;
        }

        protected override void OnEnterTurnEnd()
        {
            SimulationTurnResult result = turnResult;
            // Only these three results bring up the next batter; any other result keeps the
            // current batter before the turn-end message goes out.
            if (result == SimulationTurnResult._NEXT_BATTER ||
                result == SimulationTurnResult._SCORE ||
                result == SimulationTurnResult._INNING_CHANGE)
            {
                attackTeam.IncBattingOrder();
                relaySimulator.InitBatter();
            }
            matchProtocol.OnSend_N_VERSUS_INGAME_TURNEND();
        }

        protected override void OnEnterChangeInningEnd()
        {
            matchProtocol.OnSend_R_VERSUS_INGAME_INNING_CHANGE();
        }

        protected override void OnEnterGameEnd()
        {
            relaySimulator.GameFinish();
            // After the simulator finishes the game, the same turn-end message as a normal turn is
            // sent.
            matchProtocol.OnSend_N_VERSUS_INGAME_TURNEND();
        }
    }
}
