/*
 * Sends a mail-claim request and applies the server's answer to the client. OnSend_R_MAIL_RECV
 * locks the R_MAIL_RECV protocol, shows the waiting UI and writes one record per mail.
 * OnRecv_A_MAIL_RECV releases the lock and the waiting UI. On a zero result byte it then reads the
 * reply sections in a fixed order: money, UIDs, items, players, equips, staff UIDs and staff
 * stats. It fills a fresh MailOpenInfo and updates the user, item, card, staff, equip and
 * collection managers. The section readers must run in that order because each one consumes bytes
 * from the same reader.
 */
namespace Net {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public static partial class GProtocol {
        /// <summary> #. Message Send </summary>
        public static Result OnSend_R_MAIL_RECV(List<MailData> lstMail) {
            // The lock stops a second claim being sent while one is pending. It is released when
            // the answer arrives or the send fails.
            if (Packet.Lock(PROTOCOL_TYPE.R_MAIL_RECV) == false)
                return Result.Locked; // message send already running ...

            // The waiting indicator is turned on before the packet is built; it is turned off
            // below if the send fails, or in OnRecv_A_MAIL_RECV when the answer arrives.
            WaitingUI.Active(true, null);
            var w = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The mail count is written as a single byte, so the list must hold at most 255 mails;
            // a list of 256 would be written as a count of 0 followed by 256 records.
            w.Serialize((byte)lstMail.Count);
            // Each mail is written as six fields in a fixed order after the count.
            for (int m = 0; m < lstMail.Count; ++m) {
                var mail = lstMail[m];
                w.Serialize(mail.nMailType);
                w.Serialize(mail.nItemUID);
                w.Serialize(mail.nItemCount);
                w.Serialize(mail.nMailUID);
                w.Serialize(mail.btConditionValue);
                w.Serialize(mail.btConditionValue2);
            }
            // A failed send means no answer will arrive to release the lock, so the lock and the
            // waiting UI are released here before Failed is returned.
            if (w.SendPacketEx(false) == false) {
                Packet.Unlock(PROTOCOL_TYPE.R_MAIL_RECV);
                WaitingUI.Active(false, null);
                return Result.Failed;
            }
            return Result.OK;
        }
        public static Result OnRecv_A_MAIL_RECV(PacketRead reader, ref MailOpenInfo openInfo) {
            // The unlock and the hiding of the waiting UI happen before the result is checked, so
            // a failing result also frees the protocol for another claim.
            Packet.Unlock(PROTOCOL_TYPE.R_MAIL_RECV);
            WaitingUI.Active(false, null);
            // The first byte is the server result. Zero means success; any other value is returned
            // wrapped in a Result, and openInfo is left as the caller passed it.
            var result = reader.ReadByte();
            if (0 == result) {
                // A new MailOpenInfo replaces whatever the caller passed in, and collects
                // everything this claim granted.
                openInfo = new MailOpenInfo();
                OnRead_MAIL_RECV_MONEY(reader, openInfo);
                OnRead_MAIL_RECV_UIDs(reader, openInfo);
                OnRead_MAIL_RECV_ITEMs(reader, openInfo);
                OnRead_MAIL_RECV_PLAYERs(reader, openInfo);
                OnRead_MAIL_RECV_EQUIPs(reader, openInfo);
                OnRead_MAIL_RECV_StaffUIDs(reader, openInfo);
                // Staff stats come last and are applied to cards found through staffMgr; nothing
                // from this section is added to openInfo.
                OnRead_MAIL_RECV_StaffStats(reader);
            }
            return new Result(result);
        }
        /// <summary>
        /// Reads the obtained amounts first, then the user's new totals: four Int32 gains, three
        /// Int64 balances and one Int32 training-point balance.
        /// </summary>
        static void OnRead_MAIL_RECV_MONEY(PacketRead reader, MailOpenInfo openInfo) {
            var obtain_Money = reader.ReadInt32();
            int obtain_Cash = reader.ReadInt32();
            int obtain_Mileage = reader.ReadInt32();
            int obtain_TrainingPoint = reader.ReadInt32();
            long user_money = reader.ReadInt64();
            long user_cash = reader.ReadInt64();
            long user_Mileage = reader.ReadInt64();
            int user_trainingPoint = reader.ReadInt32();

            // InitPrevExchange runs before the four balances are replaced with the server's
            // totals.
            userBase.InitPrevExchange();
            userBase.Point_Change(user_money);
            userBase.Cash_Change(user_cash);
            userBase.Mileage_Change(user_Mileage);
            userBase.TrainingPoint_Change(user_trainingPoint);
            // Both the gains and the remaining totals are stored on openInfo.
            openInfo.SetObtainMoney(obtain_Money, obtain_Cash, obtain_Mileage, obtain_TrainingPoint);
            openInfo.SetRamainMoney(user_money, user_cash, user_Mileage, user_trainingPoint);

            // Positive gains in money, cash and mileage are also listed as obtained items, using
            // the item-table entry returned for the matching category. The training-point gain
            // gets no such entry, and a category the table does not return is skipped.
            if (0 < obtain_Money) {
                ItemTBLData item = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                if (item != null) {
                    openInfo.AddObtainItem(item.uID, obtain_Money);
                }
            }

            if (0 < obtain_Cash) {
                ItemTBLData item = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
                if (item != null) {
                    openInfo.AddObtainItem(item.uID, obtain_Cash);
                }
            }

            if (0 < obtain_Mileage) {
                ItemTBLData item = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
                if (item != null) {
                    openInfo.AddObtainItem(item.uID, obtain_Mileage);
                }
            }
        }
        /// <summary>
        /// Each record holds a mail UID, an item number, a player or staff number, a background
        /// byte and an Int32 play style. All five fields are read before any lookup, so the reader
        /// stays aligned even when the item is unknown and the record is dropped.
        /// </summary>
        static void OnRead_MAIL_RECV_UIDs(PacketRead reader, MailOpenInfo openInfo) {
            var obtain_UIDs = reader.ReadByte();
            for (int m = 0; m < obtain_UIDs; ++m) {
                ItemTBLData itemTable;
                PlayerBase playerBase;
                int playerNo;
                byte background;
                int itemNo;
                int playStyle;
                // Every mail UID is recorded as opened, whether or not its item resolves.
                openInfo.AddOpenMailUID(reader.ReadInt32());
                itemNo = reader.ReadInt32();
                playerNo = reader.ReadInt32();
                background = reader.ReadByte();
                playStyle = reader.ReadInt32();
                // Player인지 여부 판단
                itemTable = Manage.Utility.GetItemData(itemNo);
                if (null != itemTable) {
                    // A UserPack item becomes a new player card built from playerNo, with the
                    // Int32 play style cast to a byte; for example, a play style of 3 stays 3.
                    if (itemTable.effectCategory == ITEM_EFFECT_CATEGORY.UserPack) {
                        PlayerData player = PlayerTBL.GetData(playerNo);
                        if (null != player) {
                            playerBase = PlayerFactory.BuildNewCard(playerNo, background, (byte)playStyle);
                            if (null != playerBase) {
                                playerBase.isLock = false;
                                openInfo.ShowobtainPlayers.Add(playerBase);
                            }
                        }
                    }
                    else if (itemTable.effectCategory == ITEM_EFFECT_CATEGORY.UserStaffPack) {
                        // 스탭
                        StaffData staffData = StaffTBL.GetData(playerNo);
                        if (staffData != null) {
                            // A staff pack builds its card with a fixed play style of 1; the
                            // playStyle read for this record is not used in this branch.
                            StaffBase staff = StaffBase.BuildCard(playerNo, background, (byte)1);
                            staff.SetLock(false);
                            openInfo.ShowobtainStaffs.Add(staff);
                        }
                    }
                    else {
                        // Any other item category is listed as an ItemUnitEx built from itemNo and
                        // the record's second Int32.
                        openInfo.ShowobtainItems.Add(new ItemUnitEx(itemNo, playerNo));
                    }
                }
            }
        }
        /// <summary>
        /// Each record holds a UID, an item number, a count and a period flag. The loop keeps two
        /// tallies: setInvenItemCount counts non-Uniform items, and newItemCount counts items for
        /// which IsCancelInvenNotice returns false.
        /// </summary>
        static void OnRead_MAIL_RECV_ITEMs(PacketRead reader, MailOpenInfo openInfo) {
            int setInvenItemCount = 0;
            int newItemCount = 0;
            var obtain_ITEMs = reader.ReadByte();
            for (int m = 0; m < obtain_ITEMs; ++m) {
                int uid = reader.ReadInt32();
                int itemNo = reader.ReadInt32();
                int count = reader.ReadInt32();
                byte isPeriod = reader.ReadByte();
                // A flag of 0 means a permanent item. It is added only when the item table knows
                // the item and the UID is positive, with count used as its quantity.
                if (isPeriod == 0) {
                    ItemTBLData item_table = Manage.Utility.GetItemData(itemNo);
                    if (item_table != null && 0 < uid) {
                        if (item_table.effectCategory != ITEM_EFFECT_CATEGORY.Uniform) {
                            setInvenItemCount += 1;
                        }
                        itemMgr.AddItem(uid, itemNo, count, false, 0, 0);
                        if (IsCancelInvenNotice(item_table) == false) {
                            newItemCount += 1;
                        }
                    }
                }
                else {
                    // 유효 시간 만든다 
                    TimeSpan span = new TimeSpan(count, 0, 0, 0);
                    // For a period item, count is a number of days; a count of 7 gives an expiry
                    // seven days from now on the local clock. The item is added with quantity 1,
                    // and the (int) cast keeps only the whole-day part of the OLE Automation date.
                    DateTime expireDate = DateTime.Now + span;
                    itemMgr.AddItem(uid, itemNo, 1, false, (int)expireDate.ToOADate(), 0);
                    // Unlike the permanent branch, a period item is added before the table lookup
                    // and whatever its UID. A null table entry still counts as new, because
                    // IsCancelInvenNotice returns false for null.
                    var item_table = Manage.Utility.GetItemData(itemNo);
                    if (item_table != null && item_table.effectCategory != ITEM_EFFECT_CATEGORY.Uniform) {
                        setInvenItemCount += 1;
                    }
                    if (IsCancelInvenNotice(item_table) == false) {
                        newItemCount += 1;
                    }
                }
                // Every record is reported to openInfo with its raw count, including permanent
                // items skipped above; for a period item that count is the number of days.
                openInfo.AddObtainItem(itemNo, count);
            }

            openInfo.SetInvenItemCount(setInvenItemCount);

            // The item-exchange and inventory notice marks are refreshed once after the loop, and
            // only if at least one new item qualified.
            if (0 < newItemCount) {
                Manage.Utility.CheckNoticeMark_ItemExchange();
                Manage.Utility.CheckNoticeMark_Inventory(true);
            }
        }
        /// <summary>
        /// Each record holds a card index, a player DB index, a background, a skill UID, an Int64
        /// price, a play style and a rental flag. All are read before BuildCard, so a null card is
        /// skipped without misaligning the reader.
        /// </summary>
        static void OnRead_MAIL_RECV_PLAYERs(PacketRead reader, MailOpenInfo openInfo) {
            var obtain_PLAYERs = reader.ReadByte();
            for (int m = 0; m < obtain_PLAYERs; ++m) {
                PlayerBase tempcard;
                int iIDX = reader.ReadInt32();
                int iPlayerDBIDX = reader.ReadInt32();
                byte iBackground = reader.ReadByte();
                int skillUID = reader.ReadInt32();
                long price = reader.ReadInt64();
                // rentalState is never read from the packet, so every card from mail gets state 0;
                // the rental flag read from the packet goes to BuildCard instead.
                byte rentalState = 0;
                byte playStyle = reader.ReadByte();
                byte is_rental = reader.ReadByte();

                tempcard = cardMgr.BuildCard(iIDX, iPlayerDBIDX, iBackground, is_rental);
                if (null != tempcard) {
                    // Each card is unlocked, marked as the user's own, given a remainRecharter of
                    // 30, added to openInfo and then checked against the collection.
                    tempcard.remainRecharter = 30;
                    tempcard.SetRentalState(rentalState);
                    tempcard.price = price;
                    tempcard.playStyle = (PlayStyle)playStyle;
                    tempcard.isLock = false;
                    tempcard.skillUID = skillUID;
                    tempcard.isUserPlayer = true;
                    openInfo.AddObtainPlayer(tempcard);
                    collectionMgr.CheckingCard(tempcard);
                }
            }
        }
        /// <summary>
        /// Each staff record holds a UID, a staff number and a play-style byte; a card that
        /// staffMgr cannot build is skipped after its bytes have been consumed.
        /// </summary>
        static void OnRead_MAIL_RECV_StaffUIDs(PacketRead reader, MailOpenInfo openInfo) {
            var obtain_PLAYERs = reader.ReadByte();
            for (int m = 0; m < obtain_PLAYERs; ++m) {
                int uid = reader.ReadInt32();
                int playerNo = reader.ReadInt32();
                byte playStyle = reader.ReadByte();
                var staffbase = staffMgr.BuildCard(playerNo, uid);
                if (staffbase != null) {
                    staffbase.SetLock(false);
                    staffbase.SetPlayStyle(playStyle);
                    // InitStat runs after the play style is set; the stats in the following
                    // section are added on top of it later, by OnRead_MAIL_RECV_StaffStats.
                    staffbase.InitStat();

                    openInfo.AddObtainStaff(staffbase);
                }
            }
        }

