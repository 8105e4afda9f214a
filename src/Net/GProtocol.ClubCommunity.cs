/*
 * Sends club requests and handles their replies and server pushes: club war standings and rewards,
 * club join, the community snapshot (notices, chat, news feed), notice registration, chat, and
 * pushed notice, chat and feed events. Each OnSend method takes a per-protocol lock with
 * Packet.Lock, serializes its fields and sends; each OnRecv_A reply handler releases the same
 * protocol type and reads a result byte, and parses the payload only when it is 0. Parsed data
 * goes into shared state on clubMgr, so every read must follow the server's field order exactly.
 * The pushed-event handlers (OnRecv_E) take no lock and always return OK.
 */
using Club;
using static Club.NewsFeeds;
using UnityEngine;
using DG.Tweening;
using Net;

namespace Net
{
    public static partial class GProtocol
    {
        #region protocol user

        #region protocol club event

        //클랜대전정보
        public static Result OnRecv_A_CLUB_BATTLE_INFO(PacketRead reader, out byte _state)
        {
            // Unlocking comes before the result is read, so another request of this type can be
            // sent even after a failure.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_BATTLE_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            // An out parameter must be set on every path, so _state stays 0 when the result is not
            // success.
            _state = 0;
            if(result == 0)
            {
                _state = reader.ReadByte();
                int lastSeason = reader.ReadInt32();
                int season = reader.ReadInt32();
                // Both lists are cleared before refilling, so a repeated reply replaces the
                // earlier data instead of adding to it.
                clubMgr.clubWarInfo.warRankingInfo.Cleanup();
                clubMgr.clubWarInfo.warContributionInfo.Cleanup();
                byte warClubCnt = reader.ReadByte();

                // Rank comes from arrival order: the first club read gets 1, the second 2, and so
                // on, so the server must send clubs already ordered by standing.
                int rank = 0;
                int warClubIdx = 0;

                while(warClubIdx < warClubCnt)
                {
                    int clubKey = reader.ReadInt32();
                    byte campIdx = reader.ReadByte();
                    int emblemKey = reader.ReadInt32();
                    byte nationNo = reader.ReadByte();
                    byte level = reader.ReadByte();
                    int point = reader.ReadInt32();
                    string clubName = reader.ReadString();
                    byte warState = reader.ReadByte();
                    byte warCount = reader.ReadByte();

                    long ready = reader.ReadInt64();
                    long start = reader.ReadInt64();
                    rank++;

                    Club.ClubWarClubInfo clubWarInfo = new Club.ClubWarClubInfo();
                    Club.ClubBase clubBase = new Club.ClubBase();

                    clubWarInfo.SetClubBase(clubName, emblemKey, nationNo, level);
                    clubWarInfo.SetClubWarInfo(rank, point, warState, warCount, ready, start);

                    // Listed clubs are added with false; the player's own club, added after the
                    // member loop, uses true.
                    clubMgr.clubWarInfo.warRankingInfo.AddRankingInfo(clubWarInfo, false);
                    warClubIdx++;
                }

                // The count is a single byte, so at most 255 member lines (and likewise at most
                // 255 clubs) fit in one reply.
                byte userLineCnt = reader.ReadByte();
                int userLineIdx = 0;

                while (userLineIdx < userLineCnt)
                {
                    int userNo = reader.ReadInt32();
                    int memberPoint = reader.ReadInt32();
                    long warDate = reader.ReadInt64();

                    Club.ClubWarMemberInfo warUserInfo = new Club.ClubWarMemberInfo();
                    warUserInfo.SetClubMember(userNo);
                    warUserInfo.SetClubWarInfo(memberPoint, warDate);

                    clubMgr.clubWarInfo.warContributionInfo.AddMemberInfo(warUserInfo);

                    userLineIdx++;
                }

                // The own club's war record follows the member lines, and only its war fields are
                // sent. Name, emblem, nation and level come from clubMgr.clubBase, which must
                // already be loaded.
                int myPoint = reader.ReadInt32();
                byte myWarState = reader.ReadByte();
                byte myWarCount = reader.ReadByte();
                long myReady = reader.ReadInt64();
                long myStart = reader.ReadInt64();

                Club.ClubWarClubInfo myClubWarInfo = new Club.ClubWarClubInfo();
                Club.ClubBase myClubBase = new Club.ClubBase();

                myClubWarInfo.SetClubBase(clubMgr.clubBase.clubName, clubMgr.clubBase.emblemKey, clubMgr.clubBase.nationNO, clubMgr.clubBase.level);
                // The own club gets rank -1 because its place is not taken from the ranked list.
                myClubWarInfo.SetClubWarInfo(-1, myPoint, myWarState, myWarCount, myReady, myStart);

                clubMgr.clubWarInfo.warRankingInfo.AddRankingInfo(myClubWarInfo, true);
                clubMgr.clubWarInfo.warBaseInfo.SetClubWarSeasonNo(season);
                // The current season is passed for both season arguments, with the point taken
                // from warContributionInfo.userTeamData.
                clubMgr.clubWarInfo.warBaseInfo.SetRewardInfo(season, season, clubMgr.clubWarInfo.warContributionInfo.userTeamData.clubMemerPoint);
            }

            return new Result(result);
        }

