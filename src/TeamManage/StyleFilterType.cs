/*
 * Style filter: All is zero, followed by four colour styles.
 */
using UnityEngine;

namespace TeamManage
{
    public enum StyleFilterType
    {
        All         = 0,
        RED,
        BLUE,
        GREEN,
        YELLOW,
    }
}
