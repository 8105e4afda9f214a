using UnityEngine;

namespace Match
{
    /// <summary>
    /// The match server's pitch cycle: the match and count state it tells both clients, the batter
    /// and runners it puts on the field, and the pitch itself. Fields are read in the order the
    /// sends here write them.
    /// </summary>
    public partial class MatchProtocol
    {
        /// <summary>
        /// The whole match state: inning, both scores and the count.
        /// </summary>
        void Recv_E_MATCH_INFO(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_INFO);
            gameInfo.SetInning(reader.ReadByte());
            gameInfo.awayScore = reader.ReadInt32();
            gameInfo.homeScore = reader.ReadInt32();
            ReadBallCount(reader);
            gameInterface.OnRefreshScoreBoard();
        }

        /// <summary>
        /// The next batter steps in.
        /// </summary>
        void Recv_E_MATCH_BATTER_ADMISSION(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);
            gameMgr.SetGameState(StateType.BatterAdmission, true);
        }

        /// <summary>
        /// The runners on first, second and third: a player ID each, 0 for an empty base.
        /// </summary>
        void Recv_E_MATCH_RUNNER_INFO(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);
            int[] runnerIDs = new int[3];
            for (int i = 0; i < runnerIDs.Length; ++i)
                runnerIDs[i] = reader.ReadInt32();

            playerMgr.ClearRunner();
            for (int i = 0; i < runnerIDs.Length; ++i)
            {
                if (runnerIDs[i] > 0)
                    playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i, runnerIDs[i]);
            }
        }

        /// <summary>
        /// The host tells the server the count the next pitch starts from; bAI when an AI chose
        /// the pitch.
        /// </summary>
        public void OnSend_N_MATCH_BALL_COUNT(bool bAI)
        {
            Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT);
            writer.Serialize((byte)gameInfo.strikeCount);
            writer.Serialize((byte)gameInfo.ballCount);
            writer.Serialize((byte)gameInfo.outCount);
            writer.Serialize(bAI);
            writer.SendPacketAx();
        }

        void Recv_E_MATCH_BALL_COUNT(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT);
            ReadBallCount(reader);
            gameInterface.OnRefreshScoreBoard();
        }

        /// <summary> Strike, ball and out counts, a byte each. </summary>
        void ReadBallCount(PacketRead reader)
        {
            gameInfo.SetStrikeCount(reader.ReadByte());
            gameInfo.SetBallCount(reader.ReadByte());
            gameInfo.SetOutCount(reader.ReadByte());
        }

        /// <summary>
        /// Both sides get ready for the pitch.
        /// </summary>
        void Recv_E_MATCH_PREPARE2THROW(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW);
            gameMgr.SetGameState(StateType.ThrowWait, true);
        }

        /// <summary>
        /// The pitcher's side has chosen its pitch: the pitch ID, its release and speed, and where
        /// it is aimed.
        /// </summary>
        public void OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE()
        {
            if (!isDefenseControl) return;

            Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);
            writer.Serialize(gameInfo.pitchID);
            writer.Serialize((byte)gameInfo.pitchRelease);
            writer.Serialize(gameInfo.releaseRate);
            writer.Serialize(gameInfo.ballSpeed);
            writer.Serialize(gameInfo.ballMovement);
            writer.Serialize(gameInfo.pitchPos.x);
            writer.Serialize(gameInfo.pitchPos.y);
            writer.Serialize(gameInfo.pitchIndicatorPos.x);
            writer.Serialize(gameInfo.pitchIndicatorPos.y);
            writer.Serialize(gameInfo.pitchIndicatorPos.z);
            writer.SendPacketAx();
        }

        /// <summary>
        /// The batter's side is ready: whether it swings or bunts.
        /// </summary>
        public void OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE()
        {
            if (!isAttackControl) return;

            Debug.Log("[N] " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);
            writer.Serialize(gameInfo.aiSwing);
            writer.Serialize(gameInfo.aiBunt);
            writer.Serialize((byte)gameInfo.buntType);
            writer.SendPacketAx();
        }

        /// <summary>
        /// The pitcher is ready: the pitch starts.
        /// </summary>
        void Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE);
            gameMgr.SetGameState(StateType.ThrowStart, true);
        }

        /// <summary>
        /// The pitch as the pitcher's side sent it (the layout of the pitcher-complete send).
        /// </summary>
        void Recv_E_MATCH_THROW(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_THROW);
            gameInfo.pitchID = reader.ReadInt32();
            gameInfo.pitchRelease = (PitchRelease)reader.ReadByte();
            gameInfo.releaseRate = reader.ReadFloat();
            gameInfo.ballSpeed = reader.ReadFloat();
            gameInfo.ballMovement = reader.ReadInt32();
            float pitchX = reader.ReadFloat();
            float pitchY = reader.ReadFloat();
            gameInfo.pitchPos = new Vector2(pitchX, pitchY);
            float indicatorX = reader.ReadFloat();
            float indicatorY = reader.ReadFloat();
            float indicatorZ = reader.ReadFloat();
            gameInfo.pitchIndicatorPos = new Vector3(indicatorX, indicatorY, indicatorZ);
            gameMgr.SetGameState(StateType.Throw, true);
        }

        /// <summary>
        /// The batter squares to bunt (true) or pulls back (false), with the bunt type.
        /// </summary>
        void Recv_E_MATCH_BUNT(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_BUNT);
            bool bunt = reader.ReadBoolean();
            gameInfo.buntType = (BuntType)reader.ReadByte();
            gameInfo.isBuntReady = bunt;
            if (bunt)
            {
                gameMgr.OnBunt();
                gameInterface.OnPressBunt(gameInfo.buntType);
            }
            else
            {
                gameInterface.OnReleaseBunt(gameInfo.buntType, true);
            }
        }

        /// <summary>
        /// The pitch is over with no ball in play.
        /// </summary>
        void Recv_E_MATCH_THROWEND(PacketRead reader)
        {
            Debug.Log("[E] " + PROTOCOL_TYPE_AX.E_MATCH_THROWEND);
            gameInfo.isAttackThrowEnd = true;
            gameMgr.SetGameState(StateType.ThrowEnd, true);
        }
    }
}
