/*
 * Keeps the client-side state of a club war in four parts: whether the club entered, the season
 * with its timers, rewards and final result, the club ranking, and the member contribution
 * ranking. ClubWar builds all four parts, and its two flags read the entry part and the close
 * timer. Callers fill the parts through the setters and Add methods. On the ranking classes,
 * Cleanup empties the list between loads, while Destroy drops the list for good. Paging relies on
 * each club's rank index being one-based and on the list being added in rank order.
 */
using System.Collections.Generic;

namespace Club
{
    public class ClubWar
    {
        public ClubWarEnterInfo warEnterInfo { get; private set; } = null;  //참가정보

        public ClubWarBaseInfo warBaseInfo { get; private set; } = null;    //시즌,보상,결과,기타

        public ClubWarRankingInfo warRankingInfo { get; private set; } = null;  //클럽별 랭킹

        public ClubWarContributionInfo warContributionInfo { get; private set; } = null;    //멤버별 랭킹

        public ClubWar()
        {
            warEnterInfo = new ClubWarEnterInfo();
            warBaseInfo = new ClubWarBaseInfo();
            warRankingInfo = new ClubWarRankingInfo();
            warContributionInfo = new ClubWarContributionInfo();
        }

        public bool isEnteredClubWar
        {
            get => warEnterInfo.isEnterWar;
        }

        public bool isOpenedClubWar
        {
            get => warBaseInfo.IsOpenedClubWar();
        }

        /// <summary>
        /// Nulls every sub-object. The two flag properties dereference them without checks, so
        /// neither flag may be read after this call.
        /// </summary>
        public void Clear()
        {
            warEnterInfo = null;
            warBaseInfo = null;
            warRankingInfo = null;
            warContributionInfo = null;
        }
    }

    public class ClubWarEnterInfo
    {
        public bool isEnterWar { get; private set; } = false; //클럽전 참여여부

        /// <summary>
        /// Only the value 1 counts as entered; 0 and any other byte give false. SetRewardState in
        /// ClubWarBaseInfo treats any nonzero value as true instead.
        /// </summary>
        public void SetEnterInfo(byte isActive)
        {
            isEnterWar = isActive == 1 ? true : false;
        }
    }

    public class ClubWarBaseInfo
    {
        public int seasonNo { get; private set; } = 0;  //시즌NO
        /// <summary>
        /// openTime is only written by the setters; IsOpenedClubWar reads closeTime alone.
        /// </summary>
        public ExpireTimer openTime = new ExpireTimer();   //이벤트 오픈 남은시간
        public ExpireTimer closeTime = new ExpireTimer();   //이벤트 종료 남은시간

        public ClubWarRewardInfo rewardInfo { get; private set; } = null;   //보상정보

        public ClubWarResultInfo resultInfo { get; private set; } = null;   //최종결과

        public ClubWarBaseInfo()
        {
            seasonNo = 0;
            rewardInfo = new ClubWarRewardInfo();

            resultInfo = new ClubWarResultInfo();
        }

        /// <summary>
        /// Sets the season number and then starts both timers from the given times, so one call
        /// replaces the three separate setters.
        /// </summary>
        public void SetClubWarBaseInfo(int seasonNo, int openTime, int closeTime)
        {
            this.seasonNo = seasonNo;
            SetClubWarOpenTime(openTime);
            SetClubWarCloseTime(closeTime);
        }

        public void SetClubWarSeasonNo(int seasonNo)
        {
            this.seasonNo = seasonNo;
        }

        public void SetClubWarOpenTime(int time)
        {
            openTime.Active(time);  // 시즌 시작시간
        }

        public void SetClubWarCloseTime(int time)
        {
            closeTime.Active(time); // 시즌 종료시간
        }

        public void SetRewardInfo(int latestSeasonNo, int lastSeasonNo, long contributionPoint)
        {
            if (rewardInfo == null)
                return;

            rewardInfo.latestSeasonNo = latestSeasonNo;

            rewardInfo.lastSeasonNo = lastSeasonNo;

            rewardInfo.contributionPoint = contributionPoint;
        }

        /// <summary>
        /// Any nonzero byte marks the reward as received, e.g. 2 gives true. This differs from
        /// SetEnterInfo, which needs exactly 1.
        /// </summary>
        public void SetRewardState(byte isRecievedReward)
        {
            if (rewardInfo == null)
                return;

            rewardInfo.isAlreadyRecievedReward = isRecievedReward == 0 ? false : true;
        }

