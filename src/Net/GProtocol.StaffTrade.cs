/*
 * Client side of the team-ability and staff-card messages. The OnSend_ methods take a protocol
 * lock through Packet.Lock, show the waiting UI, serialize their arguments in a fixed order and
 * send. The OnRecv_ handlers release that lock, hide the waiting UI and read a leading result
 * byte. Only when that byte is zero do they read the payload and update rosters, staff cards and
 * the user's point and cash. Field reads in every handler must follow the exact order the peer
 * writes them, because the reader has no framing per field.
 */
using System.Collections.Generic;

#pragma warning disable 219
#pragma warning disable 162
namespace Net
{
    /// <summary>
    /// 실제 게임에서 전송되는 패킷 처리
    /// </summary>
    public static partial class GProtocol
    {
        #region 팀 능력치 전체

        /// <summary>
        /// Reads a roster count, then one record per roster: a roster number byte followed by five
        /// Int32 ability values. Records for rosters that FindRoster cannot find are still read in
        /// full, so the reader stays aligned for the next record.
        /// </summary>
        public static Result OnRecv_A_TEAM_ABILITY_ALL_REGIST(PacketRead reader)
        {
            // The lock is released before the result is inspected, so a non-zero result also frees
            // this protocol for a new request.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_ABILITY_ALL_REGIST);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                byte rosterCount = reader.ReadByte();

                for (int i = 0; i < rosterCount; i++)
                {
                    byte rosterNo = reader.ReadByte();

                    // A new array is allocated for each roster record, so no two records share the
                    // same array.
                    int[] teamAbility = new int[5];

                    for (int j = 0; j < 5; j++)
                        teamAbility[j] = reader.ReadInt32();

                    Roster roster = rosterMgr.FindRoster(rosterNo);

                    if (roster != null)
                        roster.ApplyTeamAbility(teamAbility);
                }
            }

            return new Result(result);
        }
        #endregion 팀 능력치 전체


        #region 팀 스탭

        /// <summary>
        /// Reads a fixed block of three staff records with no count prefix. Each record is an
        /// Int32, a play-style byte and another Int32. A record whose BuildCard returns null is
        /// dropped, so the list can hold fewer than three cards, but all three records are always
        /// consumed.
        /// </summary>
        public static void OnRead_STAFFINFO(PacketRead reader, out List<StaffBase> staffs)
        {
            int count = 3;

            staffs = new List<StaffBase>(count);

            for (int i = 0; i < count; i++)
            {
                int uniqueId = reader.ReadInt32();
                byte playStyle = reader.ReadByte();
                int uid = reader.ReadInt32();

                StaffBase card = StaffBase.BuildCard(uid, uniqueId);

                if(card != null)
                {
                    card.SetPlayStyle(playStyle);
                    staffs.Add(card);
                }
            }
        }

        /// <summary>
        /// The roster number goes out as a single byte, so the cast keeps only its low 8 bits; for
        /// example 257 is sent as 1. The two id pairs follow as Int32 values in dest-then-src
        /// order.
        /// </summary>
        public static Result OnSend_R_TEAMSTAFF_SWAPINVEN(int rosterNo, int destUID, int destID, int srcUID, int srcID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMSTAFF_SWAPINVEN) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMSTAFF_SWAPINVEN, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize((byte)rosterNo);

            writer.Serialize(destUID);
            writer.Serialize(destID);
            writer.Serialize(srcUID);
            writer.Serialize(srcID);

