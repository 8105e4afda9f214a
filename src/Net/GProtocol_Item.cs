/*
 * Decodes server packets that open cards, staff cards, packages, money packs and piece boxes, and
 * sends and receives the team change and item exchange list requests. Each receive handler hides
 * the waiting UI and then reads fields strictly in wire order, because a skipped or reordered read
 * shifts every later value. Results go into open-info objects for the caller, or straight into the
 * card, staff, item, equip and exchange managers. Each send method takes a per-protocol lock with
 * Packet.Lock and shows the waiting UI, and the matching receive handler calls Packet.Unlock.
 * Until that unlock, another request of the same type returns Locked. The open handlers return
 * Result(0, 1001) when the filled open info reports itself invalid.
 */
using UnityEngine;

namespace Net
{
    // ================================================
    // Equip 등 Item 관련 처리한다.
    // ================================================
    public static partial class GProtocol 
    {
        #region 카드
        /// <summary>
        /// Reads the open item id and a byte count, then one record per card with table id,
        /// inventory id, class, skill id, price, play style and kind. Each card is built through
        /// cardMgr, and only built cards are kept.
        /// </summary>
        public static Result OnRecv_E_CARD_OPEN(PacketRead reader, out CardOpenInfo openInfo)
        {
            WaitingUI.Active(false, null);

            // Card Open Info
            openInfo = new CardOpenInfo(10);

            openInfo.openItemID = reader.ReadInt32();

            // Get Item Count
            byte nCount = reader.ReadByte();

            // The count is a byte, so there are at most 255 records. A count of zero leaves
            // obtainCards empty, and isValid then decides the result.
            for (int i = 0; i < nCount; ++i)
            {
                int tableUID    = reader.ReadInt32();
                int invenUID    = reader.ReadInt32();
                byte classID    = reader.ReadByte();

                int skillUID    = reader.ReadInt32();

                long price      = reader.ReadInt64();
                byte playStyle  = reader.ReadByte();
                // rentalType is not read from the packet, so every opened card is given rental
                // state 0.
                byte rentalType = 0;

                byte kind       = reader.ReadByte();

                // Every field of the record is read before BuildCard, so when a build returns null
                // the reader still sits on the next record.
                PlayerBase player = cardMgr.BuildCard(tableUID, invenUID, classID, kind);

                if ( player != null)
                {
                    player.remainRecharter  = 30;
                    player.SetRentalState(rentalType);
                    player.isLock           = false;
                    player.skillUID         = skillUID;
                    player.price            = price;
                    player.playStyle        = (PlayStyle)playStyle;
                    player.isUserPlayer     = true;

                    // Only built cards reach obtainCards and the collection check below.
                    openInfo.obtainCards.Add(player);

                    // Check CollectionInfo
                    collectionMgr.CheckingCard(player);
                }
            }

            if (!openInfo.isValid)
                return new Result(0, 1001);

            return Result.OK;
        }
    #endregion

    #region Staff Card
        /// <summary>
        /// The packet has two sections. The first holds card records that build staff cards, and
        /// the second holds extra stat records matched to those cards by inventory id.
        /// </summary>
        public static Result OnRecv_E_STAFF_OPEN(PacketRead reader, out StaffCardOpenInfo openInfo)
        {
            WaitingUI.Active(false, null);

            // Card Open Info
            openInfo    = new StaffCardOpenInfo(10);

            // Item ID 
            openInfo.openItemID = reader.ReadInt32();

            // Get Item Count
            byte nCount         = reader.ReadByte();

            for (int i = 0; i < nCount; ++i)
            {
                int invenUID    = reader.ReadInt32();
                int tableUID    = reader.ReadInt32();
                // This byte is read and discarded so the play style that follows lines up.
                reader.ReadByte();
                byte playStyle  = reader.ReadByte();
                // The lock type is fixed at 0 rather than read, so each opened staff card gets
                // SetLock(0).
                byte lockType   = 0;
                
                StaffBase pCard = staffMgr.BuildCard(tableUID,invenUID);
                // The record's bytes are already consumed, so skipping a failed build keeps the
                // reader aligned.
                if(pCard == null)
                    continue;

                pCard.SetLock(lockType);
                pCard.SetPlayStyle(playStyle);
                // InitStat is called here, before the second loop adds stats to the same cards.
                pCard.InitStat();

                openInfo.obtainCards.Add(pCard);
            }

            // 부가능력치 정보를 채워준다.
            StaffBase pStaff = null;
            // nCount is reused for the stat section's own byte count.
            nCount = reader.ReadByte();

            for(int i = 0; i < nCount; ++i)
            {
                int staffInvenUID   = reader.ReadInt32();
                byte statType       = reader.ReadByte();
                // The stat value comes from a single byte widened to int, so it ranges from 0 to
                // 255.
                int statValue       = reader.ReadByte();

                // The last found staff is cached, so consecutive records for the same card need
                // one lookup. For example, ids 5, 5, 7 cause two FindCard calls.
                if(pStaff == null || staffInvenUID != pStaff.uniqueID)
                    pStaff = staffMgr.FindCard(staffInvenUID);

                if(pStaff == null)
                {
                    Debug.LogErrorFormat("Cant Find StaffInvenUID {0}",staffInvenUID);
                    // An unknown id logs an error, breaks into the debugger and skips the record.
                    // Its bytes were already read, so later records stay aligned.
                    Debug.DebugBreak();
                    continue;
                }

                pStaff.AddStat((PlayerAddStat)statType,statValue);
            }

            if (!openInfo.isValid)
                return new Result(0, 1001);

            return Result.OK;
        }
        #endregion
        #region 패키지
        /// <summary>
        /// After the package type, three sections follow: items listed in obtainItems, inventory
        /// items added directly to itemMgr, and equipment added to EquipManager. Four remaining
        /// currency totals close the packet.
        /// </summary>
        public static Result OnRecv_E_PACKAGE_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            WaitingUI.Active(false, null);
            
