/*
 * Provides lineup views for users. MatchLineup reads batters and pitchers live from a match team,
 * TeamLineupInfo stores them in fixed slot arrays, and UserLineupInfo keeps a list of such lineups
 * looked up by roster number. GetMyLineupInfo walks the roster manager, fills a TeamLineupInfo for
 * each roster and adds it without overwrite.
 */
using System.Collections.Generic;
using UnityEngine;
public class MatchLineup : ILineupInfo
{
    public MatchLineup(int _roster, Match.TeamInfo _teamInfo)
    {
        roster = _roster;
        teamInfo = _teamInfo;
    }

    public int roster { get; private set; }
    public Match.TeamInfo teamInfo { get; private set; }

    public int teamNo { get { return teamInfo.teamNo; } }
    public string teamName { get { return teamInfo.teamName; } }
    public int teamUniformID { get { return teamInfo.teamUniformID; } }

    public PlayerBase[] batterLineup
    {
        get
        {
            // Each read calls back into the team info rather than holding a cached array.
            return teamInfo.GetLineupBatters();
        }
    }

    public PlayerBase[] pitcherLineup
    {
        get
        {
            return teamInfo.GetLineupPitchers();
        }
    }
}
public class TeamLineupInfo : ILineupInfo
{
    public TeamLineupInfo(int _roster, int _teamNo)
    {
        roster = _roster;
        teamNo = _teamNo;

        // SetPlayer accepts a player only when batterIndex is 0–14 or pitcherIndex is 0–10.
        batterLineup = new PlayerBase[15];
        pitcherLineup = new PlayerBase[11];
    }

    public int roster { get; private set; }
    public int teamNo { get; private set; }
    public string teamName { get; private set; }
    public int teamUniformID { get; private set; }
    public PlayerBase[] batterLineup { get; private set; }
    public PlayerBase[] pitcherLineup { get; private set; }

    public void SetTeamName(string _teamName)
    {
        teamName = _teamName;
    }
    public void SetTeamUniform(int _tUniformID)
    {
        teamUniformID = _tUniformID;
    }

    public void SetPlayer(PlayerBase player)
    {
        var lineups = player.IsPitcher() ? pitcherLineup : batterLineup;
        var idx = player.IsPitcher() ? player.pitcherIndex : player.batterIndex;
        // A pitcherIndex of 11 falls outside the 11-slot array, so it is logged and Debug.Break
        // pauses the editor instead of being stored. A player already in a valid slot is replaced.
        if (0 <= idx && idx < lineups.Length)
        {
            lineups[idx] = player;
        }
        else
        {
            Debug.LogErrorFormat("Invalid Player Index : {0} {1} ", player.playerID, idx);
            Debug.Break();
        }
    }
}
public class UserLineupInfo
{
    public UserLineupInfo(int _userIndex, string _userName)
    {
        userIndex = _userIndex;
        userName = _userName;

        lineupList = new List<ILineupInfo>();
    }

    public int userIndex { get; private set; }
    public string userName { get; private set; }
    public List<ILineupInfo> lineupList { get; private set; }
    public int lineupCount { get { return lineupList.Count; } }

    public bool AddTeamLineup(ILineupInfo lineup, bool isOverwrite)
    {
        if (lineup == null)
            return false;

        // Rosters stay unique in the list: a second lineup for the same roster is refused unless
        // isOverwrite is set, in which case the old one is removed and the new one is appended at
        // the end.
        if (GetTeamLineup(lineup.roster) != null)
        {
            if (isOverwrite == false)
                return false;

            RemoveLineup(lineup.roster);
        }

        lineupList.Add(lineup);
        return true;
    }

    public bool RemoveLineup(int roster)
    {
        foreach (var lineup in lineupList)
        {
            if (lineup.roster == roster)
            {
                // Returning right after Remove avoids continuing a foreach over a list that was
                // just changed, which would throw; only the first match is removed.
                lineupList.Remove(lineup);
                return true;
            }
        }
        return false;
    }

    public ILineupInfo GetTeamLineup(int roster)
    {
        foreach (var lineup in lineupList)
        {
            if (lineup.roster == roster)
            {
                return lineup;
            }
        }
        return null;
    }

    public static UserLineupInfo GetMyLineupInfo(string name, int teamNo, RosterManager rosterMgr)
    {
        UserLineupInfo nLineupInfo = new UserLineupInfo(0, name);

        for (int r = 0; r < rosterMgr.rosterCount; r++)
        {
            var roster = rosterMgr[r];
            // Empty roster entries are skipped, so the result can hold fewer lineups than
            // rosterCount.
            if (roster == null)
                continue;

            TeamLineupInfo lineupTeam = new TeamLineupInfo(roster.rosterNo, teamNo);
            int iUniform = Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(roster.rosterNo);

            lineupTeam.SetTeamName(name);
            lineupTeam.SetTeamUniform(Manage.Utility.GetUniformSpecID(iUniform));

            var batterLineup = roster.GetLineupBatters();
            for (int i = 0; i < batterLineup.Count; i++)
                lineupTeam.SetPlayer(batterLineup[i].Clone());

            var pitcherLineup = roster.GetLineupPitchers();
            for (int i = 0; i < pitcherLineup.Count; i++)
                lineupTeam.SetPlayer(pitcherLineup[i].Clone());

            nLineupInfo.AddTeamLineup(lineupTeam, false);
        }

        return nLineupInfo;
    }
}
