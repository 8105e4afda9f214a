/*
 * Builds and parses the client's network packets for sending and collecting friend mileage,
 * game-mode lobby info, removing the season limit, and shop goods lists. Each OnSend method checks
 * its input, takes a per-protocol lock, shows the waiting UI, serializes its fields and sends. The
 * matching OnRecv method releases the same lock, hides the waiting UI and reads fields in the
 * exact order the server writes them. Receive handlers update shared managers (friends, season,
 * items, goods) as well as their out or ref parameters. Calling an OnSend again before its reply
 * arrives returns Result.Locked.
 */
using UnityEngine;
using System;

namespace Net
{
    public static partial class GProtocol
    {
        #region R_FRIEND_SEND_MILEAGE
        // 마일리지 보내기
        public static Result OnSend_R_FRIEND_SEND_MILEAGE(System.Collections.Generic.List<FriendData> lstData)
        {
            // A null or empty list returns Result(0, 2001) before the lock is taken, so no lock or
            // waiting UI is left active.
            if( null == lstData || lstData.Count == 0)
                return new Result(0, 2001);
            
            // Lock returns false while a request of this protocol is still pending. The method
            // then returns Locked without showing the waiting UI.
            if( Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE) == false )
                return Result.Locked;
                
            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The count is cast to a byte, which keeps only its low 8 bits: 256 entries write 0.
            // Every entry is still written after it.
            writer.Serialize((byte)lstData.Count);

            foreach( FriendData temp in lstData )
            {
                // Each entry is written as friendIndex followed by friendDivision, in list order.
                writer.Serialize(temp.friendIndex);
                writer.Serialize(temp.friendDivision);
            }

            if( !writer.SendPacketEx())
                return Result.Failed;
            
            return Result.OK;            
        }


