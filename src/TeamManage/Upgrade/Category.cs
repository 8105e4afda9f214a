/*
 * Upgrade categories are numbered from one; Max shares the value three with NonRoster.
 */
using UnityEngine;

namespace TeamManage.Upgrade
{
    public enum Category
    {
        RosterA = 1,
        RosterB = 2,
        NonRoster = 3,

        Max = 3
    }
}
