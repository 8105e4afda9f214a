/*
 * Handles the shop packets for purchases, mission packages, the special shop and the daily player
 * cards. Each OnSend_ method takes a per-protocol lock, shows the waiting UI, writes its arguments
 * and sends. The matching OnRecv_ method releases that same lock, hides the waiting UI, then reads
 * fields strictly in wire order and stores them in goodsMgr, missionPackageMgr, userBase,
 * ItemManager or clubMgr. Because the reader is sequential, every field must be read even when its
 * value is discarded, or all later fields shift. The purchase handler also updates balances and
 * inventory, and picks a UI refresh based on where the purchase was made.
 */
using UnityEngine;

namespace Net
{
    // GProtocol_SHOP.cs

    public static partial class GProtocol
    {
        //-------------------------------------------------------------------------------------------------------------
        // 상품 구매	[ ok : A_SHOP_BUY ]
        //-------------------------------------------------------------------------------------------------------------
        public static Result OnRecv_A_SHOP_BUY(PacketRead reader, out GoodsBuyData data)
        {
            byte btResult, btSource;

            // Releasing the lock and hiding the waiting UI come before any read, so they happen
            // for success and failure results alike.
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BUY);

            WaitingUI.Active(false);

            btResult = reader.ReadByte();

            // data is created before the result check, so the caller always gets a non-null
            // object; on failure its fields keep their defaults.
            data = new GoodsBuyData();

            // Only a success result carries a body; any other code leaves the reader after the
            // single result byte.
            if (btResult == (byte)eResult.R_SUCCESS)
            {
                GoodsData goodsData;
                GoodsCategory btSaleGoodsCategory;
                ItemTBLData itemData;

                // These reads must stay in this exact order and width (four int32, a byte, four
                // int64, two int32, a byte) to match the packet layout.
                data.goodsID    = reader.ReadInt32();
                data.slotIndex  = reader.ReadByte();
                data.itemUID    = reader.ReadInt32();
                data.itemCount  = reader.ReadInt32();
                data.expireTime = reader.ReadInt32();
                data.remainPoint                = reader.ReadInt64();
                data.remainCash                 = reader.ReadInt64();
                data.remainMileage              = reader.ReadInt64();
                data.remainClubGold             = reader.ReadInt64();
                data.remainTrainingPoint        = reader.ReadInt32();
                data.itemInvenUID               = reader.ReadInt32();
                btSource                        = reader.ReadByte();

                // A negative balance skips that update. For example, remainPoint 500 with
                // remainCash -1 sets points to 500 and leaves cash untouched; the same rule
                // applies to mileage and club gold.
                if (0L <= data.remainPoint)
                    userBase.Point_Change(data.remainPoint);

                if (0L <= data.remainCash)
                    userBase.Cash_Change(data.remainCash);

                if (0L <= data.remainMileage)
                    userBase.Mileage_Change(data.remainMileage);

                if (0L <= data.remainClubGold)
                    clubMgr.clubBase.clubPoint = data.remainClubGold;

                // An inventory entry is added only for a positive itemInvenUID; 0 or below adds
                // nothing to the inventory.
                if (0 < data.itemInvenUID)
                    ItemManager.inst.AddItem(data.itemInvenUID, data.itemUID, data.itemCount, isNew: false, expireTime: data.expireTime);

                // GetData may yield null for an unknown goodsID; the null is passed on to
                // Adjust_EventGoodsState unchanged.
                goodsData = goodsMgr.GetGoodsData(data.goodsID);

                goodsMgr.Adjust_EventGoodsState(goodsData, data);

                btSaleGoodsCategory = goodsData != null ? goodsData.category : GoodsCategory.None;

                // itemData can be null and is checked before its effect category is used in the
                // shop branch.
                itemData = ItemTBL.GetData(data.itemUID);

                // Runs for every success result, whatever the purchase source.
                userBase.InitPrevExchange();
                // 알림
                switch(btSource)
                {
                    // A purchase from the main shop sets the inventory notice mark, advances the
                    // chain goods and refreshes the shop view.
                    case (byte)G_PurchasePlaceID.eShop:
                        Manage.Utility.CheckNoticeMark_Inventory(true);
                        goodsMgr.NextChainGoods();

                        if (itemData != null)
                        {
                            // An equip or uniform item also refreshes equipment. For example,
                            // buying a Uniform item triggers Shop_Buy | Equipment, while a
                            // consumable or a missing table entry triggers Shop_Buy only.
                            if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerEquip
                                || itemData.effectCategory == ITEM_EFFECT_CATEGORY.Uniform)
                                RefreshUI.Action(RefreshType.Shop_Buy | RefreshType.Equipment);
                            else
                                RefreshUI.Action(RefreshType.Shop_Buy);
                        }
                        else
                            RefreshUI.Action(RefreshType.Shop_Buy);
                        break;
                        // 패키지
                    case (byte)G_PurchasePlaceID.eMissPackShop:
                        // The package shop gets a refresh with no flags set.
                        RefreshUI.Action(RefreshType.None);
                        break;
                        // 우편판매
                    case (byte)G_PurchasePlaceID.eShopPostSale:
                        Manage.Utility.CheckNoticeMark_ItemExchange();
                        RefreshUI.Action(RefreshType.None);
                        break;

                    // Any other source gets no notice mark and no refresh call.
                    default:break;
                }
            }

