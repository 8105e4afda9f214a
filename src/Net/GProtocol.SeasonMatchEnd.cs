/*
 * Exchanges season-mode match-end, break-time and in-game-load messages with the server: send
 * methods serialize local match data into packets, and receive methods parse binary replies in
 * fixed field order. Senders that expect a reply first take a Packet lock for their request type
 * and show the waiting UI; both reply parsers release that lock and hide the UI before they even
 * check the error byte. A parser reads nothing past a non-zero error byte and changes no state. On
 * success it updates player cards, missions, seasonMgr and userBase. The match-end parser also
 * builds a GameReward that goes both into the caller's SeasonMatchResult and into the user's
 * MatchPlay.
 */
using Season;
using System;
using System.Net.Sockets;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        public static Result OnRecv_A_SEASON_MATCHEND(PacketRead reader, ref SeasonMatchResult info)
        {
            // Unlocking comes before the error check so that an error reply also clears the lock
            // and the waiting UI.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHEND);
            WaitingUI.Active(false, null);

            // A non-zero code returns at once, so the rest of the packet is left unread and no
            // season state changes.
            byte errorCode = reader.ReadByte(); // 오류 코드
            if (errorCode != 0)
                return new Result(errorCode);

            byte result = reader.ReadByte();
            byte roundResult = reader.ReadByte();
            byte currentSeries = reader.ReadByte();
            byte matchStatus = reader.ReadByte();
            byte playRosterStatus = reader.ReadByte();
            byte resultFlag = reader.ReadByte();

            int eventRate = reader.ReadInt32();

            // This Int32 is read and discarded only to keep the read position aligned with the
            // fields that follow.
            reader.ReadInt32();
            int addedRewardPointScore = reader.ReadInt32();
            int addedRewardPoint = reader.ReadInt32();
            int rewardPoint = reader.ReadInt32();
            int rewardPointScore = reader.ReadInt32();
            int actionPoint = reader.ReadInt32();
            int trainingPoint = reader.ReadInt32();
            int premiumBuff = reader.ReadInt32();
            int remainPremiumBuffSeconds = reader.ReadInt32();
            long totalPoint = reader.ReadInt64();
            int currentActionPoint = reader.ReadInt32();
            byte missionIndex = reader.ReadByte();
            byte numPlayerStatus = reader.ReadByte();

            // The reward is assembled from the values already read. The third AddRewardPoint
            // argument is fixed at 0 rather than coming from the packet.
            Match.GameReward gameReward = new Match.GameReward();
            gameReward.SetEventRate(eventRate);
            gameReward.AddRewardPoint(addedRewardPointScore, addedRewardPoint, 0);
            gameReward.AddRewardPointEx(rewardPointScore, rewardPoint);
            gameReward.AddActionPoint(actionPoint);
            gameReward.AddTrainingPoint(trainingPoint);
            gameReward.SetPremiumBuff(premiumBuff, remainPremiumBuffSeconds);

            // Each entry is 8 bytes (Int32 id, one skipped byte, condition byte, UInt16 stamina).
            // Entries for cards not found locally are still read in full, so the stream stays
            // aligned.
            for (int i = 0; i < numPlayerStatus; i++)
            {
                int cardUniqueID = reader.ReadInt32();
                reader.ReadByte();
                int conditionRank = reader.ReadByte();
                int staminaScaling = reader.ReadUInt16();

                PlayerBase myPlayer = Manage.Utility.FindPlayerCard(cardUniqueID);
                if (myPlayer != null)
                {
                    myPlayer.staminaScaling = staminaScaling;
                    myPlayer.condition = (ConditionState)conditionRank;
                }
            }

            byte numNewMissionSet = reader.ReadByte();
            // Previous mission-clear data is reset with the expected count before any entries are
            // added.
            seasonMgr.missionMgr.NewMissionClear(numNewMissionSet);

            // Each entry is 15 bytes. A card missing locally is built from newCardID, team and
            // batting order. If building also yields null, the entry is dropped but its bytes are
            // still consumed.
            for (int i = 0; i < numNewMissionSet; i++)
            {
                int addedUniqueID = reader.ReadInt32();
                int cardUniqueID = reader.ReadInt32();
                int newCardID = reader.ReadInt32();
                byte seasonTeamID = reader.ReadByte();
                reader.ReadByte();
                byte battingOrder = reader.ReadByte();

                PlayerBase newPlayer = Manage.Utility.FindPlayerCard(cardUniqueID);
                if (newPlayer == null)
                    newPlayer = PlayerFactory.BuildNewCard(newCardID, seasonTeamID, battingOrder);

                if (newPlayer != null)
                {
                    seasonMgr.missionMgr.AddMissionClear(addedUniqueID, newPlayer);
                }
            }

            byte numPickItem = reader.ReadByte();
            // Each entry is 9 bytes. Type 0 sets a pick item, type 1 sets a combo item, and any
            // other type is read and ignored.
            for (int i = 0; i < numPickItem; i++)
            {
                int pickType = reader.ReadByte();
                int packageID = reader.ReadInt32();
                int packageClassID = reader.ReadInt32();

                if (pickType == 0)
                    gameReward.SetPickItem(packageID, packageClassID);
                else if (pickType == 1)
                    gameReward.SetComboItem(packageID, packageClassID);
            }

            int currentSCore = reader.ReadInt32();
            // Unlike its neighbours, the maximum score arrives as a single byte.
            int maxScore = reader.ReadByte();
            int param1 = reader.ReadInt32();
            int missionTeamID = reader.ReadInt32();
            int missionStatus = reader.ReadInt32();

            // missionIndex comes from the byte read before the player-status block, not from this
            // group of fields.
            seasonMgr.matchMission.ApplyMission(currentSCore, maxScore, missionTeamID, missionStatus, param1, missionIndex);

            info.result = result;
            // C# evaluates arguments left to right, so the first double on the wire becomes the
            // first SetPlayTime argument.
            info.SetPlayTime(reader.ReadDouble(), reader.ReadDouble());
            Debug.LogWarningFormat("second reward {0}", info.playTime.TotalMinutes);

            byte numComboItem = reader.ReadByte();
            // The deco-item list is sized or reset with the count before the loop fills it.
            gameReward.NewDecoItems(numComboItem);
            for (int i = 0; i < numComboItem; i++)
            {
                int itemType = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                gameReward.AddDecoItem(itemType, itemCount);
            }

            // Nothing below reads from the packet; all parsing is done and only state updates
            // remain.
            info.rewardInfo = gameReward;

            MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
            if (matchPlay != null)
                matchPlay.OnMatchReward(gameReward);

            userBase.InitPrevExchange();
            userBase.Point_Change(totalPoint);
            userBase.trainingPoint.Add(trainingPoint);
            // The series and round advance before the match outcome is applied; the true flag
            // distinguishes this path from the break-time call, which passes false. Any resultFlag
            // above 0 counts as set.
            seasonMgr.Next((SeasonSeries)currentSeries, roundResult, true);
            seasonMgr.Result(playRosterStatus, matchStatus, 0 < resultFlag);
            seasonMgr.SetActionPoint(currentActionPoint);
            // The status changes to MatchResult only after points, series, result and action
            // points are stored.
            seasonMgr.OnStatus(SeasonStatus.MatchResult);
            seasonMgr.resumeInfo.Clear();

            Debug.LogFormat("A_SEASON_MATCHEND {0} {1} ", roundResult, currentSeries);

            // errorCode is 0 here, so this is the success result.
            return new Result(errorCode);
        }

        /// <summary>
        /// Sends AI player records for the finished round, without a Packet lock or waiting UI.
        /// Precondition failures return code 1001 when pennantRace is null and 1002 when
        /// matchPlaying is null or the round has not ended. If gathering fails or there are no
        /// batter records, nothing is sent and Result.OK is returned.
        /// </summary>
        public static Result OnSend_N_SEASON_MATCHEND(int league = 0)
        {
            if (seasonMgr.pennantRace != null)
            {
                if (seasonMgr.pennantRace.matchPlaying != null && seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
                {
                    MatchPlaying matchPlaying = seasonMgr.pennantRace.matchPlaying;

                    System.Collections.Generic.List<BatterRecord> batterRecords;
                    System.Collections.Generic.List<PitcherRecord> pitcherRecords;
                    if (matchPlaying.GatherAIPlayerRecords(out batterRecords, out pitcherRecords, league))
                    {
                        if(batterRecords.Count != 0)
                        {
                            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_NONE);
                            // The record counts are written as single bytes, so each list must fit
                            // in 0..255 entries to be counted correctly.
                            writer.Serialize((byte)batterRecords.Count);
                            foreach (BatterRecord batter in batterRecords)
                            {
                                int i = 0;

                                // Each record is written as 18 stat slots of two bytes each,
                                // followed by its uniqueID. Values are cast to ushort, so only
                                // their low 16 bits are sent.
                                while (i < 18)
                                {
                                    writer.Serialize((ushort)batter[i]);
                                    ++i;
                                }
                                writer.Serialize(batter.uniqueID);
                            }

                            // The pitcher count is written even when it is zero, once at least one
                            // batter record exists.
                            writer.Serialize((byte)pitcherRecords.Count);
                            foreach (PitcherRecord pitcher in pitcherRecords)
                            {
                                int i = 0;
                                while (i < 18)
                                {
                                    writer.Serialize((ushort)pitcher[i]);
                                    ++i;
                                }
                                writer.Serialize(pitcher.uniqueID);
                            }

                            return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
                        }
                    }
                } else
                {
                    Debug.LogError("matchPlaying is not end.");
                    return new Result(0, 1002);
                }
            } else
            {
                Debug.LogError("pennantRace Not Init");
                return new Result(0, 1001);
            }

            return Result.OK;
        }

        public static Result OnSend_R_SEASON_BREAKTIME()
        {
            // If a break-time request is already pending, Lock fails and the method returns
            // Result.Locked without showing the UI or sending.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_BREAKTIME))
            {
                WaitingUI.Active(true, null);
                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_BREAKTIME, PACKET_ENCRYPT_TYPE.pET_NONE);
                writer.Serialize((byte)seasonMgr.playRoster);
                MatchPlaying matchPlaying = seasonMgr.pennantRace.matchPlaying;
                int validCount = 0;
                // Valid matches are counted in a separate first pass because the count must
                // precede the entries on the wire.
                foreach (MatchPlay countedMatch in matchPlaying.roundMatches)
                {
                    if (countedMatch.matchResult.isValid)
                        ++validCount;
                }
                writer.Serialize((byte)validCount);

                foreach (MatchPlay matchPlay in matchPlaying.roundMatches)
                {
                    // Only valid results are written, which keeps the number of entries equal to
                    // the count sent above.
                    if (matchPlay.matchResult.isValid)
                    {
                        // Team IDs are converted to season team IDs before sending. Scores go out
                        // as ushort, and pitcher UIDs are written as their own type.
                        writer.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.homeTeamID));
                        writer.Serialize((ushort)matchPlay.matchResult.homeScore); //homeScore
                        writer.Serialize(matchPlay.matchResult.homePitcherUID);
                        writer.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.awayTeamID));
                        writer.Serialize((ushort)matchPlay.matchResult.awayScore); //awayScore
                        writer.Serialize(matchPlay.matchResult.awayPitcherUID);
                    }
                    else
                    {
                        Debug.LogError("invalid match play result.");
                    }
                }

                return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
            }

            return Result.Locked;
        }

        public static Result OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_BREAKTIME);
            WaitingUI.Active(false, null);

            byte errorCode = reader.ReadByte(); //에러코드
            if (errorCode != 0)
                return new Result(errorCode);

            byte roundResult = reader.ReadByte();
            byte currentSeries = reader.ReadByte();
            byte homeScore = reader.ReadByte();
            byte awayScore = reader.ReadByte();
            byte activeDifficulty = reader.ReadByte();
            byte numPlayerStatus = reader.ReadByte();

            // Each entry here is 6 bytes (Int32 id, UInt16 stamina), without the skipped and
            // condition bytes of the match-end layout.
            for (int i = 0; i < numPlayerStatus; ++i)
            {
                int cardUniqueID = reader.ReadInt32();
                int staminaScaling = reader.ReadUInt16();

                PlayerBase myPlayer = Manage.Utility.FindPlayerCard(cardUniqueID);
                if (myPlayer != null)
                {
                    myPlayer.staminaScaling = staminaScaling;
                }
            }

            // Unlike match end, the status is set to Playing before the series is advanced and the
            // scores are applied.
            seasonMgr.OnStatus(SeasonStatus.Playing);
            seasonMgr.Next((SeasonSeries)currentSeries, roundResult, false);
            // Scores are passed away first, then home. Any activeDifficulty above 0 becomes true.
            seasonMgr.Result(awayScore, homeScore, 0 < activeDifficulty);
            Debug.Log(string.Format("currentSeries : {1} round : {0}", roundResult, currentSeries));
            return new Result(errorCode);
        }

        public static Result OnSend_R_SEASON_ONGAME_LOAD()
        {
            // The request has no body beyond its type. While a previous load request is still
            // locked, this returns Result.Locked and sends nothing.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD))
                return Result.Locked;

            WaitingUI.Active(true, null);
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);
            return (!writer.SendPacketEx(false)) ? Result.Failed : Result.OK;
        }

    }
}
