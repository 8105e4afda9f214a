using System;

using Manage;
using ManageType;
using static ClubDefine;

namespace Club
{
    /// <summary>
    /// 엠블럼 정보.
    /// </summary>
    public class Emblem
    {
        public byte iconID;   // 문양
        public byte designID;   // 패턴 무늬
        public byte designColorID;    // 패턴 무늬 색
        public byte skinID;    // 배경
        
        /// <summary>
        /// 엠블럼 키 값.
        /// </summary>
        public int emblemKey
        {
            // The key is rebuilt from the four ids on every read. Setting it overwrites all four
            // ids.
            get { return MakeEmblemKey(); }
            set { MakeEmblemIDs(value); }
        }

        /// <summary>
        /// 엠블럼 키 생성 전용.
        /// </summary>
        public int MakeEmblemKey()
        {
            return Utility.MakeEmblemKey(iconID, designID, designColorID, skinID);
        }

        /// <summary>
        /// 엠블럼 조건 값 생성 전용.
        /// </summary>
        /// <param name="key">생성된 엠블럼 키.</param>
        public void MakeEmblemIDs(int key)
        {
            Utility.MakeEmblemIDs(key, out iconID, out designID, out designColorID, out skinID);
        }

        /// <summary>
        /// 엠블럼 리셋용.
        /// </summary>
        public void Reset()
        {
            // skinID is left unchanged.
            iconID = 0;
            designColorID = 0;
            designID = 0;
        }
    }

    /// <summary>
    /// 클럽 데이터.
    /// 변하지 않은 데이터.
    /// </summary>
    public class ClubBase
    {
        public int clubKey;                             // 클럽 키
        public string clubName;                         // 클럽 이름
        public string description;                      // 클럽 소개

        public JoinType joinType;                       // 가입 방식
        public AccessType accessType;                   // 접속 상태

        public byte level;                              // 클럽 레벨

        public int teampower;                           // 클럽 팀파워. ( 클럽에 가입하면 팀파워가 생기고, 연맹방어 시 상대방 팀파워는 공개가 된다. )

        public uint curMemberCnt;                       // 현재 인원수.
        public uint maxMemberCnt;                       // 최대 인원수.

        // GameMoney.Point
        private GameMoney.Point clubMoney;              // 클럽 포인트

        public long actionPoint;                        // 클럽에 목표로 설정된 선수 스카우트 액션포인트

        public long clubExp;                           // 클럽 경험치.

        public byte nationNO;                           // 국가번호
        public int ranking;                             // 랭킹
        public int division;                            // 어떤리그
        public DateTime createTime = DateTime.Now;      // 클럽생성시간

        public Emblem emblem = new Emblem();            // 엠블럼 얻어옴.

        public ClubBase()
        {
            clubMoney = new GameMoney.Point();
        }

        #region etc Function

        /// <summary>
        /// A club counts as joined only when clubKey is positive. Clear sets clubKey to 0.
        /// </summary>
        public bool isJoin { get { return 0 < clubKey; } }

        /// <summary>
        /// 클럽 포인트 갱신. public.
        /// </summary>
        public long clubPoint
        {
            // Reading or writing creates the Point if Clear left it null.
            get { return GetClubPoint(); }
            set { SetClubPoint(value); }
        }

        /// <summary>
        /// 엠블럼키. set(emblem == null), get(emblem == null -> 0)
        /// </summary>
        public int emblemKey
        {
            // After Destroy, emblem is null: reads give 0 and writes are ignored.
            get { return null == emblem ? 0 : emblem.emblemKey; }
            set { if (null != emblem) emblem.emblemKey = value; }
        }

        /// <summary>
        /// 초기화.
        /// </summary>
        public void Clear()
        {
            // teampower, nationNO, ranking, clubExp and createTime keep their values. emblem must
            // not be null here, so calling Clear after Destroy throws.
            clubKey = 0;
            clubName = null;
            joinType = JoinType.Max;
            curMemberCnt = 0;
            maxMemberCnt = 0;
            description = null;
            // The Point is dropped here. GetClubPoint and SetClubPoint create a new Point on their
            // next use.
            clubMoney = null;

            actionPoint = 0;
            division = 0;

            level = 0;
            accessType = AccessType.Max;

            emblem.Reset();
        }

        /// <summary>
        /// 해제.
        /// </summary>
        public void Destroy()
        {
            // Clear runs before emblem is set to null, because Clear calls emblem.Reset.
            Clear();

            emblem = null;
        }

        /// <summary>
        /// 디폴트값으로 설정.
        /// </summary>
        public void SetDefault()
        {
            level = 1;
            // The member cap starts at the table's Min_Members value, and the current count starts
            // at 1.
            maxMemberCnt = (uint)ClubDefineTBL.GetData(ClubDefine.Min_Members);
            curMemberCnt = 1;
            teampower = Manage.Utility.GetTeamPower(Roster.defRosterNo, true);
            createTime = System.DateTime.Now;
        }

