/*
 * Handles the season-end part of the game's network protocol: sending requests for postseason
 * rewards, season end, season exit, the season mission list and All-Star start, and parsing the
 * server's replies to them. Each send method locks its protocol type, shows the waiting overlay
 * and sends the packet. The matching receive handler unlocks that type, hides the overlay and
 * applies the reply to shared managers such as seasonMgr, userBase and trophyMgr. A send must come
 * before its receive, since only the receive releases the lock. Every reply is read field by field
 * in fixed wire order, so the read widths must match the server's layout exactly.
 */
using System;
using UnityEngine;
using Match;
using Manage;

namespace Net
{
    public static partial class GProtocol
    {
#region 시즌
        /// <summary>
        /// 시즌 매치 결과 처리
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader, ref SeasonMatchResult info)
        {
            // Releases the lock taken by the request and hides the overlay before the result is
            // checked, so both happen even when the reply reports failure.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND);
            WaitingUI.Active(false);

            // A result byte of 0 means success; any other value skips the whole payload and is
            // only wrapped in the returned Result.
            byte result = reader.ReadByte();
            if (result == 0)
            {
                // From here every field is read in strict wire order; reading a value of the wrong
                // width or skipping one would shift every later read.
                byte matchResult = reader.ReadByte();
                byte seasonType = reader.ReadByte();
                byte matchComplete = reader.ReadByte();
                byte tournamentIndex = reader.ReadByte();

                int eventRate = reader.ReadInt32();
                // This 32-bit value is read and not kept, only to advance the reader past it.
                reader.ReadInt32();
                int rewardTotalPoint = reader.ReadInt32();
                int rewardBonusPoint = reader.ReadInt32();
                int rewardTotalPointEx = reader.ReadInt32();
                int actionPoint = reader.ReadInt32();
                int trainingPoint = reader.ReadInt32();
                int premiumBuff = reader.ReadInt32();
                int premiumBuffEx = reader.ReadInt32();
                int seasonActionPoint = reader.ReadInt32();
                byte missionStatus = reader.ReadByte();

                long resultPoint = reader.ReadInt64();
                byte cardCount = reader.ReadByte();

                // gameReward gathers every reward from this reply and is later attached to info
                // and handed to the current match play.
                Match.GameReward gameReward = new Match.GameReward();
                gameReward.SetEventRate(eventRate);
                gameReward.AddRewardPoint(rewardTotalPoint, rewardBonusPoint, 0); // 추가보상
                gameReward.AddRewardPointEx(rewardTotalPointEx, 0);
                gameReward.AddActionPoint(actionPoint);
                gameReward.SetPremiumBuff(premiumBuff, premiumBuffEx); // 프리미엄 수당

                // Each card entry is 4+1+1+2 = 8 bytes, and all of it is read even when the card
                // is not found locally, so the stream stays aligned for the data that follows.
                int cardIndex = 0;
                while (cardIndex < cardCount)
                {
                    int userCardID = reader.ReadInt32();
                    byte conditionCount = reader.ReadByte();
                    byte condition = reader.ReadByte();
                    ushort staminaScaling = reader.ReadUInt16();
                    PlayerBase player = Manage.Utility.FindPlayerCard(userCardID);
                    if (player != null)
                    {
                        player.condition = (ConditionState)condition;
                        player.staminaScaling = staminaScaling;
                    }
                    cardIndex++;
                }

                // missionUID comes from a single byte on the wire while the other mission fields
                // are 32-bit, and missionStatus comes from the fixed header read earlier.
                int missionCode = reader.ReadInt32();
                int missionUID = reader.ReadByte();
                int missionTargetID = reader.ReadInt32();
                int missionCurValue = reader.ReadInt32();
                int missionPreValue = 0;

                // The previous mission value is always passed as 0 here.
                seasonMgr.matchMission.ApplyMission(missionCode, missionUID, missionTargetID, missionCurValue, missionPreValue, (int)missionStatus);

                // The two doubles go into info through SetPlayTime, after which info.playTime can
                // be read as a span with TotalMinutes.
                double playPoint = reader.ReadDouble();
                double playTime = reader.ReadDouble();
                info.result = matchResult;
                info.SetPlayTime(playPoint, playTime);
                Debug.LogWarningFormat("좌표: {0}, PlayTime: {1}분", playTime, info.playTime.TotalMinutes);

                byte pickItemCount = reader.ReadByte();
                int pickIndex = 0;
                while (pickIndex < pickItemCount)
                {
                    // Each pick entry is 1+4+4 = 9 bytes; type 0 becomes a pick item, type 1 a
                    // combo item, and any other type is read and dropped.
                    byte pickType = reader.ReadByte();
                    int pItemIndex = reader.ReadInt32();
                    int pItemAmount = reader.ReadInt32();
                    if (pickType == 0)
                        gameReward.SetPickItem(pItemIndex, pItemAmount);
                    else if (pickType == 1)
                        gameReward.SetComboItem(pItemIndex, pItemAmount);
                    pickIndex++;
                }

                byte decoItemCount = reader.ReadByte();
                // The deco list is sized with the count before its entries are added one by one.
                gameReward.NewDecoItems(decoItemCount);
                for (int i = 0; i < decoItemCount; i++)
                {
                    int decoItem = reader.ReadInt32();
                    int decoAmount = reader.ReadInt32();
                    gameReward.AddDecoItem(decoItem, decoAmount);
                }

                // Each trophy entry is a 4-byte item id, granted with a quantity of 1.
                byte trophyCount = reader.ReadByte();
                int trophyIndex = 0;
                while (trophyIndex < trophyCount)
                {
                    int uItemID = reader.ReadInt32();
                    trophyMgr.AddTrophyDataForReward(uItemID, 1);
                    trophyIndex++;
                }

                // info receives the reward even when GetUserMatchPlay returns null, in which case
                // only info carries it.
                info.rewardInfo = gameReward;
                Season.MatchPlay play = seasonMgr.GetUserMatchPlay();
                if (play != null)
                    play.OnMatchReward(gameReward);

                /* new exchange 리스트 */
                userBase.InitPrevExchange();
                // The 64-bit point total from the header is applied only after the exchange list
                // is reset.
                userBase.Point_Change(resultPoint);

                /* newpoint */
                userBase.trainingPoint.Add(trainingPoint);
                // The season advances using the series from seasonType and the tournament index,
                // with true as the last argument, and then records matchComplete as the match
                // result.
                seasonMgr.Next((SeasonSeries)seasonType, tournamentIndex, true);
                seasonMgr.Result((int)matchComplete);

                /* Season */
                seasonMgr.SetActionPoint(seasonActionPoint);
                // The status switches to MatchResult only after points, series and action points
                // are updated, and saved resume data is then cleared.
                seasonMgr.OnStatus(SeasonStatus.MatchResult);
                seasonMgr.resumeInfo.Clear();
                Debug.LogFormat("Series Type: {0}, Level: {1}, PlayResult: {2}", tournamentIndex, seasonType, matchComplete);
            }
            
            return new Result(result);
        }

