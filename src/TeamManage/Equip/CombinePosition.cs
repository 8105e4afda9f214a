/*
 * Three combine slots, one at the top and two at the bottom corners; Max equals three.
 */
using UnityEngine;

namespace TeamManage.Equip
{
    public enum CombinePosition
    {
        Top = 0,
        Rightbottom,
        Leftbottom,
        Max
    }
}
