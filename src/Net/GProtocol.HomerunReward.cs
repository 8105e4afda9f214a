/*
 * Handles client-side packets for several game-server messages: the end of a homerun-mode round,
 * the weekly homerun reward, homerun play data, item use and deletion, and draft card selection.
 * Most send methods take a per-protocol lock with Packet.Lock, build a packet through netMgr, and
 * return Locked, Failed or OK; the homerun data send takes no lock. The matching receive handlers
 * release that lock with Packet.Unlock, hide the waiting UI, and read reply fields in a fixed
 * order, so every read has to match the server's layout. Results go into info objects owned by
 * homerunMgr or into ref/out parameters, while item counts and currency are updated through
 * itemMgr, cardMgr, collectionMgr and userBase.
 */
namespace Net
{
    using UnityEngine;

    public static partial class GProtocol
    {
        /// <summary>
        /// Reads the error byte and continues only when it is 0. It then reads four Int32 result
        /// fields, two Int32 reward amounts, two Int64 totals and a byte-counted item list. Nonzero
        /// codes are returned unchanged and leave both ref parameters as they were passed in.
        /// </summary>
        public static Result OnRecv_A_HOMERUNMODE_END(PacketRead reader, ref Homerun.ResultInfo resultInfo, ref Homerun.RewardInfo rewardInfo)
        {
            // The lock is released before the error code is read, so error replies also free
            // R_HOMERUNMODE_END for the next request.
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_END);

            WaitingUI.Active(false);

            int record = 0, rank = 0;
            int point = 0, matchCount = 0;

            // 획득포인트, 획득재화
            int rewardPoint = 0, rewardMoney = 0;

            // 보상 아이템에 넘길 값
            long money = 0, curPoint = 0L;
            byte count = 0, maxCount = 0;
            int itemID = 0, itemCnt = 0;
            ItemUnitEx reward = null;

            byte errCode = reader.ReadByte();

