using UnityEngine;

/// <summary>
/// 홈런 더비모드에 데이터를 전달하는 클래스 입니다.
/// </summary>
namespace Match
{
    /// <summary>
    /// 홈런 더비의 상태
    /// </summary>
    public enum HRDerbyStatus
    {
        /// <summary>
        /// Derby phases, in the order they occur.
        /// </summary>
        Waiting,            // 대기 상태
        Playing,            // 배팅 중
        Ending,             // 경기 종료
    }

    /// <summary>
    /// 홈런 더비 결과
    /// </summary>
    public enum HRGameResult
    {
        /// <summary>
        /// Kinds of derby result. Max (7) can size a per-result counter array.
        /// </summary>
        Hit,
        Homerun,
        Combo,
        Crash,
        Cycling,
        BullsEye,
        PoleHit,

        Max
    }

    /// <summary>
    /// 결과의 타입
    /// </summary>
    public enum HitResult
    {
        /// <summary>
        /// Pitch and hit outcomes. None (0) is the default before any result exists.
        /// </summary>
        None = 0,
        Strike,
        Ball,
        HitByPitch,
        Balls,
        StrikeOut,
        FlyOut,
        BuntOut,
        SacrificeFly,
        SacrificeBunt,
        GroundBall,
        GroundDouble,
        Homerun,
        Foul,

        Nothing = None,     // no result yet
    }
}
