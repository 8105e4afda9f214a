using UnityEngine;

/// <summary>
/// 순수 입력을 받는 영역
/// </summary>
namespace Match
{
    /// <summary>
    /// play 모드에서의 선수의 컨트롤러
    /// </summary>
    public enum ControllerType
    {
        /// <summary>
        /// Auto is 0, so an unset controller defaults to automatic control.
        /// </summary>
        Auto,                   // 자동
        Manual,                 // 수동
        Max,
    }
}