            if (errCode == 0)
            {
                /* 기록단계변화 성공 */
                resultInfo = homerunMgr.GetResult();

                // If homerunMgr has no result info, the rest of the packet is left unread,
                // rewardInfo is not touched, and Result(0, 2001) is returned.
                if (resultInfo != null)
                {
                    record = reader.ReadInt32();
                    rank = reader.ReadInt32();
                    point = reader.ReadInt32();
                    matchCount = reader.ReadInt32();

                    resultInfo.Refresh(record, rank, point, matchCount);
                }
                else
                {
                    Debug.LogError("No Loaded! ResultInfo!");
                    Debug.Break();

                    return new Result(0, 2001);
                }

                /* 홈런모드 리워드 수신 성공 */
                rewardInfo = homerunMgr.GetRewardInfo();

                if (rewardInfo != null)
                {
                    // Cleared before anything is added, so rewardInfo holds only the rewards from
                    // this reply.
                    rewardInfo.Clear();
                    // 리워드 리프레쉬 전에 거래소 가격 초기화
                    userBase.InitPrevExchange();

                    rewardPoint = reader.ReadInt32();
                    rewardMoney = reader.ReadInt32();

                    // The two reward amounts become item entries from the GameMoney and Cash
                    // categories, so the UI can list them with ordinary items. For example,
                    // rewardPoint 150 becomes ItemUnitEx(pointData.uID, 150). A zero or negative
                    // amount, or a missing category row, adds no entry.
                    ItemTBLData pointData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                    ItemTBLData moneyData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);

                    if (0 < rewardPoint)
                    {
                        if (pointData != null)
                        {
                            reward = new ItemUnitEx(pointData.uID, rewardPoint);

                            if (reward.isValid)
                            {
                                rewardInfo.AddRewardItem(reward);
                            }
                        }
                    }

                    if (0 < rewardMoney)
                    {
                        if (moneyData != null)
                        {
                            reward = new ItemUnitEx(moneyData.uID, rewardMoney);

                            if (reward.isValid)
                            {
                                rewardInfo.AddRewardItem(reward);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("No Loaded! ResultInfo!");
                    Debug.Break();

                    // The code 2002 tells a missing reward info apart from a missing result info,
                    // which returns 2001.
                    return new Result(0, 2002);
                }

                // Both Int64 values are always read to keep the stream aligned. Only positive
                // values reach userBase, so a 0 leaves the user's point and cash untouched.
                curPoint = reader.ReadInt64();
                money = reader.ReadInt64();

                if (0L < curPoint)
                {
                    userBase.Point_Change(curPoint);
                }
                if (0L < money)
                {
                    userBase.Cash_Change(money);
                }

                // The count is a single byte, so there are at most 255 entries of 8 bytes each.
                // Invalid entries are still read in full but are not added.
                maxCount = reader.ReadByte();
                count = 0;

                while (count < maxCount)
                {
                    itemID = reader.ReadInt32();
                    itemCnt = reader.ReadInt32();

                    reward = new ItemUnitEx(itemID, itemCnt);

                    if (reward.isValid)
                    {
                        rewardInfo.AddRewardItem(reward);
                    }

                    count++;
                }
            }

            return new Result(errCode);
        }

        /// <summary>
        /// Reads no error byte and takes no lock. It returns OK whenever weekly reward info exists
        /// and 2001 when it does not, in which case none of the packet is read.
        /// </summary>
        public static Result OnRecv_E_HOMERUNMODE_REWARD(PacketRead reader)
        {
            // homerunpoint, point,
            int hr_Point = 0;
            long point = 0L;
            int weeklyIndex = 0;
            int rank = 0, score = 0;
            int itemID = 0, itemCnt = 0;
            byte ctgr = 0;

            byte count = 0, maxCount = 0;

            Homerun.WeeklyRewardInfo weeklyRewardInfo = homerunMgr.GetWeeklyRewardInfo();
            Homerun.RankRecordInfo rankRecord = null;
            ItemUnitEx rewardItem = null;

            if (weeklyRewardInfo != null)
            {
                weeklyRewardInfo.Clear();

                weeklyIndex = reader.ReadInt32();
                weeklyRewardInfo.SetRewardWeeklyIndex(weeklyIndex);

                rank = reader.ReadInt32();
                score = reader.ReadInt32();
                // This Int32 is read and discarded so that the byte and reward fields after it
                // line up.
                reader.ReadInt32();
                ctgr = reader.ReadByte();

                rankRecord = new Homerun.RankRecordInfo(score, rank);
                weeklyRewardInfo.AddMyRecord(rankRecord);

                hr_Point = reader.ReadInt32();
                weeklyRewardInfo.SetRewardMoney(hr_Point);

                // The Int64 point value is present only when hr_Point is positive. With hr_Point
                // 0, the next byte read is already the item count.
                if (0 < hr_Point)
                {
                    // 리워드 리프레쉬 전에 거래소 가격 초기화
                    userBase.InitPrevExchange();

                    point = reader.ReadInt64();

                    if (0L < point)
                    {
                        userBase.Point_Change(point);
                    }
                }

                maxCount = reader.ReadByte();
                count = 0;

                // Entries have the same 8-byte shape as in the round-end reply. Only entries whose
                // ItemUnitEx is valid are added to the weekly info.
                while (count < maxCount)
                {
                    itemID = reader.ReadInt32();
                    itemCnt = reader.ReadInt32();

                    rewardItem = new ItemUnitEx(itemID, itemCnt);

                    if (rewardItem.isValid)
                    {
                        weeklyRewardInfo.AddRewardItemInfo(rewardItem);
                    }

                    count++;
                }
            }
            else
            {
                Debug.LogError("WeeklyRewardInfo is null");
                Debug.Break();

                return new Result(0, 2001);
            }

            return Result.OK;
        }

        /// <summary>
        /// Sends point, combo and distance, plus isHomerun as an int 1 or 0. It takes no lock and
        /// shows no waiting UI, so it can be sent many times during play without any reply handler.
        /// </summary>
        public static Result OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
        {
            PacketWriter writer;

            writer = netMgr.PacketEx(PROTOCOL_TYPE.N_HOMERUNMODE_DATA, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(point);
            writer.Serialize(isHomerun ? 1 : 0);
            writer.Serialize(combo);
            writer.Serialize(distance);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnSend_R_ITEM_USE(int nItemUniqueID, int nUseCount)
        {
            PacketWriter writer;

            // Shows the waiting UI only after the lock succeeds. OnRecv_A_ITEM_USE clears both the
            // UI and the lock.
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_USE))
                return Result.Locked;

            WaitingUI.Active();

            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_USE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(nItemUniqueID);
            writer.Serialize(nUseCount);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_ITEM_USE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_USE);

            WaitingUI.Active(false);

            int nItemUniqueID = 0, nAmount = 0;
            // Unlike the delete reply, the unique ID, remaining amount and update type are read
            // whatever the error code is.
            byte errCode = reader.ReadByte();
            byte nUpdateType = 0;
            ItemData item = null;

            nItemUniqueID = reader.ReadInt32();
            nAmount = reader.ReadInt32();
            nUpdateType = reader.ReadByte();

            // Update type 1 turns the waiting UI back on right after it was hidden, so the UI
            // stays up for a later message.
            if (nUpdateType == 1)
                WaitingUI.Active();

            // Codes 0 and 3 are both treated as applied. useCount is the stack size before the
            // change minus the remaining amount: a stack of 10 with nAmount 7 gives 3. It is
            // computed before ChangeItemCount receives the new amount.
            if (errCode == 0 || errCode == 3)
            {
                if (itemMgr.GetItemByUniqueID(nItemUniqueID, out item) == false)
                {
                    Debug.LogErrorFormat("아이템이 존재하지 않습니다. {0}", nItemUniqueID);
                    // An unknown unique ID keeps the server's code and adds 1001, and useInfo is
                    // not assigned.
                    return new Result(errCode, 1001);
                }

                useInfo = new ItemUseInfo();
                useInfo.remainCount = nAmount;
                useInfo.useItemID = item.nItemID;
                useInfo.useCount = item.nStackCount - nAmount;

                itemMgr.ChangeItemCount(nItemUniqueID, nAmount);
            }

            return new Result(errCode);
        }

