/*
 * Builds and sends the versus-match packets (status, buff item, latency) and parses the match
 * latency, status and final game result replies, followed by plain data holder classes with no
 * network logic. Each send method first updates local state on versusMgr, then builds a packet
 * through the network manager's PacketEx and returns Failed when SendPacketAx reports false. The
 * game-result receiver reads one long, fixed-order payload through several private list readers.
 * It fills a GameLoader and a GameReward, applies them to the match data manager, updates the
 * matching VersusInfo, raises the MatchResult status, adds training points and disconnects from
 * ASERVER. Every read must stay in the exact order the payload is laid out, because a skipped or
 * reordered read shifts all later fields.
 */
using System;
using System.Collections.Generic;
using Club;
using Match;
using Versus;
using UnityEngine;
using Utility = Versus.Utility;

namespace Net
{
    public static partial class GProtocol
    {
        #region SEND////////////////////////////////////////////

        #region MatchStatus
        /// <summary>
        /// The local status is set before the packet is built, so versusMgr already holds the new
        /// status even when the send then fails. The status goes out as a single byte, so
        /// MatchStatus values are assumed to fit in 0–255.
        /// </summary>
        public static Result OnSend_N_MATCH_STATUS(MatchStatus matchStatusType)
        {
            versusMgr.SetMatchStatus(matchStatusType);

            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS);
            writer.Serialize((byte)matchStatusType);

            // A false result only changes the returned value; the status set above is left as it
            // is.
            if (writer.SendPacketAx() == false)
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Reads a one-byte status and hands it back through the out parameter. Only Buff and Ready
        /// are applied to versusMgr; any other value is logged and returned but leaves local state
        /// unchanged. This method returns OK for every value.
        /// </summary>
        public static Result OnRecv_E_MATCH_STATUS(PacketRead reader, out MatchStatus status)
        {
            status = (MatchStatus)reader.ReadByte();

            Debug.LogWarningFormat("E_MATCH_STATUS {0}", status);

            if (status == MatchStatus.Buff)
            {
                versusMgr.SetMatchStatus(MatchStatus.Buff);
            }
            else if (status == MatchStatus.Ready)
            {
                versusMgr.SetMatchStatus(MatchStatus.Ready);
            }

            return Result.OK;
        }
        #endregion

        #region MatchBuffItem
        /// <summary>
        /// Switches the local status to Buff, then sends a packet that carries nothing beyond its
        /// protocol type.
        /// </summary>
        public static Result OnSend_N_MATCH_BUFFITEM()
        {
            versusMgr.SetMatchStatus(MatchStatus.Buff);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM);

            if (writer.SendPacketAx() == false)
                return Result.Failed;

            return Result.OK;
        }
        #endregion

        #region MatchLatency
        /// <summary>
        /// The two uint32 fields are read in order, time first and then latency gap, with no range
        /// check; the method always returns OK.
        /// </summary>
        public static Result OnRecv_E_MATCH_LATENCY(PacketRead reader, out uint uTime, out uint uLatencyGap)
        {
            uTime = reader.ReadUInt32();
            uLatencyGap = reader.ReadUInt32();

            return Result.OK;
        }

        /// <summary>
        /// The payload is a single uint32 written after the protocol type.
        /// </summary>
        public static Result OnSend_N_MATCH_LATENCY(uint uTime)
        {
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LATENCY);
            writer.Serialize(uTime);

            if (writer.SendPacketAx() == false)
                return Result.Failed;

