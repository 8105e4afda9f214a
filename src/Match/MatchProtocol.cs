/*
 * Routes incoming match packets to per-message handlers by protocol type, and sends match and
 * player status packets to the server. The manager properties look up the current managers again
 * on every read instead of caching them, so handlers always see the live game. OnRecvMessageAx
 * returns true only when a case hands the reader to a handler. It returns false for every N_ and
 * R_ code listed, for E_MATCH_LATENCY, E_MATCH_TURNEND and E_MATCH_GAME_RESULT, and for unlisted
 * codes. Recv_E_MATCH_STATUS stores the server's status in the shared gameInfo and switches the
 * game state to match it. It answers Start by calling OnSend_N_MATCH_STATUS, which writes the same
 * gameInfo field.
 */
using UnityEngine;
using System.Collections.Generic;     /// <summary>
                                      /// 게임매치 프로토콜
                                      /// </summary>
namespace Match
{
    public partial class MatchProtocol
    {
        public MatchProtocol() {}

        #region 기본
        /// <summary>
        /// Fetched from the singleton on every access, so a replaced NetworkManager instance is
        /// picked up without any refresh step.
        /// </summary>
        public NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
        /// <summary>
        /// The protected properties below all read through this one, so a null gameMgr makes any of
        /// them throw a NullReferenceException.
        /// </summary>
        protected GameManager gameMgr { get { return Instance.gameMgr; } }
        protected GameInterface gameInterface { get { return gameMgr.gameInterface; } }
        protected PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
        protected GameInfo gameInfo { get { return gameMgr.gameInfo; } }
        protected Team defenseTeam { get { return gameMgr.defenseTeam; } }
        protected Team attackTeam { get { return gameMgr.attackTeam; } }
        /// <summary>
        /// In a network game, control comes from the team's isControl flag. Offline, a team counts
        /// as controlled whenever it is not AI. For example, an offline attack team with isAI false
        /// gives true, whatever isControl holds.
        /// </summary>
        private bool isAttackControl { get {
                if (gameMgr.isNetworkGame) return gameMgr.attackTeam.isControl;
                else return gameMgr.attackTeam.isAI == false;
            }
        }
        /// <summary>
        /// Same rule as isAttackControl, applied to the defense team.
        /// </summary>
        private bool isDefenseControl { 
            get {
                if (gameMgr.isNetworkGame)  return gameMgr.defenseTeam.isControl;
                else return gameMgr.defenseTeam.isAI == false;
            }
        }
        #endregion