            // The Result wraps the raw result byte in both branches, so the caller sees the
            // server's code unchanged.
            return new Result(btResult);
        }


        //-------------------------------------------------------------------------------------------------------------
        // 상품 리스트	[ ok : A_SHOP_MISSION_LIST ]
        //-------------------------------------------------------------------------------------------------------------
        public static Result OnSend_R_SHOP_MISSION_LIST()
        {
            PacketWriter writer;

            // If the lock is already held, this returns Locked before showing the waiting UI or
            // sending anything.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_MISSION_LIST)) return Result.Locked;

            WaitingUI.Active(true);

            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_MISSION_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
 
            // Only the matching receive handler unlocks and hides the waiting UI; a false from
            // SendPacketEx returns Failed.
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
        {
            byte btResult = 0;
            int i = 0;
            GoodsData goodsData = null;
            GoodsSlotData slotData;
            byte btPlayerEventCount = 0;
            byte btPlayerEventTotalCount = 0;
            int expireTime = 0;
            PackagePurchaseData data = null;

            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MISSION_LIST);

            WaitingUI.Active(false);

            // In this packet the first byte is the number of goods entries, not a status code.
            btResult = reader.ReadByte();

            for (i = 0; i < btResult; ++i)
            {
                goodsData = new GoodsData();

                goodsData.goodsID           = reader.ReadInt32();
                goodsData.btBuyMethod       = reader.ReadByte();
                goodsData.itemUID           = reader.ReadInt32();
                goodsData.chargeID          = reader.ReadInt32();

                // Every entry carries exactly slotMaxCount slot records. All are read to keep the
                // reader aligned, but only slots with a positive saleCount are kept. For example,
                // if the second slot has saleCount 0, its six ints are read and then dropped.
                for (btPlayerEventCount = 0; btPlayerEventCount < GoodsData.slotMaxCount; ++btPlayerEventCount)
                {
                    slotData                = new GoodsSlotData();
                    slotData.saleCount      = reader.ReadInt32();
                    slotData.salePrice      = reader.ReadInt32();
                    slotData.realPrice      = reader.ReadInt32();
                    slotData.bonusItemUID   = reader.ReadInt32();
                    slotData.bonusCount     = reader.ReadInt32();
                    slotData.bonusMileage   = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                        goodsData.slotData.Add(slotData);
                }

                // The field order after the slots differs from the special shop layout below,
                // which has extra fields; the two loops are not interchangeable.
                goodsData.chargeTag         = reader.ReadByte();
                goodsData.btTag             = reader.ReadByte();
                goodsData.tagText           = reader.ReadString();
                goodsData.order             = reader.ReadInt32();
                goodsData.btGoodsEventType  = reader.ReadByte();
                goodsData.limitCount        = reader.ReadInt32();
                goodsData.nEndSaleTime      = reader.ReadInt32();
                goodsData.limitNowCount     = reader.ReadInt32();
                goodsData.btGroupPurchase   = reader.ReadByte();

                // 미션 리스트 추가 
                missionPackageMgr.AddGoodsData(goodsData);
            }

            // The second section lists purchased mission products and has its own count byte.
            btPlayerEventTotalCount = reader.ReadByte();
            // Purchase data is cleared before it is refilled, so it reflects only this packet; the
            // goods list is not cleared here.
            missionPackageMgr.ClearPurchaseData();

            for (int nLoopNum = 0; nLoopNum < btPlayerEventTotalCount; ++nLoopNum)
            {
                data = new PackagePurchaseData();

                data.nMissionProductUID     = reader.ReadInt32();
                data.nCurrentAchievementCount = reader.ReadInt32();
                data.btCurrentRecvCount     = reader.ReadByte();

                expireTime = reader.ReadInt32();

                // The raw expire value is handed to Active rather than stored directly.
                data.expireTime.Active(expireTime);
                // Every entry in this section is marked purchased, since the server sends only
                // bought products here.
                data.isPurchased = true;

                // 구매 된 미션 목록 추가
                missionPackageMgr.AddPurchaseData(data);
            }

            // Always returns OK; this packet has no status code.
            return Result.OK;
        }
        //-------------------------------------------------------------------------------------------------------------
        // 패키지샵 상품 보상 수령	[ ok : A_MISSION_PRODUCT_RECV ]
        //-------------------------------------------------------------------------------------------------------------
        public static Result OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
        {
            PacketWriter writer;

            if (!Packet.Lock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV)) return Result.Locked;

            WaitingUI.Active(true);

            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The product UID is written before the receive index, matching the order the server
            // reads them.
            writer.Serialize(missionProductUID);
            writer.Serialize(recvIndex);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// data is passed by ref: on success its UID and receive count are overwritten, and on
        /// failure the caller's variable is set to null.
        /// </summary>
        public static Result OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader, ref PackagePurchaseData data)
        {
            byte btResult = 0;

            Packet.Unlock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV);

            WaitingUI.Active(false);

            int             nMissionProductUID          = 0;
            byte            btCurrentRecvCount          = 0;

            btResult = reader.ReadByte();

            // Success is tested against 0 here rather than through eResult.
            if (btResult == 0)
            {
                nMissionProductUID = reader.ReadInt32();
                btCurrentRecvCount = reader.ReadByte();

                // data 객체의 값을 참조값으로 넘어오기 때문에 별도 변수에 선언하여 넘기지 않으면
                // 스크립트 전역에서 쓸수 없게 된다.
                // 참조값으로 수신 한 상태에서 데이타 매니저 특정 프로퍼티를 갱신하여 최신화 
                data.nMissionProductUID = nMissionProductUID;
                data.btCurrentRecvCount = btCurrentRecvCount;
                // The manager copy is updated as well as the caller's object, so both hold the new
                // receive count.
                missionPackageMgr.RefreshPurchaseData(nMissionProductUID, btCurrentRecvCount);
            }
            else
            {
                // 뭔가 데이터가 잘못 되었을 시
                data = null;
            }


            return new Result(btResult);
        }
        //-------------------------------------------------------------------------------------------------------------
        // 스페셜 샵 상품 리스트	[ ok : A_SHOP_SPECIAL_LIST ]
        //-------------------------------------------------------------------------------------------------------------
        public static Result OnSend_R_SHOP_SPECIAL_LIST()
        {
            PacketWriter writer;

            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_SPECIAL_LIST)) return Result.Locked;

            WaitingUI.Active(true);

            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_SPECIAL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The request body is a single fixed byte.
            writer.Serialize((byte)12);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SHOP_SPECIAL_LIST(PacketRead reader)
        {
            int btResult = 0;
            byte btListCount = 0;
            int i = 0;
            GoodsData goodsData = null;
            GoodsSlotData slotData;
            byte btPlayerEventCount = 0;

            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_SPECIAL_LIST);

            WaitingUI.Active(false);

            // Special goods are removed before reading, so the list is replaced rather than
            // merged.
            goodsMgr.RemoveGoods(GoodsCategory.Special);

            // A four-byte value comes first, then the count byte; both must be consumed to reach
            // the entries.
            btResult = reader.ReadInt32();
            btListCount = reader.ReadByte();

            for (i = 0; i < btListCount; ++i)
            {
                goodsData = new GoodsData();

                goodsData.goodsID           = reader.ReadInt32();
                goodsData.btGoodsCategory   = reader.ReadByte();
                goodsData.subCategory       = reader.ReadByte();
                goodsData.btBuyMethod       = reader.ReadByte();
                goodsData.itemUID           = reader.ReadInt32();
                goodsData.chargeID          = reader.ReadInt32();

                // The slot records use the same layout and positive-saleCount filter as the
                // mission list.
                for (btPlayerEventCount = 0; btPlayerEventCount < GoodsData.slotMaxCount; ++btPlayerEventCount)
                {
                    slotData = new GoodsSlotData();

                    slotData.saleCount      = reader.ReadInt32();
                    slotData.salePrice      = reader.ReadInt32();
                    slotData.realPrice      = reader.ReadInt32();
                    slotData.bonusItemUID   = reader.ReadInt32();
                    slotData.bonusCount     = reader.ReadInt32();
                    slotData.bonusMileage   = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                        goodsData.slotData.Add(slotData);
                }

                goodsData.chargeTag         = reader.ReadByte();
                goodsData.btTag             = reader.ReadByte();
                goodsData.tagText           = reader.ReadString();
                // This layout adds category, sub-category, background, show-data and club-level
                // fields compared with the mission list; their positions must stay as read here.
                goodsData.btBackGround      = reader.ReadByte();
                goodsData.order             = reader.ReadInt32();
                goodsData.btGoodsEventType  = reader.ReadByte();
                goodsData.limitCount        = reader.ReadInt32();
                goodsData.nEndSaleTime      = reader.ReadInt32();
                goodsData.limitNowCount     = reader.ReadInt32();
                goodsData.btGroupPurchase   = reader.ReadByte();
                goodsData.btShowData        = reader.ReadByte();
                goodsData.clubLevel         = reader.ReadByte();

                // An entry is fully read first but added only if its item exists in ItemTBL, so
                // unknown items are skipped without breaking alignment.
                ItemTBLData data = ItemTBL.GetData(goodsData.itemUID);

                if (data != null)
                    goodsMgr.AddGoods(goodsData);
            }

            // Sorting runs once, after every entry is added.
            goodsMgr.SortGoods();

            return Result.OK;
        }

        //-------------------------------------------------------------------------------------------------------------
        // 데일리 상품 리스트	[ ok : A_SHOP_DAILY_CARD_LIST ]
        //-------------------------------------------------------------------------------------------------------------
        public static Result OnSend_R_SHOP_DAILY_CARD_LIST()
        {
            PacketWriter writer;

            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_DAILY_CARD_LIST)) return Result.Locked;

            // The today-player list is cleared at send time, and only after the lock is taken; the
            // receive handler only appends to it.
            goodsMgr.todayPlayerList.Clear();

            WaitingUI.Active(true);

            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_DAILY_CARD_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SHOP_DAILY_CARD_LIST(PacketRead reader)
        {
            byte btResult = 0;
            int i = 0;
            TodayPlayerInfo info;
            byte btPlayerEventTotalCount = 0;

            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_DAILY_CARD_LIST);

            WaitingUI.Active(false);

            // The first byte is a flag: any nonzero value marks the player event as fixed.
            btResult = reader.ReadByte();
            Singleton<GoodsManager>.Inst.isFixedPlayerEvt = (btResult > 0 ? true : false);
            goodsMgr.todayPlayerEvtPer = reader.ReadByte();

            btPlayerEventTotalCount = reader.ReadByte();

            for (i = 0; i < btPlayerEventTotalCount; ++i)
            {
                byte btPlayerEventPer;
                byte btPlayerEventKind;
                int playerID;
                byte btPlayerEventHave;
                byte btSlotIndex;
                byte btCostKind;
                int costValue;
                long price;

                // Each entry is a slot byte, player int32, kind byte, price int64, cost-kind byte,
                // cost int32 and percent byte, in that order.
                btSlotIndex = reader.ReadByte();
                playerID = reader.ReadInt32();
                btPlayerEventKind = reader.ReadByte();
                price = reader.ReadInt64();
                btCostKind = reader.ReadByte();
                costValue = reader.ReadInt32();
                btPlayerEventPer = reader.ReadByte();
                // The "have" value is not on the wire and is always passed as 0.
                btPlayerEventHave = 0;


                info = new TodayPlayerInfo();
                info.CreatePlayerBase(playerID, btPlayerEventKind, btPlayerEventHave);
                info.slotIndex = btSlotIndex;
                info.price = price;
                info.eventPer = btPlayerEventPer;
                info.costKind = btCostKind;
                info.costValue = costValue;

                goodsMgr.AddTodayPlayerInfo(info);
            }

            // Always returns OK; the leading byte is treated as a flag, not as an error code.
            return Result.OK;
        }
    }
}
