/// <summary>
/// Exposes a team's roster number, team number, name, uniform ID, and its batter and pitcher
/// lineups as read-only properties.
/// </summary>
public interface ILineupInfo
{
    int roster{ get; }
    int teamNo{ get; }
    string teamName{ get; }
    int teamUniformID{ get; }
    PlayerBase[] batterLineup{ get; }
    PlayerBase[] pitcherLineup{ get; }
}