        /// <summary>
        /// Each record holds a staff unique ID, a stat type and a value. Consecutive records with
        /// the same ID reuse the last lookup, so records grouped by staff need only one FindCard
        /// call per group.
        /// </summary>
        static void OnRead_MAIL_RECV_StaffStats(PacketRead reader) {
            var count = reader.ReadByte();
            StaffBase staff = null;
            for(int m = 0; m < count; ++m) {
                var iIDX = reader.ReadInt32();
                var statType = reader.ReadByte();
                var stat = reader.ReadByte();
                if (staff == null || staff.uniqueID != iIDX) {
                    staff = staffMgr.FindCard(iIDX);
                }
                if (staff != null) {
                    staff.AddStat((PlayerAddStat)statType, stat);
                }
                else {
                    // An ID that cannot be found is logged and its record skipped, and the loop
                    // goes on to the next record.
                    Debug.LogErrorFormat("{0}", iIDX);
                    Debug.DebugBreak();
                }
            }
        }

        /// <summary>
        /// Each record holds a unique ID, a base id, a level and a lock byte; each equip is
        /// registered with the EquipManager singleton and added to openInfo.
        /// </summary>
        static void OnRead_MAIL_RECV_EQUIPs(PacketRead reader, MailOpenInfo openInfo) {
            var obtain_PLAYERs = reader.ReadByte();
            for(int k = 0; k < obtain_PLAYERs; ++k) {
                int uniqueID = reader.ReadInt32();
                int equip_base_id = reader.ReadInt32();
                int equip_level = reader.ReadInt32();
                byte bLock = reader.ReadByte();
                EquipBase eb = new EquipBase(uniqueID, equip_base_id, equip_level, bLock);
                if (null != eb) {
                    Singleton<EquipManager>.Inst.AddEquip(eb);
                    openInfo.AddObtainEquip(eb);
                }
            }
        }

