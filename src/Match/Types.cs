using UnityEngine;

/// <summary>
/// 야구장의 이닝
/// </summary>
namespace Match
{
    /// <summary>
    /// 이닝의 종류
    /// </summary>
    public enum InningType
    {
        /// <summary>
        /// Half-innings. Max equals 2, the number of halves per inning.
        /// </summary>
        Top,                // 1 Cycle Top
        Bottom,             // 2 Cycle Bottom
        Max,
    }

    /// <summary>
    /// game 모드
    /// </summary>
    public enum GameMode
    {
        /// <summary>
        /// None is 0, so an unset mode means no match is in progress.
        /// </summary>
        None = 0,           // 경기 없음
        Season,             // 시즌 모드
        Versus,             // 번외 모드
        TurnVersus,         // 턴제 모드
        /// <summary>
        /// Members up to Editor count up in order. Inserting a member shifts every later value.
        /// </summary>
        Tutorial,            //튜토리얼

        HomerunMode,        //홈런 더비모드
        ClubOccupy,         //클럽점령모드
        Editor,

        /// <summary>
        /// Max is the count sentinel and must stay last.
        /// </summary>
        Max
    }

    /// <summary>
    /// game play의 종류
    /// </summary>
    public enum PlayPart
    {
        /// <summary>
        /// All is 0, so the default covers both attack and defense.
        /// </summary>
        All = 0,               // 공격과 수비 전부
        Attack,                // 공격만 
        Defense                // 수비만(컴퓨터등이 공격을 할때 등등..
    }

    /// <summary>
    /// game play의 종류
    /// </summary>
    public enum PlayType
    {
        Play = 0,               // 경기를 할수 있는 상태
        Relay,                  // 투수릴레이를 할수 있는 상태
        View,                   // 경기 중계를 할수 있는 상태
        /// <summary>
        /// The explicit 3 equals its implicit position, so Simul keeps value 3 even if members
        /// above it are removed.
        /// </summary>
        Simul = 3,              //경기 시뮬레이션
        Normal,                 // played by the user in every inning, none relayed
        Manual,                 // 직접 플레이 (season title)
    }

    /// <summary>
    /// 스테이터스 프로퍼티 타입
    /// </summary>
    public enum PlayerStatusType
    {
        /// <summary>
        /// The prefix groups the stats: P for pitching, B for batting, C for common, D for defense,
        /// R for running.
        /// </summary>
        P_Stamina,
        P_Spirit,
        P_Recovery,
 
        B_ContactR,
        B_ContactL,
        B_Power,
        B_BattingEye,
 
        C_Speed,
        C_Defense,
        C_Throw,
 
        D_Position,
        D_ReactionTime,
        D_ReactionTimeOutField,
        D_MoveSpeedTime,
        D_Height,
        D_ThrowPower,
        D_DirectThrowLimit,
 
        R_SpeedTime,
        R_NextBaserunningDistance,

        B_ContactRight = B_ContactR,
        B_ContactLeft = B_ContactL,
        Right_BuntLine = B_ContactR,
        Left_BuntFoul = B_ContactL,
 
        /// <summary>
        /// Max (19) equals the number of status types and can size a per-stat array.
        /// </summary>
        Max
    }

    /// <summary>
    /// 게임 상황 통계 타입
    /// </summary>
    public enum GameSituationType
    {
        /// <summary>
        /// Situation codes used as statistics keys. Max (21) can size a counter array.
        /// </summary>
        HIT,
        HIT_2B,
        HIT_3B,
        HR,
        BB,
        HBP,
        SF,
        SAC,
        E,
        SB,
        CS,
        OOB,
        PKO,
        SO,
        GO,
        G_RO,
        AO,
        GDP,
        TP,
        CHANGE_IN,
        CHANGE_OUT,

        Max,
        F_RO,
    }

    /// <summary>
    /// 게임의 레벨(난이도)
    /// </summary>
    public enum GameLevel
    {
        /// <summary>
        /// Difficulty rises with the value, from VeryEasy = 0 to VeryHard = 4, so ordered
        /// comparisons are meaningful.
        /// </summary>
        VeryEasy    = 0,
        Easy,
        Normal,
        Hard,
        VeryHard
    }

    /// <summary>
    /// 룰
    /// </summary>
    public enum GameRule
    {
        /// <summary>
        /// Max is the number of rules and must stay last.
        /// </summary>
        Normal,
        FullCount,

        Max
    }

    /// <summary>
    /// 경기 미션 타입
    /// </summary>
    public enum GameMissionType
    {
        /// <summary>
        /// Mission kinds. None is 0, so an unset mission reads as none. New kinds belong at the end
        /// to keep stored values.
        /// </summary>
        None,
        Hit,
        Hit_2,
        Hit_3,
        Steal,
        DoublePlay,
        Score,
        SoloHomerun,
        TwoRunHomerun,
        ThreeRunHomerun,
        Grandslam,
        Bunt,
        PerfectPitch,
        StealBlock,
        SacrifyFly,
        CyclingHits,
        StrikeOut,
        Shutout,
        CompleteGame,
        Save,
        QualityStart,
        MatchWin,
        BaseOnBalls,
        NoScore,
        GoodPitch,
        PitcherChange,
    }
}
