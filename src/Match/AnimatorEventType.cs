using UnityEngine;

/// <summary>
/// Animator 이벤트를 제어하는 클래스 입니다.
/// </summary>
namespace Match
{
    /// <summary>
    /// Animator에 등록된 이벤트의 타입
    /// </summary>
    public enum AnimatorEventType
    {
        /// <summary>
        /// Animator event kinds. Max is a sentinel for the count, not an event.
        /// </summary>
        Throw,                  // 구종 선택
        Hit,                    // 투구 타격
        Max,
    }
}
