/*
 * Client-side send and receive handlers for lineup changes, inventory-to-roster swaps, lineup
 * optimisation, the player exchange and inventory expansion. Most senders take a per-protocol lock
 * with Packet.Lock, show the waiting UI, write their fields through netMgr.PacketEx and send. The
 * matching receiver releases that lock, hides the waiting UI, reads a leading result byte and then
 * the remaining fields in the exact order the server writes them. Parsed data is applied through
 * the shared rosterMgr, cardMgr, userBase and collectionMgr, or handed back through out/ref
 * parameters for the caller to display.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace Net
{
    public static partial class GProtocol
    {
        //팀카드 사팔 포지션 교체
        public static Result OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader)
        {
            // Released at the top, before the result is checked, so the lock is freed on both
            // success and failure.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION);

            WaitingUI.Active(false);

            // On any result other than pSR_OK nothing more is read and no lineup changes are
            // applied.
            byte res = reader.ReadByte();
                            
            if (res == (byte) ServerResult.pSR_OK)
            {
                // The roster id travels as one byte and is widened to int here.
                int rosterUID = reader.ReadByte();
                int cardUID   = reader.ReadInt32();

                PlayerPosition position   = (PlayerPosition)reader.ReadByte(); // eDB_playerPos
                int destLineupIdx = reader.ReadByte(); //pSBTeamInform

                // The second card, its position and its lineup index describe the
                // designated-hitter side of the swap and share the layout of the fields above.
                int cardUID_DH = reader.ReadInt32();

                PlayerPosition position_DH = (PlayerPosition)reader.ReadByte(); // eDB_playerPos
                int destLineupIdx_DH = reader.ReadByte(); //pSBTeamInform

                byte errorCheck = reader.ReadByte();
                bool isChangeLeague = false;

                // Any nonzero flag, not just 1, sets isChangeLeague, which is then passed to both
                // ApplyLineup calls.
                if (errorCheck != 0)
                {
                    //팀이 변경되었음
                    isChangeLeague = true;
                }
                // If the roster is not found, the packet is still fully consumed and the server
                // result is returned unchanged.
                Roster roster = rosterMgr.FindRoster(rosterUID);
                if (roster != null)
                {
                    // The DH slot is applied before the main slot, so the main assignment is the
                    // last one written to the roster.
                    roster.ApplyLineup(destLineupIdx_DH, position_DH, cardMgr.FindCard(cardUID_DH), isChangeLeague);
                    roster.ApplyLineup(destLineupIdx, position, cardMgr.FindCard(cardUID), isChangeLeague);
                }
            }

            return new Result(res);
        }

        //인벤 스왑
        public static Result OnSend_R_TEAMCARD_SWAPINVEN(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID)
        {
            PacketWriter writer;

            // When a request of this type is still pending, this returns Locked before the waiting
            // UI is shown or anything is written.
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            // 다른 포지션 스왑 요청
            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Only the roster number is narrowed to a byte; the four ids that follow are written
            // at their full int width.
            writer.Serialize((byte)rosterNo);

            writer.Serialize(destUID);
            writer.Serialize(destPlayerID);
            writer.Serialize(srcUID);
            writer.Serialize(srcPlayerID);

            // On send failure the waiting UI stays shown, since only the receive handler hides it;
            // the writer releases the lock.
            if (writer.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader, out int rosterNo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN);

            WaitingUI.Active(false);

            // Unlike the position swap, every field is read and the lineup is applied whatever the
            // result byte holds; the byte is only returned.
            byte errorCheck = reader.ReadByte();
            rosterNo = reader.ReadByte();

            int destUID = reader.ReadInt32();
            PlayerPosition destPlayerPos = (PlayerPosition)reader.ReadByte();
            // The show-lineup indices are read after each card's position, matching the server
            // layout uid, position, index.
            int destShowLineupIdx = reader.ReadByte();

            int srcUID = reader.ReadInt32();
            PlayerPosition srcPlayerPos = (PlayerPosition)reader.ReadByte();
            int srcShowLineupIdx = reader.ReadByte();

            Roster roster = rosterMgr.FindRoster(rosterNo);

            PlayerBase dest = cardMgr.FindCard(destUID);
            PlayerBase src = cardMgr.FindCard(srcUID);

            if (roster != null && dest != null && src != null)
            {
                // Src is applied before dest, and only the src call passes true. The card from the
                // inventory joins the roster first, as ApplyLineup takes only the roster's cards.
                src.OnActiveRoster(rosterNo);
                roster.ApplyLineup(srcShowLineupIdx, srcPlayerPos, src, true);
                roster.ApplyLineup(destShowLineupIdx, destPlayerPos, dest, false);

                // With the DH rule active, moving a pitcher hands the DH slot to the other card:
                // if dest is a pitcher, src becomes DH, and if src is a pitcher, dest does.
                // PlayerPosition.DH serves as both the slot index and the position.
                if (dest.isPitcher && false == Config.isWithoutDH)
                    roster.ApplyLineup((byte)PlayerPosition.DH, PlayerPosition.DH, src, false);

                if (src.isPitcher && false == Config.isWithoutDH)
                    roster.ApplyLineup((byte)PlayerPosition.DH, PlayerPosition.DH, dest, false);
            }

            return new Result(errorCheck);
        }

        // 라인업 최적화
        public static Result OnSend_R_LINEUP_OPTIMIZE(byte rosterNo, byte selLineup, List<OptimizerData> lineup)
        {
            PacketWriter writer;

            if (Packet.Lock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(rosterNo);

            // With a null lineup, only the roster number is sent, with no lineup type or count.
            if (lineup != null)
            {
                writer.Serialize(selLineup);
                // The entry count is written as a single byte ahead of the entries.
                writer.Serialize((byte)lineup.Count);
                
                bool isDH = false;
                
                // For the VsLeft lineup every entry is flagged as DH; for any other type each
                // entry keeps its own btDH value.
                if (selLineup == (byte)eLineupType.VsLeft)
                {
                    isDH = true;
                }
                
                foreach (var data in lineup)
                {
                    // Each entry is uid, lineup index, position, DH flag. The receiver reads
                    // position before index, so the two layouts differ.
                    writer.Serialize(data.uniqueId);
                    writer.Serialize((byte)data.lineupIndex);
                    writer.Serialize((byte)data.position);
                    writer.Serialize(isDH ? (byte)1 : data.btDH); 
                }
            }

            if (writer.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader, ref Roster roster)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE);

            WaitingUI.Active(false);

            byte errorCheck = reader.ReadByte();

            // The logged value is the result byte read just above.
            Debug.LogFormat("인원 변경 값 : {0}", errorCheck);

            // On a nonzero result the handler returns before reading the roster byte, leaving the
            // caller's roster reference unchanged.
            if (errorCheck != 0)
            {
                return new Result(errorCheck);
            }

            // The caller's roster is overwritten with the lookup result and becomes null if the
            // roster number is unknown.
            roster = rosterMgr.FindRoster(reader.ReadByte());

            if (roster != null)
            {
                int curLineupCount = reader.ReadByte();

                for (int i = 0; i < curLineupCount; i++)
                {
                    int uid = reader.ReadInt32();
                    PlayerPosition position = (PlayerPosition)reader.ReadByte();
                    byte lineupIndex = reader.ReadByte();
                    // Only a byte equal to 1 counts as DH; 0, 2 or any other value gives false.
                    bool isDH = reader.ReadByte() == 1;

                    roster.ApplyLineup(lineupIndex, position, cardMgr.FindCard(uid), isDH);
                }
            }
            
            return new Result(errorCheck);
        }
    #region 선수교환소
        // 선수교환소
        // offerUp - 계약금 올리기 1 / 순위 0
        // overallUp - 오버롤 올리기 1 / 내리기 0
        public static Result OnSend_R_TEAMCARD_TRADE(byte offerUp, byte overallUp, byte selectLeague, byte selectRegion, List<int> uid)
        {
            // No Packet.Lock call comes before this send, so this method never returns
            // Result.Locked.
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(offerUp);
            writer.Serialize(overallUp);
            writer.Serialize(selectLeague);
            writer.Serialize(selectRegion);
            // The uid count is sent as one byte, followed by one int per uid in list order.
            writer.Serialize((byte) uid.Count);

            for (int i = 0; i < uid.Count; i++)
            {
                writer.Serialize(uid[i]);
            }

            if (writer.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_TRADE(PacketRead reader, out List<TradeSuggestData> lstData, out TradeInfo tradeInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE);

            WaitingUI.Active(false);

            byte errorCheck = reader.ReadByte();
            byte UpOffer   = reader.ReadByte();
            byte UpOverall = reader.ReadByte();
            byte league  = reader.ReadByte();
            byte region = reader.ReadByte(); // eTradeDivision division

            // Points and cash are read and applied before the result is checked, so they update
            // even when the exchange fails. InitPrevExchange runs before both changes.
            long usePoint = reader.ReadInt64();
            long nCash = reader.ReadInt64();
            userBase.InitPrevExchange();
            userBase.Point_Change(usePoint);
            userBase.Cash_Change(nCash);

            if (errorCheck == 0)
            {
                lstData = new List<TradeSuggestData>();

                // Each offer is 19 bytes: offer type (1), offer index (1), player uid (4),
                // obtained money (4), price (8) and play style (1).
                byte sucessCount = reader.ReadByte();
                for (int i = 0; i < sucessCount; i++)
                {
                    TradeSuggestData data = new TradeSuggestData();
                    data.btOfferType = reader.ReadByte(); // eSBTradeOfferType btOfferType
                    data.btOfferIndex = reader.ReadByte(); // UINT8 btOfferIndex
                    data.nplayerUID = reader.ReadInt32(); 
                    data.nObtainMoney = reader.ReadInt32();
                    data.playerPrice = reader.ReadInt64();
                    data.playStyle = reader.ReadByte();
                    lstData.Add(data);
                }
                // The flags become bools by testing for a value above zero, so any nonzero byte
                // means up.
                tradeInfo = new TradeInfo();
                tradeInfo.listMatData = new List<TradeMatData>();

                tradeInfo.IsUpOffer = UpOffer > 0;
                tradeInfo.IsUpOverall = UpOverall > 0;
                tradeInfo.league = league;
                tradeInfo.division = region;

                // Each material uid that matches a local card is recorded by player id and enchant
                // level and then removed from the local cards. Uids with no match are read and
                // skipped.
                byte count = reader.ReadByte();
                for (byte i = 0; i < count; i++)
                {
                    int uid = reader.ReadInt32();
                    PlayerBase temp = Manage.Utility.FindPlayerCard(uid);
                    if (temp != null)
                    {
                        TradeMatData matData = new TradeMatData();
                        matData.playerID = temp.playerID;
                        matData.enchantValue = temp.playerEnchant;
                        Manage.Utility.RemovePlayerCard(temp);

                        tradeInfo.listMatData.Add(matData);
                    }
                }
            }
            else
            {
                // On failure both out values are null, and the offer and material lists are not
                // read.
                lstData = null;
                tradeInfo = null;
            }
            return new Result(errorCheck);
        }

        // 구단, 구장, 풀의 범위가 변동
        public static Result OnSend_R_TEAMCARD_TRADE_SELECT(byte index)
        {
            PacketWriter writer;
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);
            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The index is the only payload, sent as one byte.
            writer.Serialize(index);

            if (writer.SendPacketEx() == false)
            {
                return Result.Failed;
            }
            return Result.OK;
        }

        public static Result OnRecv_A_TEAMCARD_TRADE_SELECT(PacketRead reader, out TradeSelectInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT);

            WaitingUI.Active(false);
            byte errorCheck = reader.ReadByte();
            byte check = reader.ReadByte();
            // The points value is read before the result check but applied only on success, unlike
            // the exchange handler, which applies it on both outcomes.
            long usePoint = reader.ReadInt64(); //유저가 사용한 포인트
            
            if (errorCheck == 0)
            {
                int playerID = reader.ReadInt32();
                int overall  = reader.ReadInt32();
                byte playStyle = reader.ReadByte();
                byte remainRecharter = reader.ReadByte();

                int cardUID = reader.ReadInt32();

                // The new card is built from the server's uid and player id before the trailing
                // cash field is read.
                PlayerBase newCard = cardMgr.BuildCard(cardUID, playerID, 0, 0);

                long nCash = reader.ReadInt64();
                userBase.Point_Change(usePoint); //유저가 사용한 포인트
                userBase.InitPrevExchange();

                userBase.Cash_Change(nCash);
                    
                // The info starts from the server-sent overall and player id and is overwritten
                // with the built card's values when a card was created.
                info = new TradeSelectInfo();
                info.overall = overall;
                info.playerID = playerID;

                if (newCard != null)
                {
                    // The card's price is set to the points the user spent on this pick.
                    newCard.price = usePoint;

                    newCard.SetRentalState(check);

                    info.overall = newCard.overall;

                    // When a card was built, three more fields follow in the stream (play style,
                    // recharter count and skill uid) and are read straight onto the card.
                    newCard.playStyle = (PlayStyle)reader.ReadByte();
                    newCard.remainRecharter = reader.ReadByte();
                    newCard.skillUID = reader.ReadInt32(); //SkillUID

                    newCard.isLock = false;

                    newCard.isUserPlayer = true;
                    // The card is marked unlocked and user-owned before being passed to the
                    // collection check.
                    collectionMgr.CheckingCard(newCard);

                    info.playerID = newCard.playerID;
                }
            }
            else
            {
                info = null;
            }
            return new Result(errorCheck);
        }
    #endregion

        //인벤토리 확장
        public static Result OnSend_R_PLAYER_INVENTORY_EXTEND(byte invenNum)
        {
            PacketWriter writer;

            // A pending request of this type makes this return Locked without touching the waiting
            // UI.
            if (Packet.Lock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            // 인벤토리 확장
            writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The requested inventory number is sent as a single byte.
            writer.Serialize(invenNum);

            if (writer.SendPacketEx() == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }
        
        public static Result OnRecv_A_PLAYER_INVENTORY_EXTEND(PacketRead reader, out byte invenCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND);

            WaitingUI.Active(false);

            // The count and cash are read and applied whatever the result byte holds.
            byte res = reader.ReadByte();
            byte outCount = reader.ReadByte();
            
            invenCount = 0;

            long nCash = reader.ReadInt64();
            // The out count is the server-sent inventory count; the zero assigned above is always
            // replaced.
            invenCount = outCount;
            userBase.Cash_Change(nCash);
            // Here InitPrevExchange runs after the cash change, the reverse of the order used by
            // the exchange handler.
            userBase.InitPrevExchange();

            return new Result(res);
        }
    }
}
