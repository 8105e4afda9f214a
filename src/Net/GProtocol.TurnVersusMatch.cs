/*
 * Builds and parses the turn-versus match messages: player substitutions, the hold condition, the
 * turn-end record dump, inning end with its rewards, save, and push. Request senders (R_) take a
 * Packet lock on their protocol and show WaitingUI; the lock is released either on a failed send
 * or when the matching A_ reply handler runs, so a second request of the same type returns
 * Result.Locked in between. Notify senders (N_) neither lock nor touch WaitingUI. Every writer and
 * reader depends on field order and width exactly as written, so changing one message means
 * changing its counterpart on the other end too.
 */
namespace Net
{
    using Manage;
    using Match;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using TurnVersus;
    using static UI;
    using UnityEngine.SceneManagement;
    using Utility = Manage.Utility;


    public static partial class GProtocol
    {
        /// <summary>
        /// Payload is a team byte, a count byte, then an outgoing and incoming player ID pair per
        /// change. The count is narrowed to a byte, so the list has to stay below 256 entries for
        /// the count to match the pairs that follow.
        /// </summary>
        static public Result OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE( bool isAway, List<Match.ChangeData> changeList )
        {
            PacketWriter packetWriter;
            int i;

            if ( Packet.Lock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE ) )
            {
                WaitingUI.Active(true);

                packetWriter = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE );
                // isAway selects MATCH_TEAM.AWAY; false selects HOME.
                packetWriter.Serialize( ( isAway ? (byte)MATCH_TEAM.AWAY : (byte)MATCH_TEAM.HOME ) );
                packetWriter.Serialize( (byte)changeList.Count );
                for ( i = 0; i < changeList.Count; i++ )
                {
                    packetWriter.Serialize( changeList[i].outPlayerID );
                    packetWriter.Serialize( changeList[i].inPlayerID );
                }

                // Releasing the lock on a failed send lets the caller retry instead of getting
                // Result.Locked forever.
                if ( packetWriter.SendPacketEx() == false )
                {
                    UnityEngine.Debug.LogError( "R_TURNVERSUS_MATCH_PLAYER_CHANGE Send error" );
                    Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE );
                    return Result.Failed;
                }

