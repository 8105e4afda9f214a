/*
 * Each class supplies a fixed set of IConfig limits through constant getters, with no state.
 * DefaultConfig, Config_SYVIZO and Config_CPBL use one league and one rank group, with
 * maxRankCount equal to maxTeamCount. Config_CYVERA and Config_NPB enable isDivisionRank and split
 * teams over two leagues and several rank groups.
 */
namespace Season
{
    public class DefaultConfig : IConfig
    {
        public int maxTeamCount { get { return 30; } }
        public int maxLeagueCount { get { return 1; } }
        public int maxRankCount { get { return 30; } }
        public int maxRankGroup { get { return 1; } }
        public bool isDivisionRank { get { return false; } }
    }

    public class Config_SYVIZO : IConfig
    {
        public int maxTeamCount { get { return 10; } }
        public int maxLeagueCount { get { return 1; } }
        public int maxRankCount { get { return 10; } }
        public int maxRankGroup { get { return 1; } }
        public bool isDivisionRank { get { return false; } }
    }

    /// <summary>
    /// Here maxRankCount times maxRankGroup gives maxTeamCount: 5 × 6 = 30.
    /// </summary>
    public class Config_CYVERA : IConfig
    {
        public int maxTeamCount { get { return 30; } }
        public int maxLeagueCount { get { return 2; } }
        public int maxRankCount { get { return 5; } }
        public int maxRankGroup { get { return 6; } }
        public bool isDivisionRank { get { return true; } }
    }

    /// <summary>
    /// As in Config_CYVERA, ranks times groups gives the team count: 6 × 2 = 12.
    /// </summary>
    public class Config_NPB : IConfig
    {
        public int maxTeamCount { get { return 12; } }
        public int maxLeagueCount { get { return 2; } }
        public int maxRankCount { get { return 6; } }
        public int maxRankGroup { get { return 2; } }
        public bool isDivisionRank { get { return true; } }
    }

    public class Config_CPBL : IConfig
    {
        public int maxTeamCount { get { return 8; } }
        public int maxLeagueCount { get { return 1; } }
        public int maxRankCount { get { return 8; } }
        public int maxRankGroup { get { return 1; } }
        public bool isDivisionRank { get { return false; } }
    }
}
