/*
 * Runs the client side of two server exchanges: a roulette that fills item slots per roulette type
 * and then spins, and scouting, which lists scouters, fetches candidate players, dispatches a
 * scout and recruits a player. Each OnSend method takes a lock for its protocol, shows the waiting
 * UI, serializes its arguments and sends. The matching OnRecv releases that same lock, hides the
 * waiting UI and reads a leading result byte. Most handlers read nothing more unless that byte is
 * zero. Parsed values go into the shared rouletteMgr, scoutMgr, itemMgr and userBase, and some are
 * also handed back through a ref argument. The reads use no offsets, so their order is the wire
 * layout and must match the server's field order exactly.
 */
using System;
using Roulette;

namespace Net
{
    public static partial class GProtocol
    {
        #region 룰렛
        #region[Send]
        #endregion

        #region[Recv]
        /// <summary>
        /// 기어 룰렛 정보를 Recv한다.
        /// </summary>
        public static Result OnRecv_A_ROULETTE_INFO(PacketRead reader)
        {
            // Unlocking comes first so that the R_ROULETTE_INFO lock is released even when an
            // error result makes the method return early.
            Packet.Unlock(PROTOCOL_TYPE.R_ROULETTE_INFO);

            WaitingUI.Active(false);

            byte btRst = reader.ReadByte();

            // A nonzero result byte becomes the returned result code, and nothing after it is read
            // or applied.
            if (btRst != 0)
                return new Result((int)btRst);

            int rouletteIndex = reader.ReadInt32();
            byte btRouletteType = reader.ReadByte();

            // Cleanup is reached only on success, so a failed response leaves rouletteMgr as it
            // was. The roulette type byte read just above is held until SetRouletteEventValue at
            // the end.
            rouletteMgr.Cleanup();

            float fGoldPercent = reader.ReadFloat();
            float fPremiumPercent = reader.ReadFloat();
            byte btFreeRouletteCount = reader.ReadByte();
            int freeRouletteRemainTime = reader.ReadInt32();
            RouletteData roulette = null;

            byte btRouletteItemCount = reader.ReadByte();
            byte btItemRouletteType, btIndex, btSlotIndex;
            int itemType, count;

            // Each entry carries its own roulette type, and the server's slot index is 1-based:
            // btIndex 3 fills items[2]. A btIndex of 0 wraps to 255 through the byte cast, and the
            // Length check below rejects it for any array shorter than 256.
            for(byte i = 0; i < btRouletteItemCount; ++i)
            {
                btItemRouletteType = reader.ReadByte();
                btIndex = reader.ReadByte();
                btSlotIndex = (byte)(btIndex - 1);
                itemType = reader.ReadInt32();
                count = reader.ReadInt32();

                // The RouletteData lookup is kept across iterations and repeated only when the
                // entry type changes, so consecutive entries of one type share a single lookup.
                // When the lookup returns null, those entries are read but dropped.
                if (roulette == null || (int)roulette.type != btItemRouletteType)
                    roulette = rouletteMgr.GetRouletteData((Roulette.eType)btItemRouletteType);

                if (roulette != null && btSlotIndex < roulette.items.Length)
                    roulette.items[btSlotIndex] = new ItemUnitEx(itemType, count);
            }

            // The manager setters run only after every slot entry has been consumed. The gold and
            // cash event percentages are keyed by their fixed roulette types.
            rouletteMgr.SetRouletteIndex(rouletteIndex);
            rouletteMgr.SetRouletteEventInfo(Roulette.eType.GOLD, fGoldPercent);
            rouletteMgr.SetRouletteEventInfo(Roulette.eType.CASH, fPremiumPercent);
            rouletteMgr.SetFreeRouletteCount(btFreeRouletteCount);
            rouletteMgr.SetFreeRemainTime(freeRouletteRemainTime);
            rouletteMgr.SetRouletteEventValue(btRouletteType);

            return new Result((int)btRst);
        }