        /// <summary>
        /// 시즌 보상 수령 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_SEASON_POSTSEASON_REWARD()
        {   
            // Lock fails while a request of the same type is still pending; in that case nothing
            // is sent, the overlay stays hidden and Locked is returned.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD))
            {
                WaitingUI.Active(true);
                PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
                // The packet carries no body beyond its protocol type; the lock is released only
                // in the matching receive handler.
                return packet.SendPacketEx() ? Result.OK : Result.Failed;
            }
            else
            {
                return Result.Locked;
            }
        }

        /// <summary>
        /// 시즌 보상 수령 처리
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                byte type = reader.ReadByte();

                /* series rank */
                Season.ProvidedRewardInfo rewardInfo = seasonMgr.rewardInfo.providedRewardInfo;
                rewardInfo.seriesRank = reader.ReadInt32();
                
                // Each reward entry is 4+4 = 8 bytes and is appended to rewardItems; existing
                // entries are not cleared here.
                byte rewardCount = reader.ReadByte();
                int cur = 0;
                while (cur < rewardCount)
                {
                    int itemID = reader.ReadInt32();
                    int amount = reader.ReadInt32();

                    rewardInfo.rewardItems.Add(new ItemUnit(itemID, amount));

                    cur++;
                }

                /* series mvp */
                rewardInfo.seriesMVP = reader.ReadInt32();
                Debug.LogFormat("<size=53>시즌 보상: {0}</size>", rewardInfo.ToString());