        //클랜대전 보상정보 요청
        public static Result OnSend_R_CLUB_BATTLE_REWARD()
        {
            // A failed lock means a request of this type is still pending. The method then returns
            // Locked before the waiting UI is shown.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_BATTLE_REWARD))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            // The request has no body beyond its protocol type.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_BATTLE_REWARD);

            if (writer.SendPacketEx())
            {
                return Result.OK;
            }
            return Result.Failed;
        }

        /// <summary>
        /// resultInfo is a new object on success and null otherwise, so callers must check it
        /// before use.
        /// </summary>
        public static Result OnRecv_A_CLUB_BATTLE_REWARD(PacketRead reader, out ClubWarResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_BATTLE_REWARD);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                resultInfo = new ClubWarResultInfo();
                // The stored result is cleared, and each item is then added both to the returned
                // object and to the stored copy, so both refer to the same ItemUnit instances.
                clubMgr.clubWarInfo.warBaseInfo.resultInfo.Clear();

                resultInfo.seasonNo = reader.ReadInt32();
                byte rankRewardCnt = reader.ReadByte();
                int rewardIdx = 0;
                while (rewardIdx < rankRewardCnt)
                {
                    ItemUnit rankRewardItemUnit = new ItemUnit();
                    rankRewardItemUnit.itemID = reader.ReadInt32();
                    rankRewardItemUnit.itemCount = reader.ReadInt32();
                    resultInfo.rankRewards.Add(rankRewardItemUnit);
                    clubMgr.clubWarInfo.warBaseInfo.resultInfo.AddResultRankRewards(rankRewardItemUnit);
                    rewardIdx++;
                }

                // Point rewards follow the rank rewards in the same layout of two Int32 values
                // (id, count). For example, 2 rank rewards and 1 point reward take 4+1+16+1+8 = 30
                // bytes after the result byte.
                byte pointRewardCnt = reader.ReadByte();
                int turnIdx = 0;

                while (turnIdx < pointRewardCnt)
                {
                    ItemUnit resultPointRewardItemUnit = new ItemUnit();
                    resultPointRewardItemUnit.itemID = reader.ReadInt32();
                    resultPointRewardItemUnit.itemCount = reader.ReadInt32();
                    resultInfo.pointRewards.Add(resultPointRewardItemUnit);
                    clubMgr.clubWarInfo.warBaseInfo.resultInfo.AddResultPointRewards(resultPointRewardItemUnit);
                    turnIdx++;
                }