        /// <summary>
        /// 현재 진행중인 시즌의 진행상태를 확인한다.
        /// false = 시즌 종료.(시즌 미진행), true = 시즌 진행중
        /// </summary>
        public bool IsOpenedClubWar()
        {
            // A close timer with no positive total counts as closed, so a season whose close time
            // was never set reads as not running.
            if (closeTime.totalSeconds <= 0f)
                return false;
            if (closeTime.isExpire)
                return false;
            return true;
        }
    }

    public class ClubWarResultInfo
    {
        public int seasonNo = 0;
        public int clubRank = 0;
        public long contributionPoint = 0L;

        public List<ItemUnit> rankRewards = null;
        public List<ItemUnit> pointRewards = null;

        public ClubWarResultInfo()
        {
            seasonNo = 0;
            clubRank = 0;
            contributionPoint = 0L;
            rankRewards = new List<ItemUnit>();
            pointRewards = new List<ItemUnit>();
        }

        /// <summary>
        /// Empties only the two reward lists; seasonNo, clubRank and contributionPoint keep their
        /// last values.
        /// </summary>
        public void Clear()
        {
            if (rankRewards != null)
                rankRewards.Clear();

            if (pointRewards != null)
                pointRewards.Clear();
        }

        public void AddResultRankRewards(ItemUnit item)
        {
            if (rankRewards == null)
                return;

            rankRewards.Add(item);
        }

        public void AddResultPointRewards(ItemUnit item)
        {
            if (pointRewards == null)
                return;

            pointRewards.Add(item);
        }
    }

    public class ClubWarMemberInfo
    {
        public User clubMemberInfo { get; private set; } = null;    //팀원기본정보
        public int clubMemerRank { get; private set; } = 0; //회원 순위
        public long clubMemerPoint { get; private set; } = 0;   //기여도

        public ClubWarMemberInfo()
        {
            clubMemberInfo = new User();
        }

        /// <summary>
        /// Only the user key is filled in. Matching in ClubWarContributionInfo compares this key
        /// against the local player's key.
        /// </summary>
        public void SetClubMember(int userKey)
        {
            if (clubMemberInfo == null)
                return;

            clubMemberInfo.userKey = userKey;
        }

        public void SetClubWarInfo(int clubMemerRank, long clubMemerPoint)
        {
            this.clubMemerRank = clubMemerRank;

            this.clubMemerPoint = clubMemerPoint;
        }
    }

    public class ClubWarContributionInfo
    {
        public ClubWarMemberInfo userTeamData { get; private set; } = null;    //유저 클럽 정보

        public List<ClubWarMemberInfo> lstRankData { get; private set; } = null; //회원 기여도 랭킹 리스트

        public ClubWarContributionInfo()
        {
            userTeamData = new ClubWarMemberInfo();
            lstRankData = new List<ClubWarMemberInfo>();
        }

        /// <summary>
        /// After this, lstRankData is null. AddMemberInfo then skips the list, but
        /// GetMemberRankingInfo and GetUserPoint loop over it without a check.
        /// </summary>
        public void Destroy()
        {
            userTeamData = null;
            if (lstRankData != null)
                lstRankData.Clear();
            lstRankData = null;
        }

        /// <summary>
        /// Clears the list but keeps userTeamData, so the player's own entry from the last load
        /// survives until a new matching entry arrives.
        /// </summary>
        public void Cleanup()
        {
            if (lstRankData != null)
                lstRankData.Clear();
        }

        public void AddMemberInfo(ClubWarMemberInfo info)
        {
            if (info == null)
                return;

            // The local player's own entry, matched on userKey as GetUserPoint does.
            if (info.clubMemberInfo.userKey == Singleton<UserBase>.Inst.nUserKey)
                userTeamData = info;

            // The player's entry goes into the ranking list as well. Duplicates are not filtered,
            // so adding the same member twice lists them twice.
            if (lstRankData != null)
                lstRankData.Add(info);
        }

        /// <summary>
        /// Returns the first entry whose key matches, or null when none does.
        /// </summary>
        public ClubWarMemberInfo GetMemberRankingInfo(int userKey)
        {
            foreach (ClubWarMemberInfo data in lstRankData)
                if (data.clubMemberInfo.userKey == userKey)
                    return data;
            return null;
        }

        /// <summary>
        /// Scans the list instead of reading userTeamData, and returns 0 when the player is not in
        /// it. A player with no entry and a player with zero points look the same.
        /// </summary>
        public long GetUserPoint()
        {
            long point = 0;
            foreach (ClubWarMemberInfo info in lstRankData)
            {
                if (info.clubMemberInfo.userKey == Singleton<UserBase>.Inst.nUserKey)
                {
                    point = info.clubMemerPoint;
                    break;
                }
            }

            return point;
        }
    }