        public static Result OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
        {
            PacketWriter writer;

            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_DELETE))
                return Result.Locked;

            WaitingUI.Active();

            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(nItemUniqueID);
            writer.Serialize(nDeleteCount);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_ITEM_DELETE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            // Releases R_ITEM_DELETE even on failure. The three Int32 fields follow only when
            // errCode is 0.
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_DELETE);

            WaitingUI.Active(false);

            int nItemUniqueID = 0, nAmount = 0, nDeleteCount = 0;
            byte errCode = reader.ReadByte();
            ItemData item = null;

            if (errCode == 0)
            {
                nItemUniqueID = reader.ReadInt32();
                nDeleteCount = reader.ReadInt32();
                nAmount = reader.ReadInt32();

                if (itemMgr.GetItemByUniqueID(nItemUniqueID, out item) == false)
                {
                    Debug.LogErrorFormat("아이템이 존재하지 않습니다. {0}", nItemUniqueID);
                    return new Result(0, 1001);
                }

                // Here useCount comes directly from the server's delete count and is not derived
                // from the stack size, and remainCount is the server's amount.
                useInfo = new ItemUseInfo();
                useInfo.useItemID = item.nItemID;
                useInfo.useCount = nDeleteCount;
                useInfo.remainCount = nAmount;

                itemMgr.ChangeItemCount(nItemUniqueID, nAmount);
            }

            return new Result(errCode);
        }

        public static Result OnSend_N_CARD_SELECT(int slot)
        {
            PacketWriter writer;

            if (!Packet.Lock(PROTOCOL_TYPE.N_CARD_SELECT))
                return Result.Locked;

            writer = netMgr.PacketEx(PROTOCOL_TYPE.N_CARD_SELECT, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The slot is narrowed to one byte. In the default unchecked context only the low 8
            // bits are kept, so 256 would be sent as 0.
            writer.Serialize((byte)slot);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Reads the chosen slot and open item ID, then a byte-counted list of candidate cards,
        /// then the select and open-item counts, and last the granted cards. selectInfo is always
        /// assigned. selCard stays null unless the granted section produces a card.
        /// </summary>
        public static Result OnRecv_E_CARD_SELECT(PacketRead reader, out DraftSelectInfo selectInfo, out PlayerBase selCard)
        {
            const int MAX_RECHARTER_COUNT = 30;

            WaitingUI.Active(false);

            Packet.Unlock(PROTOCOL_TYPE.N_CARD_SELECT);

            selCard = null;

            byte maxLoop = 0;
            byte loop = 0;
            byte slot = 0;
            byte hideState = 0;

            bool selable;

            byte cardCount = 0;
            byte cardIndex = 0;

            int partSlot = 0;
            int partIndex = 0;
            byte cardState = 0;

            long price;
            int skillUID;

            byte style;
            byte rating;

            PlayerBase newtCard;

            selectInfo = new DraftSelectInfo(5);

            selectInfo.selectSlot = reader.ReadByte();
            selectInfo.openItemID = reader.ReadInt32();

            maxLoop = reader.ReadByte();

            // Each candidate record is 22 bytes: selectable, slot, part index (4), state, skill ID
            // (4), price (8), style, rating and hide state. A record whose BuildNewCard returns
            // null is read but not added.
            while (loop < maxLoop)
            {
                selable = reader.ReadByte() > 0;

                slot = reader.ReadByte();

                partIndex = reader.ReadInt32();
                cardState = reader.ReadByte();

                skillUID = reader.ReadInt32();
                price = reader.ReadInt64();

                style = reader.ReadByte();
                rating = reader.ReadByte();

                hideState = reader.ReadByte();

                newtCard = PlayerFactory.BuildNewCard(partIndex, cardState, rating);
                if (newtCard != null)
                {
                    newtCard.SetRentalState(0);
                    newtCard.isLock = false;
                    newtCard.skillUID = skillUID;
                    newtCard.price = price;
                    // Every card built in this handler starts unlocked, with rental state 0 and
                    // remainRecharter set to 30.
                    newtCard.remainRecharter = MAX_RECHARTER_COUNT;
                    newtCard.playStyle = (PlayStyle)style;

                    selectInfo.AddList(selable, slot, hideState, newtCard);
                }

                loop++;
            }

            selectInfo.selectCount = reader.ReadByte();
            selectInfo.openItemCount = reader.ReadByte();

            // When the selection info is invalid, the granted-card section is left unread, selCard
            // stays null, and 1001 is returned.
            if (selectInfo.isValid == false)
            {
                return new Result(0, 1001);
            }

            cardCount = reader.ReadByte();

            cardIndex = 0;
            while (cardIndex < cardCount)
            {
                partSlot = reader.ReadInt32();
                partIndex = reader.ReadInt32();
                cardState = reader.ReadByte();

                skillUID = reader.ReadInt32();
                price = reader.ReadInt64();

                style = reader.ReadByte();
                rating = reader.ReadByte();

                // Each granted entry is built twice. The cardMgr card is passed to
                // collectionMgr.CheckingCard, and a separate PlayerFactory card is returned to the
                // caller.
                newtCard = cardMgr.BuildCard(partSlot, partIndex, cardState, rating);
                if (newtCard != null)
                {
                    newtCard.isLock = false;
                    newtCard.skillUID = skillUID;
                    newtCard.price = price;
                    newtCard.playStyle = (PlayStyle)style;
                    newtCard.remainRecharter = MAX_RECHARTER_COUNT;
                    newtCard.SetRentalState(0);

                    collectionMgr.CheckingCard(newtCard);
                }

                // selCard is overwritten on every pass, so it holds only the last entry. If the
                // last build returns null, selCard is null even when earlier entries built.
                selCard = PlayerFactory.BuildNewCard(partIndex, cardState, rating);
                if (selCard != null)
                {
                    selCard.isLock = false;
                    selCard.skillUID = skillUID;
                    selCard.price = price;
                    selCard.playStyle = (PlayStyle)style;
                    selCard.remainRecharter = MAX_RECHARTER_COUNT;
                    selCard.SetRentalState(0);
                }

                cardIndex++;
            }

            return Result.OK;
        }
    }
}
