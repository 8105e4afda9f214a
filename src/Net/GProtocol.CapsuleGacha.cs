/*
 * Builds and parses the client's network messages for market card direct buy, auction base price
 * lookup, the capsule gacha (info, trigger and live remaining-count updates) and team card release
 * and lock. Each R_ send calls Packet.Lock for its protocol type, shows the waiting UI, serializes
 * its fields in a fixed order and sends; the matching A_ reader unlocks that same type and hides
 * the waiting UI before reading anything. Readers must consume fields in exactly the order the
 * server writes them, and most replies start with a result byte where 0 means success. The N_ send
 * and E_ receive for capsule updates use neither the lock nor the waiting UI, and capsule data
 * always spans seven slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Net
{
    public static partial class GProtocol
    { 
        public static Result OnSend_R_MARKET_CARD_DIRECT_BUY(int playerID, int useItemCount, byte enchnat, byte rank, int itemUID)
        {
            // If the lock is refused, the method returns before showing the waiting UI, so there
            // is nothing to undo.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_MARKET_CARD_DIRECT_BUY))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writerR = netMgr.PacketEx(PROTOCOL_TYPE.R_MARKET_CARD_DIRECT_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writerR.Serialize(playerID);
            writerR.Serialize(useItemCount);
            writerR.Serialize(enchnat);
            writerR.Serialize(rank);
            writerR.Serialize(itemUID);

            // On a failed send, Result.Failed is returned as is; unlocking and hiding the waiting
            // UI happen only in the matching OnRecv method.
            if (false == writerR.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_MARKET_CARD_DIRECT_BUY(PacketRead reader, out int playerID, out byte enchant, out byte rank)
        {
            // Unlock and hide the waiting UI before checking the result, so an error reply also
            // ends the pending request.
            Packet.Unlock(PROTOCOL_TYPE.R_MARKET_CARD_DIRECT_BUY);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (0 == result)
            {
                // On success the reply first carries an item key and its new count, which is
                // applied to ItemManager, and then echoes the player id, enchant and rank.
                int key = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                Singleton<ItemManager>.Inst.ChangeItemCount(key, itemCount);
                playerID = reader.ReadInt32();
                enchant = reader.ReadByte();
                rank = reader.ReadByte();
            }
            else
            {
                // Out parameters must be assigned on every path, so a nonzero result yields zeros.
                playerID = 0;
                enchant = 0;
                rank = 0;
            }

            // The server's result byte becomes the Result code as it stands.
            return new Result(result);
        }

        public static Result OnSend_R_AUCTION_BASEPRICE_FROM_DB(int playerID, byte enchnat, byte rank)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_FROM_DB))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_FROM_DB, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.Serialize(enchnat);
            writer.Serialize(rank);

            if (false == writer.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// On success the payload is read in this order: player id as int32, enchant byte, rank
        /// byte, then price as int64.
        /// </summary>
        public static Result OnRecv_A_AUCTION_BASEPRICE_FROM_DB(PacketRead reader, out int _playerID, out byte _enchant, out byte _rank, out Int64 _price)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_FROM_DB);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (0 == result)
            {
                _playerID = reader.ReadInt32();
                _enchant = reader.ReadByte();
                _rank = reader.ReadByte();
                _price = reader.ReadInt64();
            }
            else
            {
                _playerID = 0;
                _enchant = 0;
                _rank = 0;
                _price = 0;
            }

            return new Result(result);
        }

        public static Result OnSend_R_CAPSULEGACHA_INFO()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_CAPSULEGACHA_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CAPSULEGACHA_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (false == writer.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// The reply has no result byte; a list uid of 0 means failure and returns code 1.
        /// </summary>
        public static Result OnRecv_A_CAPSULEGACHA_INFO(PacketRead reader, out int capsuleListUID, out int totalQts, out int expireSec, out int remainCoin, out Capsule.CapsuleData[] datas, out List<Capsule.CapsuleRanking> lstRanking, out int eventCoin, out int eventCash)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CAPSULEGACHA_INFO);

            WaitingUI.Active(false);

            capsuleListUID = 0;
            totalQts = 0;
            expireSec = 0;
            remainCoin = 0;
            // Event values start at -1 and stay -1 when the early return is taken, because they
            // are read only at the very end of the payload.
            eventCoin = -1;
            eventCash = -1;
            // The seven entries stay null unless the list uid check passes.
            datas = new Capsule.CapsuleData[7];
            lstRanking = new List<Capsule.CapsuleRanking>();

            capsuleListUID = reader.ReadInt32();
            // When returning here, datas holds seven nulls and lstRanking is empty.
            if (0 == capsuleListUID)
            {
                return new Result(1);
            }

            totalQts = reader.ReadInt32();

            // The three seven-int blocks are laid out per field, not per slot: all seven
            // probabilities, then all seven remaining quantities, then all seven remainQtsEx
            // values.
            int[] probList = new int[7];
            int cnt = 0;
            while (cnt < probList.Length)
            {
                probList[cnt] = reader.ReadInt32();
                cnt++;
            }

            int[] remainQts = new int[7];
            cnt = 0;
            while(cnt < remainQts.Length)
            {
                remainQts[cnt] = reader.ReadInt32();
                cnt++;
            }

            int[] remainQtsEx = new int[7];
            cnt = 0;
            while (cnt < remainQtsEx.Length)
            {
                remainQtsEx[cnt] = reader.ReadInt32();
                cnt++;
            }

            int g = 0;
            while (g < 7)
            {
                // Slot g gathers index g from each block; for example, slot 3 gets probList[3],
                // remainQts[3] and remainQtsEx[3], with 3 cast to the slot byte.
                datas[g] = new Capsule.CapsuleData((byte)g, probList[g], remainQts[g], remainQtsEx[g]);
                g++;
            }

            // Two more blocks of seven: the prize item of each slot, then its count.
            for (g = 0; g < 7; g++)
                datas[g].itemUID = reader.ReadInt32();
            for (g = 0; g < 7; g++)
                datas[g].itemQt = reader.ReadInt32();

            expireSec = reader.ReadInt32();
            remainCoin = reader.ReadInt32();

            // The ranking count is a single byte, so at most 255 entries follow, each written as a
            // type byte, a string name and a rank byte.
            byte count = reader.ReadByte();
            byte type;
            string name;
            byte rank;
            for (int i = 0; i < count; i++)
            {
                type = reader.ReadByte();
                name = reader.ReadString();
                rank = reader.ReadByte();

                lstRanking.Add(new Capsule.CapsuleRanking(type, name, rank));
            }

            // These two ints follow the ranking list and replace the -1 defaults.
            eventCoin = reader.ReadInt32();
            eventCash = reader.ReadInt32();

            return new Result(0);
        }

        /// <summary>
        /// Sent in this order: list uid int32, trigger count byte, coin int32, cash int32.
        /// </summary>
        public static Result OnSend_R_CAPSULEGACHA_TRIGGER(int capsuleListUID, byte triggerCount, int coin, int cash)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_CAPSULEGACHA_TRIGGER))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CAPSULEGACHA_TRIGGER, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(capsuleListUID);
            writer.Serialize(triggerCount);
            writer.Serialize(coin);
            writer.Serialize(cash);

            if (false == writer.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_CAPSULEGACHA_TRIGGER(PacketRead reader, out Capsule.CapsuleTriggerResult result, out int[] remainQts, out int remainCoin, out Int64 remainCash)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CAPSULEGACHA_TRIGGER);

            WaitingUI.Active(false);

            result = null;
            remainQts = new int[7];
            remainCoin = 0;
            remainCash = 0;
            byte r = reader.ReadByte();

            if (0 == r)
            {
                // The echoed list uid must match CapsuleManager's current uid; on a mismatch the
                // method returns code 1, leaves result null and the remaining values zero, and
                // does not read the rest of the reply.
                if (false == Singleton<Capsule.CapsuleManager>.Inst.uid.Equals(reader.ReadInt32()))
                {
                    return new Result(1);
                }

                byte itemTableIndex = reader.ReadByte();
                int itemKey = reader.ReadInt32();
                int count = reader.ReadInt32();

                // The reply describes a single prize: a table index byte, an item key and a count.
                result = new Capsule.CapsuleTriggerResult(itemTableIndex, itemKey, count);

                int i = 0;
                while (i < 7)
                {
                    remainQts[i] = reader.ReadInt32();
                    i++;
                }

                remainCoin = reader.ReadInt32();
                // Remaining cash is read as an int64, while remaining coin is an int32.
                remainCash = reader.ReadInt64();
            }

            // For a nonzero r, result stays null and the other outputs keep their defaults.
            return new Result(r);
        }

        /// <summary>
        /// This notification only sends the list uid; it takes no lock and shows no waiting UI, so
        /// no reply clears anything.
        /// </summary>
        public static Result OnSend_N_CAPSULEGACHA_UPDATE(int capsuleListUID)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_CAPSULEGACHA_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(capsuleListUID);

            if (false == writer.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// This server-pushed event has no request of its own, so it neither unlocks nor touches
        /// the waiting UI.
        /// </summary>
        public static Result OnRecv_E_CAPSULEGACHA_UPDATE(PacketRead reader, out int[] remainQts)
        {
            remainQts = new int[7];

            int key = reader.ReadInt32();

            // An update for a different list than the one CapsuleManager holds returns code 1 with
            // all counts zero, and the seven counts are not read.
            if (false == Singleton<Capsule.CapsuleManager>.Inst.uid.Equals(key))
            {
                return new Result(1);
            }

            int i = 0;
            while (i < remainQts.Length)
            {
                remainQts[i] = reader.ReadInt32();
                i++;
            }

            return Result.OK;
        }

        /// <summary>
        /// The id count is written as one byte, so the list is expected to hold at most 255 ids,
        /// each written after it as an int32.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            // The writer here comes from Singleton<NetworkManager>.Inst, not netMgr as in the
            // capsule methods.
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RELEASE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)uIDs.Count);
            for (int i = 0;  i < uIDs.Count; i++)
            {
                writer.Serialize(uIDs[i]);
            }

            if (false == writer.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_RELEASE(PacketRead reader, ref List<PlayerBase> players)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            if (0 == result)
            {
                byte count = reader.ReadByte();
                // A success reply with zero cards is turned into an RT_TIME_ERROR /
                // TC_RELEASE_NOT_EXIST Result, and the point value is not read.
                if (0 == count)
                {
                    return new Result((ushort)RESULE_TYPE.RT_TIME_ERROR, (ushort)ERROR_CODE.TC_RELEASE_NOT_EXIST);
                }

                // The caller's list is replaced through ref, with its capacity set to the reported
                // count.
                players = new List<PlayerBase>(count);
                for (int i = 0; i < count; i++)
                {
                    int uId = reader.ReadInt32();
                    // An id that FindPlayerCard does not find is skipped, but its int32 has
                    // already been read, so the stream stays aligned.
                    PlayerBase player = Manage.Utility.FindPlayerCard(uId);
                    if (null != player)
                    {
                        // The clone is taken before RemovePlayerCard, so the caller still holds
                        // the card's data after it is removed.
                        players.Add(player.Clone());

                        Debug.LogFormat("원정대 반납 {0} {1} {2}", player.uniqueID, player.playerID, player.name);

                        Manage.Utility.RemovePlayerCard(player);
                    }
                }

                // The point total follows all the ids; InitPrevExchange runs before Point_Change
                // applies the new value.
                Int64 point = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
            }

            return new Result(result);
        }

        public static Result OnSend_R_TEAMCARD_LOCK(int uID, bool isLock)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LOCK))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            // Unlike the other requests here, lock requests are sent with AES encryption.
            PacketWriter writerR = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LOCK, PACKET_ENCRYPT_TYPE.pET_AES);

            // The single-card form uses the same layout as the list overload with a count of 1:
            // the count byte, then the uid and its flag.
            writerR.Serialize((byte)1);
            writerR.Serialize(uID);
            // The flag is serialized as an int, 1 to lock and 0 to unlock, not as a bool or a
            // byte.
            writerR.Serialize(!isLock ? 0 : 1);

            if (false == writerR.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnSend_R_TEAMCARD_LOCK(List<int> uIDs, bool isLock)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LOCK))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writerR = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LOCK, PACKET_ENCRYPT_TYPE.pET_AES);
            // The count byte has the same 255 limit as in release, and each uid is followed by its
            // own copy of the shared lock flag.
            writerR.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; i++)
            {
                writerR.Serialize(uIDs[i]);
                writerR.Serialize(!isLock ? 0 : 1);
            }

            if (false == writerR.SendPacketEx())
            {
                return Result.Failed;
            }

            return Result.OK;
        }
    }
}