        /// <summary>
        /// giftInfo is always assigned, even for a nonzero return code, so callers get an empty
        /// FriendsGiftInfo rather than null.
        /// </summary>
        public static Result OnRecv_A_FRIEND_SEND_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE);
            WaitingUI.Active(false);

            // The return code comes first. When it is nonzero, no further fields are read from the
            // packet.
            byte btRetCode = reader.ReadByte();

            // Reply entries are matched only against the accepted-friends list. Indices outside it
            // are skipped.
            FriendList friends = friendMgr.GetFriends(FriendType.Accept);
            giftInfo = new FriendsGiftInfo();

            if( btRetCode == 0 )
            {
                byte btFriendCount          = reader.ReadByte();
                giftInfo.giftCount          = reader.ReadByte();

                giftInfo.friends            = new System.Collections.Generic.List<FriendData>(btFriendCount);
                byte btIndex                = 0;

                // Each entry is a result byte followed by an int32 friend index. Both are read
                // even when the result is nonzero, which keeps the reader aligned for the next
                // entry.
                while( btIndex < btFriendCount )
                {
                    byte btResult           = reader.ReadByte();
                    int friendIndex         = reader.ReadInt32();

                    if( btResult == 0 )
                    {
                        // If the friend is not found, the entry is dropped but its bytes have
                        // already been consumed.
                        FriendData temp         = friends.Find(friendIndex);
                        if(null != temp)
                        {
                            // The FriendData found is a reference from the friend list, so
                            // clearing isSendOK here also changes the cached friend that is added
                            // to giftInfo.friends.
                            temp.isSendOK       = false;
                            giftInfo.friends.Add(temp);
                        }
                    }

                    btIndex++;
                }
            }

            // The server's return code is passed back unchanged as the result.
            return new Result((int)btRetCode);
        }
        #endregion

        #region R_FRIEND_RECV_MILEAGE
        // 마일리지 받기
        public static Result OnSend_R_FRIEND_RECV_MILEAGE(System.Collections.Generic.List<FriendData> lstData)
        {
            if( null == lstData || lstData.Count == 0)
                return new Result(0, 2001);
            
            if( Packet.Lock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE) == false )
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize((byte)lstData.Count);

            foreach( FriendData temp in lstData )
            {
                writer.Serialize(temp.friendIndex);
                writer.Serialize(temp.friendDivision);
            }

            if( !writer.SendPacketEx())
                return Result.Failed;
            
            return Result.OK;
        }


        /// <summary>
        /// Mirrors the send-mileage reply layout: return code, friend count, gift count, then
        /// result and index pairs. Here isRecvOK is cleared instead.
        /// </summary>
        public static Result OnRecv_A_FRIEND_RECV_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE);
            WaitingUI.Active(false);

            byte btRetCode          = reader.ReadByte();
            FriendList friends      = friendMgr.GetFriends(FriendType.Accept);
            giftInfo                = new FriendsGiftInfo();

            if( btRetCode == 0 )
            {
                byte    btFriendCount   = reader.ReadByte();
                giftInfo.giftCount      = reader.ReadByte();
                giftInfo.friends = new System.Collections.Generic.List<FriendData>(btFriendCount);
                byte    btIndex     = 0;

                while( btIndex < btFriendCount )
                {
                    byte btResult       = reader.ReadByte();
                    int friendIndex     = reader.ReadInt32();
                    if( btResult == 0 )
                    {
                        FriendData temp     = friends.Find(friendIndex);
                        if(null != temp)
                        {
                            temp.isRecvOK   = false;
                            giftInfo.friends.Add(temp);
                        }
                    }
                    btIndex++;
                }
            }
            else
            {
                // On a nonzero return code, giftInfo is freshly constructed. If it is not isValid,
                // Result(0, 1001) replaces the server's code.
                if( !giftInfo.isValid)
                    return new Result(0, 1001);
            }

            return new Result((int)btRetCode);
        }
        #endregion

        #region R_GAMEMODE_LOBBY_INFO
        /// <summary>
        /// The single byte argument is the whole payload of the request.
        /// </summary>
        public static Result OnSend_R_GAMEMODE_LOBBY_INFO(byte isExistSeasonData)
        {           
            if( Packet.Lock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO) == false )
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(isExistSeasonData);

            if( !writer.SendPacketEx())
                return Result.Failed;
            
            return Result.OK;
        }


        /// <summary>
        /// lobbyInfo is passed by ref and only some of its versusInfo and turnVersusInfo fields are
        /// overwritten. The seasonal part goes to SeasonManager instead.
        /// </summary>
        public static Result OnRecv_A_GAMEMODE_LOBBY_INFO(PacketRead reader, ref GameModeLobbyInfo lobbyInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO);
            WaitingUI.Active(false);

            byte    btVersusLevel   = 0;
            byte    btSeriesType    = 0;
            byte    btSeasonRound   = 0;
            byte    btWin           = 0;
            byte    btLose          = 0;
            byte    btDraw          = 0;
            byte    btSeasonLock    = 0;
            int     expireTime      = 0;

            // All seven bytes and the double are read even when they are overwritten below,
            // because later fields follow them in the stream.
            btSeriesType            = reader.ReadByte();            //게임타입(단기리그,정규리그)
            btVersusLevel           = reader.ReadByte();            //버서스레벨
            btSeasonRound           = reader.ReadByte();            //시즌경기수준(8강,4강)

            //시즌경기 게임율
            btWin                   = reader.ReadByte();            //이긴경기수
            btLose                  = reader.ReadByte();            //진경기수
            btDraw                  = reader.ReadByte();            //비긴경기수 
            btSeasonLock            = reader.ReadByte();            //시즌도전 잠금여부(0:잠김 1:안잠김)
            // The double is truncated toward zero: 3600.9 becomes 3600.
            expireTime              = (int)reader.ReadDouble();     //시즌의 시간을 Double로 읽어옵니다.

            SeasonManager mgr       = Singleton<SeasonManager>.Inst;

            if(null != mgr)
            {
                // Sources are ranked. Set season info wins, then previously initialized lobby
                // info, and otherwise the server values stay. The lock flag and expire time always
                // come from the server.
                if(mgr.seasonInfo.isExistSetInfo)
                {
                    btVersusLevel   = (byte)mgr.seasonInfo.seasonLevel;
                    btSeriesType    = (byte)mgr.seasonInfo.seriesType;
                    btSeasonRound   = (byte)mgr.seasonInfo.roundIndex;
                    btWin           = (byte)mgr.userTeam.rankInfo.winCount;
                    btLose          = (byte)mgr.userTeam.rankInfo.loseCount;
                    btDraw          = (byte)mgr.userTeam.rankInfo.drawCount;
                }
                else if(mgr.lobbyInfo.isInitialzed)
                {
                    btVersusLevel   = mgr.lobbyInfo.btLevel;
                    btSeriesType    = mgr.lobbyInfo.btSeriesType;
                    btSeasonRound   = mgr.lobbyInfo.btRound;
                    btWin           = mgr.lobbyInfo.btWin;
                    btLose          = mgr.lobbyInfo.btLose;
                    btDraw          = mgr.lobbyInfo.btDraw;
                }

                // SetLobbyInfo runs whenever the manager exists, whichever source supplied the
                // values.
                mgr.lobbyInfo.SetLobbyInfo(btSeriesType, btVersusLevel, btSeasonRound, btWin, btLose, btDraw, btSeasonLock, expireTime);
            }

            // This int32 is discarded. The next one is the expire time applied to versusInfo.
            reader.ReadInt32();
            // expireTime is reused. This read is applied to versusInfo, and the later read is
            // applied to turnVersusInfo.
            expireTime                              = reader.ReadInt32();
            lobbyInfo.versusInfo.actionRanking      = reader.ReadInt32();   //액션시즌 랭킹
            lobbyInfo.versusInfo.simulRanking       = reader.ReadInt32();   //동시입력 랭킹
            lobbyInfo.versusInfo.nActionRankPoint   = reader.ReadInt32();   //액션시즌 포인트
            lobbyInfo.versusInfo.nSimulRankPoint    = reader.ReadInt32();   //동시입력 포인트
            lobbyInfo.versusInfo.btActionPlaying    = reader.ReadByte();    //액션시즌 플레이 여부
            lobbyInfo.versusInfo.btSimulPlaying     = reader.ReadByte();    //동시입력 플레이 여부
            lobbyInfo.versusInfo.isActionEvent      = reader.ReadByte();    //액션시즌 오픈여부
            lobbyInfo.versusInfo.isSimulEvent       = reader.ReadByte();    //동시입력 오픈여부
            lobbyInfo.versusInfo.expireTime.Active(expireTime);
            // The turn-versus expire time precedes the turn-versus fields in the stream.
            expireTime                              = reader.ReadInt32();


            lobbyInfo.turnVersusInfo.nActivePoint   = reader.ReadInt32();   //턴대전 포인트
            lobbyInfo.turnVersusInfo.btTurnCount    = reader.ReadByte();    //턴대전 경기 횟수
            lobbyInfo.turnVersusInfo.isEvent        = reader.ReadByte();    //이벤트 참여 가능여부
            lobbyInfo.turnVersusInfo.expireTime.Active(expireTime);
                       
            // No return code is read, so the result is always OK once every field has been
            // consumed.
            return Result.OK; 
        }
        #endregion


        #region R_SEASON_REMOVE_LIMIT
        /// <summary>
        /// The request carries no payload beyond the protocol header.
        /// </summary>
        public static Result OnSend_R_SEASON_REMOVE_LIMIT()
        {
            if( Packet.Lock(PROTOCOL_TYPE.R_SEASON_REMOVE_LIMIT) == false )
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_REMOVE_LIMIT, PACKET_ENCRYPT_TYPE.pET_NONE);

            if( !writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }


        public static Result OnRecv_A_SEASON_REMOVE_LIMIT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_REMOVE_LIMIT);
            WaitingUI.Active(false);

            // On success the body holds four int32 values. Only the second (remaining count) and
            // third (item UID) are used.
            byte btRetCode      = reader.ReadByte();

            if( btRetCode == 0 )
            {
                // Cached lobby info is cleared after the limit is removed.
                if( null != seasonMgr )
                    seasonMgr.lobbyInfo.Clear();

                reader.ReadInt32();
                int nSendRamainCnt  = reader.ReadInt32();
                int nUseItemUID     = reader.ReadInt32();
                reader.ReadInt32();

                // UseItem gets the item UID and the server-reported remaining count.
                itemMgr.UseItem(nUseItemUID, nSendRamainCnt);
            }
            return new Result((int)btRetCode);
        }
        #endregion


        #region R_SHOP_LIST
        public static Result OnSend_R_SHOP_LIST(GoodsCategory category)
        {
            if( Packet.Lock(PROTOCOL_TYPE.R_SHOP_LIST) == false )
                return Result.Locked;

            // The category's goods are removed before the request, so the reply's AddGoods calls
            // refill it rather than adding to old entries.
            goodsMgr.RemoveGoods(category);

            // The enum's zero category also clears TodayPlayer goods and the todayPlayerList.
            if( category == default(GoodsCategory) )
            {
                goodsMgr.RemoveGoods(GoodsCategory.TodayPlayer);
                goodsMgr.todayPlayerList.Clear();
            }

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize((byte)category);
                        
            if( !writer.SendPacketEx())
                return Result.Failed;
            
            return Result.OK;
        }

        public static Result OnRecv_A_SHOP_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_LIST);
            WaitingUI.Active(false);

            // The remaining time precedes the goods count and is stored even when no goods follow.
            int remainTime      = reader.ReadInt32();
            goodsMgr.nMileageRemainTime = remainTime;

            byte    totalGoodsCount = reader.ReadByte();        //총상품개수
            int     goodsIndex      = 0;

            // The count is a byte, so one reply holds at most 255 goods.
            while( goodsIndex < totalGoodsCount )
            {
                GoodsData data      = new GoodsData();          //상품정보
                data.goodsID        = reader.ReadInt32();       //상품ID

                data.btGoodsCategory    = reader.ReadByte();        //타임세일뱃지(맵이벤트) 표시용
                data.subCategory        = reader.ReadByte();        //상품(카테고리)
                data.btBuyMethod        = reader.ReadByte();        //구매 가능 조건
                data.itemUID            = reader.ReadInt32();       //상품(itemUID)

                data.chargeID       = reader.ReadInt32();       //GameDB_charge_info.txt의 ID
                byte dataCount      = 0;                        //버튼갯수

                // Exactly slotMaxCount slot records of six int32 each are read for every goods
                // entry. Only slots with a positive saleCount are kept. With a slotMaxCount of 3
                // and sale counts 5, 0 and 0, one slot is kept and 72 bytes are consumed.
                while( dataCount < GoodsData.slotMaxCount )
                {
                    GoodsSlotData slotData = new GoodsSlotData();       //버튼에 대한 정보

                    slotData.saleCount      = reader.ReadInt32();   //이벤트할인갯수(갯수)
                    slotData.salePrice      = reader.ReadInt32();   //이벤트할인(할인가)
                    slotData.realPrice      = reader.ReadInt32();   //이벤트할인(실제가)
                    slotData.bonusItemUID   = reader.ReadInt32();   //이벤트할인(보너스(id))

                    slotData.bonusCount     = reader.ReadInt32();   //보너스(id,개수)
                    slotData.bonusMileage   = reader.ReadInt32();   //보너스(Mileage,개수)

                    if (0 < slotData.saleCount) 
                        data.slotData.Add(slotData);

                    dataCount++;
                }

                // The remaining per-goods fields are read in fixed order, whether or not the goods
                // ends up added.
                data.chargeTag          = reader.ReadByte();        //곧매진(마일리지충전) 처리
                data.btTag              = reader.ReadByte();        //상품 TAG표시 여부
                data.tagText            = reader.ReadString();      //상품TEXT
                data.tagTitle           = reader.ReadString();      //상품타이틀TAG

                data.btBackGround       = reader.ReadByte();        //상품 배경그림
                data.order              = reader.ReadInt32();       //상품 순서타입

                data.btGoodsEventType   = reader.ReadByte();        //상품 이벤트 타입
                data.limitCount         = reader.ReadInt32();       //상품(제한갯수)

                data.nEndSaleTime       = reader.ReadInt32();       //상품 판매 종료 시간

                data.limitNowCount      = reader.ReadInt32();       //유저(상품 구매갯수)

                data.btGroupPurchase    = reader.ReadByte();        //상품 그룹 결제

                data.btShowData         = reader.ReadByte();        //상품 season 게임의 강체 비교
                data.clubLevel          = reader.ReadByte();        //구단 업정업 구단 레벨

                data.btNotice           = reader.ReadByte();        //상품알림여부

                // Goods are added only when their itemUID exists in ItemTBL. Otherwise, free goods
                // whose expire timer still has seconds left go to the local push wrapper, and all
                // others are dropped.
                ItemTBLData item        = ItemTBL.GetData(data.itemUID);
                if( null != item)
                    goodsMgr.AddGoods(data);
                else if( data.IsFree() && data.expireTimer.totalSeconds > 0d )
                    Singleton<Garlania.Wrapper.LocalPush>.Inst.SendGoods(data);

                goodsIndex++;
            }
            // Sorting runs once, after all goods from this reply are added.
            goodsMgr.SortGoods();
            return Result.OK;
        }
        #endregion


        #region R_SHOP_MONTHLY_LIST
        /// <summary>
        /// Monthly goods are removed before the request, which sends no payload beyond the protocol
        /// header.
        /// </summary>
        public static Result OnSend_R_SHOP_MONTHLY_LIST()
        {
            if( Packet.Lock(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST) == false )
                return Result.Locked;

            goodsMgr.RemoveGoods(GoodsCategory.Monthly);

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
                        
            if( !writer.SendPacketEx())
                return Result.Failed;
            
            return Result.OK;
        }
        #endregion
    }
}
