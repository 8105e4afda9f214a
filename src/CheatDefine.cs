/*
 * Cheat data: one struct holds a hit position with its values, force and slice settings, and an
 * enum lists the cheat groups.
 */
using UnityEngine;

public struct cheatHitPos
{
    public Vector3 hitPos;
    public float LHValue;
    public float LRValue;
    public float hitForce;
    public bool hitSlice;
    public float sliceAngle;
    public float slicePoint;
}

public enum cheatType
{
    none = -1,

    pitcher = 0,
    batter,
    runner,
    defenser,
    utility,
    camera,

    /// <summary>
    /// total is 6, the count of groups from pitcher on; none stays at -1, outside that range.
    /// </summary>
    total
}