        /// <summary>
        /// 상세 정보 조회를 제외한 클럽 정보 복사.
        /// </summary>
        public ClubBase Clone()
        {
            // The new instance has its own Emblem, and emblemKey copies the ids through the packed
            // key. division is not copied, so it stays 0 in the copy.
            ClubBase b = new ClubBase();

            b.clubKey = clubKey;
            b.clubName = clubName;
            // This goes through SetClubPoint, so the copy gets its own Point holding the same
            // current amount.
            b.clubPoint = clubPoint;

            b.curMemberCnt = curMemberCnt;
            b.maxMemberCnt = maxMemberCnt;

            b.teampower = teampower;

            b.description = description;
            b.emblemKey = emblemKey;

            b.joinType = joinType;
            b.accessType = accessType;

            b.level = level;

            b.nationNO = nationNO;
            b.ranking = ranking;
            b.clubExp = clubExp;
            b.actionPoint = actionPoint;

            b.createTime = createTime;

            return b;
        }

        /// <summary>
        /// 경험치 설정
        /// </summary>
        /// <param name="clubExp"></param>
        public void SetExp(long clubExp)
        {
            this.clubExp = clubExp;
        }

        /// <summary>
        /// 클럽 포인트 갱신.
        /// </summary>
        public void SetClubPoint(long clubPoint)
        {
            if (null == clubMoney)
                clubMoney = new GameMoney.Point();

            // SetPreviousValue runs before SetValue, while the old amount is still current.
            clubMoney.SetPreviousValue();
            clubMoney.SetValue(clubPoint);
        }

        /// <summary>
        /// 클럽 포인트 더하기.
        /// </summary>
        /// <param name="clubPoint"></param>
        public void AddClubPoint(long clubPoint)
        {
            // This reads through clubPoint, so a null Point is created first and the sum starts
            // from its current value.
            SetClubPoint(this.clubPoint + clubPoint);
        }

        /// <summary>
        /// 클럽 포인트 반환.
        /// </summary>
        public long GetClubPoint()
        {
            if (null == clubMoney)
                clubMoney = new GameMoney.Point();

            return clubMoney.current;
        }
        #endregion
    }

    public class ClubUnit
    {
        public ClubBase clubBase;                       // 클럽 기본정보.
        public Users members;                           // 멤버 정보.
        public Users online;
        public Buffs buffs;                             // 버프 정보.

        public ClubUnit(ClubBase clubBase = null)
        {
            this.clubBase = clubBase ?? new ClubBase();
            members = new Users(100);
            online = new Users(100);
            buffs = new Buffs();
        }

        public int clubKey { get { return null == clubBase ? 0 : clubBase.clubKey; } }

        /// <summary>
        /// 해제.
        /// </summary>
        public void Destroy()
        {
            // online and buffs are not released here. After Destroy, clubBase and members are
            // null.
            if (null != clubBase)
            {
                clubBase.Destroy();
                clubBase = null;
            }

            if (null != members)
            {
                members.Clear();
                members = null;
            }
        }

        /// <summary>
        /// 클리어.
        /// </summary>
        public void Clear()
        {
            // clubBase and members must not be null, so call Clear only before Destroy.
            members.Clear();

            clubBase.Clear();
            buffs.Clear();
        }
    }

    /// <summary>
    /// 클럽 랭킹 리스트용.
    /// </summary>
    public class ClubRank
    {
        public ClubBase clubBase;                       // 클럽 기본정보.

        public int prevRank;                            // 이전랭킹.
        /// <summary>
        /// rank and clubKey fall back to 0 when clubBase is null.
        /// </summary>
        public int rank { get { return null == clubBase ? 0 : clubBase.ranking; } }
        public int clubKey { get { return null == clubBase ? 0 : clubBase.clubKey; } }

        public ClubRank(ClubBase clubBase = null)
        {
            this.clubBase = clubBase ?? new ClubBase();
            // prevRank starts at 0 until a value is assigned.
            prevRank = 0;
        }
    }

    /// <summary>
    /// 클럽 검색 응답 정보용.
    /// </summary>
    public class ClubSearch
    {
        public ClubBase clubBase;                       // 클럽 기본정보.
        public Buffs buffs;                             // 클럽 버프정보.

        public bool isWait;                             // 대기중?
        public bool isDetail;                           // Exp 갱신이 적용된 클럽인가?(하위 페이지 조회 했냐?)

        public ClubSearch(ClubBase clubBase = null)
        {
            // A missing clubBase is replaced with an empty one, so clubKey reads 0 instead of
            // throwing.
            this.clubBase = clubBase ?? new ClubBase();

            buffs = new Buffs();
            isWait = false;
            isDetail = false;
        }

        public int clubKey { get { return null == clubBase ? 0 : clubBase.clubKey; } }
    }
}
