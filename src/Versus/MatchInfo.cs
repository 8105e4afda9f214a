using System.Collections.Generic;

namespace Versus
{
    /// <summary>
    /// One side of a friendly match as the server describes it.
    /// </summary>
    public class MatchTeam
    {
        public bool isPlayTeam;             // 내가 조작하는 팀
        public int userKey;
        public byte userDevision;
        public int teamID;
        public byte nation;
        public string teamName = string.Empty;
        public byte btRoster;
        public int[] teamAbilityIDs;
        public byte starter;
        public PlayerBase pitcher;
        public int teamUniformID;

        public byte countryCode { get { return nation; } }
        public bool isUserTeam { get { return isPlayTeam; } }
    }

    /// <summary>
    /// The two teams of a friendly match.
    /// </summary>
    public class MatchInfo
    {
        public MatchTeam awayTeam = new MatchTeam();
        public MatchTeam homeTeam = new MatchTeam();
    }

    /// <summary>
    /// One finished match in the history: the opponent, the score and the points it gave.
    /// </summary>
    public class MatchPoint
    {
        public int vsTeamID;
        public string vsTeamName = string.Empty;
        public byte vsTeamNational;
        public short homeScore;
        public short awayScore;
        public byte result;
        public int rankPoint;
        public byte matchType;
    }

    /// <summary>
    /// The rank point at the end of one day.
    /// </summary>
    public class DayPoint
    {
        public int matchDay;
        public int rankPoint;
    }

    /// <summary>
    /// Recent matches and daily points of one mode.
    /// </summary>
    public class History
    {
        public List<MatchPoint> matchResultPoints { get; private set; }
        public List<DayPoint> dayPoints { get; private set; }
        public int loadYearMonthDay { get; private set; }
        public int endCount { get; private set; }

        public History()
        {
            matchResultPoints = new List<MatchPoint>();
            dayPoints = new List<DayPoint>();
        }

        public void Cleanup()
        {
            matchResultPoints.Clear();
            dayPoints.Clear();
            loadYearMonthDay = 0;
            endCount = 0;
        }

        public void AddMatchPoint(MatchPoint point)
        {
            matchResultPoints.Add(point);
        }

        public void AddDayPoint(DayPoint point)
        {
            dayPoints.Add(point);
        }

        public void OnLoadEnding(int yearMonthDay, int count)
        {
            loadYearMonthDay = yearMonthDay;
            endCount = count;
        }
    }
}
