/*
 * Equipment filters: All comes first, then Pitcher and Batter; batter items are numbered 11 to 16
 * and pitcher items 21 to 26.
 */
using UnityEngine;

namespace TeamManage.Equip
{
    public enum EquipFilterType
    {
        All = 0,
        Pitcher,               // 투수용
        Batter,                 // 타자용
        BatterGoggles   = 11,
        Bat,                    //작대기
        BatterGlove,
        BatterDefGlove,
        BatterGuard,
        BatterSpikes,
        PitcherGoggles  = 21,
        PitcherBubblegum,
        PitcherNecklace,
        PitcherGlove,
        PitcherRosinbag,
        PitcherSpikes,
    }
}
