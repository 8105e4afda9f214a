/*
 * Holds one numbered roster: fixed-size slot arrays for pitchers, a batting order with DH and one
 * without DH, and three staff slots, plus a uniform item ID and five team ability IDs. Apply
 * methods put a player or staff into a slot after first clearing any other slot in the same array
 * that holds the same unique ID. Each slot tells its occupant about the change through
 * OnActiveRoster and OnRemoveRoster with this roster number. The getters find players by unique ID
 * or by slot index and write the slot's index and position back onto the PlayerBase they return.
 * Static helpers check roster numbers 1 to 2 against the RosterManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class Roster
{
    /// <summary>
    /// 打順データ
    /// </summary>
    private class PlayerLineupInfo
    {
        public int index { get; private set; }  // 永続化する野手、投手の連番
        public PlayerPosition position { get; private set; }    // その打順での守備位置

        public PlayerLineupInfo(int index)
        {
            this.index = index;

            position = PlayerPosition.None;
            playerBase = null;
        }

        public PlayerBase playerBase { get; private set; }
        /// <summary>
        /// An empty slot reports 0, so a search for unique ID 0 matches the first empty slot.
        /// </summary>
        public int uniqueID { get { return playerBase != null ? playerBase.uniqueID : 0; } }
        public PlayStyle playStyle { get { return playerBase != null ? playerBase.playStyle : default(PlayStyle); } }

        /// <summary>
        /// The old occupant is told of its removal before the new one is activated. Passing null
        /// empties the slot but still stores pos.
        /// </summary>
        public void Apply(int rosterNo, PlayerPosition pos, PlayerBase player)
        {
            if (playerBase != null)
            {
                playerBase.OnRemoveRoster(rosterNo);
            }

            position = pos;
            playerBase = player;

            if (playerBase != null)
            {
                playerBase.OnActiveRoster(rosterNo);
            }
        }

        /// <summary>
        /// Keeps the slot's current position, so AdjustLineup can swap the person without changing
        /// the field position.
        /// </summary>
        public void Apply(int rosterNo, PlayerBase player)
        {
            Apply(rosterNo, position, player);
        }

        /// <summary>
        /// Position is left as it was, so a later Apply(rosterNo, player) reuses it.
        /// </summary>
        public void Clear(int rosterNo)
        {
            if (playerBase != null)
            {
                playerBase.OnRemoveRoster(rosterNo);
            }

            playerBase = null;
        }
    }

    /// <summary>
    /// スタッフ打順データ
    /// </summary>
    private class StaffLineupInfo
    {
        public int index { get; private set; }
        public StaffBase staffBase { get; private set; }

        /// <summary>
        /// Position comes from the staff itself, not from the slot, so it can differ from the slot
        /// the staff occupies. An empty slot reports the default position.
        /// </summary>
        public Staff.Position position { get { return staffBase != null ? (Staff.Position)staffBase.staffPosition : default(Staff.Position); } }
        public int uniqueID { get { return staffBase != null ? staffBase.uniqueID : 0; } }
        public PlayStyle playStyle { get { return staffBase != null ? (PlayStyle)staffBase.staffStyle : default(PlayStyle); } }

        public StaffLineupInfo(int index)
        {
            this.index = index;
            staffBase = null;
        }

        public void Apply(int rosterNo, StaffBase staff)
        {
            if (staffBase != null)
            {
                staffBase.OnRemoveRoster(rosterNo);
            }

            staffBase = staff;

            if (staffBase != null)
            {
                staffBase.OnActiveRoster(rosterNo);
            }
        }
        public void Clear(int rosterNo)
        {
            if (staffBase != null)
            {
                staffBase.OnRemoveRoster(rosterNo);
            }
            staffBase = null;
        }
    }

    /// <summary>
    /// Slot counts are 11 pitchers, 14 batters with DH, 15 without DH, 3 staff and 5 ability IDs.
    /// Each slot's index equals its array position. The name defaults to the number as text, for
    /// example "1".
    /// </summary>
    public Roster(int rosterNo)
    {
        this.rosterNo = rosterNo;
        rosterName = this.rosterNo.ToString();
        uniformItemID = 0;

        lineupPitchers = new PlayerLineupInfo[11];
        for (int i = 0; i < lineupPitchers.Length; i++)
        {
            lineupPitchers[i] = new PlayerLineupInfo(i);
        }

        lineupBattersDHo = new PlayerLineupInfo[14];       // DHあり野手上限
        for (int i = 0; i < lineupBattersDHo.Length; i++)
        {
            lineupBattersDHo[i] = new PlayerLineupInfo(i);
        }

        lineupBattersDHx = new PlayerLineupInfo[15];       // DHなし野手上限
        for (int i = 0; i < lineupBattersDHx.Length; i++)
        {
            lineupBattersDHx[i] = new PlayerLineupInfo(i);
        }

        lineupStaffs = new StaffLineupInfo[3];       // スタッフ
        for (int i = 0; i < lineupStaffs.Length; i++)
        {
            lineupStaffs[i] = new StaffLineupInfo(i);
        }

        teamAbilityIDs = new int[5];
    }

    public int rosterNo { get; private set; }
    public string rosterName { get; private set; }
    public int uniformItemID { get; private set; }
    /// <summary>
    /// Only positive item IDs count as a set uniform, so 0 means none.
    /// </summary>
    public bool isTeamUniformValid { get { return uniformItemID > 0; } }

    private PlayerLineupInfo[] lineupPitchers { get; set; }   // 投手
    private PlayerLineupInfo[] lineupBattersDHo { get; set; }  // DHありの打順
    private PlayerLineupInfo[] lineupBattersDHx { get; set; }  // DHなしの打順

    /// <summary>
    /// ロスター名を設定
    /// </summary>
    /// <param name="name"></param>
    public void ApplyRosterName(string name)
    {
        rosterName = name;
    }

    /// <summary>
    /// チームのユニフォームを設定
    /// </summary>
    /// <param name="uniformItemID"></param>
    public void ApplyTeamUniform(int uniformItemID)
    {
        this.uniformItemID = uniformItemID;
    }

    /// <summary>
    /// ラインナップに選手を設定
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="pos"></param>
    /// <param name="player"></param>
    /// <param name="isWithDH"></param>
    public void ApplyLineup(int idx, PlayerPosition pos, PlayerBase player, bool isWithDH)
    {
        // CP, RP, SP and P always go to the pitcher array, whatever isWithDH says. Every other
        // position goes to the batting order chosen by the flag.
        PlayerLineupInfo[] info = null;

        if (pos == PlayerPosition.CP)       info = lineupPitchers;
        else if (pos == PlayerPosition.RP)  info = lineupPitchers;
        else if (pos == PlayerPosition.SP)  info = lineupPitchers;
        else if (pos == PlayerPosition.P)   info = lineupPitchers;
        else if (isWithDH)                  info = lineupBattersDHo;
        else                                info = lineupBattersDHx;

        // Any of these cases is logged, and the lineup is left unchanged: idx at or past the array
        // length, a null player, or a player that does not belong to this roster.
        if (info == null
            || idx >= info.Length
            || player == null
            || !player.IsIncludeToRoster(rosterNo))
        {
            Debug.LogErrorFormat("Roster({0}).ApplyLineup : id={1} idx={2} pos={3} DH={4}", rosterNo, player == null ? 0 : player.playerID, idx, pos, isWithDH);
            return;
        }

        // The duplicate sweep covers only the chosen array, so one player can hold a pitcher slot
        // and a batting slot at the same time. For example, moving a player from slot 3 to slot 5
        // clears slot 3 and then fills slot 5.
        for (int i = 0; i < info.Length; ++i)
        {
            if (info[i].uniqueID == player.uniqueID)
            {
                info[i].Clear(rosterNo);
            }
        }

        info[idx].Apply(rosterNo, pos, player);
    }

    /// <summary>
    /// The slot of the lineup without DH where the starting pitcher bats: left empty with no field
    /// position, so GetLineupPlayer fills it with the starter of the moment.
    /// </summary>
    public void ApplyStarterLineup(int idx)
    {
        lineupBattersDHx[idx].Apply(rosterNo, PlayerPosition.DH, null);
    }

    /// <summary>
    /// ラインナップをクリア
    /// </summary>
    public void ClearLineup()
    {
        // Staff slots are not touched. The slots keep their positions, so later adjustments still
        // know each field position.
        for (int i = 0; i < lineupPitchers.Length; ++i)
        {
            lineupPitchers[i].Clear(rosterNo);
        }

        for (int i = 0; i < lineupBattersDHo.Length; ++i)
        {
            lineupBattersDHo[i].Clear(rosterNo);
        }

        for (int i = 0; i < lineupBattersDHx.Length; ++i)
        {
            lineupBattersDHx[i].Clear(rosterNo);
        }
    }

    /// <summary>
    /// Lineup情報を更新する
    /// </summary>
    /// <param name="uOrgID"></param>
    /// <param name="player"></param>
    public void AdjustLineup(int uOrgID, PlayerBase player)
    {
        // Every slot in all three player arrays whose occupant has unique ID uOrgID gets player,
        // and each slot keeps its position. A null player empties those slots. A uOrgID of 0 fills
        // every empty slot.
        for (int i = 0; i < lineupPitchers.Length; ++i)
        {
            if (lineupPitchers[i].uniqueID == uOrgID)
            {
                lineupPitchers[i].Apply(rosterNo, player);
            }
        }

        for (int i = 0; i < lineupBattersDHo.Length; ++i)
        {
            if (lineupBattersDHo[i].uniqueID == uOrgID)
            {
                lineupBattersDHo[i].Apply(rosterNo, player);
            }
        }

        for (int i = 0; i < lineupBattersDHx.Length; ++i)
        {
            if (lineupBattersDHx[i].uniqueID == uOrgID)
            {
                lineupBattersDHx[i].Apply(rosterNo, player);
            }
        }
    }

    public PlayerBase GetLineupPitcher(int uID)
    {
        return GetLineupPlayer(lineupPitchers, uID, true);
    }

    public PlayerBase GetLineupBatter(int uID)
    {
        return GetLineupPlayer(lineupBattersDHo, uID, false);
    }

    /// <summary>
    /// starter is a slot index into the pitcher array. It is used when a batting slot without DH
    /// has no player.
    /// </summary>
    public PlayerBase GetLineupBatter(int uID, int starter)
    {
        return GetLineupPlayer(lineupBattersDHx, uID, false, starter);
    }

    /// <summary>
    /// Returns the first slot whose unique ID matches, or null if no slot matches.
    /// </summary>
    private PlayerBase GetLineupPlayer(PlayerLineupInfo[] lineup, int uID, bool isPitcher, int starter = 0)
    {
        for (int i = 0; i < lineup.Length; ++i)
        {
            if (lineup[i] == null)          continue;
            if (lineup[i].uniqueID != uID)  continue;

            return GetLineupPlayer(lineup[i], isPitcher, starter);
        }

        return null;
    }

    /// <summary>
    /// This getter changes the player it returns. It copies the slot's index and position into the
    /// player's pitcher or batter fields and may reset the other pair.
    /// </summary>
    private PlayerBase GetLineupPlayer(PlayerLineupInfo info, bool isPitcher, int starter)
    {
        if (info == null)
            return null;

        var p = info.playerBase;

        if (p == null)
        {
            // A batting slot with no player and the default position is filled from
            // lineupPitchers[starter], but only for starter 0 to 4. For example, with starter 2 it
            // returns the pitcher in pitcher slot 2.
            if (!isPitcher && info.position == default(PlayerPosition) && starter >= 0 && starter < 5)
            {
                p = lineupPitchers[starter].playerBase;
            }

            if (p == null)
            {
                // A pitcher slot that is still empty, or a batting slot with a position set, is
                // logged and breaks into the debugger. An empty batting slot with the default
                // position returns null without a log.
                if (isPitcher || info.position != default(PlayerPosition))
                {
                    Debug.LogErrorFormat("Roster({0}).GetLineupPlayer : Error info.index={1} info.position={2} isPitcher={3}", rosterNo, info.index, info.position, isPitcher ? "P" : "B");
                    Debug.DebugBreak();
                }

                return null;
            }
        }

        // For a pitcher, batter data is kept only when starter equals the slot index just written.
        // GetLineupPitcher passes 0, so only pitcher slot 0 keeps its batter data. The ByIndex
        // call passes -1, so batter data is always reset.
        if (isPitcher)
        {
            p.pitcherIndex      = info.index;
            p.pitcherPosition   = info.position;

            if (starter != p.pitcherIndex)
            {
                p.batterIndex       = -1;
                p.batterPosition    = PlayerPosition.None;
            }
        }
        else
        {
            // A pitcher filled in from lineupPitchers[starter] keeps its pitcher data only when
            // its pitcherIndex equals starter. With starter -1, pitcher data is reset unless
            // pitcherIndex is already -1.
            p.batterIndex       = info.index;
            p.batterPosition    = info.position;

            if (starter != p.pitcherIndex)
            {
                p.pitcherIndex      = -1;
                p.pitcherPosition   = PlayerPosition.None;
            }
        }

        return p;
    }

    /// <summary>
    /// index must lie in 0 to 10, or the array access throws.
    /// </summary>
    public PlayerBase GetLineupPitcherByIndex(int index)
    {
        return GetLineupPlayer(lineupPitchers[index], true, -1);
    }

    public PlayerBase GetLineupBatterByIndex(int index)
    {
        return GetLineupPlayer(lineupBattersDHo[index], false, -1);
    }

    public PlayerBase GetLineupBatterByIndex(int index, int starter)
    {
        return GetLineupPlayer(lineupBattersDHx[index], false, starter);
    }

    public List<PlayerBase> GetLineupPitchers()
    {
        return GetLineupPlayers(lineupPitchers, true);
    }

    public List<PlayerBase> GetLineupBatters()
    {
        return GetLineupPlayers(lineupBattersDHo, false);
    }

    public List<PlayerBase> GetLineupBatters(int starter)
    {
        return GetLineupPlayers(lineupBattersDHx, false, starter);
    }

    /// <summary>
    /// Empty results are skipped, so the list holds occupied slots in slot order. The pitcher
    /// overloads use the default starter of -1.
    /// </summary>
    private List<PlayerBase> GetLineupPlayers(PlayerLineupInfo[] lineup, bool isPitcher, int starter = -1)
    {
        var list = new List<PlayerBase>(lineup.Length);
        for (int i = 0; i < lineup.Length; ++i)
        {
            var p = GetLineupPlayer(lineup[i], isPitcher, starter);
            if (p == null)
                continue;

            list.Add(p);
        }

        return list;
    }

    public List<PlayerBase> GetLineupPlayers()
    {
        return GetLineupPlayers(lineupBattersDHo);
    }

    public List<PlayerBase> GetLineupPlayers(int starter)
    {
        return GetLineupPlayers(lineupBattersDHx, starter);
    }

    /// <summary>
    /// Capacity 25 is the 11 pitcher slots plus the 14 slots with DH.
    /// </summary>
    private List<PlayerBase> GetLineupPlayers(PlayerLineupInfo[] lineupBatters, int starter = -1)
    {
        var list = new List<PlayerBase>(25);

        // Adds one entry for every pitcher slot without a null check. An empty pitcher slot adds
        // null and triggers the error path in the getter.
        for (int i = 0; i < lineupPitchers.Length; ++i)
        {
            list.Add(GetLineupPlayer(lineupPitchers[i], true, -1));
        }

        for (int i = 0; i < lineupBatters.Length; ++i)
        {
            var p = GetLineupPlayer(lineupBatters[i], false, starter);
            if (p == null)
                continue;

            if (lineupBatters[i] == null)
                continue;
            // Skips the starter filled in for an empty slot, since that slot has no player of its
            // own.
            if (lineupBatters[i].playerBase == null)
                continue;

            // After the getter above, pitcherIndex is still in 0 to 10 only when it equals
            // starter. So a batter is skipped here only when it is the starter pitcher, which is
            // already listed among the pitchers.
            if (p.pitcherIndex >= 0 && p.pitcherIndex < 11)
                continue;

            list.Add(p);
        }

        return list;
    }

    private StaffLineupInfo[] lineupStaffs { get; set; }     // スタッフの数

    /// <summary>
    /// Each staff goes to the slot given by its own staffPosition. A null list is ignored.
    /// </summary>
    public void ApplyStaffLineup(List<StaffBase> staffs)
    {
        if (staffs == null)
        {
            return;
        }

        for (int i = 0; i < staffs.Count; ++i)
        {
            ApplyStaffLineup(staffs[i].staffPosition, staffs[i]);
        }
    }

    public void ApplyStaffLineup(Staff.Position pos, StaffBase staff)
    {
        // The slot is the position value minus one. The fixed-slot getters below read slot 0 as
        // manager, slot 1 as pitcher staff and slot 2 as batter staff.
        ApplyStaffLineup((int)(pos - 1), staff);
    }

    /// <summary>
    /// Any idx at or past 3 is ignored. A null staff empties the slot without the duplicate sweep.
    /// </summary>
    public void ApplyStaffLineup(int idx, StaffBase staff)
    {
        if (lineupStaffs == null)
        {
            return;
        }

        if (idx >= lineupStaffs.Length)
        {
            return;
        }

        if (staff != null)
        {
            // Staff not belonging to this roster is logged and not placed.
            if (!staff.IsIncludeToRoster(rosterNo))
            {
                Debug.LogErrorFormat("Roster({0}).ApplyStaffLineup : id={1} idx={2}", rosterNo, staff == null ? 0 : staff.staffID, idx);
                return;
            }

            // The same staff is removed from any other slot before it is placed, so it occupies at
            // most one slot.
            for (int i = 0; i < lineupStaffs.Length; ++i)
            {
                if (lineupStaffs[i].uniqueID == staff.uniqueID)
                {
                    lineupStaffs[i].Clear(rosterNo);
                }
            }
        }

        lineupStaffs[idx].Apply(rosterNo, staff);
    }

    public void ClearStaffLineup()
    {
        for (int i = 0; i < lineupStaffs.Length; ++i)
        {
            lineupStaffs[i].Clear(rosterNo);
        }
    }

    /// <summary>
    /// Searches all three slots and requires both the staff's own position and the unique ID to
    /// match.
    /// </summary>
    public StaffBase GetLineupManager(int uniqueID)
    {
        return GetLineupStaff(lineupStaffs, uniqueID, Staff.Position.Manager);
    }

    public StaffBase GetLineupManager()
    {
        return lineupStaffs[0].staffBase;
    }

    public StaffBase GetLineupBatterStaff(int uniqueID)
    {
        return GetLineupStaff(lineupStaffs, uniqueID, Staff.Position.Batter);
    }

    public StaffBase GetLineupBatterStaff()
    {
        return lineupStaffs[2].staffBase;
    }

    public StaffBase GetLineupPitcherStaff(int uniqueID)
    {
        return GetLineupStaff(lineupStaffs, uniqueID, Staff.Position.Pitcher);
    }

    public StaffBase GetLineupPitcherStaff()
    {
        return lineupStaffs[1].staffBase;
    }

    private StaffBase GetLineupStaff(StaffLineupInfo[] infos, int uniqueID, Staff.Position pos)
    {
        for (int i = 0; i < infos.Length; ++i)
        {
            if (infos[i] == null)
                continue;
            if (infos[i].staffBase == null)
                continue;

            if (pos != infos[i].position)
                continue;
            if (uniqueID != infos[i].uniqueID)
                continue;

            return infos[i].staffBase;
        }

        return null;
    }

    public List<StaffBase> GetLineupStaffs()
    {
        // Empty slots add null. The constructor creates all three slots, so the list always has
        // three entries.
        List<StaffBase> staffs = new List<StaffBase>(3);
        for (int i = 0; i < lineupStaffs.Length; ++i)
        {
            if (lineupStaffs[i] == null)
                continue;

            staffs.Add(lineupStaffs[i].staffBase);
        }

        return staffs;
    }

    /// <summary>
    /// Filters by the staff's own position. An empty slot reports the default position.
    /// </summary>
    public List<StaffBase> GetLineupStaffs(bool bPitcher)
    {
        List<StaffBase> staffs = new List<StaffBase>();
        for (int i = 0; i < lineupStaffs.Length; ++i)
        {
            if (lineupStaffs[i] == null)
                continue;
            if (lineupStaffs[i].position != (bPitcher ? Staff.Position.Pitcher : Staff.Position.Batter))
                continue;

            staffs.Add(lineupStaffs[i].staffBase);
        }

        return staffs;
    }

    /// <summary>
    /// 25 player slots plus one for each non-null staff slot. Since the constructor fills all
    /// three, this returns 28.
    /// </summary>
    public int GetMaxCount()
    {
        int cnt = 25;

        for (int i = 0; i < lineupStaffs.Length; ++i)
        {
            if (lineupStaffs[i] == null)
                continue;

            ++cnt;
        }

        return cnt;
    }

    /// <summary>
    /// 特殊能力もった人の数
    /// </summary>
    /// <param name="playStyle"></param>
    /// <param name="bWithDH"></param>
    /// <returns></returns>
    public int GetSamePlayStyleCount(PlayStyle playStyle, bool bWithDH)
    {
        // Counts matches in the pitcher slots, the chosen batting order and the staff slots other
        // than the manager. Empty slots report default(PlayStyle), so counting that style also
        // counts empty slots. A player in both a pitcher slot and a batting slot counts twice.
        int comp = 0;

        var pitcher = lineupPitchers;
        for (int i = 0; i < pitcher.Length; i++)
        {
            var b = pitcher[i];
            if (b.playStyle == playStyle)
            {
                comp++;
            }
        }
        var dh = bWithDH ? lineupBattersDHo : lineupBattersDHx;
        for (int i = 0; i < dh.Length; i++)
        {
            var h = dh[i];
            if (h.playStyle == playStyle)
            {
                comp++;
            }
        }

        var staff = lineupStaffs;
        for (int i = 0; i < staff.Length; i++)
        {
            var s = staff[i];
            if (s.position == Staff.Position.Manager)
            {
                continue;
            }
            if (s.playStyle == playStyle)
            {
                comp++;
            }
        }

        return comp;
    }

    /// <summary>
    /// Any position other than Manager, Pitcher and Batter returns true.
    /// </summary>
    public bool IsEmptyStaff(Staff.Position position)
    {
        bool result = true;

        switch (position)
        {
            case Staff.Position.Manager:
                result = GetLineupManager() == null;
                break;
            case Staff.Position.Pitcher:
                result = GetLineupPitcherStaff() == null;
                break;
            case Staff.Position.Batter:
                result = GetLineupBatterStaff() == null;
                break;
        }

        return result;
    }

    /// <summary>
    /// Indexed by effect category minus one. The setter and ApplyTeamAbility(int[]) replace the
    /// array itself, and GetTeamAbilityIDs hands out that same array, so edits made through it
    /// change this roster.
    /// </summary>
    public int[] teamAbilityIDs { get; set; }

    public void ApplyTeamAbility(int[] iDs)
    {
        teamAbilityIDs = iDs;
    }

    public bool ApplyTeamAbility(TEAM_ABILITY_EFFECT_CATEGORY type, int iD)
    {
        // Returns true only when the stored ID actually changed. For example, a category value of
        // 2 reads and writes entry 1.
        if (teamAbilityIDs[(int)type - 1] != iD)
        {
            teamAbilityIDs[(int)type - 1] = iD;
            return true;
        }

        return false;
    }

    public int[] GetTeamAbilityIDs()
    {
        return teamAbilityIDs;
    }

    /// <summary>
    /// Searching for 0 returns true whenever any category has no ability set.
    /// </summary>
    public bool IsInTeamAbilityIDs(int teamAbilityID)
    {
        for (int i = 0; i < teamAbilityIDs.Length; i++)
        {
            if (teamAbilityIDs[i] == teamAbilityID)
            {
                return true;
            }
        }
        return false;
    }

    public bool GetTeamAbilityValid(TEAM_ABILITY_EFFECT_CATEGORY type)
    {
        // A non-zero ID means the category is set.
        if (teamAbilityIDs[(int)type-1] != 0)
        {
            return true;
        }

        return false;
    }

    public bool GetTeamAbilityDeckValid()
    {
        // True when either of the last two entries, index 4 or index 3, holds an ability.
        if (teamAbilityIDs[4] != 0)
        {
            return true;
        }
        else
        if (teamAbilityIDs[3] != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Valid roster numbers run from 1 to 2.
    /// </summary>
    public static int defRosterNo { get { return 1; } }
    public static int maxRosterNo { get { return 2; } }

    /// <summary>
    /// Returns true as soon as a roster number in 1 to 2 is not yet valid in RosterManager, meaning
    /// another roster can be added.
    /// </summary>
    public static bool IsAddable()
    {
        int rosterNo = defRosterNo;

        while (rosterNo <= maxRosterNo)
        {
            if (!Singleton<RosterManager>.Inst.IsValidRoster(rosterNo))
            {
                return true;
            }

            ++rosterNo;
        }

        return false;
    }
    
    // ロスター
    public static class Utility
    {
        public static int GetRosterRegister(string name)
        {
            // Reads the saved roster number under the key name, with 1 as the default. A stored
            // number that RosterManager does not accept also falls back to 1. For example, a
            // stored 2 that is not valid returns 1.
            int rosterNo = PlayerPrefs.GetInt(name, defRosterNo);
            if (Singleton<RosterManager>.Inst.IsValidRoster(rosterNo))
            {
                return rosterNo;
            }

            return defRosterNo;
        }
    }
}
