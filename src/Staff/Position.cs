/*
 * Staff positions with explicit values: None is zero, then Manager, Pitcher and Batter.
 */
using UnityEngine;

namespace Staff
{
    public enum Position
    {
        None = 0,
        Manager = 1,
        Pitcher = 2,
        Batter = 3,
    }
}