        /// <summary>
        /// Returns true for currency, user packs, the two ticket types, uniforms and player
        /// equipment, so these do not count toward the inventory notice. Null and every other
        /// category return false and count as new items.
        /// </summary>
        public static bool IsCancelInvenNotice(ItemTBLData data) {
            if (data == null) {
                return false;
            }

            switch (data.effectCategory) {
                case ITEM_EFFECT_CATEGORY.Cash:
                case ITEM_EFFECT_CATEGORY.GameMoney:
                case ITEM_EFFECT_CATEGORY.Mileage:
                case ITEM_EFFECT_CATEGORY.UserPack:
                case ITEM_EFFECT_CATEGORY.HomerunTicket:
                case ITEM_EFFECT_CATEGORY.VersusTicket:
                case ITEM_EFFECT_CATEGORY.Uniform:
                case ITEM_EFFECT_CATEGORY.PlayerEquip:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary> #. Lobby Mission Info 요청 </summary>
        public static Result OnSend_A_MISSION_LOBBY_INFO() {
            // Sends an empty R_MISSION_LOBBY_INFO request with the same lock and waiting UI as the
            // mail claim; here the lock is released only when the send fails.
            if (Packet.Lock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO) == false)
                return Result.Locked; // message send already running ...

            WaitingUI.Active(true, null);
            var w = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (w.SendPacketEx(false) == false) {
                Packet.Unlock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO);
                WaitingUI.Active(false, null);
                return Result.Failed;
            }
            return Result.OK;
        }
    }
}
