/*
 * Staff sort orders; None comes last, after the four real orders, so its value is four.
 */
using UnityEngine;

namespace TeamManage
{
    public enum StaffSortType
    {
        HighGrade   = 0,
        LowGrade,
        NewStaff,
        OldStaff,

        None,
    }
}