                // Unlike the match-end handler, this one sets status Result and calls Next with
                // tournament index 0 and false.
                seasonMgr.OnStatus(SeasonStatus.Result);
                seasonMgr.Next((SeasonSeries)type, 0, false);
            }
            
            return new Result(result);
        }

        /// <summary>
        /// Postseason 끝 버튼 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_SEASON_END()
        {   
            // Same lock, overlay and empty-body pattern as the reward request, for the
            // end-of-postseason button.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_END))
            {
                WaitingUI.Active(true);
                PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_END, PACKET_ENCRYPT_TYPE.pET_NONE);
                return packet.SendPacketEx() ? Result.OK : Result.Failed;
            }
            else
            {
                return Result.Locked;
            }
        }

        /// <summary>
        /// Postseason 끝 버튼 처리
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_SEASON_END(PacketRead reader, out int seriesType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_END);
            WaitingUI.Active(false);

            // seriesType is set to 0 before the check, so the out parameter holds 0 on failure and
            // one byte from the payload on success.
            byte result = reader.ReadByte();
            seriesType = 0;
            if (result == 0)
                seriesType = reader.ReadByte();
            
            return new Result(result);
        }

        /// <summary>
        /// 시즌 Exit
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_SEASON_EXIT()
        {   
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_EXIT))
            {
                WaitingUI.Active(true);
                // Gets the network manager through Singleton<NetworkManager>.Inst instead of
                // netMgr; the packet still has no body.
                PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_EXIT, PACKET_ENCRYPT_TYPE.pET_NONE);
                return packet.SendPacketEx() ? Result.OK : Result.Failed;
            }
            else
            {
                return Result.Locked;
            }
        }
        
        /// <summary>
        /// 시즌 Exit 처리
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_SEASON_EXIT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_EXIT);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // Season data is cleaned up before the status returns to None.
                seasonMgr.Cleanup();
                seasonMgr.OnStatus(SeasonStatus.None);
            }
            return new Result(result);
        }

        /// <summary>
        /// 시즌 미션리스트 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_SEASON_MISSION_LIST()
        {
            if(Packet.Lock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST))
            {
                WaitingUI.Active(true);
                var packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_MISSION_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
                return packet.SendPacketEx() ? Result.OK : Result.Failed;
            }
            else
                return Result.Locked;
        }

        /// <summary>
        /// 타입 별 시즌 미션 데이터 빌드
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST);
            WaitingUI.Active(false);

            // Mission info is built from local data before any packet field is read; on failure
            // the handler returns Result(0, 2001) without reading the reply, and Debug.Break
            // pauses the Unity editor.
            if (seasonMgr.missionMgr.BuildMissionInfo() == false)
            {
                //DBErorr: 시스템 재구동 필요
                Debug.LogError("R_SEASON_MISSION_LIST : Fail to build mission... restart game.");
                Debug.Break();
                return new Result(0, 2001);	
            }

            // The entry count is an unsigned 16-bit value, so up to 65535 entries, and the clear
            // list is sized with it first.
            int count = reader.ReadUInt16();

            seasonMgr.missionMgr.NewMissionClear(count);

            int i = 0;

            while (i < count)
            {
                int missionUID = reader.ReadInt32();
                int cardID = reader.ReadInt32();
                int playerID = reader.ReadInt32();
                byte missionStatus = reader.ReadByte();
                // One byte between status and type sequence is read only to advance the reader.
                reader.ReadByte();
                byte missionTypeSeq = reader.ReadByte();

                // A card not found locally is built from playerID, status and type sequence, and
                // only a non-null card is added to the clear list.
                PlayerBase playerBase = Manage.Utility.FindPlayerCard(cardID);
                if (playerBase == null)
                {
                    playerBase = PlayerFactory.BuildNewCard(playerID, missionStatus, missionTypeSeq);
                }

                if (playerBase != null)
                    seasonMgr.missionMgr.AddMissionClear(missionUID, playerBase);
                i++;
            }
            // The collected entries are applied once after the loop; this reply carries no result
            // byte, so success is always returned as Result.OK.
            seasonMgr.missionMgr.ApplyMissionInfo();
            return Result.OK;
        }

        /// <summary>
        /// 올스타전 스타트
        /// </summary>
        /// <param name="playType"></param>
        /// <param name="playStyle"></param>
        /// <param name="passInning"></param>
        /// <returns></returns>
        public static Result OnSend_R_SEASON_ALLSTAR_START(Match.PlayType playType, Match.PlayPart playStyle, int passInning, int uItemID)
        {   
            // The All-Star data is checked before locking, so an invalid or missing factory
            // returns Result(0, 1001) without taking the lock or sending.
            if(seasonMgr.asFactory == null || !seasonMgr.asFactory.isValid)
            {
                //DBErorr: 데이터 해석 불가
                Debug.LogError("R_SEASON_ALLSTAR_START : Fail to build data... restart game.");
                Debug.Break();
                return new Result(0, 1001);
            }

            if(Packet.Lock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START))
            {
                WaitingUI.Active(true);
                PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START, PACKET_ENCRYPT_TYPE.pET_NONE);

                // Play type, play style and pass inning are each sent as one byte, followed by the
                // 32-bit item id.
                packet.Serialize((byte)playType);
                packet.Serialize((byte)playStyle);
                packet.Serialize((byte)passInning);
                packet.Serialize(uItemID);

                Season.AllStarFactory f = seasonMgr.asFactory;

                packet.Serialize(f.userTeamID);
                // The player count comes from f.playerCount and is not counted from the loop. Each
                // player entry then holds unique id, player id, position byte, the team's id, the
                // player's own team id and a lineup byte.
                packet.Serialize((byte)f.playerCount);
                foreach (var team in f.teams)
                {
                    foreach (var player in team.players)
                    {
                        packet.Serialize(player.uniqueID);
                        packet.Serialize(player.playerID);
                        packet.Serialize((byte)player.position);

                        packet.Serialize(team.teamID);
                        packet.Serialize(player.teamID);
                        packet.Serialize((byte)player.lineup);
                    }
                }

                // Returns Failed if SendPacketEx reports failure; otherwise OK, and the reply
                // arrives later through the receive path.
                return packet.SendPacketEx() ? Result.OK : Result.Failed;
            }
            else
                return Result.Locked;
        }
#endregion
    }
}