            // Item Open Info
            byte packageType    = reader.ReadByte();
            openInfo            = new ItemOpenInfo(8);
         
            // Get Item Count
            byte nCount         = reader.ReadByte();
            // One variable is reused across both item loops.
            ItemUnitEx itemEx;

            for (int i = 0; i < nCount; ++i)
            {
                int itemTableUID    = reader.ReadInt32();
                long count          = reader.ReadInt64();

                itemEx = new ItemUnitEx(itemTableUID, count);

                // Invalid entries are dropped, but their bytes were already read.
                if (itemEx.isValid)
                    openInfo.obtainItems.Add(itemEx);
            }

            nCount = reader.ReadByte();

            for (int i = 0; i < nCount; ++i)
            {
                int invenUID        = reader.ReadInt32();
                int itemTableUID    = reader.ReadInt32();
                // The count in this section is Int32, while the first section uses Int64.
                int count           = reader.ReadInt32();

                // itemEx is built only to check validity. itemMgr receives the raw id and count.
                itemEx = new ItemUnitEx(itemTableUID, count);

                // package에서 장비가 아닌 아이템만 있다.
                if (itemEx.isValid)
                    itemMgr.AddItem(invenUID, itemTableUID, count, false, 0, 0);
            }

            // Equip item
            int nEquipCount = reader.ReadByte();

            for (int i = 0; i < nEquipCount; ++i)
            {
                int tableUID    = reader.ReadInt32();
                int invenUID    = reader.ReadInt32();
                int enhance     = reader.ReadInt32();
                byte nID        = reader.ReadByte();

                EquipBase itemEquip = new EquipBase(tableUID, invenUID, enhance, nID);

                if (itemEquip != null)
                    Singleton<EquipManager>.Inst.AddEquip(itemEquip);
            }
                
            // 재화
            openInfo.remainCash           = reader.ReadInt64();
            // The currencies are read only after all three item sections, in the order cash,
            // mileage and point.
            openInfo.remainMileage        = reader.ReadInt64();
            openInfo.remainPoint          = reader.ReadInt64(); 
            // The training point is an Int32, unlike the three Int64 totals before it.
            openInfo.remainTrainingPoint  = reader.ReadInt32();

            openInfo.packageType = packageType;

            if (!openInfo.isValid)
                return new Result(0, 1001);

            return Result.OK;
        }
        #endregion
        #region 재화팩
        /// <summary>
        /// The wire order is count, remaining point, then open item id. The count comes first here,
        /// unlike the other open handlers.
        /// </summary>
        public static Result OnRecv_E_MONEYPACK_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            WaitingUI.Active(false, null);
            
            // Item Open Info
            openInfo        = new ItemOpenInfo(1);

            int count       = reader.ReadInt32();

            openInfo.remainPoint = reader.ReadInt64();
            openInfo.openItemID  = reader.ReadInt32();
            
