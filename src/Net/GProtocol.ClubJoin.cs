/*
 * Builds and parses club packets. Most OnSend_ methods take a per-protocol lock, show the waiting
 * overlay, serialize their arguments and send. The matching OnRecv_ method releases that lock,
 * hides the overlay and reads a leading result byte. On success it copies the payload into the
 * shared clubMgr and userBase state. OnRead_ClubDetail is the common reader for a club record,
 * used by the search and my-club replies, so its read order must match the sender's field order
 * exactly. Replies are returned as a Result built from that code byte.
 */
using System.Collections.Generic;
using Club;

namespace Net
{
    public static partial class GProtocol
    {
        #region READ
        /// <summary>
        /// Reads one club record field by field in wire order, creating the ClubBase when the
        /// caller's slot is null; ref lets that new object land in the caller's field. Changing any
        /// read's order or width shifts every later read in the packet.
        /// </summary>
        static void OnRead_ClubDetail(PacketRead reader, ref Club.ClubBase clubBase)
        {
            if (clubBase == null)
            {
                clubBase = new Club.ClubBase();
            }

            clubBase.clubKey            = reader.ReadInt32();
            clubBase.clubName           = reader.ReadString();
            clubBase.emblemKey          = reader.ReadInt32();
            clubBase.nationNO           = reader.ReadByte();
            clubBase.level              = reader.ReadByte();
            clubBase.curMemberCnt       = reader.ReadByte();
            clubBase.maxMemberCnt       = reader.ReadByte();
            clubBase.teampower          = reader.ReadInt32();
            clubBase.clubExp            = reader.ReadInt64();
            clubBase.actionPoint        = reader.ReadInt64();
            clubBase.description        = reader.ReadString().ExToStringScript();
            // The creation time arrives as a 32-bit value and is converted through
            // Utility.GetLocalTime.
            clubBase.createTime         = Utility.GetLocalTime(reader.ReadInt32());
            clubBase.joinType           = (JoinType)reader.ReadByte();
            clubBase.accessType         = (AccessType)reader.ReadByte();
            clubBase.ranking            = reader.ReadInt32();
        }
        #endregion READ

        #region SEND_RECV

        // 클럽 프로토콜 연결
        public static Result OnSend_R_CLUB_CONNECT()
        {
            // If the lock is already held, no packet is sent and Locked is returned, so only one
            // connect request is outstanding until the reply unlocks it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_CONNECT))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_CONNECT);

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }
        public static Result OnRecv_A_CLUB_CONNECT(PacketRead reader)
        {
            // Releases the lock taken by OnSend_R_CLUB_CONNECT before any reading.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CONNECT);

            byte retCode                    = reader.ReadByte();
            // The address and port are read only on code 0; any other code returns with nothing
            // more read.
            if (retCode == 0)
            {
                string ip                   = reader.ReadStringA();
                ushort port                 = reader.ReadUInt16();
                
                netMgr.UpdateServerInfo(SERVER_TYPE.CSERVER, ip, port);
            }

            return new Result(retCode);
        }

        // 클럽 생성
        public static Result OnSend_R_CLUB_CREATE(string name, string introduce, int emblemKey, byte joinType, byte accessType, byte nationID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_CREATE))
                return Result.Locked;

