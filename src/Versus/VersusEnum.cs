/*
 * Holds the shared codes for versus play: screen status, rank kinds and records, match results,
 * balance outcomes, inning counts, modes, record pages and reward kinds. Several enums pin
 * explicit values where the number itself matters.
 */
using UnityEngine;
using System;  

namespace Versus
{
    public enum eStatus
    {
        None = 0,   //(인터넷 끊어지거나 서버 완전히 끊어진 상태...)
        
        /// <summary>
        /// Status values are grouped by tens: Main is 1, friendly statuses start at 11 and match
        /// statuses start at 21.
        /// </summary>
        Main = 1,
        FriendlyHost = 11,  //친선전 방장
        FriendlyWait,       //친선전 방원.
        FriendlyResult,
        FriendlyResultEx,
        
        MatchStart = 21,    //경기 준비중
        MatchFinish,        //경기 로딩 끝
        MatchResult,
        MatchResultEx,
    }

    public enum eRankKind
    {
        UserRank = 0,   //무한성
        UserClass,      //등급전.
        MaxSuccessive,  //연승
        HomeRun,        //홈런
        StrikeOut,      //삼진
        Max,
    }

    public enum eMatchResult
    {
        /// <summary>
        /// AwayWin and HomeWin are pinned to 0 and 1, so Draw follows as 2.
        /// </summary>
        AwayWin = 0,
        HomeWin = 1,
        Draw,
    }

    public enum eBalanceType
    {
        Rank = 0,
        Challenger,
        Demotion,
        Promote,
    }

    public enum eInningType
    {
        /// <summary>
        /// Each value equals its inning count, so casting to int gives the number of innings; for
        /// example, Inning6 gives 6.
        /// </summary>
        Inning1 = 1,
        Inning3 = 3,
        Inning4 = 4,
        Inning6 = 6,
        Inning9 = 9,
    }

    public enum eModeType
    {
        Action = 0,
        Simulation,
        Friendly,
        /// <summary>
        /// Max sits after the three base modes, so Single, Ranking and Puzzle are numbered 4 to 6
        /// and lie past it.
        /// </summary>
        Max,
        Single,
        Ranking,
        Puzzle,
    }

    public enum eModeRecordType
    {
        RankPoint = 0,
        NowRank,
        PrevRank,

        Win,
        Lose,
        Draw,

        Rate,

        NowSuccessiveCount,
        MaxSuccessiveCoun,
    }

    public enum eRankType
    {
        RankPoint = 0,
        ClassPoint,
        MaxSuccessive,
        HomeRun,
        StrikeOut,
        Max,
    }

    public enum eRankRecordType
    {
        UserRank = 0,
        Successive,
        HomeRun,
        StrikeOut,
        Max,
    }

    /// <summary>
    /// Const holds numbers rather than choices: cast to int, WaitRoomWaitTime is 10 and
    /// FriendInviteWaitTime is 60.
    /// </summary>
    public enum Const
    {
        WaitRoomWaitTime = 10,  //대기룸에서 띄울 대기시간.
        FriendInviteWaitTime = 60, //친선전 초대대기룸 움직임없는시간...
    }

    public enum eRecordPage
    {
        TeamRecord      = 0,
        PitcherRecord   = 1,
        BatterRecord    = 2,
    }

    public enum eMatchRewardType
    {
        Result = 0,     //승리 패배
        Content,        //승패에 따른 컨텐츠 보상.
        Addition,       //가산보상(연승가산...)
        Select,         //가산에 따른 추가 보상
    }
}
