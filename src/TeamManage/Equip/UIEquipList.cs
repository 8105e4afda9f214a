/*
 * Declares list modes (player or equipment) and roster choices running from None to All.
 */
using UnityEngine;

namespace TeamManage.Equip
{
    public enum ListMode
    {
        Player,
        Equipment,
    }

    public enum RosterType
    {
        None = 0,
        RosterA,
        RosterB,
        RosterC,
        All,
    }
}
