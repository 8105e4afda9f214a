/// <summary>
/// Fixed season texts and names: the league standings title (league name, division name) and the
/// two leagues' emblem textures.
/// </summary>
public static class SeasonGlobalTBL
{
	public const string LeagueRankingTitleInfo = "{0} {1}";
	public const string AL_EMBLEM_NAME = "ps.data0.al_emblem";
	public const string NL_EMBLEM_NAME = "ps.data0.nl_emblem";
}