                return Result.OK;
            }

            return Result.Locked;
        }

        /// <summary>
        /// Reply to the player change: header of error, team and change count, then one ID pair per
        /// change, applied to the game and followed by a switch to the ChangePlayer state.
        /// </summary>
        static public Result OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE( PacketRead reader, GameManager gameMgr, out FieldType teamType )
        {
            int i, ori, cur;
            byte errCode, typeCnt;
            int[] lineup = new int[3];

            // Unlocking before parsing frees the protocol even when the reply carries an error
            // code.
            Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE );
            WaitingUI.Active(false);


            teamType = FieldType.Max;

            errCode = reader.ReadByte();
            // The team is read before the error check, so the out parameter holds the server's
            // value even on an error result.
            teamType = (FieldType)reader.ReadByte();
            typeCnt = reader.ReadByte();

            if ( errCode != 0 )
            {
                return new Result( errCode );
            }

            // Snapshot of the runner IDs on first, second and third base, taken before
            // ChangePlayer runs; an empty base keeps 0, and if IsEmptyRunner is true all three
            // stay 0.
            Player player = null;
            if ( gameMgr.playerMgr.IsEmptyRunner() == false )
            {
                for ( i = 0; i < 3; i++ )
                {
                    player = gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.RUNNER01_BASE + i );
                    if ( player != null )
                    {
                        lineup[i] = player.playerID;
                    }
                }
            }

            // typeCnt is a byte, so at most 255 pairs are read and the capacity matches the loop
            // exactly.
            List<ChangeData> change = new List<ChangeData>( typeCnt );

            for ( i = 0; i < typeCnt; i++ )
            {
                ori = reader.ReadInt32();
                cur = reader.ReadInt32();

                change.Add( new ChangeData( ori, cur ) );
            }

            // ChangePlayer receives the substitutions together with the pre-change runner
            // snapshot, and only then is the state switched.
            gameMgr.ChangePlayer( teamType, change, lineup );
            gameMgr.SetGameState( StateType.ChangePlayer, true );

            // errCode is 0 on this path, so this is a success result.
            return new Result( errCode );
        }

        /// <summary>
        /// Sends the chosen team's holdCondition from the game recorder as two bytes: the FieldType
        /// and the condition narrowed to a byte.
        /// </summary>
        static public Result OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION ( bool isAway, GameManager gameMgr )
        {
            PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.N_TURNVERSUS_MATCH_HOLD_CONDITION );
            FieldType team;
            int condition;


            if ( isAway == true )
            {
                team = FieldType.Away;
                condition = gameMgr.gameRecorder.awayTeam.holdCondition;
            }
            else
            {
                team = FieldType.Home;
                condition = gameMgr.gameRecorder.homeTeam.holdCondition;
            }

            packetWriter.Serialize( (byte)team );
            packetWriter.Serialize( (byte)condition );

            if ( packetWriter.SendPacketEx() == false )
            {
                UnityEngine.Debug.LogError( "[OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION] error" );
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Serializes the whole turn from the GameKeeper and, only on a successful send, logs its
        /// situations and resets it.
        /// </summary>
        static public Result OnSend_N_TURNVERSUS_MATCH_TURN_END( GameKeeper gKeeper )
        {
            PacketWriter packetWriter;
            if ( gKeeper == null )
            {
                UnityEngine.Debug.LogError( "[OnSend_N_TURNVERSUS_MATCH_TURN_END] gKeeper is null" );
                UnityEngine.Debug.Break();
                // A null keeper logs, pauses the Unity editor and returns before any packet is
                // built.
                return new Result( 0, 1001 );
            }

            packetWriter = netMgr.PacketEx( PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END, PACKET_ENCRYPT_TYPE.pET_NONE );

            // Counts and stamina are narrowed to bytes, while pitchCount and the three pitcher IDs
            // go out at their own width.
            packetWriter.Serialize( (byte)gKeeper.playInningScore );
            packetWriter.Serialize( (byte)gKeeper.outCount );
            packetWriter.Serialize( (byte)gKeeper.strikeCount );
            packetWriter.Serialize( (byte)gKeeper.ballCount );
            packetWriter.Serialize( (byte)gKeeper.pitcherStamina );
            packetWriter.Serialize( gKeeper.pitchCount );
            packetWriter.Serialize( (byte)gKeeper.batterIndex );

            packetWriter.Serialize( gKeeper.winPitcherID );
            packetWriter.Serialize( gKeeper.savePitcherID );
            packetWriter.Serialize( gKeeper.losePitcherID );

            // Records follow a fixed order: away pitchers, away batters, home pitchers, home
            // batters, then situations and the three base runners; that order is the wire format.
            OnPack_N_TURNVERSUS_MATCH_RECORD( packetWriter, gKeeper.awayTeamData.pitcherRecords );
            OnPack_N_TURNVERSUS_MATCH_RECORD( packetWriter, gKeeper.awayTeamData.batterRecords );

            OnPack_N_TURNVERSUS_MATCH_RECORD( packetWriter, gKeeper.homeTeamData.pitcherRecords );
            OnPack_N_TURNVERSUS_MATCH_RECORD( packetWriter, gKeeper.homeTeamData.batterRecords );

            OnPack_N_TURNVERSUS_MATCH_SITUATION( packetWriter, gKeeper );

            OnPack_N_TURNVERSUS_INGAME_RUNNER( packetWriter, gKeeper.runner_01Base );
            OnPack_N_TURNVERSUS_INGAME_RUNNER( packetWriter, gKeeper.runner_02Base );
            OnPack_N_TURNVERSUS_INGAME_RUNNER( packetWriter, gKeeper.runner_03Base );

            if ( packetWriter.SendPacketEx() == false )
            {
                UnityEngine.Debug.LogError( "[OnSend_N_TURNVERSUS_MATCH_TURN_END] error" );
                return Result.Failed;
            }

            // A failed send returns before this point, so the keeper still holds the turn's data
            // for another attempt.
            gKeeper.LOG_GameSituations();

            gKeeper.Reset();

            return Result.OK;
        }

        /// <summary>
        /// Writes a count byte followed by playerID, record type byte and value byte per record; a
        /// recordValue of 300 would be sent as 44 after the byte cast.
        /// </summary>
        static private void OnPack_N_TURNVERSUS_MATCH_RECORD( PacketWriter pw, List<xPlayerRecord> records )
        {
            pw.Serialize( (byte)records.Count );
            foreach ( var target in records )
            {
                pw.Serialize( target.playerID );
                pw.Serialize( (byte)target.recordType );
                pw.Serialize( (byte)target.recordValue );
            }
        }

        static private void OnPack_N_TURNVERSUS_MATCH_SITUATION( PacketWriter pw, GameKeeper gKeeper )
        {
            int i;
            // The count is cast once and used both as the written count and as the loop bound; a
            // situationCount of 300 becomes 44, and only situations 0 to 43 are written.
            byte cnt = (byte)gKeeper.situationCount;
            GameSituationInfo info;


            pw.Serialize( cnt );

            for ( i = 0; i < cnt; i++ )
            {
                info = gKeeper.GetSituation( i );
                // A missing situation logs and pauses the editor, then moves on to the next index.
                if ( info == null )
                {
                    UnityEngine.Debug.LogError( "쿠러치 않는 실수~ : 리플레이에 필요한 정보가 없음" );
                    UnityEngine.Debug.Break();
                    continue;
                }

                pw.Serialize( info.playerID );
                pw.Serialize( (byte)info.inning );
                pw.Serialize( (byte)info.inningType );
                pw.Serialize( (byte)info.situation );
                pw.Serialize( (byte)info.enchant );
                pw.Serialize( (byte)info.position );
                pw.Serialize( (byte)info.index );
                pw.Serialize( (byte)info.overall );
                pw.Serialize( (byte)info.extraValue );
                // rank goes out at its own width, unlike the byte-cast fields above it.
                pw.Serialize( info.rank );
            }
        }
        /// <summary>
        /// Sends the game number, a game-end flag and the win, save and lose pitcher IDs under the
        /// INNING_END lock.
        /// </summary>
        static public Result OnSend_R_TURNVERSUS_MATCH_INNING_END( uint matchID, GameManager gameMgr )
        {
            PacketWriter packetWriter;



            if ( Packet.Lock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END ) )
            {
                WaitingUI.Active(true);

                packetWriter = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END, PACKET_ENCRYPT_TYPE.pET_NONE );
                TurnVersus.MatchInfo matchInfo = turnVsMgr.GetMatchInfo( matchID );

                packetWriter.Serialize( (uint)gameMgr.gameKeeper.gameNo );

                // Becomes 1 when gameInfo reports the game has ended, otherwise 0.
                packetWriter.Serialize( (byte)( gameMgr.gameInfo.IsGameEnd() == false ? 0 : 1 ) );
                packetWriter.Serialize( gameMgr.gameKeeper.winPitcherID );
                packetWriter.Serialize( gameMgr.gameKeeper.savePitcherID );
                packetWriter.Serialize( gameMgr.gameKeeper.losePitcherID );

                if ( packetWriter.SendPacketEx() == false )
                {
                    Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END );
                    WaitingUI.Active(false);
                    return Result.Failed;
                }
                return Result.OK;
            }

            return Result.Locked;
        }

        /// <summary>
        /// Parses the inning-end reply, updates weekly records, points, training points, user
        /// points and trophies, and fills a new MatchReward for the caller.
        /// </summary>
        static public Result OnRecv_A_TURNVERSUS_MATCH_INNING_END( PacketRead reader, ref MatchReward matchReward )
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END);
            WaitingUI.Active(false);
            // The inning change is unpaused before the error check, so it resumes even when the
            // server returns an error.
            GameKeeper.UnPauseInningChange();

            byte err;

            byte rewardCount;
            int rewardType, rewardValue, trainingAdd = 0;
            int activePoint_add;
            int TvPointAdd_win, TvPointAdd_winScoreGap, TvPointAdd_lose;
            int continueWin, continueLose, twoStrike, bunt, throwAwayErr;
            int rewardInfo;
            long lastPoint;
            int eventRatio;
            byte trophyCnt;
            int trophyID_add;



            err = reader.ReadByte();

            // On an error nothing below runs: weekly records, points, trophies and the caller's
            // matchReward are left untouched.
            if ( err != 0 )
            {
                return new Result((int)err);
            }

            // 게임 종료여부
            byte isGameEnd;

            // The reply fields must be read in this order: end flag, active point, the three
            // weekly point gains, five weekly counters, training and reward info, then the reward
            // list.
            isGameEnd = reader.ReadByte();

            activePoint_add = reader.ReadInt32();

            TvPointAdd_win = reader.ReadInt32();
            TvPointAdd_winScoreGap = reader.ReadInt32();
            TvPointAdd_lose = reader.ReadInt32();

            continueWin = reader.ReadInt32();
            continueLose = reader.ReadInt32();
            twoStrike = reader.ReadInt32();
            bunt = reader.ReadInt32();
            throwAwayErr = reader.ReadInt32();

            trainingAdd = reader.ReadInt32();
            rewardInfo = reader.ReadInt32();

            // 주간기록 히키
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.WIN] += TvPointAdd_win;
            // Each weekly counter is incremented by the value the server sent for it.
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.WIN_SCORE_GAP] += TvPointAdd_winScoreGap;
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.LOSE] += TvPointAdd_lose;
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.CONTINUS_WIN] += continueWin;
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.CONTINUS_LOSE] += continueLose;
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.STRIKE_OUT] += twoStrike;
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.BUNT] += bunt;
            turnVsMgr.weeklyInfo.weeklyRecord[(int)WEEKLY_TYPE.THROW_ERROR] += throwAwayErr;

            // curInningPoint is overwritten with this inning's gain, while gradePoint accumulates
            // it; a gradePoint of 120 and a gain of 15 give 15 and 135, and 135 becomes
            // sumActivePoint below.
            turnVsMgr.curInningPoint = activePoint_add;
            turnVsMgr.gradePoint += activePoint_add;
            userBase.trainingPoint.Add(trainingAdd);

            rewardCount = reader.ReadByte();

            // The caller's reference is replaced with a fresh object, so rewards from a previous
            // inning do not carry over.
            matchReward = new MatchReward();
            matchReward.SetReward(rewardInfo);

            // Each reward is a type and value pair of Int32s, turned into an ItemUnit.
            for ( int i = 0; i < rewardCount; i++ )
            {
                rewardType = reader.ReadInt32();
                rewardValue = reader.ReadInt32();

                ItemUnit item = new ItemUnit(rewardType, rewardValue);
                matchReward.lstReward.Add(item);
            }

            // The user's point total is read as an absolute Int64 rather than a delta and handed
            // to Point_Change.
            lastPoint = reader.ReadInt64();

            userBase.InitPrevExchange();
            userBase.Point_Change(lastPoint);

            matchReward.matchIDx = 0;
            // Any nonzero end flag marks the match as finished.
            matchReward.isMatchEnd = isGameEnd == 0 ? false : true;
            matchReward.sumActivePoint = turnVsMgr.gradePoint;
            matchReward.addActivePoint = activePoint_add;
            matchReward.trainingPoint = trainingAdd;

            // eventRatio and the trophy list come after the point total, so they have to be read
            // after it.
            eventRatio = reader.ReadInt32();
            matchReward.eventRatio = eventRatio;
            trophyCnt = reader.ReadByte();

            // Each trophy ID is added to the trophy manager with a count of 1 and also listed on
            // the reward for display.
            for (int i = 0; i < trophyCnt; i++)
            {
                trophyID_add = reader.ReadInt32();
                trophyMgr.AddTrophyData(trophyID_add, 1);
                matchReward.lstTrophy.Add(trophyID_add);
            }

            // Badge 갱신
            Utility.CheckNoticeMark_Trophy();

            // err is 0 here, so the caller gets a success result.
            return new Result((int)err);
        }

        /// <summary>
        /// Has no payload. The lock blocks a second save until the reply arrives or the send fails.
        /// </summary>
        static public Result OnSend_R_TURNVERSUS_MATCH_SAVE()
        {
            PacketWriter packetWriter;

            if ( Packet.Lock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_SAVE ) )
            {
                WaitingUI.Active(true);

                packetWriter = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_SAVE, PACKET_ENCRYPT_TYPE.pET_NONE );

                if ( packetWriter.SendPacketEx() == false )
                {
                    UnityEngine.Debug.LogError( "[OnSend_R_TURNVERSUS_MATCH_SAVE] error" );
                    Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_SAVE );
                    WaitingUI.Active(false);
                    return Result.Failed;
                }

                return Result.OK;
            }

            //이미 요청 하는 프로토콜이 있어서 거절
            return Result.Locked;
        }

        /// <summary>
        /// Releases the save lock and hides WaitingUI before reading the single error byte that is
        /// the reply's whole body.
        /// </summary>
        static public Result OnRecv_A_TURNVERSUS_MATCH_SAVE( PacketRead reader )
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_SAVE);
            WaitingUI.Active(false);

            return new Result((int)reader.ReadByte());
        }

        /// <summary>
        /// Sends the match index and the inning state narrowed to a byte under the PUSH lock.
        /// </summary>
        static public Result OnSend_R_TURNVERSUS_MATCH_PUSH(uint matchIDx, int inningState)
        {
            PacketWriter packetWriter;

            if (Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH))
            {
                WaitingUI.Active(true);

                packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH, PACKET_ENCRYPT_TYPE.pET_NONE);

                packetWriter.Serialize(matchIDx);
                // An inningState outside 0 to 255 wraps when cast, so 256 would be sent as 0.
                packetWriter.Serialize((byte)inningState);

                // A failed send releases the lock and hides WaitingUI so a new push can be
                // attempted.
                if (packetWriter.SendPacketEx() == false)
                {
                    Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH);
                    WaitingUI.Active(false);
                    return Result.Failed;
                }

                return Result.OK;
            }

            //이미 요청 하는 프로토콜이 있어서 거절
            return Result.Locked;
        }

        /// <summary>
        /// As with save, the reply is just an error byte, read after the lock is released.
        /// </summary>
        static public Result OnRecv_A_TURNVERSUS_MATCH_PUSH(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH);
            WaitingUI.Active(false);

            byte errCode = reader.ReadByte();

            return new Result((int)errCode);
        }

        #region xRunnerData
        /// <summary>
        /// Each runner is written as its playerID and pitcherID, at the same width
        /// OnRead_A_TURNVERSUS_ONGAME_RUNNER reads them.
        /// </summary>
        static private void OnPack_N_TURNVERSUS_INGAME_RUNNER( PacketWriter pw, xRunnerData runner )
        {
            pw.Serialize( runner.playerID );
            pw.Serialize( runner.pitcherID );
        }

        /// <summary>
        /// Reads two Int32s in the order the packer writes them and builds a new xRunnerData from
        /// them.
        /// </summary>
        static private void OnRead_A_TURNVERSUS_ONGAME_RUNNER( PacketRead reader, out xRunnerData data )
        {
            int playerID;
            int pitcherID;

            playerID = reader.ReadInt32();
            pitcherID = reader.ReadInt32();

            data = new xRunnerData( playerID, pitcherID );
        }
        #endregion
    }
}
