/// <summary>
/// Season-mode codes for award categories, home-run derby setting keys, match and season states,
/// mission targets, and series stages. The award enums start with None at -1, so B_AVG is 0 and
/// B_MAX is 8, while P_MAX is 7.
/// </summary>
public enum SeasonBatterAwardType
{
	None = -1,
	B_AVG,
	B_HIT,
	B_Homerun,
	B_StealSuccess,
	B_RBI,
	B_Runs,
	B_SLG,
	B_OBP,
	B_MAX
}
/// <summary>
/// The ten Focus_Stat_ entries cover stat bands from 100 down to 0; Max is 21.
/// </summary>
public enum SeasonHomerunDefine
{
	PlayTime,
	PlayTime_Rematch,
	BonusTime_Distance,
	BonusTime,
	Focus_Max,
	Focus_Swing,
	Focus_Looking,
	Focus_Stat_100_91,
	Focus_Stat_90_81,
	Focus_Stat_80_71,
	Focus_Stat_70_61,
	Focus_Stat_60_51,
	Focus_Stat_50_41,
	Focus_Stat_40_31,
	Focus_Stat_30_21,
	Focus_Stat_20_0,
	AI_HitChance,
	AI_HitChance_Rematch,
	RoundMax,
	PitcherUID,
	BallSpeed,
	Max
}
public enum SeasonMatchStatus
{
	Waiting,
	Playing,
	Ending
}
public enum SeasonMissionTargetType
{
	None,
	PlayerStreak,
	TeamStreak,
	PlayerPitcher,
	PlayerBatter,
	TeamPitcher,
	TeamBatter,
	Match
}
public enum SeasonPitcherAwardType
{
	None = -1,
	P_Win,
	P_ERA,
	P_PStrikeOut,
	P_Inning,
	P_Hold,
	P_Save,
	P_WHIP,
	P_MAX
}
public enum SeasonSeries
{
	None = -1,
	PennantRace,
	PennantResult,
	PostSeason_C,
	PostSeason_B,
	PostSeason_A,
	PostSeason_S,
	SeriesResult,
	SeasonResult,
	SeasonEnd
}
/// <summary>
/// The codes are grouped in blocks: season phases take 0 to 4, match steps start at 11, loading
/// steps at 20, and derby steps at 30, ending with HRDerbyResult at 33.
/// </summary>
public enum SeasonStatus
{
	None,
	Create,
	Playing,
	Result,
	Ending,
	MatchStart = 11,
	MatchFinish,
	MatchResult,
	MatchResultEx,
	Load_Info = 20,
	Load_MyRecord,
	Load_AIRecord,
	Load_Schedule,
	HRDerbyStart = 30,
	HRDerbyPlaying,
	HRDerbyFinish,
	HRDerbyResult
}