    public class ClubWarClubInfo
    {
        public ClubBase clubBase { get; private set; } = null;  // 클럽 인포 정보

        /// <summary>
        /// One-based position used by GetRankingListByPage to find a page start. clubWarRank is the
        /// separate number meant for display.
        /// </summary>
        public int clubWarRankIndex { get; private set; } = 0;  //순위

        public int clubWarRank { get; private set; } = 0;   //순위 표기

        public int clubWarEnterMemberCnt { get; private set; } = 0; // 맴버 카운트

        public int clubWarTotalMemberCnt { get; private set; } = 0; // 전체 멤버

        /// <summary>
        /// Derived on each read. For example, a total of 1500 with a bonus of 300 gives a base of
        /// 1200. It is negative if the bonus exceeds the total.
        /// </summary>
        public long clubWarBasePoint => clubWarTotalPoint - clubWarBonusPoint;    // 참여인원 포인트

        public long clubWarBonusPoint { get; private set; } = 0;  // 보너스 포인트

        public long clubWarTotalPoint { get; private set; } = 0;    // 최종 포인트

        public ClubWarClubInfo()
        {
            clubBase = new ClubBase();
        }

        public void SetClubBase(string clubName, int emblemKey, byte nationNo, byte level)
        {
            if (clubBase == null)
                return;

            clubBase.clubName = clubName;
            clubBase.emblemKey = emblemKey;
            clubBase.nationNO = nationNo;
            clubBase.level = level;
        }

        public void SetClubWarInfo(int clubWarRankIndex, int clubWarRank, int clubWarEnterMemberCnt, int clubWarTotalMemberCnt, long clubWarTotalPoint, long clubWarBonusPoint)
        {
            this.clubWarRankIndex = clubWarRankIndex;
            this.clubWarRank = clubWarRank;
            this.clubWarEnterMemberCnt = clubWarEnterMemberCnt;
            this.clubWarTotalMemberCnt = clubWarTotalMemberCnt;
            this.clubWarTotalPoint = clubWarTotalPoint;
            this.clubWarBonusPoint = clubWarBonusPoint;
        }
    }

    public class ClubWarRankingInfo
    {
        private ClubWarClubInfo userClubRankData;   // 현재유저의 클럽 인포

        private List<ClubWarClubInfo> lstRankData;  // 클럽 랭킹 리스트

        public int lstCountAll => lstRankData != null ? lstRankData.Count : 0;    //클럽 리스트 카운트

        public ClubWarRankingInfo()
        {
            userClubRankData = new ClubWarClubInfo();
            lstRankData = new List<ClubWarClubInfo>();
        }

        public void Destroy()
        {
            userClubRankData = null;
            if (lstRankData != null)
                lstRankData.Clear();
            lstRankData = null;
        }

        public void Cleanup()
        {
            if (lstRankData != null)
                lstRankData.Clear();
        }

        /// <summary>
        /// The caller decides which club is the player's; the flagged entry is also added to the
        /// shared list.
        /// </summary>
        public void AddRankingInfo(ClubWarClubInfo info, bool isUserClub)
        {
            if (info == null)
                return;

            if (isUserClub)
                userClubRankData = info;

            if (lstRankData != null)
                lstRankData.Add(info);
        }

        /// <summary>
        /// Pages start at 1, and page 0 or below returns null. lstCount is the page size and must
        /// not be negative, or the List constructor throws.
        /// </summary>
        public List<ClubWarClubInfo> GetRankingListByPage(int page, int lstCount)
        {
            if (page <= 0)
                return null;

            // The first rank index on the page. For example, page 3 with 10 per page gives 1 + 2 *
            // 10 = 21.
            int index = (1 + (page - 1) * lstCount);
            List<ClubWarClubInfo> list = new List<ClubWarClubInfo>(lstCount);

            // Skips entries below the start index and takes the next lstCount entries in list
            // order. This yields ranks 21 to 30 only if entries were added sorted by rank index. A
            // last page may come back shorter.
            foreach (ClubWarClubInfo info in lstRankData)
            {
                if (info.clubWarRankIndex < index)
                    continue;

                list.Add(info);

                // Checked only after an add, so a page size of 0 never stops the loop.
                if (lstCount == list.Count)
                    break;
            }

            return list;
        }

        /// <summary>
        /// Returns the entry flagged by AddRankingInfo. Cleanup keeps it, so it can be one from a
        /// previous load.
        /// </summary>
        public ClubWarClubInfo GetUserRanking()
        {
            return userClubRankData;
        }
    }
}
