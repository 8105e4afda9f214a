/*
 * Says whether an item is shown for combining or for equipping.
 */
using UnityEngine;

namespace TeamManage.Equip
{
    public enum ItemState
    {
        Combine,
        Equip,
    }
}
