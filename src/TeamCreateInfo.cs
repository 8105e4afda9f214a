/*
 * Holds a team's number, name and two lists of player entries, each pairing a player ID with a
 * slot index and position. AddBatter and AddPitcher append entries in call order, with no check
 * for duplicate IDs or slots.
 */
using System.Collections.Generic;

public class TeamCreateInfo
{
    public class PlayerInfo
    {
        public int playerID { get; private set; }
        public int slotIndex { get; private set; }
        public PlayerPosition position { get; private set; }

        public PlayerInfo(int pID, int slot, PlayerPosition pos)
        {
            playerID = pID;
            slotIndex = slot;
            position = pos;
        }
    }

    public int teamNo { get; private set; }
    public string teamName { get; private set; }
    public List<PlayerInfo> batters { get; private set; }
    public List<PlayerInfo> pitchers { get; private set; }

    public TeamCreateInfo(int teamNo, string teamName)
    {
        this.teamNo = teamNo;
        this.teamName = teamName;

        // 15 and 11 are only starting capacities, so the lists grow past them if more entries are
        // added.
        batters = new List<PlayerInfo>(15);
        pitchers = new List<PlayerInfo>(11);
    }

    public void AddBatter(int pID, int slot, PlayerPosition pos)
    {
        batters.Add(new PlayerInfo(pID, slot, pos));
    }
    public void AddPitcher(int pID, int slot, PlayerPosition pos)
    {
        pitchers.Add(new PlayerInfo(pID, slot, pos));
    }
}
