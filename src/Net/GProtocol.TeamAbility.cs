/*
 * Builds team-ability requests and handles their replies (info, material update, manufacture,
 * reward, roster registration), plus the reply for unequipping uniform parts, inside the static
 * partial GProtocol class. Most send methods take a per-protocol lock with Packet.Lock, show the
 * waiting UI, write fields in a fixed order and send. The matching receive handler unlocks the
 * same protocol type and hides the waiting UI. Most handlers then read a result byte and, on zero,
 * apply the payload to the singleton managers reached through the private properties below. Some
 * nonzero codes show localized messages, and every handler wraps its code in a Result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Each accessor resolves the manager instance on every access, so no reference is kept in
        /// this class between calls.
        /// </summary>
        private static NetworkManager netMgr
        {
            get
            {
                return NetworkManager.Instance;
            }
        }

        private static UserBase userBase
        {
            get
            {
                return UserBase.Instance;
            }
        }

        private static ItemManager itemMgr
        {
            get
            {
                return ItemManager.Instance;
            }
        }

        private static CardManager cardMgr
        {
            get
            {
                return Singleton<CardManager>.Inst;
            }
        }

        private static RosterManager rosterMgr
        {
            get
            {
                return Singleton<RosterManager>.Inst;
            }
        }

        private static TrophyRoomManager trophyMgr
        {
            get
            {
                return Singleton<TrophyRoomManager>.Inst;
            }
        }

        private static TeamAbilityManager teamAbilityMgr
        {
            get
            {
                return TeamAbilityManager.Instance;
            }
        }

        /// <summary>
        /// Reads a result byte. On zero it reads a count byte and then that many pairs of an int32
        /// UID and a parts byte. lstInfo is always non-null and stays empty on a nonzero result. A
        /// pair is added only when ItemManager reports the unequip succeeded; otherwise an error
        /// naming the parts index is logged.
        /// </summary>
        public static Result OnRecv_A_UNEQUIP_UNIFORM(PacketRead reader, out List<EquipInfo> lstInfo)
        {
            // Unlocking and hiding the waiting UI come before the result byte is read, so both
            // happen whatever code arrives.
            Packet.Unlock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM);
            WaitingUI.Active(false, null);
            byte ucResult = reader.ReadByte();

            lstInfo = new List<EquipInfo>();

            if (ucResult == 0)
            {
                byte ucCount = reader.ReadByte();
                // The count is a byte, so one reply carries at most 255 entries.
                for (int i = 0; i < ucCount; ++i)
                {
                    int equpedUID = reader.ReadInt32();
                    byte parts = reader.ReadByte();
                    
                    if (itemMgr.UnEquipUniform(parts, equpedUID) == false)
                    {
                       UnityEngine.Debug.LogErrorFormat("[A Recv R_UNEQUIP_UNIFORM]파츠 위치에 해제할 아이템이 존재하지 않습니다 Parts Index:{0}", parts);
                    }
                    else
                    {
                        lstInfo.Add(new EquipInfo(equpedUID, parts));
                    }
                }
            }
            return new Result(ucResult);
        }

        /// <summary>
        /// This request has no payload and does not call Packet.Lock, yet its reply handler still
        /// unlocks R_TEAM_ABILITY_INFO. Failed is returned only when SendPacketEx returns false.
        /// </summary>
        public static Result OnSend_R_TEAM_ABILITY_INFO()
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_ABILITY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            bool bRet = writer.SendPacketEx(false);

            return bRet == false ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// This reply has no result byte. It is a count byte, then for each ability an int32 ID, a
        /// state byte, a double end date, and exactly TeamAbilityCreateData.playerCount packed
        /// int32 values. If that constant differs from what the server writes, every later field is
        /// read out of place.
        /// </summary>
        public static Result OnRecv_A_TEAM_ABILITY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_ABILITY_INFO);

            byte abilityCount = reader.ReadByte();

            for(int c = 0; c < abilityCount; ++c)
            {
                int teamAbilityID = reader.ReadInt32();
                byte state = reader.ReadByte();
                double endDateUTC = reader.ReadDouble();
                int productIndex;

                teamAbilityMgr.SetTeamAbilityInfoState(teamAbilityID, state);
                // The cast to int drops the fractional part of the end date, so 1234.9 becomes
                // 1234.
                teamAbilityMgr.SetTeamAbilityInfoTimer(teamAbilityID, (int)endDateUTC);

                for (int i = 0; i < TeamAbilityCreateData.playerCount; ++i)
                {
                    productIndex = reader.ReadInt32();
                    // The packed value carries the slot in its hundreds and the player UID in the
                    // last two digits, so 1205 gives slot 12 and UID 5.
                    int slotIndex = productIndex / 100;
                    int playerUID = productIndex % 100;

                    // i is the material position inside the ability, from 0 to playerCount - 1.
                    teamAbilityMgr.SetPlayerMaterial(teamAbilityID, i, slotIndex, playerUID);
                }
            }

            return Result.OK;
        }

        /// <summary>
        /// The ability ID comes from teamAbilityMgr.selectInfo, not from the material, so the
        /// selection must be set before this is called. Returns Locked while an earlier request of
        /// this type is still pending.
        /// </summary>
        public static Result OnSend_R_TEAM_ABILITY_UPDATE_MATERIAL(PlayerMaterial material)
        {
            PacketWriter writer;

            if (Packet.Lock(PROTOCOL_TYPE.R_TEAM_ABILITY_UPDATE_MATERIAL))
            {
                WaitingUI.Active(true);

                writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_ABILITY_UPDATE_MATERIAL, PACKET_ENCRYPT_TYPE.pET_NONE);
                // The server reads these four fields in this order: ability ID, slot, UID,
                // overall.
                writer.Serialize(teamAbilityMgr.selectInfo.teamAbilityID);
                writer.Serialize(material.slotIndex);
                writer.Serialize(material.playerUID);
                writer.Serialize(material.playerOverAll);

                if (writer.SendPacketEx(false) == false)
                    return Result.Failed;
            }
            else
            {
                return Result.Locked;
            }

            return Result.OK;
        }

        /// <summary>
        /// On success it reads an int32 ability ID, a byte position, an int32 player UID and a
        /// packed int32. The card with that UID is removed locally because it was spent as
        /// material. The position byte picks the material slot, and the packed value supplies the
        /// stored slot and UID.
        /// </summary>
        public static Result OnRecv_A_TEAM_ABILITY_UPDATE_MATERIAL(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_ABILITY_UPDATE_MATERIAL);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                int teamAbilityID = reader.ReadInt32();
                byte slotIndex = reader.ReadByte();
                int playerUID = reader.ReadInt32();
                int productIndex = reader.ReadInt32();

                // This uses the same packing as the info reply: 307 decodes to slot 3 and UID 7.
                int decodedSlotIndex = productIndex / 100;
                int decodedPlayerUID = productIndex % 100;

                PlayerBase card = cardMgr.FindCard(playerUID);

                Manage.Utility.RemovePlayerCard(card);

                teamAbilityMgr.SetPlayerMaterial(teamAbilityID, slotIndex, decodedSlotIndex, decodedPlayerUID);
            }

            return new Result(result);
        }

        /// <summary>
        /// Writes the ability ID and then trophyCount pairs of trophy UID and value.
        /// material.lstTrophy needs at least trophyCount entries, or the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Result OnSend_R_TEAM_ABILITY_MANUFACTURE(TeamAbilityMaterial material)
        {
            PacketWriter writer;

            if (Packet.Lock(PROTOCOL_TYPE.R_TEAM_ABILITY_MANUFACTURE))
            {
                WaitingUI.Active(true);

                writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_ABILITY_MANUFACTURE, PACKET_ENCRYPT_TYPE.pET_NONE);
                writer.Serialize(material.teamAbilityID);
                for(int i = 0; i < TeamAbilityCreateData.trophyCount; ++i)
                {
                    writer.Serialize(material.lstTrophy[i].trophyUID);
                    writer.Serialize(material.lstTrophy[i].value);
                }

                if (writer.SendPacketEx(false) == false)
                    return Result.Failed;
            }
            else
            {
                return Result.Locked;
            }

            return Result.OK;
        }

        /// <summary>
        /// On success the server echoes the same number of trophy pairs, and each pair removes that
        /// count from the trophy room. A remaining-time int32 follows. The timer is always updated,
        /// but the state moves to Progress only when the time is above zero, so 0 leaves the state
        /// as it was.
        /// </summary>
        public static Result OnRecv_A_TEAM_ABILITY_MANUFACTURE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_ABILITY_MANUFACTURE);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                int teamAbilityID = reader.ReadInt32();
                int trophyUID;
                int trophyCount;

                for(int i =0; i < TeamAbilityCreateData.trophyCount; ++i)
                {
                    trophyUID = reader.ReadInt32();
                    trophyCount = reader.ReadInt32();
                    trophyMgr.RemoveTrophyData(trophyUID, trophyCount);
                }

                int remainingTimeUTC = reader.ReadInt32();

                teamAbilityMgr.SetTeamAbilityInfoTimer(teamAbilityID, remainingTimeUTC);

                if (remainingTimeUTC > 0)
                    teamAbilityMgr.SetTeamAbilityInfoState(teamAbilityID, (int)TeamAbilityState.Progress);
            }
            else if (result == 100)
            {
                // Codes 100 and 3 show the same text. Codes other than 0, 1, 2, 3 and 100 return
                // with no message.
                MessageUI.Active(string.Format(Localize.TryRegister, result), -1f, true, false, null, true);
            }
            else if (result == 1)
            {
                MessageUI.Active(string.Format(Localize.TeamAbilityInfoUnknow, result), -1f, true, false, null, true);
            }
            else if(result == 2 )
            {
                MessageUI.Active(string.Format(Localize.TrophyData, result), -1f, true, false, null, true);
            }
            else if(result == 3)
            {
                MessageUI.Active(string.Format(Localize.TryRegister, result), -1f, true, false, null, true);
            }
            return new Result(result);
        }

        /// <summary>
        /// Sends the ability ID, the reward type byte and the cash cost as an int32, in that order.
        /// </summary>
        public static Result OnSend_R_TEAM_ABILITY_REWARD(int teamAbilityID, byte btRewardType, int costCash)
        {
            PacketWriter writer;

            if (Packet.Lock(PROTOCOL_TYPE.R_TEAM_ABILITY_REWARD))
            {
                WaitingUI.Active(true);

                writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_ABILITY_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
                writer.Serialize(teamAbilityID);
                writer.Serialize(btRewardType);
                writer.Serialize(costCash);

                if (writer.SendPacketEx(false) == false)
                    return Result.Failed;
            }
            else
            {
                return Result.Locked;
            }

            return Result.OK;
        }

        /// <summary>
        /// On success it reads an int32 index, a byte and an int32, then an int64 cash value. The
        /// same index is the table key for the reward popup and the ability ID whose state becomes
        /// Reward.
        /// </summary>
        public static Result OnRecv_A_TEAM_ABILITY_REWARD(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_ABILITY_REWARD);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                int productIndex = reader.ReadInt32();
                byte state = reader.ReadByte();
                int reserved = reader.ReadInt32();

                long cash = reader.ReadInt64();

                TeamAbilityData teamAbilityData = TeamAbilityTBL.GetData(productIndex);
                teamAbilityMgr.SetTeamAbilityInfoState(productIndex, (int)TeamAbilityState.Reward);
                // The cash change and the exchange reset happen before the popup opens, so the UI
                // sees the updated balance.
                userBase.Cash_Change(cash);
                userBase.InitPrevExchange();

                //ui open
                TeamAbilityRewardMessageUI.Open(teamAbilityData);
            }
            else if (result == 1)
            {
                MessageUI.Active(string.Format(Localize.NotEnoughCash, result), -1f, true, false, null, true);
            }
            else if (result == 2)
            {
                MessageUI.Active(string.Format(Localize.TeamAbilityRewardState, result), -1f, true, false, null, true);
            }
            else if (result == 100)
            {
                MessageUI.Active(string.Format(Localize.PacketEXCEPTION, result), -1f, true, false, null, true);
            }

            return new Result(result);
        }

        /// <summary>
        /// The roster number is cast to a byte, so only its low 8 bits are sent. Exactly five IDs
        /// follow, so GetTeamAbilityIDs must return at least five elements.
        /// </summary>
        public static Result OnSend_R_TEAM_ABILITY_REGIST(Roster roster)
        {
            PacketWriter writer;
            int[] teamAbilityIDs;

            if (Packet.Lock(PROTOCOL_TYPE.R_TEAM_ABILITY_REGIST))
            {
                WaitingUI.Active(true);

                writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_ABILITY_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);

                writer.Serialize((byte)roster.rosterNo);
                teamAbilityIDs = roster.GetTeamAbilityIDs();

                // The count of five is fixed on both sides; the reply handler also reads five.
                for (int i = 0; i < 5; ++i)
                {
                    writer.Serialize(teamAbilityIDs[i]);
                }

                if (writer.SendPacketEx(false) == false)
                    return Result.Failed;
            }
            else
            {
                return Result.Locked;
            }

            return Result.OK;
        }

        /// <summary>
        /// The success payload mirrors the request: a roster byte and five int32 IDs. They are
        /// applied to the roster found by that number. Codes 1, 2 and 100 show messages, and other
        /// codes return silently.
        /// </summary>
        public static Result OnRecv_A_TEAM_ABILITY_REGIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_ABILITY_REGIST);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            byte rosterNo;
            int[] teamAbilityIDs = new int[5];
            Roster roster;

            if (result == 0)
            {
                rosterNo = reader.ReadByte();
                for(int i = 0; i < 5; ++i)
                {
                    teamAbilityIDs[i] = reader.ReadInt32();
                }

                // The result of FindRoster is used without a null check, so a roster number
                // unknown locally throws at ApplyTeamAbility.
                roster = rosterMgr.FindRoster(rosterNo);
                roster.ApplyTeamAbility(teamAbilityIDs);
            }
            else if (result == 1)
            {
                MessageUI.Active(string.Format(Localize.DataLoadFail, result), -1f, true, false, null, true);
            }
            else if(result == 2)
            {
                MessageUI.Active(string.Format(Localize.ReadyTeamInMycountry, result), -1f, true, false, null, true);
            }
            else if (result == 100)
            {
                MessageUI.Active(string.Format(Localize.AddRosterFail, result), -1f, true, false, null, true);
            }

            return new Result(result);
        }

        /// <summary>
        /// Null rosters are dropped before the count byte is written, so the count is 0, 1 or 2 and
        /// matches the entries that follow. If both are null, a packet with only a zero count is
        /// still sent.
        /// </summary>
        public static Result OnSend_R_TEAM_ABILITY_ALL_REGIST(Roster rosterA, Roster rosterB)
        {
            List<Roster> lstRoster;
            PacketWriter writer;

            if (Packet.Lock(PROTOCOL_TYPE.R_TEAM_ABILITY_ALL_REGIST))
            {
                WaitingUI.Active(true);

                lstRoster = new List<Roster>(2);

                if (rosterA != null)
                    lstRoster.Add(rosterA);

                if (rosterB != null)
                    lstRoster.Add(rosterB);

                writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_ABILITY_ALL_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);

                writer.Serialize((byte)lstRoster.Count);

                for (int i = 0; i < lstRoster.Count; ++i)
                {
                    if (lstRoster[i] == null)
                        continue;

                    // Each entry is a roster number byte followed by every element of its
                    // teamAbilityIDs field. Unlike the single registration, the number of IDs is
                    // the array length and not a fixed five.
                    writer.Serialize((byte)lstRoster[i].rosterNo);

                    // With a null array only the roster number is written, and no length is sent.
                    // The receiver must therefore know how many IDs to expect per roster.
                    if(lstRoster[i].teamAbilityIDs != null)
                    {
                        for(int k = 0; k < lstRoster[i].teamAbilityIDs.Length; ++k)
                        {
                            writer.Serialize(lstRoster[i].teamAbilityIDs[k]);
                        }
                    }
                }
                if (writer.SendPacketEx(false) == false)
                    return Result.Failed;
            }
            else
            {
                return Result.Locked;
            }

            return Result.OK;
        }
    }
}