        /// <summary>
        /// 기어 룰렛 선택 요청을 보낸다.
        /// </summary>
        /// <param name="rouletteIndex"></param>
        /// <param name="btRouletteType"></param>
        /// <param name="isFreeRoulette"></param>
        /// <param name="nItemUID"></param>
        public static Result OnSend_R_ROULETTE_RECV(Int32 rouletteIndex, byte btRouletteType, bool isFreeRoulette, Int32 nItemUID)
        {
            // When Lock refuses, the method returns Locked before the waiting UI is shown or
            // anything is written.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_RECV))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_RECV);

            // The wire layout the server reads is int index, byte type, bool free flag, then int
            // item UID.
            writer.Serialize(rouletteIndex);
            writer.Serialize(btRouletteType);
            writer.Serialize(isFreeRoulette);
            writer.Serialize(nItemUID);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// 기어 룰렛 선택 요청 결과를 Recv한다.
        /// </summary>
        public static Result OnRecv_A_ROULETTE_RECV(PacketRead reader, ref RouletteResultInfo resultInfo)
        {
            // The lock is released before the result check, as in the other receive handlers.
            Packet.Unlock(PROTOCOL_TYPE.R_ROULETTE_RECV);

            WaitingUI.Active(false);

            byte btRst = reader.ReadByte();

            if (btRst != 0)
                return new Result((int)btRst);

            int useItem = 0;
            // A nonzero item UID means the spin consumed an inventory item. Zero means a free
            // spin, and in that case the server's remaining free count is stored instead.
            int itemUID = reader.ReadInt32();        // 사용한 아이템 ID

            byte btRouletteType = reader.ReadByte();
            byte btSelectIndex = reader.ReadByte();
            byte btFreeRouletteCount = reader.ReadByte();
            // The 1-based selected index is turned into a slot index the same way as in the
            // roulette info handler, so 1 becomes slot 0.
            byte btSelectSlotIndex = (byte)(btSelectIndex - 1);

            if(itemUID != 0)
            {
                ItemData item;

                // The item's nItemID is captured before UseItem is called, so resultInfo can
                // report which item was spent.
                if (itemMgr.GetItemByUniqueID(itemUID, out item))
                {
                    useItem = item.nItemID;

                    itemMgr.UseItem(itemUID);
                }
                else
                {
                    // On this path the method returns before resultInfo is built and before the
                    // point values are read, so the caller's resultInfo and the user balances stay
                    // unchanged.
                    UnityEngine.Debug.LogErrorFormat("Roulette item not found. UID : {0}", itemUID);
                    return new Result(0, 1001);
                }
            }
            else
            {
                rouletteMgr.SetFreeRouletteCount(btFreeRouletteCount);
            }

            // A new object replaces the caller's resultInfo. rouletteIndex comes from the manager,
            // as set by the last roulette info response, not from this packet.
            resultInfo = new RouletteResultInfo();
            resultInfo.usedItemID = useItem;
            resultInfo.rouletteIndex = rouletteMgr.rouletteIndex;
            resultInfo.rouletteType = btRouletteType;
            resultInfo.rouletteSlotIndex = btSelectSlotIndex;
            resultInfo.freeRouletteCount = btFreeRouletteCount;

            // Gold, cash and mileage values follow the result fields. They are applied in that
            // order after InitPrevExchange.
            Int64 goldPoint = reader.ReadInt64();
            Int64 cashPoint = reader.ReadInt64();
            Int64 mileagePoint = reader.ReadInt64();

            userBase.InitPrevExchange();

            userBase.Point_Change(goldPoint);
            userBase.Cash_Change(cashPoint);
            userBase.Mileage_Change(mileagePoint);

            return new Result((int)btRst);
        }

        #endregion
        #endregion

        #region 정찰
        /// <summary>
        /// 정찰 진행 정보를 요청한다.
        /// </summary>
        public static Result OnSend_R_SCOUT_INFO()
        {
            // The request carries no payload beyond the protocol type.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_SCOUT_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_INFO);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// 정찰 진행 정보를 Recv한다.
        /// </summary>
        public static Result OnRecv_A_SCOUT_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_INFO);

            WaitingUI.Active(false);

            byte btRst = reader.ReadByte();

            if (btRst != 0)
                return new Result((int)btRst);

            // Each scouter entry is 10 bytes: a byte kind, an int index, a byte count and an int
            // of seconds left. The seconds-left value is stored as nExpireSecond.
            byte btCount = reader.ReadByte();
            Scouter scouter;
            byte btScoutKind;
            int nScoutIndex;
            byte btScoutCount;
            int nLeaveSecond;

            for (byte i = 0; i < btCount; ++i)
            {
                scouter = new Scouter();

                btScoutKind = reader.ReadByte();
                nScoutIndex = reader.ReadInt32();
                btScoutCount = reader.ReadByte();
                nLeaveSecond = reader.ReadInt32();

                scouter.btScoutKind = btScoutKind;
                scouter.nScoutIndex = nScoutIndex;
                scouter.btScoutCount = btScoutCount;
                scouter.nExpireSecond = nLeaveSecond;
                scouter.IsEmpty = 0;

                // The time array is created lazily with four slots, so kinds 1 to 4 map to indices
                // 0 to 3. Kind 0 or any kind above 4 is logged and gets no timestamp, but the
                // scouter is still added.
                if (scoutMgr.m_EnterSceneTime == null)
                {
                    scoutMgr.m_EnterSceneTime = new DateTime[4];
                }

                if (btScoutKind < 1 || btScoutKind > scoutMgr.m_EnterSceneTime.Length)
                {
                    UnityEngine.Debug.LogError("Invalid scout kind : " + btScoutKind);
                }
                else
                {
                    scoutMgr.m_EnterSceneTime[btScoutKind-1] = DateTime.Now;
                }

                scoutMgr.AddScouterInfo(scouter);
            }

            // Each free event entry is a byte kind and an int count. The ScoutFreeEvent is built
            // with 1 as its first argument and the server count as its second.
            byte btFreeEventCount = reader.ReadByte();

            for (int j = 0; j < btFreeEventCount; j++)
            {
                byte btFreeEventKind = reader.ReadByte();
                int scoutFreeCount = reader.ReadInt32();
                ScoutFreeEvent scoutFreeEvent = new ScoutFreeEvent(1, scoutFreeCount);
                scoutMgr.SetScoutFreeEvent(btFreeEventKind, scoutFreeEvent);
            }

            return new Result((int)btRst);
        }