            // The game money item is looked up by category, so its table id does not come from the
            // packet.
            ItemTBLData tbl = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);

            // One entry is added only when the count is positive and the table entry exists. A
            // zero count leaves obtainItems empty.
            if (0 < count && tbl != null)
                openInfo.obtainItems.Add(new ItemUnitEx(tbl.uID, count));

            if (!openInfo.isValid)
                return new Result(0, 1001);

            return Result.OK;
        }
        #endregion
        #region build piecebox
        /// <summary>
        /// Each player record yields one obtainItems entry per piece. For example, a pieceCount of
        /// 3 adds three separate ItemUnitEx entries built from pieceItemID and playerUID.
        /// </summary>
        public static Result OnRecv_E_PIECEBOX_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            WaitingUI.Active(false, null);
            
            // Item Open Info
            openInfo        = new ItemOpenInfo(8);

            openInfo.openItemID = reader.ReadInt32();

            byte nCount         = reader.ReadByte();

            for (int i = 0; i < nCount; ++i)
            {
                int playerUID       = reader.ReadInt32();
                ushort pieceCount   = reader.ReadUInt16();

                PlayerData data     = PlayerTBL.GetData(playerUID);
                
                if (data != null)
                {
                    int pieceItemID     = PlayerDefineKindTBL.GetPieceItemID(data.kind);

                    // Records whose player data is missing, or whose piece item id is not
                    // positive, add nothing. Their bytes were already consumed.
                    if (0 < pieceItemID)
                    {
                        for (int j = 0; j < pieceCount; ++j)
                        {
                            ItemUnitEx itemEx = new ItemUnitEx(pieceItemID, playerUID);

                            if (itemEx.isValid)
                                openInfo.obtainItems.Add(itemEx);
                        }
                    }
                }
            }

            // The game money amount comes before remainPoint on the wire, and it is added after
            // all the piece entries.
            int gameMoney       = reader.ReadInt32();
            ItemTBLData tbl     = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);

            openInfo.remainPoint = reader.ReadInt64();

            if (0 < gameMoney && tbl != null)
                openInfo.obtainItems.Add(new ItemUnitEx(tbl.uID, gameMoney));

            if (!openInfo.isValid)
                return new Result(0, 1001);

            return Result.OK;
        }
        #endregion

        #region 교대
        /// <summary>
        /// Serializes the team number byte, then the item inventory id. This returns Locked when a
        /// team change request is already pending, and Failed when sending fails.
        /// </summary>
        public static Result OnSend_R_TEAM_CHANGE(byte SelectTeamNo, int itemInvenUID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAM_CHANGE))
            {
                WaitingUI.Active(true, null);

                PacketWriter writer = null;

                writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE); 
                writer.Serialize(SelectTeamNo);
                writer.Serialize(itemInvenUID);

                if (writer.SendPacketEx(false))
                    return Result.OK;

                return Result.Failed;
            }

            return Result.Locked;
        }

        public static Result OnRecv_A_TEAM_CHANGE(PacketRead reader, out int OldTeam) 
        {
            // The lock is released before the return code is read, so another request can follow
            // whether this one succeeded or not.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CHANGE);

            WaitingUI.Active(false, null);
            OldTeam = 0;

            // 팀 번호 회신 받는다.
            byte returnCode = reader.ReadByte();

            // Only return code 0 carries a payload. Any other code returns with OldTeam left at 0.
            if (returnCode == 0)
            {
                byte prevTeamNo         = reader.ReadByte();
                int changedItemUID      = reader.ReadInt32();
                int remainItemUID       = reader.ReadInt32();

                // The current team is captured before it is overwritten, so the caller gets the
                // team in use before the change. The received byte then becomes the current team
                // number.
                OldTeam                 = userBase.TeamNo;
                userBase.TeamNo         = prevTeamNo;
                // The changed and remaining item ids are handed to itemMgr together.
                itemMgr.ChangeItemCount(changedItemUID, remainItemUID);

                userBase.InitPrevExchange();
            }

            return new Result((int)returnCode);
        }
        #endregion

        #region 아이템 교환소
        /// <summary>
        /// The request carries no body beyond the protocol type.
        /// </summary>
        public static Result OnSend_R_ITEM_EXCHANGE_INFO( )
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO))
            {
                WaitingUI.Active(true, null);

                PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE); 

                if (writer.SendPacketEx(false))
                    return Result.OK;

                return Result.Failed;
            }

            return Result.Locked;
        }

        /// <summary>
        /// Reads the normal item list and then the event item list, and hands the complete info to
        /// ItemExchangeManager.
        /// </summary>
        public static Result OnRecv_A_ITEM_EXCHANGE_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO);
            
            WaitingUI.Active(false, null);

            ExchangeItemInfo item;

            ExchangeInfo info = new ExchangeInfo();
            
            int count = reader.ReadByte();          //일반 아이템 개수

            for (int i = 0; i < count; i++)         //일반 아이템 기본정보
            {
                item = new ExchangeItemInfo();
                
                item.nExchangeUID = reader.ReadInt32();
                // The purchase limit count is an Int16.
                item.nCount = reader.ReadInt16();   //구매제한 카운트

                info.Itemlist.Add(item);
            }

            int event_count = reader.ReadByte();   //이벤트 아이템 수

            for (int i = 0; i < event_count; i++)
            {
                
                ExchangeEventItemInfo item_event = new ExchangeEventItemInfo();

                item_event.nSeq = reader.ReadInt32();
                item_event.nRemainSecond = reader.ReadInt32();       //남은 이벤트 시간
                item_event.nRewardItem = reader.ReadInt32();         //보상 아이템
                item_event.nMaxCount = reader.ReadInt16();           //업데이트된 구매제한카운트    
                item_event.nCost = reader.ReadInt32();               //교환비용
                item_event.nCount = reader.ReadInt16();

                // There are always four material slots, each an id followed by a count.
                // nMatItemUID and nMatItemCount must hold at least four entries.
                for (int j = 0; j < 4; j++)         //재료 아이템과 필요한 개수
                {
                    item_event.nMatItemUID[j] = reader.ReadInt32();
                    item_event.nMatItemCount[j] = reader.ReadInt32();
                }

                info.eventItemlist.Add(item_event);                  //이벤트 아이템 리스트에 추가

            }
            
            // Apply receives the info only after both lists are fully read.
            Singleton<ItemExchangeManager>.Inst.Apply(info);         //게임 정보에 반영

            return Result.OK;
        }
        #endregion
    }
}