            return Result.OK;
        }

        #endregion

        #region E_MATCH_GAME_RESULT
        /// <summary>
        /// Parses the final match result. It fills info.rewardInfo, info.result, info.vsInfo and
        /// the play time, then applies the result locally and closes the ASERVER connection. Fields
        /// are read strictly in payload order, so changing one read's width breaks every read after
        /// it.
        /// </summary>
        public static Result OnRecv_E_MATCH_GAME_RESULT(PacketRead reader, ref VersusMatchResult info)
        {
            Debug.LogFormat("[LobbyClient.Packet.Recv] {0}", PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);

            // This leading byte is not interpreted here; it is stored as vsInfo.noneResult further
            // down.
            byte noneResult = reader.ReadByte();

            byte modeType = reader.ReadByte();
            byte playType = reader.ReadByte();
            byte resultType = reader.ReadByte();
            // The mode is derived from both modeType and playType, while playType2, which goes to
            // the loader, comes from modeType alone.
            eModeType mode = Utility.GetModeType(modeType, playType);
            var playType2 = Utility.GetPlayType(modeType);

            // These two bytes are read and discarded only to keep the stream aligned.
            reader.ReadByte();
            reader.ReadByte();
            byte playInningType = reader.ReadByte();
            byte playInning = reader.ReadByte();
            int userRank = reader.ReadInt32();
            int seasonPoint = reader.ReadInt32();
            int successiveCount = reader.ReadInt32();

            int rewardPoint1 = reader.ReadInt32();
            int rewardPoint2 = reader.ReadInt32();
            int rewardPoint3 = reader.ReadInt32();
            int pickItemID = reader.ReadInt32();
            int pickItemCnt = reader.ReadInt32();

            int eventRate = reader.ReadInt32();
            // Another discarded int32, read only so that the premium values that follow line up.
            reader.ReadInt32();
            int premiumValue1 = reader.ReadInt32();
            int premiumValue2 = reader.ReadInt32();

            int trainingPoint = reader.ReadInt32(); // 획득할 열정포인트

            // The team IDs and user codes come from the local match data manager, not from the
            // packet.
            var dm = versusMgr.matchDataMgr;
            var gssLoader = new GameLoader();
            gssLoader.isNetMode = true;
            gssLoader.isContinue = true;
            gssLoader.playType = playType2;

            gssLoader.homeTeamInfo.teamID = dm.homeTeamID;
            gssLoader.homeTeamInfo.userID = dm.teamMgr.homeTeam.userCode;
            gssLoader.awayTeamInfo.teamID = dm.awayTeamID;
            gssLoader.awayTeamInfo.userID = dm.teamMgr.awayTeam.userCode;

            gssLoader.playInning = playInning;
            gssLoader.playInningType = (InningType)playInningType;

            // An int16 count of inning entries, each of them a byte inning number, a byte
            // half-inning type and an int16 score. Top goes to the away team and Bottom to the
            // home team; any other type is consumed but dropped. Example: count 2 with entries (1,
            // Top, 3) and (1, Bottom, 0) gives away inning 1 a score of 3 and home inning 1 a
            // score of 0.
            var inningCnt = (int)reader.ReadInt16();
            for (var inningIdx = 0; inningIdx < inningCnt; inningIdx++)
            {
                byte inningNum = reader.ReadByte();
                var inningType = (InningType)reader.ReadByte();
                var score = (int)reader.ReadInt16();
                if (inningType == InningType.Top)
                    gssLoader.awayTeamInfo.inningScore.Add(new xInningScore(inningNum, score));
                else if (inningType == InningType.Bottom)
                    gssLoader.homeTeamInfo.inningScore.Add(new xInningScore(inningNum, score));
            }

            // Player and change lists are read away first, then home, but the record lists below
            // are read home pitcher, home batter, away pitcher, away batter; swapping any of these
            // calls assigns data to the wrong team.
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gssLoader.awayTeamInfo.players);
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gssLoader.homeTeamInfo.players);

            OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(reader, out gssLoader.awayTeamInfo.changeDatas);
            OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(reader, out gssLoader.homeTeamInfo.changeDatas);
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gssLoader.homeTeamInfo.pitcherRecords);
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gssLoader.homeTeamInfo.batterRecords);
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gssLoader.awayTeamInfo.pitcherRecords);
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gssLoader.awayTeamInfo.batterRecords);

            // Three int32 player IDs, read in the order win, lose, save.
            gssLoader.winPitcherID = reader.ReadInt32();
            gssLoader.losePitcherID = reader.ReadInt32();
            gssLoader.savePitcherID = reader.ReadInt32();

            OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gssLoader.gameSituation);

            // Two doubles for play and remaining time, then one byte for the match inning count,
            // which is later stored on vsInfo.
            var playTime = reader.ReadDouble();
            var remainTime = reader.ReadDouble();
            byte matchInning = reader.ReadByte();

            GameReward gr = new GameReward();
            // The count is a single byte, so there are at most 255 deco items; NewDecoItems gets
            // the count before any item is added.
            var decoCnt = reader.ReadByte();
            gr.NewDecoItems(decoCnt);
            for (var cnt = 0; cnt < decoCnt; cnt++)
            {
                var itemID = reader.ReadInt32();
                var itemCnt = reader.ReadInt32();
                gr.AddDecoItem(itemID, itemCnt);
            }

            // The int64 is always read to keep alignment, then replaced with -1 unless the match
            // is flagged as a club-war match and club war is currently open.
            long cwPoint = reader.ReadInt64();
            if (dm.isClubWarMatch == false || clubMgr.clubWarInfo.isOpenedClubWar == false)
                cwPoint = -1;

            gr.SetPickItem(pickItemID, pickItemCnt);
            gr.SetEventRate(eventRate);
            gr.AddRewardPoint(rewardPoint1, rewardPoint2, rewardPoint3);
            gr.AddTrainingPoint(trainingPoint);
            gr.AddClubWarPoint(cwPoint);
            gr.SetPremiumBuff(premiumValue1, premiumValue2);
            info.rewardInfo = gr;

            // GetVersusInfo may return null. In that case the mode type and rank data are not
            // updated and info.vsInfo is set to null. The previous rank is copied from the current
            // one before the current one is overwritten.
            VersusInfo vsInfo = versusMgr.GetVersusInfo(mode);
            if (vsInfo != null)
            {
                versusMgr.SetModeType(mode);
                vsInfo.setInfo.btVersusType = modeType;
                vsInfo.setInfo.btMatchInning = matchInning;
                vsInfo.rateInfo.prevRankRecord.userRank = vsInfo.rateInfo.currRankRecord.userRank;
                vsInfo.rateInfo.currRankRecord.userRank = userRank;
                vsInfo.rateInfo.currSeasonCurrPoint = seasonPoint;
                vsInfo.rateInfo.nNowSuccessiveCount = successiveCount;
                vsInfo.noneResult = noneResult;
            }

            // The loader applies the match data to dm before the reward is copied into
            // dm.gameReward.
            gssLoader.ApplyMatchResult(dm);
            gr.CopyTo(dm.gameReward);

            info.result = resultType;
            info.vsInfo = vsInfo;
            info.SetPlayTime(playTime, remainTime);
            Debug.LogWarningFormat("경기 플레이 시간 : {0}분", info.playTime.TotalMinutes);

            // The MatchResult status is raised before the training points are added and before the
            // disconnect, so handlers of that status see the old training point total.
            versusMgr.OnStatus(eStatus.MatchResult);

            // 열정포인트 함량 적용
            userBase.trainingPoint.Add(trainingPoint);

            // Disconnects only after every field has been read from the reader.
            netMgr.Disconnect(SERVER_TYPE.ASERVER);

            return Result.OK;
        }

        /// <summary>
        /// Reads a byte count (0–255) of player entries, each an int32 ID followed by six bytes.
        /// uniqueID and playerID both get that same ID. The list is created with the read count as
        /// its capacity.
        /// </summary>
        private static void OnRead_E_MATCH_GAME_RESULT_P_LIST(PacketRead reader, out List<xPlayerData> list)
        {
            var cnt = (int)(int)reader.ReadByte();
            list = new List<xPlayerData>(cnt);
            var idx = 0;
            while (idx < cnt)
            {
                xPlayerData pd = new xPlayerData();

                pd.uniqueID = pd.playerID = (int)reader.ReadInt32();
                pd.enchant = (byte)reader.ReadByte();
                pd.rank = (byte)reader.ReadByte();
                pd.pitcher_pos = (byte)reader.ReadByte();
                pd.pitcher_idx = (byte)reader.ReadByte();
                pd.batter_pos = (byte)reader.ReadByte();
                pd.batter_idx = (byte)reader.ReadByte();

                list.Add(pd);

                idx++;
            }
        }
        /// <summary>
        /// Each change entry is three int32 values (12 bytes). Sorting with xChangeData.Compare
        /// runs only when there are at least two entries, since zero or one entry is already in
        /// order.
        /// </summary>
        private static void OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(PacketRead reader, out List<xChangeData> list)
        {
            var cnt = (int)(int)reader.ReadByte();
            list = new List<xChangeData>(cnt);
            var idx = 0;
            while (idx < cnt)
            {
                xChangeData changeData = new xChangeData();
                changeData.seqNO = reader.ReadInt32();
                changeData.outPlayerID = reader.ReadInt32();
                changeData.inPlayerID = reader.ReadInt32();
                list.Add(changeData);

                idx++;
            }
            if (1 < cnt)
                list.Sort(xChangeData.Compare);
        }

        /// <summary>
        /// Each record is an int32 player ID and two single bytes for type and value; the zero
        /// constructor arguments are all overwritten.
        /// </summary>
        private static void OnRead_E_MATCH_GAME_RESULT_RECORD(PacketRead reader, out List<xPlayerRecord> list)
        {
            var cnt = (int)(int)reader.ReadByte();
            list = new List<xPlayerRecord>(cnt);
            var idx = 0;
            while (idx < cnt)
            {
                xPlayerRecord recordData = new xPlayerRecord(0, 0, 0);

                recordData.playerID = reader.ReadInt32();
                recordData.recordType = (byte)reader.ReadByte();
                recordData.recordValue = (byte)reader.ReadByte();

                list.Add(recordData);

                idx++;
            }
        }

        /// <summary>
        /// Each situation entry is two int32 values followed by nine bytes, 17 bytes in all.
        /// Entries are collected through Happend, and the whole set is sorted once after the loop.
        /// </summary>
        private static void OnRead_E_MATCH_GAME_RESULT_SITUATION(PacketRead reader, out GameSituation data)
        {
            int cnt = (int)(int)reader.ReadByte();
            data = new GameSituation(cnt);
            int idx = 0;
            while (idx < cnt)
            {
                var situationData = new GameSituationInfo();
                situationData.sequence = (int)reader.ReadInt32();
                situationData.playerID = (int)reader.ReadInt32();
                situationData.inning = (byte)reader.ReadByte();
                situationData.inningType = (InningType)reader.ReadByte();
                situationData.situation = (GameSituationType)reader.ReadByte();
                situationData.position = (PlayerPosition)reader.ReadByte();
                situationData.overall = (byte)reader.ReadByte();
                situationData.enchant = (byte)reader.ReadByte();
                situationData.extraValue = (byte)reader.ReadByte();
                situationData.rank = (byte)reader.ReadByte();
                situationData.index = (byte)reader.ReadByte();
                data.Happend(situationData);

                idx++;
            }
            data.Sort();
        }
        #endregion
        #endregion

        #region DATA
        /// <summary> 용병정보보기 </summary>
        #region Search
        public class SearchResultInfo
        {
            /// <summary> 용병 </summary>
            public List<ClubSearch> lstSearch;
            /// <summary> 오늘 가입신청한 클럽수 </summary>
            public int joinSendCount;
            /// <summary> 오늘 클럽에 추가한 인원수 </summary>
            public int inviteColunt;
        }
        #endregion

        #region Donate
        /// <summary>
        /// Accumulated totals are held as long values, while the daily amounts are int values.
        /// </summary>
        public class ClubDonateInfo
        {
            /// <summary> 클럽 자원(자금?)</summary>
            public long clubMoney;
            /// <summary> 클럽의 경험치 </summary>
            public long clubExp;
            /// <summary> 누적 기부한 포인트 </summary>
            public long donateAccPoint;
            /// <summary> 누적 기부한 캐시 </summary>
            public long donateAccCash;
            /// <summary> 일일 기부한 포인트 </summary>
            public int donateDailyPoint;
            /// <summary> 일일 기부한 캐쉬 </summary>
            public int donateDailyCash;
        }

        public class ClubDonateRewardInfo
        {
            /// <summary> 다음 기부 보상금액 - 소말 </summary>
            public int usePoint;
            /// <summary> 다음 기부 보상금액 - 캐쉬</summary>
            public int useCash;
            /// <summary> 다음 기분 보상 클럽 마스터리 </summary>
            public int rewardClubPoint;
            /// <summary> 다음 기부 보상 클럽 경험치 </summary>
            public int rewardClubExp;
        }

        #endregion

        #region Ranking

        public class Top100Info
        {
            /// <summary> 상위 100위 랭킹 </summary>
            public List<ClubRank> lstRank;
            /// <summary> 내 클럽의 랭킹 </summary>
            public int myClubRanking;
        }
        #endregion

        #region WeeklyRank

        /// <summary>
        /// The date is kept as an integer in DayInfo, with the digits laid out as year, then
        /// two-digit month, then two-digit day.
        /// </summary>
        public class MemberWeeklyInfo
        {
            public int weekNo;
            public DayInfo dayInfo = new DayInfo();
            public long accExp;
            public long donate;


            /// <summary>
            /// Write-only property. It stores the value and then builds a DateTime that is thrown
            /// away; that constructor throws for an impossible date, such as a month part of 13,
            /// after the value has already been stored.
            /// </summary>
            public int dateIndex
            {
                set
                {
                    dayInfo.SetDate(value);
                    new DateTime(dayInfo.year, dayInfo.month, dayInfo.day);
                }
            }

            /// <summary>
            /// A new DateTime is built from dayInfo on every read, so it always reflects the last
            /// stored integer.
            /// </summary>
            public DateTime dateTime
            {
                get
                {
                    DateTime date = new DateTime(dayInfo.year, dayInfo.month, dayInfo.day);
                    return date;
                }
            }
            public DayOfWeek dayOfWeek { get { return dateTime.DayOfWeek; } }

            public class DayInfo
            {
                public int date { get; set; }

                /// <summary>
                /// Integer division splits the packed value. Example: 12340506 gives year
                /// 12340506/10000 = 1234, month (12340506%10000)/100 = 5 and day 12340506%100 = 6.
                /// </summary>
                public int year { get { return date / 10000; } }
                public int month { get { return (date % 10000) / 100; } }
                public int day { get { return (date % 100); } }

                public DateTime dateTime { get { return new DateTime(year, month, day); } }

                public void SetDate(int _date)
                {
                    date = _date;
                }
            }
        }

        /// <summary>
        /// Groups weekly entries for one week number, with everything else treated as the previous
        /// week.
        /// </summary>
        public class MemberWeeklyInfos
        {
            public int weekNo;
            public User user;
            public List<MemberWeeklyInfo> currWeeklyInfo;
            public List<MemberWeeklyInfo> prevWeeklyInfo;

            public MemberWeeklyInfos(int _weekNo)
            {
                weekNo = _weekNo;

                user = new User();

                currWeeklyInfo = new List<MemberWeeklyInfo>();
                prevWeeklyInfo = new List<MemberWeeklyInfo>();
            }

            /// <summary>
            /// A null entry is ignored. An entry whose weekNo equals this object's weekNo goes to
            /// currWeeklyInfo, and any other week number, earlier or later, goes to prevWeeklyInfo.
            /// </summary>
            public void AddData(MemberWeeklyInfo info)
            {
                if (info == null)
                    return;

                if (weekNo == info.weekNo)
                    currWeeklyInfo.Add(info);
                else
                    prevWeeklyInfo.Add(info);
            }
        }
        #endregion
        #region Member

        public class MemberListInfo
        {
            public int clubKey;
            public List<User> users;
        }
        #endregion

        #region Occupy
            public class OccupyRegistInfo
            {
                public int staduimID;
                public int useClubMoney;
                public long remainClubMoney;
            }
        #endregion

        #region CostUseInfo

        /// <summary>
        /// 재화 사용시 필요한 정보 
        /// </summary>
        public class UseMoneyInfo
        {
            /// <summary> 사용한 골드량 </summary>
            public int useGold;
            /// <summary> 사용한 캐쉬량 </summary>
            public int useCash;
            /// <summary> 사용한 클럽자금 </summary>
            public int useClubMoney;
            /// <summary> 보유 골드량 </summary>
            public long remainGold;
            /// <summary> 보유 캐쉬량</summary>
            public long remainCash;
            /// <summary> 보유 클럽 자금량 </summary>
            public long remainClubMoney;
        }
        #endregion

        #region Equip Power UP
        public partial class EquipExpUpResultInfo
        {
            /// <summary>
            /// eqBase can only be assigned through SetEquipBase, since its setter is private.
            /// </summary>
            public EquipBase eqBase { get; private set; }
            public int rewardExp; // 장비가 뱉어낸 경험치
            public List<int> delItemIDs { get; private set; }
            public int remainExp // 장비가 보유한 총 경험치
            {
                get
                {
                    // Falls back to 0 when no equipment base has been set, rather than throwing.
                    return eqBase == null ? 0 : eqBase.exp;
                }
            }

            public bool isValid
            {
                // Both the equipment base and the deleted-item ID list must be non-null for the
                // result to count as valid.
                get { return eqBase != null && delItemIDs != null; }
            }

            public void SetEquipBase(EquipBase _eqBase)
            {
                eqBase = _eqBase;
            }
        }
        #endregion

        #endregion
    }
}