        // [s] 매치 단위 ------------------------------------------------------------
        public bool OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
        {
            // Returning false tells the caller the packet was not consumed here. The break cases
            // fall through to the final return true.
            switch (pType)
            {
                // [s] 기본 ***
                case PROTOCOL_TYPE_AX.E_PLAYER_STATUS:                  Recv_E_PLAYER_STATUS(reader); break;                        // 선수 교체 
                // N_MATCH_STATUS is the code that OnSend_N_MATCH_STATUS writes. If it comes back
                // in, it is reported as unhandled and the reader is left untouched.
                case PROTOCOL_TYPE_AX.N_MATCH_STATUS:                   return false;                                               // 전체 상황 변경 요청
                case PROTOCOL_TYPE_AX.E_MATCH_STATUS:                   Recv_E_MATCH_STATUS(reader); break;                         // 전체 상황 변경 
                case PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM:                 return false;                                               // 버프 아이템 요청
                case PROTOCOL_TYPE_AX.E_MATCH_INFO:                     Recv_E_MATCH_INFO(reader); break;                           // 전체 상황 변경   
                case PROTOCOL_TYPE_AX.N_MATCH_LATENCY:                  return false;                                               // 딜레일 요청 
                case PROTOCOL_TYPE_AX.E_MATCH_LATENCY:                  return false;                                               // 딜레일 요청 
                case PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION:         Recv_E_MATCH_BATTER_ADMISSION(reader); break;               // 타자 입장
                case PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO:              Recv_E_MATCH_RUNNER_INFO(reader); break;                    // 러너 정보
                case PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT:               return false;                                               // 볼 카운트 요청 
                case PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT:               Recv_E_MATCH_BALL_COUNT(reader); break;                     // 볼 카운트 
                case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW:            Recv_E_MATCH_PREPARE2THROW(reader); break;                  // 피쳐 준비
                case PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE: return false;                                          // 타자 준비 완료
                case PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE: return false;                                         // 피쳐 준비 완료
                case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE: Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(reader); break; // 피쳐 준비 완료            
                case PROTOCOL_TYPE_AX.E_MATCH_THROW:                    Recv_E_MATCH_THROW(reader); break;
                
                // [e] 기본 ***

                case PROTOCOL_TYPE_AX.E_MATCH_TURNEND:
                    // The TurnEnd game state is set from Recv_E_MATCH_STATUS when a status packet
                    // carries MatchStatus.TurnEnd. This message code itself is not handled here.
                    return false;
               
                case PROTOCOL_TYPE_AX.N_MATCH_BUNT: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_BUNT:
                    Recv_E_MATCH_BUNT(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_SWING: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_SWING:
                    Recv_E_MATCH_SWING(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_HIT: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_HIT:
                    Recv_E_MATCH_HIT(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_THROWEND: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_THROWEND:
                    Recv_E_MATCH_THROWEND(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH:
                    Recv_E_MATCH_ATTACKER_BASE_REACH(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE:
                    Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW:
                    Recv_E_MATCH_DEFENDER_THROW(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE:
                    Recv_E_MATCH_DEFENDER_RUN_TO_BASE(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH:
                    Recv_E_MATCH_DEFENDER_BASE_REACH(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG:
                    Recv_E_MATCH_DEFENDER_BASE_TAG(reader);
                    break;
                    
                case PROTOCOL_TYPE_AX.N_MATCH_LEAD: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_LEAD:
                    Recv_E_MATCH_LEAD(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_PAUSE: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_PAUSE:
                    Recv_E_MATCH_PAUSE(reader);
                    break;

                case PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE: return false;
                case PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE:
                    Recv_E_MATCH_PLAYER_CHANGE(reader);
                    break;

                case PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE: Recv_E_MATCH_INNING_CHANGE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE: Recv_E_MATCH_GAME_SCORE(reader); break;                   // 게임 점수 알림 
                case PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT:
                    return false;
                case PROTOCOL_TYPE_AX.N_MATCH_EMOTICON:
                    return false;
                case PROTOCOL_TYPE_AX.E_MATCH_EMOTICON: Recv_E_MATCH_EMOTICON(reader); break;                       // 이모티콘


                case PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR:
                    return false;

                case PROTOCOL_TYPE_AX.N_MATCH_SITUATION:
                    return false;

                case PROTOCOL_TYPE_AX.E_MATCH_SITUATION:      Recv_E_MATCH_SITUATION(reader); break;                // Cyvera, 한일전 상황정보

                case PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST: Recv_E_MATCH_TEAM_ADJUST(reader); break;                 // 팀 조정 

                case PROTOCOL_TYPE_AX.N_MATCH_TAG:
                    return false;
                case PROTOCOL_TYPE_AX.E_MATCH_TAG:          Recv_E_MATCH_TAG(reader);   break;              // 태그 팩킷 받음
                
                case PROTOCOL_TYPE_AX.E_BM_USER_OUT: Recv_E_BM_USER_OUT(reader); break;

                case PROTOCOL_TYPE_AX.N_VERSUS_INGAME_TURNEND:          return false;
                    
                case PROTOCOL_TYPE_AX.R_VERSUS_INGAME_INNING_CHANGE:    return false;
                case PROTOCOL_TYPE_AX.A_VERSUS_INGAME_INNING_CHANGE:    Recv_A_VERSUS_INGAME_INNING_CHANGE(reader);     break;

                case PROTOCOL_TYPE_AX.R_VERSUS_INGAME_PLAYER_CHANGE:    return false;
                case PROTOCOL_TYPE_AX.A_VERSUS_INGAME_PLAYER_CHANGE:
                    OnRecv_A_VERSUS_INGAME_PLAYER_CHANGE(reader);
                    break;

                case PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM: Recv_E_MATCH_SWITCH_DEFFORM(reader); break;

                // Any code without a case lands here and is reported as unhandled.
                default: return false;
            }

            // Reached only by cases that passed the reader to a handler.
            return true;
        }
        #region 매치 🗻
        #region 전 송 --------------------------------------------------------------------------------
        /// <summary>
        /// 게임 상태 변경
        /// </summary>
        /// <param name="status"></param>
        public void OnSend_N_MATCH_STATUS(MatchStatus status)
        {
            // The local status is written before the packet goes out, so gameInfo shows the new
            // status without waiting for a server reply.
            gameInfo.matchStatus = status;

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The enum goes through int into a single byte, so only the low 8 bits go on the wire.
            // An underlying value of 256 would be sent as 0.
            pw.Serialize((byte)(int)status);
            pw.SendPacketAx(false);
        }

        /// <summary>
        /// 게임 상태 변경
        /// 실제로 필드에서 발생하는 일들 기준
        /// 게임 서버 -> 클라이언트
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_STATUS(PacketRead reader)
        {
            // The byte is read before the Max check, so the status field is consumed from the
            // reader even when the packet is then ignored.
            MatchStatus temp = (MatchStatus)reader.ReadByte();

            // Max works as a terminal marker. Once gameInfo holds it, every later status packet is
            // dropped and no state change happens.
            if (gameInfo.matchStatus == MatchStatus.Max)
                return;

            gameInfo.matchStatus = temp;
            // Re-read from gameInfo, so the switch acts on the stored value. Statuses with no case
            // below are only stored.
            MatchStatus status = gameInfo.matchStatus;

            switch (status)
            {
                // The server's Start is echoed back. OnSend_N_MATCH_STATUS stores Start again and
                // sends an N_MATCH_STATUS packet with the same byte.
                case MatchStatus.Start: OnSend_N_MATCH_STATUS(MatchStatus.Start); break;
                case MatchStatus.Intro:
                    gameMgr.SetGameState(StateType.MatchInfo, true);
                    break;
                case MatchStatus.PlayerStatusView:
                    gameMgr.SetGameState(StateType.PlayerStatusView, true);
                    break;
                case MatchStatus.TurnEnd:
                    gameMgr.SetGameState(StateType.TurnEnd, true);
                    break;
                // The checks run in order and the first one that matches wins. A tutorial ends
                // straight away without any walk-off test. Next comes the batter walk-off test on
                // away and home score, then a walk-off win, then a walk-off draw. Only when none
                // of these match does the normal GameEnd apply. The WalkOff states pass false as
                // the second argument, while GameEnd passes true.
                case MatchStatus.End:

                    if (gameMgr.isTutorial)
                    {
                        gameMgr.SetGameState(StateType.GameEnd, true);
                    }
                    else if (gameMgr.IsBatterWalkOff(gameMgr.gameInfo.awayScore, gameMgr.gameInfo.homeScore))
                    {
                        // IsBatterWalkOff gets the away score first and the home score second,
                        // taken from gameMgr.gameInfo.
                        gameMgr.SetGameState(StateType.WalkOff, false);
                    }
                    else if (gameMgr.IsWalkOff_Win())
                    {
                        gameMgr.SetGameState(StateType.WalkOff, false);
                    }
                    else if (gameMgr.IsWalkOff_Draw())
                    {
                        gameMgr.SetGameState(StateType.WalkOff, false);
                    }
                    else
                    {
                        gameMgr.SetGameState(StateType.GameEnd, true);
                    }
                    break;
            }
        }



        /// <summary>
        /// 선수 상태 변경
        /// </summary>
        /// <param name="status"></param>
        public void OnSend_N_PLAYER_STATUS(MatchPlayerStatus status)
        {
            // Unlike OnSend_N_MATCH_STATUS, nothing is stored locally before sending. The status
            // travels as a single byte, cast the same way as the match status.
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_PLAYER_STATUS, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)(int)status);
            pw.SendPacketAx(false);
        }
        #endregion
        #endregion
    }
}
