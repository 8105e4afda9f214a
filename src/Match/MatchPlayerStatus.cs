using UnityEngine;

namespace Match
{
    /// <summary>
    /// 플레이어의 상태 정보
    /// </summary>
    public enum MatchPlayerStatus
    {
        /// <summary>
        /// Disconnect is 0, so a player status that was never set reads as disconnected rather than
        /// Init.
        /// </summary>
        Disconnect = 0,         // 접속 해제
        Init,                   // 초기화
        Ready,                  // 준비
        Loading,                // 로딩 중
        Wait,                   // 대기
        Play,                   // 경기
        View,                   // 관전
        /// <summary>
        /// Max is the count sentinel.
        /// </summary>
        Max,
        Adjust = Wait,          // 조정 (대기까지)
        End,                    // 종료
    }
}