                // The reward state is set to 1 only on this success path.
                clubMgr.clubWarInfo.warBaseInfo.SetRewardState(1);
            }
            else
            {
                resultInfo = null;
            }
            return new Result(result);
        }
        #endregion

        //클럽조인
        public static Result OnSend_R_CLUB_USERJOIN(string pID, string versionName, byte buildMarket, int clubKey)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN))
            {
                return Result.Locked;
            }
            // The field order (pID, versionName, buildMarket, clubKey) must match what the server
            // reads. This request does not show the waiting UI, and its reply does not hide it.
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN);
            writer.SerializeA(pID);
            writer.SerializeA(versionName);
            writer.Serialize(buildMarket);
            writer.Serialize(clubKey);

            // Club-community requests use PROTOCOL_TYPE_CX and SendPacketCx, while the war reward
            // request uses SendPacketEx.
            if (writer.SendPacketCx())
            {
                return Result.OK;
            }
            return Result.Failed;
        }
        public static Result OnRecv_A_CLUB_USERJOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN);

            byte result = reader.ReadByte();

            if(result == 0)
            {
                // Success only logs; no club state changes here.
                Debug.Log("[CLUB] = Join State: ");
            }
            return new Result(result);
        }

        #region protocol club
        //클럽커뮤니티정보
        public static Result OnSend_R_CLUB_COMMUNITY_INFO(int clubKey)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO);
            writer.Serialize(clubKey);

            if (writer.SendPacketCx())
            {
                return Result.OK;
            }
            return Result.Failed;
        }
        public static Result OnRecv_A_CLUB_COMMUNITY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // Each section count is one byte read into an int, so each section holds 0 to 255
                // entries.
                int notiLeng = reader.ReadByte();
                int notiCheck = 0;
                clubMgr.community.notice.Clear();
                while (notiCheck < notiLeng)
                {
                    int index = reader.ReadInt32();
                    string writer = reader.ReadString();
                    string desc = reader.ReadString();
                    int complete = reader.ReadInt32();
                    notiCheck++;

                    // Notice and chat text passes through ReplaceSlang before it is stored, both
                    // here and in the pushed-event handlers.
                    desc = CommonClubSlangTBL.ReplaceSlang(desc);
                    clubMgr.community.notice.Add(new Club.Board.Line(index, desc, writer, complete));
                }
                // Sorting happens once, after every entry of the section has been added.
                clubMgr.community.notice.SortNotice();

                int mainLineLeng = reader.ReadByte();
                int mainLineCheck = 0;
                clubMgr.community.chatting.Clear();
                while (mainLineCheck < mainLineLeng)
                {
                    int chatIndex = reader.ReadInt32();
                    string chatWriter = reader.ReadString();
                    string chatDesc = reader.ReadString();
                    // The fourth Int32 of a chat line fills the same Line constructor slot that
                    // holds complete for notices.
                    int chatWidth = reader.ReadInt32();

                    chatDesc = CommonClubSlangTBL.ReplaceSlang(chatDesc);
                    clubMgr.community.chatting.Add(new Club.Board.Line(chatIndex, chatDesc, chatWriter, chatWidth));
                    mainLineCheck++;
                }
                clubMgr.community.chatting.SortByIndex();

                int feedLeng = reader.ReadByte();
                int feedCheck = 0;
                clubMgr.community.newsfeed.Clear();
                while (feedCheck < feedLeng)
                {
                    int gIndex = reader.ReadInt32();
                    Club.NewsFeeds.FeedType gFeedType = (Club.NewsFeeds.FeedType)reader.ReadByte();
                    string gPara = reader.ReadString();
                    int gNum = reader.ReadInt32();
                    int gPoint = reader.ReadInt32();
                    int gAP = reader.ReadInt32();
                    Club.NewsFeeds.Feed feed = new Club.NewsFeeds.Feed(gIndex, gFeedType, gPara, gNum, gPoint, gAP);
                    // mainfeed is overwritten on each pass, so it ends as the last feed in wire
                    // order, not the highest index. For indexes 5, 9, 7 it holds 7, even though
                    // the sort below puts 9 last.
                    clubMgr.community.mainfeed = feed;
                    clubMgr.community.newsfeed.Add(feed);
                    feedCheck++;
                }
                clubMgr.community.newsfeed.SortByIndex();
            }

            return new Result(result);
        }
        #endregion

        //클럽공지등록
        public static Result OnSend_R_CLUB_REGIST_NOTICE(int clubKey, byte userLevel, string desc, byte slotIndex)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE);
            // slotIndex is written before desc, unlike the parameter order; the server reads this
            // order.
            writer.Serialize(clubKey);
            writer.Serialize(userLevel);
            writer.Serialize(slotIndex);
            writer.Serialize(desc);

            if (writer.SendPacketCx())
            {
                return Result.OK;
            }
            return Result.Failed;
        }
        public static Result OnRecv_A_CLUB_REGIST_NOTICE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            // Only the result comes back. The notice list is not changed here;
            // OnRecv_E_CLUB_NOTICE updates it.
            return new Result(result);
        }
        public static Result OnRecv_E_CLUB_NOTICE(PacketRead reader)
        {
            int i;
            // The notice index is a byte in this event, while the community snapshot reads it as
            // an Int32.
            int index = reader.ReadByte();
            string writer = reader.ReadString();
            string desc = reader.ReadString();
            desc = CommonClubSlangTBL.ReplaceSlang(desc);
            // An existing entry with the same idx is updated in place, with regDate set to local
            // receipt time, and the method returns without sorting.
            for (i = 0; i < clubMgr.community.notice.Count; i++)
            {
                if (clubMgr.community.notice[i] != null && clubMgr.community.notice[i].idx == index)
                {
                    clubMgr.community.notice[i].desc = desc;
                    clubMgr.community.notice[i].writer = writer;
                    clubMgr.community.notice[i].regDate = System.DateTime.Now;
                    return Result.OK;
                }
            }
            // With no match, the notice is appended with complete set to 0 and the list is sorted
            // again.
            clubMgr.community.notice.Add(new Club.Board.Line(index, desc, writer, 0));

            clubMgr.community.notice.SortNotice();
            return Result.OK;
        }

        //클럽 채팅
        public static Result OnSend_R_CLUB_CHAT(int clubKey, byte authLevel, string desc)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_CHAT))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_CHAT);
            writer.Serialize(clubKey);
            writer.Serialize(authLevel);
            writer.Serialize(desc);

            if (writer.SendPacketCx())
            {
                return Result.OK;
            }
            return Result.Failed;
        }
        public static Result OnRecv_A_CLUB_CHAT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_CHAT);
            WaitingUI.Active(false);

            var result = reader.ReadByte();

            return new Result(result);
        }

        //클럽 채팅브로드
        public static Result OnRecv_E_CLUB_CHAT(PacketRead reader)
        {
            Club.Board.Line line = new Club.Board.Line();
            int clubKey = reader.ReadInt32();
            line.idx = reader.ReadInt32();
            line.writer = reader.ReadString();
            line.desc = reader.ReadString();
            line.desc = CommonClubSlangTBL.ReplaceSlang(line.desc);
            // regDate records when the client received the message, not when it was written.
            line.regDate = System.DateTime.Now;
            // Once the list holds 50 or more lines, one line is removed before each add. A
            // snapshot larger than 50 therefore shrinks by at most one per message.
            if (50 <= clubMgr.community.chatting.Count)
            {
                clubMgr.community.chatting.RemoveFirst();
            }
            clubMgr.community.chatting.Add(line);
            // RemoveFirst runs on the order left by the previous SortByIndex, so the lowest-index
            // line is dropped.
            clubMgr.community.chatting.SortByIndex();

            return Result.OK;
        }

        //클럽뉴스(BroadCast)
        public static Result OnRecv_E_CLUB_NEWSFEED(PacketRead reader, out Feed feed)
        {
            // The field layout matches the feed entries in OnRecv_A_CLUB_COMMUNITY_INFO.
            var index = reader.ReadInt32();
            var type = (Club.NewsFeeds.FeedType)reader.ReadByte();
            var para = reader.ReadString();
            var num = reader.ReadInt32();
            var point = reader.ReadInt32();
            var ap = reader.ReadInt32();
            feed = new Club.NewsFeeds.Feed(index, type, para, num, point, ap);
            // A pushed feed always becomes mainfeed whatever its index, and newsfeed has no size
            // limit here.
            clubMgr.community.mainfeed = feed;
            clubMgr.community.newsfeed.Add(feed);
            clubMgr.community.newsfeed.SortByIndex();

            return Result.OK;
        }
        #endregion

    }
}
