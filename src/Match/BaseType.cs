using UnityEngine;

/// <summary>
/// 야구장 베이스의 구조
/// </summary>
namespace Match
{
    /// <summary>
    /// 베이스의 종류
    /// </summary>
    public enum BaseType
    {
        /// <summary>
        /// Bases in running order, with home last. Code that advances a runner by adding 1 relies
        /// on this order.
        /// </summary>
        Base_1,
        Base_2,
        Base_3,
        Base_H,

        Max,

        eTYPE_BATTER = Base_H,     // the batter's slot, at home
    }
}
