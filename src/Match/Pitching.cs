using UnityEngine;

namespace Match
{
    /// <summary>
    /// 투구의 파워를 결정하는 영역
    /// </summary>
    public enum PitchRelease
    {
        /// <summary>
        /// Release quality rises with the value, from Fail = 0 to Best = 3, so ordered comparisons
        /// rank releases.
        /// </summary>
        Fail = 0,             // 실패
        Normal,               // 일반
        Power,                // 파워
        Best,                 // 최고
        Max
    }

    /// <summary>
    /// 경기 기록의 변화 타입, 리플레이를 管理
    /// </summary>
    public enum TurnResult
    {
        /// <summary>
        /// Turn outcomes. Max (12) can size a per-outcome array.
        /// </summary>
        Strike = 0,         //스트라이크
        StrikeOut,          //스트라이크 아웃
        Out,                //아웃
        Safe,           //세이프
        Foul,           //파울
        Ball,               //볼
        BaseOnBalls,        //볼넷
        HitByPitch,         //사구
        GroundRuleDouble,   //2루타
        Homerun,            //홈런
        Grandslam,          //그랜드슬램
        InFieldFly,     //인필드 플라이

        Max
    }

    /// <summary>
    /// 타격 타이밍
    /// </summary>
    public enum SwingTiming
    {
        /// <summary>
        /// Timings run from early to late. Normal (2) sits in the middle, so a signed offset from
        /// Normal can express early or late.
        /// </summary>
        VeryFast,
        Fast,
        Normal,
        Slow,
        VerySlow
    }
}