            // Stays visible until OnRecv_A_CLUB_CREATE hides it.
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_CREATE);

            // Field order is name, introduce, emblemKey, then three single bytes; the name is sent
            // without the ExToStringProtocol conversion used by search.
            writer.Serialize(name);
            writer.Serialize(introduce);
            writer.Serialize(emblemKey);
            writer.Serialize(joinType);
            writer.Serialize(accessType);
            writer.Serialize(nationID);

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }
        public static Result OnRecv_A_CLUB_CREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CREATE);

            WaitingUI.Active(false);

            byte retCode                    = reader.ReadByte();
            if (retCode == 0)
            {
                // Only the new key is read; SetDefault fills the rest of the club locally, and the
                // creator's member entry, if present, becomes Manager.
                clubMgr.userClub.clubBase.clubKey                           = reader.ReadInt32();
                clubMgr.userClub.clubBase.SetDefault();

                if (clubMgr.myMemberInfo != null)
                    clubMgr.myMemberInfo.authLevel                          = ClubMemberLevel.Manager;

                // A value of -1 means that balance is left unchanged: point -1 with realCash 5000
                // updates only cash. InitPrevExchange runs before either change.
                long point                  = reader.ReadInt64();
                long realCash               = reader.ReadInt64();
                userBase.InitPrevExchange();

                if (realCash != -1)
                    userBase.Cash_Change(realCash);

                if (point != -1)
                    userBase.Point_Change(point);
            }

            return new Result(retCode);
        }

        // 클럽 리스트
        public static Result OnSend_R_CLUB_SEARCH(string name, byte level, byte filterType, byte searchType, byte pageNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_SEARCH))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_SEARCH);

            writer.Serialize(name.ExToStringProtocol());
            writer.Serialize(level);
            writer.Serialize(filterType);
            writer.Serialize(searchType);
            writer.Serialize(pageNO);

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }
        public static Result OnRecv_A_CLUB_SEARCH(PacketRead reader, out SearchResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_SEARCH);

            WaitingUI.Active(false);
            resultInfo                      = null;

            byte retCode                    = reader.ReadByte();
            // Codes 0 and 1 both carry a result page, and 1 also sets isLastPage below. Any higher
            // code leaves resultInfo null.
            if (retCode <= 1)
            {
                resultInfo                  = new SearchResultInfo();
                
                resultInfo.joinSendCount    = reader.ReadByte();
                resultInfo.inviteColunt     = reader.ReadByte();

                // The count is one byte, so a page holds at most 255 clubs.
                byte searchCount            = reader.ReadByte();
                resultInfo.lstSearch        = new List<ClubSearch>(searchCount);
                int joinSendCount           = 0;
                List<int> joinKeys          = new List<int>();
                for(int i = 0; i < searchCount; ++i)
                {
                    ClubSearch search       = new ClubSearch(null);
                    OnRead_ClubDetail(reader, ref search.clubBase);

                    search.buffs.Initialize(search.clubBase.level);
                    // Search records carry SearchBuff.count buff keys but no amounts, so each is
                    // equipped with amount 0 after Initialize sets the level.
                    for(int buffIdx = 0; buffIdx < SearchBuff.count; ++buffIdx)
                    {
                        int buffKey         = reader.ReadInt32();

                        search.buffs.Equip(buffIdx, buffKey, 0);
                    }

                    // Every record carries this int and it is always read to keep the stream
                    // aligned. Only the first joinSendCount of them are kept: with joinSendCount 2
                    // and five records, the ints from records 0 and 1 are collected.
                    int joinIdx             = reader.ReadInt32();
                    if (joinSendCount < resultInfo.joinSendCount)
                    {
                        joinKeys.Add(joinIdx);

                        ++joinSendCount;
                    }

                    resultInfo.lstSearch.Add(search);
                }

                // A second pass is needed because the keys are only complete after the loop. A
                // collected key marks any record whose clubKey matches, not just the record it
                // came from.
                for(int j = 0; j < resultInfo.lstSearch.Count; ++j)
                {
                    if (!joinKeys.Contains(resultInfo.lstSearch[j].clubKey))
                        continue;

                    resultInfo.lstSearch[j].isWait = true;
                }
            }

            if (retCode == 1)
                clubMgr.searchInfo.isLastPage = true;

            return new Result(retCode);
        }

        // 클럽 가입 신청
        public static Result OnSend_N_CLUB_JOIN_SEND(int clubKey, string introduce)
        {
            // No lock or waiting overlay here, so every call sends a packet.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_CLUB_JOIN_SEND);

            writer.Serialize(clubKey);
            writer.Serialize(introduce);

            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }
        public static Result OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader, out int clubKey)
        {
            // Stays 0 for events that carry no key.
            clubKey             = 0;
            byte retEvent       = reader.ReadByte();

            // Events 0 and 10 store the key on clubMgr.clubBase and set the member level to
            // Athlete. Event 4 reads a key without changing state. Other events read nothing
            // further.
            if (retEvent == 0 || retEvent == 10)
            {
                clubKey         = reader.ReadInt32();
                clubMgr.clubBase.clubKey = clubKey;

                if (clubMgr.myMemberInfo != null)
                    clubMgr.myMemberInfo.authLevel   = ClubMemberLevel.Athlete;
            }
            else if (retEvent == 4)
            {
                clubKey = reader.ReadInt32();
            }
     
            return new Result(retEvent);
        }

        // 클럽 정보
        public static Result OnSend_R_CLUB_MYCLUB_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO))
                return Result.Locked;
            
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }
        public static Result OnRecv_A_CLUB_MYCLUB_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO);

            WaitingUI.Active(false);

            byte retCode                    = reader.ReadByte();
            if (retCode == 0)
            {
                // Reads the detail record into userClub.clubBase. The following fields are then
                // read in the order club point, daily check flag and join count.
                OnRead_ClubDetail(reader, ref clubMgr.userClub.clubBase);
                clubMgr.clubBase.clubPoint  = reader.ReadInt64();
                // Any nonzero byte counts as checked.
                clubMgr.dailyCheck.isCheck  = reader.ReadByte() == 0 ? false : true;

                clubMgr.joinRecvCount       = reader.ReadByte();

                // buff
                clubMgr.buffs.Initialize(clubMgr.clubBase.level);

                // Reads MyClubBuff.count key/amount pairs and equips each by slot index; this
                // count must match what the packet holds.
                int buffCount               = MyClubBuff.count;
                for(int i = 0; i < buffCount; ++i)
                {
                    int buffKey             = reader.ReadInt32();
                    int buffAmount          = reader.ReadInt32();

                    clubMgr.buffs.Equip(i, buffKey, buffAmount);
                }
            }

            return new Result(retCode);
        }
        // 클럽 정보 & 입장 관련 (단체)
        public static Result OnRecv_E_CLUB_MYCLUB_INFO_OCCUPY(PacketRead reader)
        {
            // This event has no result byte and always returns OK. The previous season's summary
            // is read first.
            clubMgr.mainInfo.prevOccupy.weeklyIndex     = reader.ReadInt32();
            clubMgr.mainInfo.prevOccupy.stadiumID       = reader.ReadInt32();
            clubMgr.mainInfo.prevOccupy.myClubPoint     = reader.ReadInt64();
            clubMgr.mainInfo.prevOccupy.myClubRank      = reader.ReadInt32();

            byte rankCount                      = reader.ReadByte();
            // Entries are appended to the existing lstRanking; this method does not clear it
            // first.
            for(int i = 0; i < rankCount; ++i)
            {
                Club.MainInfo.ClubOccupy clubOccupy = new Club.MainInfo.ClubOccupy();

                // Ranking entries carry rank first, then a partial club record (key, name, emblem,
                // nation, level), not the full OnRead_ClubDetail layout.
                clubOccupy.rank                 = reader.ReadInt32();
                clubOccupy.clubBase.clubKey     = reader.ReadInt32();
                clubOccupy.clubBase.clubName    = reader.ReadString();
                clubOccupy.clubBase.emblemKey   = reader.ReadInt32();
                clubOccupy.clubBase.nationNO    = reader.ReadByte();
                clubOccupy.clubBase.level       = reader.ReadByte();
                clubOccupy.point                = reader.ReadInt64();

                clubMgr.mainInfo.prevOccupy.lstRanking.Add(clubOccupy);
            }
            
            clubMgr.mainInfo.currOccupy.weeklyIndex     = reader.ReadInt32();
            clubMgr.mainInfo.currOccupy.stadiumID       = reader.ReadInt32();
            // Both timers are started from second counts. isPlaying reads startTimer after it is
            // activated, so it is true once the start countdown is already at or below zero.
            clubMgr.mainInfo.startTimer.Active(reader.ReadInt32());
            clubMgr.mainInfo.endTimer.Active(reader.ReadInt32());
            clubMgr.mainInfo.isPlaying      = clubMgr.mainInfo.startTimer.totalSeconds <= 0;
            clubMgr.mainInfo.regStadiumCount= reader.ReadInt32();
            clubMgr.mainInfo.currOccupy.fieldID         = reader.ReadByte();
            clubMgr.mainInfo.regFieldCount  = reader.ReadInt32();
            clubMgr.mainInfo.currOccupy.myFieldPoint    = reader.ReadInt64();
            clubMgr.mainInfo.currOccupy.myFieldRank     = reader.ReadByte();

            // The caller's own current-season entry uses the same layout without a rank and is
            // added to currOccupy.lstRanking.
            Club.MainInfo.ClubOccupy myOccupy   = new Club.MainInfo.ClubOccupy();

            myOccupy.clubBase.clubKey           = reader.ReadInt32();
            myOccupy.clubBase.clubName          = reader.ReadString();
            myOccupy.clubBase.emblemKey         = reader.ReadInt32();
            myOccupy.clubBase.nationNO          = reader.ReadByte();
            myOccupy.clubBase.level             = reader.ReadByte();
            myOccupy.point                      = reader.ReadInt64();

            clubMgr.mainInfo.currOccupy.lstRanking.Add(myOccupy);

            return Result.OK;
        }

        // 클럽 멤버 정보

        public static Result OnSend_R_CLUB_MEMBER_INFO(int userKey)
        {
            // Uses the same lock and waiting overlay pattern as the other requests, sending only
            // the target userKey.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO))
                return Result.Locked;
            
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO);
            writer.Serialize(userKey);
            if (!writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        #endregion SEND_RECV
    }
}
