using UnityEngine;

/// <summary>
/// 보내기 번트의 타입입니다/
/// </summary>
namespace Match
{
    /// <summary>
    /// 번트 타입
    /// </summary>
    public enum BuntType
    {
        /// <summary>
        /// Bunt direction. There is no None member, so the default value 0 means Left.
        /// </summary>
        Left,                   // 왼쪽
        Right,                  // 오른쪽
    }
}