            if (writer.SendPacketEx() == false)
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// On success the reply repeats the request's layout: a roster byte, then destination and
        /// source uid/id pairs. Only the source card is moved into the roster. Non-zero results
        /// read nothing further and only show a message.
        /// </summary>
        public static Result OnRecv_A_TEAMSTAFF_SWAPINVEN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMSTAFF_SWAPINVEN);

            WaitingUI.Active(false);

            int destId = 0;

            byte result = reader.ReadByte();

            if (result == 0)
            {
                byte rosterNo = reader.ReadByte();

                int destUID = reader.ReadInt32();
                destId = reader.ReadInt32();
                int srcUId = reader.ReadInt32();
                int srcId = reader.ReadInt32();

                Roster roster = rosterMgr.FindRoster(rosterNo);
                if (roster != null)
                {
                    StaffBase destStaff = staffMgr.FindCard(destUID);
                    StaffBase srcStaff = staffMgr.FindCard(srcUId);

                    // The staff from the inventory joins the roster first, as ApplyStaffLineup
                    // takes only the roster's staff.
                    if (srcStaff != null)
                    {
                        srcStaff.OnActiveRoster(rosterNo);
                        roster.ApplyStaffLineup(srcStaff.staffPosition, srcStaff);
                    }
                }
            }
            else
            {
                // Codes 1, 2 and 100 each have their own localized message. Any other non-zero
                // code falls back to a generic one. The raw result is passed as the formatting
                // argument, except for 100.
                if (result == 1)
                    MessageUI.Active(Localization.Get(1751632598, 0, result), -1, true);   //인벤토리 정보가 비정상일 경우
                else if (result == 2)
                    MessageUI.Active(Localization.Get(3589528189, 0, result), -1, true);   //이동하려는 스타프 슬롯이 없을 경우
                else if (result == 100)
                {
                    MessageUI.Active(Localization.Get(3066447088, 0, destId.ToString()), -1, true); //같은 스탭이 있을 경우
                    return new Result(result);
                }
                else
                    MessageUI.Active(Localization.Get(1016283424, 0, result), -1, true);   //위에 해당하지 않는 기타 오류
            }

            return new Result(result);
        }

        /// <summary>
        /// The payload is just the one byte argument.
        /// </summary>
        public static Result OnSend_R_STAFF_INVENTORY_EXTEND(byte invenNum)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_INVENTORY_EXTEND) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_INVENTORY_EXTEND, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(invenNum);

            if (writer.SendPacketEx() == false)
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// On success reads the new inventory count byte and then an Int64 cash value, which is
        /// handed to Cash_Change right after InitPrevExchange. On failure invenCount stays 0, so
        /// callers should check the result before using it.
        /// </summary>
        public static Result OnRecv_A_STAFF_INVENTORY_EXTEND(PacketRead reader, out byte invenCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_STAFF_INVENTORY_EXTEND);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            long cash = 0;
            invenCount = 0;

            if (result == 0)
            {
                invenCount = reader.ReadByte();
                cash = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Cash_Change(cash);
            }

            return new Result(result);
        }

        /// <summary>
        /// The payload is count-prefixed: a byte count then each Int32 uid, then a byte count then
        /// each probability byte, then the Int64 cost and the kind byte. Because the counts are
        /// cast to byte, each list is expected to hold at most 255 entries.
        /// </summary>
        public static Result OnSend_R_TEAMSTAFF_TRADE(List<int> lstUID, byte[] lstProb, long costCash, byte kindID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize((byte)lstUID.Count);
            for (int i = 0; i < lstUID.Count; i++)
                writer.Serialize(lstUID[i]);

            writer.Serialize((byte)lstProb.Length);
            for (int i = 0; i < lstProb.Length; i++)
                writer.Serialize(lstProb[i]);

            writer.Serialize(costCash);
            writer.Serialize(kindID);

            if (writer.SendPacketEx() == false)
                return Result.Failed;

            return Result.OK;
        }
        /// <summary>
        /// The success layout is a list count and an offer-size byte, then one offer per count: an
        /// offer index, two Int32 ids, and play-style, lock and kind bytes. Point and cash Int64
        /// values follow, then a count of stat-detail records, then a trailing Int32 handle.
        /// offerSize and kind are read only to advance the reader.
        /// </summary>
        public static Result OnRecv_A_TEAMSTAFF_TRADE(PacketRead reader,  out List<TradeStaffSuggestData> lstSuggestData, out byte kindID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE);

            WaitingUI.Active(false);

            // Both outputs are assigned before the result check, so a failed reply yields an empty
            // list and kindID 0.
            lstSuggestData = new List<TradeStaffSuggestData>();
            kindID = 0;

            byte result = reader.ReadByte();

            // This ends up holding the last offer that a stat-detail record matched. It drives
            // both the handle check and the final lock and stat reset.
            TradeStaffSuggestData cache = null;

            if (result == 0)
            {
                byte cntList = reader.ReadByte();

                byte offerSize = reader.ReadByte();

                for (int i = 0; i < cntList; i++)
                {
                    int offerIdx = reader.ReadInt32();
                    int uniqueId = reader.ReadInt32();
                    int uid = reader.ReadInt32();

                    byte playStyle = reader.ReadByte();
                    byte lockOnOff = reader.ReadByte();
                    byte kind = reader.ReadByte();

                    StaffBase staff = StaffBase.BuildCard(uniqueId, uid);
                    staff.SetLock(lockOnOff);
                              
                    lstSuggestData.Add(new TradeStaffSuggestData(offerIdx, staff));
                }

                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                byte detailCount = reader.ReadByte();


                for (int i = 0; i < detailCount; i++)
                {
                    int offerIndex = reader.ReadInt32();
                    int uID = reader.ReadInt32();
                    byte kcode = reader.ReadByte();
                    byte val = reader.ReadByte();

                    // Each detail record is applied to every offer whose offerIndex matches,
                    // casting kcode to PlayerAddStat. For example, a record (offerIndex 7, kcode
                    // 3, val 2) adds 2 to stat 3 of offer 7's staff.
                    for (int j = 0; j < lstSuggestData.Count; j++)
                    {
                        if (lstSuggestData[j].offerIndex == offerIndex)
                        {
                            TradeStaffSuggestData data = lstSuggestData[j];
                            cache = data;
                            if(data != null)
                            {
                                StaffBase staff = data.staff;

                                if (staff != null)
                                    staff.AddStat((PlayerAddStat)kcode, val);
                            }
                        }
                        else
                            UnityEngine.Debug.LogErrorFormat(Localization.Get(1112564113),offerIndex);
                    }
                }

                // When this handle equals the cached offer's index, the card with that id is
                // removed from StaffManager if FindCard still finds it.
                int handleCheck = reader.ReadInt32();

                for (int i = 0; i < cntList; i++)
                {
                    if (cache != null && handleCheck == cache.offerIndex)
                    {
                        StaffBase staff = Singleton<StaffManager>.Inst.FindCard(handleCheck);
                        
                        if (staff != null)
                            Singleton<StaffManager>.Inst.RemoveCard(handleCheck);
                    }
                }
                // Currency is updated only after every field of the reply has been read.
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
            }

            // This runs for any result, but cache is only set in the success branch, so it acts
            // only after a successful parse. It finds the card by the cached offer's uniqueID and
            // clears its lock and stats.
            if (cache != null)
            {
                StaffBase def = Singleton<StaffManager>.Inst.FindCard(cache.staff.uniqueID);

                if (def != null)
                {
                    def.SetLock(0);
                    def.InitStat();
                }
            }


            return new Result(result);
        }
        /// <summary>
        /// The payload is the selected offer index as a lone Int32.
        /// </summary>
        public static Result OnSend_R_TEAMSTAFF_TRADE_SELECT(int selectIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_SELECT) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_SELECT, PACKET_ENCRYPT_TYPE.pET_NONE);
            
            writer.Serialize(selectIndex);            

            if (writer.SendPacketEx() == false)
                return Result.Failed;

            return Result.OK;
        }
        /// <summary>
        /// On success reads an id that is skipped, the card's two ids and three bytes, then builds
        /// the card and applies the stat records that follow. A failure result reads nothing beyond
        /// the result byte.
        /// </summary>
        public static Result OnRecv_A_TEAMSTAFF_TRADE_SELECT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_SELECT);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // aid 검증용인데 사용하지 않는 부분입니다.
                int tId = reader.ReadInt32();

                int uniqueID = reader.ReadInt32();
                int uid = reader.ReadInt32();

                byte kind = reader.ReadByte();
                byte playStyle = reader.ReadByte();
                byte lockOnOff = reader.ReadByte();

                // If BuildCard returns null, the stat records are still read, so the reader stays
                // aligned.
                StaffBase staff = staffMgr.BuildCard(uid, uniqueID);

                if (staff != null)
                {
                    staff.SetLock(lockOnOff);
                    staff.SetPlayStyle(playStyle);
                    staff.InitStat();
                }

                StaffBase cache = null;

                // The count is a single byte on the wire, so at most 255 stat records follow.
                int statCount = reader.ReadByte();

                for (int i = 0; i < statCount; i++)
                {
                    int checkHandle = reader.ReadInt32();
                    byte upKind = reader.ReadByte();
                    byte upValue = reader.ReadByte();

                    // The lookup is reused while consecutive records carry the found card's
                    // uniqueID. For example, handles 5, 5, 9 trigger lookups only for 5 and 9,
                    // provided the found card's uniqueID equals its handle.
                    if (cache == null || checkHandle != cache.uniqueID)
                        cache = staffMgr.FindCard(checkHandle);

                    // A missing card logs an error and breaks into the debugger. Its bytes have
                    // already been read, so parsing continues with the next record.
                    if (cache == null)
                    {
                        UnityEngine.Debug.LogErrorFormat(Localization.Get(3597016261), checkHandle);
                        UnityEngine.Debug.DebugBreak();
                    }
                    else
                        cache.AddStat((PlayerAddStat)upKind, upValue);
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// The payload is only the Int64 cost.
        /// </summary>
        public static Result OnSend_R_TEAMSTAFF_TRADE_REOFFER(long costCash)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_REOFFER) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMSTAFF_TRADE_REOFFER, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(costCash);

            if (writer.SendPacketEx() == false)
                return Result.Failed;

            return Result.OK;
        }

        #endregion 팀 스탭
    }
}
#pragma warning restore 162
#pragma warning restore 219