        /// <summary>
        /// 개별 정찰 정보를 요청한다.
        /// </summary>
        /// <param name="btScoutKind"></param>
        public static Result OnSend_R_SCOUT_DETAIL_INFO(byte btScoutKind)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO);

            writer.Serialize(btScoutKind);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// 개별 정찰 정보를 Recv한다.
        /// </summary>
        public static Result OnRecv_A_SCOUT_DETAIL_INFO(PacketRead reader, ref Scouter scouter)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO);

            WaitingUI.Active(false);

            byte btRst = reader.ReadByte();
            // Unlike most handlers, the scout kind is read before the result check, so it is
            // consumed on failure too, though it is then unused.
            byte btScoutKind = reader.ReadByte();

            if (btRst != 0)
                return new Result((int)btRst);

            byte btCount = reader.ReadByte();
            int nCount = 0, nIndex = 0;
            ScouterPlayer player;
            int nScoutIndex;
            byte btPlayerIndex;
            int nPlayerID;
            byte btEnchantValue;
            int nCost;
            byte btIsComplete;

            // When no scouter of this kind is registered, scouter becomes null for the caller. The
            // loop below still reads every entry so the reader stays aligned, but nothing is
            // stored.
            scouter = scoutMgr.GetScouterByKind(btScoutKind);

            if (scouter != null)
                scouter.lstPlayerData.Clear();

            // Each entry is 15 bytes: int scout index, byte player index, int player ID, byte
            // enchant, int cost and byte complete flag.
            while (nIndex < btCount)
            {
                player = new ScouterPlayer();

                nScoutIndex = reader.ReadInt32();
                btPlayerIndex = reader.ReadByte();
                nPlayerID = reader.ReadInt32();
                btEnchantValue = reader.ReadByte();
                nCost = reader.ReadInt32();
                btIsComplete = reader.ReadByte();

                player.nScoutIndex = nScoutIndex;
                player.btPlayerIndex = btPlayerIndex;
                player.nPlayerID = nPlayerID;
                player.btEnchantValue = btEnchantValue;
                player.btRankValue = 0;
                player.nScoutCost = nCost;
                player.IsScoutComplete = btIsComplete;

                // nCount counts completed players only to set btScoutCount below. For example,
                // three completed players give 1 and none give 0, so the field ends as a 0 or 1
                // flag rather than a count.
                if (player.IsScoutComplete == 1)
                    ++nCount;

                if (scouter != null)
                    scouter.lstPlayerData.Add(player);

                ++nIndex;
            }

            if (scouter != null)
            {
                scouter.btScoutCount = nCount <= 0 ? (byte)0 : (byte)1;
            }

            // The kind is selected even when no matching scouter was found.
            scoutMgr.SetSelectScouter(btScoutKind);

            return new Result((int)btRst);
        }


        /// <summary>
        /// 정찰을 요청한다.
        /// </summary>
        /// <param name="btScoutKind"></param>
        /// <param name="optionData"></param>
        public static Result OnSend_R_SCOUT_DISPATCH(byte btScoutKind, int[] optionData)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DISPATCH))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DISPATCH);

            // No count precedes the options, so the packet is just the kind byte followed by
            // optionData.Length ints.
            writer.Serialize(btScoutKind);

            for (int i = 0; i < optionData.Length; ++i)
            {
                writer.Serialize(optionData[i]);
            }

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// 정찰 정보를 Recv한다.
        /// </summary>
        public static Result OnRecv_A_SCOUT_DISPATCH(PacketRead reader, ref Scouter scouter)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DISPATCH);

            WaitingUI.Active(false);

            byte btResult = reader.ReadByte();

            // On a nonzero result only the result byte is consumed, and the caller's scouter is
            // left untouched.
            if (btResult == 0)
            {
                byte btScoutKind, btFreeEventType, btPlayerCount;
                long nRemainPoint, nRemainCash;
                int nFreeEventCount;
                byte btPlayerIndex, btEnchantValue, btIsComplete, btPlayStyle;
                int nPlayerID, nCost;

                btScoutKind = reader.ReadByte();
                nRemainPoint = reader.ReadInt64();
                nRemainCash = reader.ReadInt64();
                btFreeEventType = reader.ReadByte();
                nFreeEventCount = reader.ReadInt32();
                btPlayerCount = reader.ReadByte();

                // The caller's scouter is filled in place. nScoutIndex takes the kind value, the
                // count resets to 0 and the expiry is set to 3600 seconds rather than read.
                scouter.btScoutKind = btScoutKind;
                scouter.nScoutIndex = btScoutKind;
                scouter.btScoutCount = 0;
                scouter.nExpireSecond = 3600;
                scouter.IsEmpty = 0;

                // Indexing at kind-1 requires m_EnterSceneTime to have been allocated already,
                // which the scout info handler does.
                scoutMgr.m_EnterSceneTime[(int)btScoutKind - 1] = DateTime.Now;

                userBase.InitPrevExchange();
                userBase.Point_Change(nRemainPoint);
                userBase.Cash_Change(nRemainCash);

                ScoutFreeEvent scoutFreeEvent = new ScoutFreeEvent(btFreeEventType, nFreeEventCount);
                scoutMgr.SetScoutFreeEvent(btScoutKind, scoutFreeEvent);

                // Each player entry here is 12 bytes: byte index, int ID, byte enchant, int cost,
                // byte complete flag and byte play style. Unlike the detail layout, it has no
                // scout index and adds a play style.
                for (byte i = 0; i < btPlayerCount; ++i)
                {
                    ScouterPlayer player = new ScouterPlayer();

                    btPlayerIndex = reader.ReadByte();
                    nPlayerID = reader.ReadInt32();
                    btEnchantValue = reader.ReadByte();
                    nCost = reader.ReadInt32();
                    btIsComplete = reader.ReadByte();
                    btPlayStyle = reader.ReadByte();

                    player.btPlayerIndex = btPlayerIndex;
                    player.nPlayerID = nPlayerID;
                    player.btEnchantValue = btEnchantValue;
                    player.nScoutCost = nCost;
                    player.IsScoutComplete = btIsComplete;
                    player.btPlayStyle = btPlayStyle;

                    // Players are appended to whatever list the scouter already holds, because
                    // this handler does not clear it.
                    scouter.lstPlayerData.Add(player);
                }

                // The scouter is registered, made the selected one and has its option state reset,
                // in that order.
                scoutMgr.AddScouterInfo(scouter);

                scoutMgr.SetSelectScouter(btScoutKind);
                scoutMgr.ResetSelectedScouterOptionState();
            }
            return new Result((int)btResult);
        }


        /// <summary>
        /// 정찰자 영입 요청한다.
        /// </summary>
        /// <param name="btScoutKind"></param>
        /// <param name="btPlayerIndex"></param>
        public static Result OnSend_R_SCOUT_RECRUIT(byte btScoutKind, byte btPlayerIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_SCOUT_RECRUIT))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RECRUIT);

            writer.Serialize(btScoutKind);
            writer.Serialize(btPlayerIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// 정찰자 영입 결과를 Recv한다.
        /// </summary>
        public static Result OnRecv_A_SCOUT_RECRUIT(PacketRead reader, ref ScoutPlayerInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_RECRUIT);

            WaitingUI.Active(false);

            // The kind, player index, remaining points and full-inventory flag come before the
            // result check. A failed response therefore still carries and fills these fields.
            byte btResult = reader.ReadByte();

            info.btScoutKind = reader.ReadByte();
            info.btPlayerIndex = reader.ReadByte();
            info.nRemainPoint = reader.ReadInt64();
            info.IsFullInven = reader.ReadByte();

            if (btResult == 0)
            {
                info.nUniqueID = reader.ReadInt32();
                info.nPlayerUID = reader.ReadInt32();
                info.btEnchant = reader.ReadByte();
                // btRecharter is set to 30 and btRecharterAble to 0 instead of being read. On the
                // wire, the skill UID sits between the enchant and the price.
                info.btRecharter = 30;
                info.nSkillUID = reader.ReadInt32();
                info.nPlayerPrice = reader.ReadInt64();
                info.btPlayStyle = reader.ReadByte();
                info.btRecharterAble = 0;
                info.btRank = reader.ReadByte();

                // Points are applied only on success, and then CompleteScoutPlayer marks the
                // recruited player.
                userBase.InitPrevExchange();
                userBase.Point_Change(info.nRemainPoint);

                scoutMgr.CompleteScoutPlayer(info.btScoutKind, info.btPlayerIndex);
            }

            // SetScoutListBreak runs for success and failure alike, using the kind read before the
            // result check.
            scoutMgr.SetScoutListBreak(info.btScoutKind);

            return new Result((int)btResult);
        }
        #endregion

    }
}
