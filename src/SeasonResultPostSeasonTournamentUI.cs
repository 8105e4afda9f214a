/// <summary>
/// The post-season bracket on the season result page; it draws the same bracket as the season
/// main page's tournament view.
/// </summary>
public class SeasonResultPostSeasonTournamentUI : SeasonPostSeasonTournamentUI
{
}
