using UnityEngine;

/// <summary>
/// 방의 모드 데이터를 제어하는 영역
/// </summary>
namespace Match
{
    /// <summary>
    /// 실제 데이터를 처리하는 모듈의 종류
    /// </summary>
    public enum PlayModuleType
    {
        /// <summary>
        /// Data-handling module kinds. Max sizes per-module lookups.
        /// </summary>
        Single,             // 기본 모드
        SingleAI,           // 싱글 AI
        SingleView,         // 싱글 로그 플레이
        Network,            // 네트워크
        NetworkAI,          // 네트워크 A.I
        NetworkView,        // 네트워크 관전
        TurnVersus,         // 턴제
        Tutorial,           // 튜토리얼
        HomerunDerby,       // 홈런 더비
        HomerunMode,
        Max
    }

    /// <summary>
    /// input의 종류
    /// </summary>
    public enum ControlType
    {
        /// <summary>
        /// Player is 0, so an unset input source defaults to the local player.
        /// </summary>
        Player = 0,
        AI,
        Server,
        Max
    }
}
