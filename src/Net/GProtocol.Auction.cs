/*
 * Client-side auction request/reply handlers. Each OnSend_R_* method takes a per-protocol lock,
 * shows the waiting UI, writes its fields in a fixed order and sends the packet. The matching
 * OnRecv_A_* method releases that lock, hides the waiting UI and reads the reply in exactly the
 * server's write order, because the reader is sequential and one misread field shifts every later
 * one. Most replies begin with an Int32 result code, and their remaining fields are read only when
 * it is zero. Some replies also update shared state: the AuctionManager singleton's registration
 * counters and UID, and the user's points through userBase.
 */
using System;
using System.Collections.Generic;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Re-fetches AuctionManager.Inst on every access rather than caching a reference.
        /// </summary>
        static AuctionManager auctionMgr { get { return AuctionManager.Inst; } }

        /// <summary>
        /// This reply carries no result code, so it always returns OK. Its body is a count byte
        /// followed by that many (Int32 playerID, Int64 price) pairs.
        /// </summary>
        public static Result OnRecv_A_AUCTION_BASEPRICE(PacketRead reader, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE);
            WaitingUI.Active(false);

            // Because the count is a byte, the list holds at most 255 entries, and it is presized
            // to that count.
            byte count = reader.ReadByte();
            lstInfo = new List<Auction.DefaultInfo>(count);
            for (int i = 0; i < count; i++)
            {
                var info = new Auction.DefaultInfo();
                info.playerID = reader.ReadInt32();
                info.price = reader.ReadInt64();
                lstInfo.Add(info);
            }

            return Result.OK;
        }

        public static Result OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, byte enchant, byte rank)
        {
            // Lock returning false means this request type is already pending, so the method
            // returns Locked before the waiting UI is shown.
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE)) { return Result.Locked; }
            WaitingUI.Active();

            // The wire order is playerID, enchant, rank, which is 4 + 1 + 1 = 6 bytes of payload.
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.Serialize(enchant);
            writer.Serialize(rank);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_WEEKLY_PRICE(PacketRead reader, out Auction.WeeklyPrice info)
        {
            // Unlocking and hiding the UI come before the result check, so a non-zero code still
            // releases the request.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE);
            WaitingUI.Active(false);

            var ret = reader.ReadInt32();
            info = new Auction.WeeklyPrice();
            // On a non-zero code the info keeps its defaults and no further bytes are read.
            if (ret == 0)
            {
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
                info.rank = reader.ReadByte();

                // The price arrives before the day number, but SetToday takes them in the opposite
                // order.
                var todayPrice = reader.ReadInt64();
                var todayDayNo = reader.ReadInt32();
                info.SetToday(todayDayNo, todayPrice);

                // Each day entry is Int32 dayNo plus Int64 price, so 12 bytes. Sort runs once
                // after all entries are added, so the result does not depend on the packet's
                // order.
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    var dayNo = reader.ReadInt32();
                    var price = reader.ReadInt64();
                    info.AddAuctionInfo(new Auction.WeeklyPrice.DayInfo(dayNo, price));
                }
                info.Sort();

                // Pushes today's price into the shared player price cache, keyed by player,
                // enchant and rank.
                Manage.Utility.RefreshPlayerPrice((int)info.playerID, (byte)info.enchant, (byte)info.rank, info.todayPrice);
            }

            return new Result(ret);
        }

        public static Result OnSend_R_AUCTION_BUY_HISTORY()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY)) { return Result.Locked; }
            WaitingUI.Active();

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_BUY_HISTORY(PacketRead reader, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY);
            WaitingUI.Active(false);

            var ret = reader.ReadInt32();
            // The list stays empty when the code is non-zero.
            lstInfo = new List<Auction.DefaultInfo>();
            if (ret == 0)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    var info = new Auction.DefaultInfo();
                    // Each history entry is 8 + 4 + 1 + 1 + 8 = 22 bytes, read as tradeNo,
                    // playerID, enchant, rank, price.
                    info.tradeNo = reader.ReadInt64();
                    info.playerID = reader.ReadInt32();
                    info.enchant = reader.ReadByte();
                    info.rank = reader.ReadByte();
                    info.price = reader.ReadInt64();
                    lstInfo.Add(info);
                }
            }

            return new Result(ret);
        }
        
        public static Result OnSend_R_AUCTION_BUY(int playerID, byte enchant, byte rank, long price)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY)) { return Result.Locked; }
            WaitingUI.Active();

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.Serialize(enchant);
            // On the wire price comes before rank, which differs from the parameter order.
            // Swapping these writes would change the packet layout.
            writer.Serialize(price);
            writer.Serialize(rank);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_BUY(PacketRead reader, out Auction.DefaultInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY);
            WaitingUI.Active(false);

            var ret = reader.ReadInt32();
            info = new Auction.DefaultInfo();
            if (ret == 0)
            {
                info.tradeNo = reader.ReadInt64();
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
                info.rank = reader.ReadByte();
                info.price = reader.ReadInt64();

                // The trailing Int64 is passed to userBase.Point_Change only on success.
                long point = reader.ReadInt64();
                userBase.Point_Change(point);
            }
            // InitPrevExchange runs whether or not the purchase succeeded.
            userBase.InitPrevExchange();

            return new Result(ret);
        }

        public static Result OnSend_R_AUCTION_REGIST_COUNT()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT)) { return Result.Locked; }
            WaitingUI.Active();

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT);
            WaitingUI.Active(false);

            // This reply has no result code. The maximum is read before the current count and both
            // are stored on the manager.
            auctionMgr.registCountMax = reader.ReadByte();
            auctionMgr.registCount = reader.ReadByte();

            return Result.OK;
        }

        public static Result OnSend_R_AUCTION_REGIST_INFO(int uniqueID, int playerID, byte enchant, byte rank)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO)) { return Result.Locked; }
            WaitingUI.Active();

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The uniqueID is sent alongside playerID, enchant and rank.
            writer.Serialize(uniqueID);
            writer.Serialize(playerID);
            writer.Serialize(enchant);
            writer.Serialize(rank);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader, out Auction.DefaultRegistInfo info, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO);
            WaitingUI.Active(false);

            var ret = reader.ReadInt32();
            info = new Auction.DefaultRegistInfo();
            lstInfo = new List<Auction.DefaultInfo>();
            if (ret == 0)
            {
                // The header reads no enchant for defInfo. Each entry omits playerID, so the
                // header's playerID is copied into it. Each entry is enchant byte + Int64 price +
                // Int32 count, so 13 bytes.
                info.uID = reader.ReadInt32();
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.rank = reader.ReadByte();
                info.avgPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.minPrice = reader.ReadInt64();
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    var otherInfo = new Auction.DefaultInfo();
                    otherInfo.playerID = info.defInfo.playerID;
                    otherInfo.enchant = reader.ReadByte();
                    otherInfo.price = reader.ReadInt64();
                    otherInfo.count = reader.ReadInt32();
                    lstInfo.Add(otherInfo);
                }
				// The entries are ordered by the manager's comparer. The returned uID is kept as
				// registUID on the manager.
				lstInfo.Sort(auctionMgr.MultyCompareByEnchantPrice);
                auctionMgr.registUID = info.uID;
            }

            return new Result(ret);
        }

        public static Result OnSend_R_AUCTION_REGIST(int uniqueID, long price, byte isLock)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST)) { return Result.Locked; }
            WaitingUI.Active();

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uniqueID);
            writer.Serialize(price);
            // The lock flag goes out as a single byte after the Int64 price.
            writer.Serialize(isLock);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REGIST(PacketRead reader, out Auction.DefaultRegistInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST);
            WaitingUI.Active(false);

            var ret = reader.ReadInt32();
            info = new Auction.DefaultRegistInfo();
            if (ret == 0)
            {
                info.uID = reader.ReadInt32();
                info.defInfo.tradeNo = reader.ReadInt64();
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();

                // The byte that follows becomes the manager's registCount directly, and the point
                // value after it updates the user's points.
                byte count = reader.ReadByte();
                auctionMgr.registCount = count;
                long point = reader.ReadInt64();
                userBase.Point_Change(point);
            }
            // As with a purchase, InitPrevExchange runs on both success and failure.
            userBase.InitPrevExchange();

            return new Result(ret);
        }

        public static Result OnSend_R_AUCTION_REREGIST_INFO(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO)) { return Result.Locked; }
            WaitingUI.Active();

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Only the Int64 trade number is sent.
            writer.Serialize(tradeNo);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REREGIST_INFO(PacketRead reader, out Auction.DefaultRegistInfo info, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO);
            WaitingUI.Active(false);

            var ret = reader.ReadInt32();
            info = new Auction.DefaultRegistInfo();
            lstInfo = new List<Auction.DefaultInfo>();
            if (ret == 0)
            {
                info.defInfo.tradeNo = reader.ReadInt64();
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.defInfo.rank = reader.ReadByte();
                info.avgPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.minPrice = reader.ReadInt64();
                // The state byte is cast straight to AuctionRegistState.
                info.stat = (Auction.AuctionRegistState)reader.ReadByte();

                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    var other = new Auction.DefaultInfo();
                    other.playerID = info.defInfo.playerID;
                    other.enchant = reader.ReadByte();
                    other.price = reader.ReadInt64();
                    other.count = reader.ReadInt32();
                    // Unlike registration info, each entry here also carries a trailing rank byte,
                    // so 14 bytes per entry.
                    other.rank = reader.ReadByte();
                    lstInfo.Add(other);
                }
                // The current trade number is also stored as oldTradeNo on the returned info.
                info.oldTradeNo = info.defInfo.tradeNo;
            }

            return new Result(ret);
        }

        /// <summary>
        /// enchant and rank are narrowed to byte when written. In the default unchecked context a
        /// value of 256 would be sent as 0.
        /// </summary>
        public static Result OnSend_R_AUCTION_REREGIST(long tradeNo, byte stat, int playerID, int enchant, int rank, long rePrice)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST)) { return Result.Locked; }
            WaitingUI.Active();

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(tradeNo);
            writer.Serialize(stat);
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);
            writer.Serialize(rePrice);
            writer.Serialize((byte)rank);

            if (!writer.SendPacketEx()) { return Result.Failed; }
            return Result.OK;
        }

        public static Result OnRecv_A_AUCTION_REREGIST(PacketRead reader, out Auction.DefaultRegistInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST);
            WaitingUI.Active(false);

            var ret = reader.ReadInt32();
            info = new Auction.DefaultRegistInfo();
            if (ret == 0)
            {
                // The old trade number comes first, then the new one, then an Int32 expireTime.
                info.oldTradeNo = reader.ReadInt64();
                info.defInfo.tradeNo = reader.ReadInt64();
                info.expireTime = reader.ReadInt32();
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.defInfo.rank = reader.ReadByte();
                info.defInfo.price = reader.ReadInt64();
                long point = reader.ReadInt64();

                // The state is set locally to Sale rather than read from the packet.
                info.stat = Auction.AuctionRegistState.Sale;
                // The registration count byte comes after the point value. The points are applied
                // only after the count is stored.
                auctionMgr.registCount = reader.ReadByte();
                userBase.Point_Change(point);
            }
            userBase.InitPrevExchange();

            return new Result(ret);
        }
    }
}
