/*
 * A player position filter: PosAll is zero, then twelve positions numbered 1 to 12, with the
 * pitcher roles first.
 */
using UnityEngine;

///사용 안함.
namespace TeamManage.Equip
{
    public enum PlayerFilterType
    {
        PosAll = 0,
        PosSP,
        PosRP,
        PosCP,
        Pos1B,
        Pos2B,
        Pos3B,
        PosC,
        PosDH,
        PosSS,
        PosRF,
        PosCF,
        PosLF,
    }
}
