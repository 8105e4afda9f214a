/*
 * Applies staff stat bonuses to a team's players, and provides staff comparers, team-effect
 * lookups and localized descriptions for staff. ApplyStaff(TeamInfo) clears each player's
 * staffStatus, then adds the manager's bonuses. It adds a coach's bonuses only when that coach
 * shares the manager's style. The private overload adds bonuses only to players whose playStyle
 * matches the staff's style. Most comparers return -1, 0 or 1 in the form List.Sort expects, and
 * ListSort chains several of them as tie-breakers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Staff
{
    public static class StaffUtility
    {
        /// <summary>
        /// Rebuilds staffStatus from scratch on every call, so calling it again after the staff
        /// changes replaces the old bonuses instead of stacking them.
        /// </summary>
        public static void ApplyStaff(Match.TeamInfo teamInfo)
        {
            var manager = teamInfo.GetStaffManager();
            var pitcher = teamInfo.GetStaffPitcherCoach();
            var batter  = teamInfo.GetStaffBatterCoach();

            // Without a manager no bonus is applied, but every player's staffStatus is still
            // reset so values from an earlier call do not stay in place.
            if (manager == null)
            {
                for (int i = 0; i < teamInfo.players.Length; i++)
                {
                    teamInfo.players[i].staffStatus.Reset();
                }
                return;
            }

            PlayerBase startMember;
            var players = teamInfo.players;
            for (int i = 0; i < players.Length; i++)
            {
                startMember = players[i];
                // Reset comes before any Add so each player's staffStatus holds only the bonuses
                // from this call.
                startMember.staffStatus.Reset();
                if (manager != null)
                {
                    ApplyStaff(manager, startMember);
                    // A coach counts only when its staffStyle equals the manager's. For example,
                    // with a manager of style A and a pitcher coach of style B, the pitcher coach
                    // is ignored for every player. Because the overload also needs staffStyle to
                    // equal the player's playStyle, a player only ever receives bonuses from staff
                    // of their own style.
                    if (pitcher != null
                        && manager.staffStyle == pitcher.staffStyle)
                    {
                        ApplyStaff(pitcher, startMember);
                    }
                    if (batter != null
                        && manager.staffStyle == batter.staffStyle)
                    {
                        ApplyStaff(batter, startMember);
                    }
                }
            }
        }

        /// <summary>
        /// Adds this staff member's bonuses to the player, but only when staff, player and
        /// addStatus are non-null and the styles match. addStatus must hold at least 14 entries or
        /// the loop throws.
        /// </summary>
        private static void ApplyStaff(StaffBase staff, PlayerBase player)
        {
            if (staff != null
                && player != null
                && staff.staffStyle == player.playStyle
                && staff.addStatus != null)
            {
                for (int i = 0; i < 14; ++i)
                {
                    // Only positive entries are added, so zero and negative values leave the
                    // player's staffStatus unchanged. Index i is used directly as the
                    // PlayerAddStat value.
                    if (staff.addStatus[i] > 0)
                    {
                        player.staffStatus.Add((PlayerAddStat)i, staff.addStatus[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the staff member's uniqueID and each positive bonus, named by its PlayerAddStat
        /// value, to the error log. Unlike ApplyStaff, it walks the whole addStatus array.
        /// </summary>
        private static void DebugLog(StaffBase staff)
        {
            if (staff == null)
            {
                Debug.LogError("Error - staff");
                return;
            }
            if (staff.addStatus == null)
            {
                Debug.LogError("Error - addStatus");
                return;
            }
            Debug.LogError("----------");
            Debug.LogError(staff.uniqueID);
            for (int i = 0; i < staff.addStatus.Length; i++)
            {
                if (staff.addStatus[i] > 0)
                {
                    PlayerAddStat s = (PlayerAddStat)i;
                    var name = s.ToString();
                    Debug.LogErrorFormat("Error - type({0}) - Value({1})", name, staff.addStatus[i].ToString());
                }
            }
            Debug.LogError("----------");
        }

        #region - CompareTo -
        /// <summary>
        /// Orders by staffID, lowest first; left and right must be non-null.
        /// </summary>
        public static int CompareByStaffID(StaffBase left, StaffBase right)
        {
            if (left.staffID > right.staffID)
            {
                return 1;
            }
            else if (left.staffID < right.staffID)
            {
                return -1;
            }
            return 0;
        }
        public static int CompareByTeam(StaffBase left, StaffBase right)
        {
            if (left.teamNo > right.teamNo)
            {
                return 1;
            }
            else if (left.teamNo < right.teamNo)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Relies on string.Compare, so the result can be any sign-carrying integer, not only -1, 0
        /// or 1. DesCompareByName swaps the arguments to reverse this order.
        /// </summary>
        public static int CompareByName(StaffBase left, StaffBase right)
        {
            return string.Compare(left.fullName, right.fullName);
        }

        public static int DesCompareByName(StaffBase left, StaffBase right)
        {
            return string.Compare(right.fullName, left.fullName);
        }

        /// <summary>
        /// Sorts higher grades first. For example, left grade 5 and right grade 3 gives -1, so left
        /// comes first. DesCompareByGrade below does the opposite and puts lower grades first.
        /// </summary>
        public static int CompareByGrade(StaffBase left, StaffBase right)
        {
            if (left.grade < right.grade)
            {
                return 1;
            }
            else if (left.grade > right.grade)
            {
                return -1;
            }
            return 0;
        }

        public static int DesCompareByGrade(StaffBase left, StaffBase right)
        {
            if (left.grade > right.grade)
            {
                return 1;
            }
            else if (left.grade < right.grade)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByPosition(StaffBase left, StaffBase rigth)
        {
            if (left.staffPosition > rigth.staffPosition)
            {
                return 1;
            }
            else if (left.staffPosition < rigth.staffPosition)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Weights roster 1 as 4, roster 2 as 2 and neither as 0, then sorts by weight ascending. A
        /// staff member in both rosters weighs 4, because roster 1 is checked first. For example,
        /// left in roster 1 and right in roster 2 gives 1, so left sorts after right.
        /// </summary>
        public static int CompareByRoster(StaffBase left, StaffBase right)
        {
            int b = 0;
            int a = 0;
            if (left.IsIncludeToRoster(1))
            {
                a = 4;
            }
            else if (left.IsIncludeToRoster(2))
            {
                a = 2;
            }

            if (right.IsIncludeToRoster(1))
            {
                b = 4;
            }
            else if (right.IsIncludeToRoster(2))
            {
                b = 2;
            }

            if (a > b)
            {
                return 1;
            }
            else if (a < b)
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Unlocked staff sort before locked staff, and two staff with the same lock state compare
        /// equal.
        /// </summary>
        public static int CompareByLocked(StaffBase left, StaffBase right)
        {
            if (left.isLock == right.isLock)
            {
                return 0;
            }
            else if (left.isLock == true)
            {
                return 1;
            }
            return -1;
        }
        public static int CompareByUniqueID(StaffBase left, StaffBase right)
        {
            if (left.uniqueID > right.uniqueID)
            {
                return 1;
            }
            else if (left.uniqueID < right.uniqueID)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Higher uniqueID sorts first, the reverse of CompareByUniqueID.
        /// </summary>
        public static int DesCompareByUniqueID(StaffBase left, StaffBase right)
        {
            if (left.uniqueID < right.uniqueID)
            {
                return 1;
            }
            else if (left.uniqueID > right.uniqueID)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sorts higher staffStyle values first.
        /// </summary>
        public static int CompareByStyle(StaffBase left, StaffBase right)
        {
            if (left.staffStyle < right.staffStyle)
            {
                return 1;
            }
            else if (left.staffStyle > right.staffStyle)
            {
                return -1;
            }
            return 0;
        }
        #endregion

        #region - Getter
        /// <summary>
        /// Searches the lineup staff of rosters 1 and 2 for the staff member of the given effect
        /// type with the largest teamEffectVal. On a tie, the first one found is kept, because the
        /// comparison is strict.
        /// </summary>
        public static StaffBase GetTeamEffStaff(TeamEffectType type, int teamNo)
        {
            StaffBase activeStaff = null;
            List<StaffBase> staffList;
            for (int pos = 0; pos < 2; pos++)
            {
                staffList = RosterManager.Inst.GetLineupStaffs(pos + 1);
                if (staffList == null)
                {
                    continue;
                }
                for (int i = 0; i < staffList.Count; i++)
                {
                    if (staffList[i] != null)
                    {
                        if (type == staffList[i].teamEffectType)
                        {
                            if (activeStaff == null)
                            {
                                activeStaff = staffList[i];
                            }
                            else
                            {
                                if (activeStaff.teamEffectVal < staffList[i].teamEffectVal)
                                {
                                    activeStaff = staffList[i];
                                }
                            }
                        }
                    }
                }
            }

            // The single strongest staff member is chosen before teamNo is checked. If that member
            // belongs to another team, the result is null even when a weaker staff member of
            // teamNo has the same effect.
            if (activeStaff != null
                && teamNo == activeStaff.teamNo)
            {
                return activeStaff;
            }
            return null;
        }

        public static string GetTeamEffDesc(StaffBase staff)
        {
            string desc = string.Empty;
            // Only effect types above None whose integer value is at most 3 get a description;
            // every other type yields an empty string.
            if (staff.teamEffectType > TeamEffectType.None)
            {
                if ((int)staff.teamEffectType <= 3)
                {
                    // teamEffectVal is stored scaled by one million. For example, 2500000 becomes
                    // 2.5 and is shown as "(2.5%)".
                    float val = (float)(staff.teamEffectVal / 1000000.0);
                    // Builds the team label from the localized format string and the team's short
                    // English name, then places it before the effect name.
                    string teamName = Manage.Utility.GetStringFormat(941034, Manage.Utility.GetTeamName((byte)staff.teamNo, UnitEnum.Language.English, UnitEnum.Length.Short));
                    desc = string.Format("{0} {1}({2}%)", teamName, Manage.Utility.GetString(staff.teamEffectNameID), val);
                }
            }
            return desc;
        }

        /// <summary>
        /// Same text as GetTeamEffDesc, but without the team label.
        /// </summary>
        public static string GetTeamEffDesc_Upgrade(StaffBase staff)
        {
            string desc = string.Empty;
            if (staff.teamEffectType > TeamEffectType.None)
            {
                if ((int)staff.teamEffectType <= 3)
                {
                    float val = (float)(staff.teamEffectVal / 1000000.0);
                    desc = string.Format("{0}({1}%)", Manage.Utility.GetString(staff.teamEffectNameID), val);
                }
            }
            return desc;
        }

        public static string GetStatDesc(StaffBase staff)
        {
            // A null staff gives an empty string instead of reaching the stat formatter.
            if (staff == null) return string.Empty;
            return Manage.Utility.GetStatDesc(staff.addStatus);
        }

        /// <summary>
        /// The staff argument is dereferenced without a null check.
        /// </summary>
        public static string GetPosition(StaffBase pos)
        {
            return GetPosition(pos.staffPosition);
        }
        public static string GetPosition(Position pos)
        {
            // Any position other than Manager, Pitcher or Batter gives an empty string.
            switch (pos)
            {
                case Position.Manager:
                    return Manage.Utility.GetString(941109);
                case Position.Pitcher:
                    return Manage.Utility.GetString(941110);
                case Position.Batter:
                    return Manage.Utility.GetString(941111);
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region - ListSort -
        /// <summary>
        /// Combines several comparers into one sort order, with each later comparer breaking ties
        /// left by the earlier ones. For example, new ListSort(CompareByRoster,
        /// CompareByGrade).Compare orders staff by roster weight, and by grade within equal roster
        /// weights.
        /// </summary>
        public class ListSort
        {
            public delegate int onSort(StaffBase left, StaffBase right);

            List<onSort> lstSort;
            public ListSort()
            {
                lstSort = new List<onSort>();
            }

            public ListSort(params onSort[] sorts)
            {
                // Sizes the list to the number of comparers passed in before adding them.
                lstSort = new List<onSort>(sorts.Length);
                Add(sorts);
            }

            public void Add(params onSort[] sorts)
            {
                for(int i=0; i<sorts.Length; ++i)
                {
                    lstSort.Add(sorts[i]);
                }
            }

            public int Compare(StaffBase left, StaffBase right)
            {
                int result = 0;
                // Comparers are tried in the order they were added. With no comparers, or when all
                // return 0, the result is 0.
                for (int i = 0; i < lstSort.Count; ++i)
                {
                    result = lstSort[i](left, right);
                    if (result != 0) break;
                }

                return result;
            }
        }
        #endregion
    }
}
