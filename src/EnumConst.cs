/// <summary>
/// Shared enumerations for the game: network message codes in two numbered blocks, then codes for
/// players, pitching, equipment, scenes, settings, records and UI states. Most enums use implicit
/// numbering, so each member's value is one more than the member before it, counting on from the
/// last explicit value. In enums numbered from 0, a trailing Max, MAX, total or TOTAL member equals
/// the number of members before it, which lets it size arrays or bound loops. Inserting or
/// reordering members shifts every later implicit value and changes what any integer already
/// recorded means.
/// </summary>
public enum PROTOCOL_TYPE_AX
{
	/// <summary>
	/// Only this member is set explicitly, so R_USER_JOIN is 10001 and the block ends at VERSUS_MAX
	/// = 10068.
	/// </summary>
	PROTOCOL_BEGIN = 10000,
	R_USER_JOIN,
	A_USER_JOIN,
	N_PLAYER_STATUS,
	E_PLAYER_STATUS,
	N_MATCH_STATUS,
	E_MATCH_STATUS,
	N_MATCH_BUFFITEM,
	E_MATCH_INFO,
	N_MATCH_LATENCY,
	E_MATCH_LATENCY,
	E_MATCH_BATTER_ADMISSION,
	E_MATCH_RUNNER_INFO,
	N_MATCH_BALL_COUNT,
	E_MATCH_BALL_COUNT,
	E_MATCH_PREPARE2THROW,
	N_MATCH_PREPARE2THROW_BATTER_COMPLETE,
	N_MATCH_PREPARE2THROW_PITCHER_COMPLETE,
	E_MATCH_PREPARE2THROW_PITCHER_COMPLETE,
	E_MATCH_THROW,
	E_MATCH_TURNEND,
	N_MATCH_BUNT,
	E_MATCH_BUNT,
	N_MATCH_SWING,
	E_MATCH_SWING,
	N_MATCH_HIT,
	E_MATCH_HIT,
	N_MATCH_THROWEND,
	E_MATCH_THROWEND,
	N_MATCH_ATTACKER_BASE_REACH,
	E_MATCH_ATTACKER_BASE_REACH,
	N_MATCH_ATTACKER_CHANGE_TOBASE,
	E_MATCH_ATTACKER_CHANGE_TOBASE,
	N_MATCH_DEFENDER_THROW,
	E_MATCH_DEFENDER_THROW,
	N_MATCH_DEFENDER_RUN_TO_BASE,
	E_MATCH_DEFENDER_RUN_TO_BASE,
	N_MATCH_DEFENDER_BASE_REACH,
	E_MATCH_DEFENDER_BASE_REACH,
	N_MATCH_DEFENDER_BASE_TAG,
	E_MATCH_DEFENDER_BASE_TAG,
	N_MATCH_LEAD,
	E_MATCH_LEAD,
	/// <summary>
	/// These two placeholders hold their slots so that the codes after them keep their values;
	/// N_MATCH_SWITCH_DEFFORM stays at 10045.
	/// </summary>
	NOT_USED_10044,
	NOT_USED_10045,
	N_MATCH_SWITCH_DEFFORM,
	E_MATCH_SWITCH_DEFFORM,
	N_MATCH_PAUSE,
	E_MATCH_PAUSE,
	N_MATCH_PLAYER_CHANGE,
	E_MATCH_PLAYER_CHANGE,
	E_MATCH_INNING_CHANGE,
	E_MATCH_GAME_SCORE,
	E_MATCH_GAME_RESULT,
	N_MATCH_EMOTICON,
	E_MATCH_EMOTICON,
	N_MATCH_DEFENDER_ERROR,
	N_MATCH_SITUATION,
	E_MATCH_SITUATION,
	E_MATCH_TEAM_ADJUST,
	N_MATCH_TAG,
	E_MATCH_TAG,
	E_BM_USER_OUT,
	N_VERSUS_INGAME_TURNEND,
	R_VERSUS_INGAME_INNING_CHANGE,
	A_VERSUS_INGAME_INNING_CHANGE,
	R_VERSUS_INGAME_PLAYER_CHANGE,
	A_VERSUS_INGAME_PLAYER_CHANGE,
	VERSUS_MAX
}
/// <summary>
/// This block starts at 11000, so R_CLUB_USERJOIN is 11001 and PROTOCOL_END is 11044. Members
/// mostly come as R_/A_ pairs, with single E_ and N_ entries between the pairs.
/// </summary>
public enum PROTOCOL_TYPE_CX
{
	PROTOCOL_BEGIN = 11000,
	R_CLUB_USERJOIN,
	A_CLUB_USERJOIN,
	R_CLUB_INFO,
	A_CLUB_INFO,
	R_CLUB_QUIT,
	A_CLUB_QUIT,
	R_CLUB_JOIN_RECV_INFO,
	A_CLUB_JOIN_RECV_INFO,
	R_CLUB_JOIN_RECV_CONFIRM,
	A_CLUB_JOIN_RECV_CONFIRM,
	R_CLUB_JOIN_RECV_DENY,
	A_CLUB_JOIN_RECV_DENY,
	E_CLUB_NEW_MEMBERJOIN,
	R_CLUB_CHAT,
	A_CLUB_CHAT,
	R_CLUB_MEMBER_LEVEL_CHANGE,
	A_CLUB_MEMBER_LEVEL_CHANGE,
	E_CLUB_LEVEL_UP,
	R_CLUB_ATTENDANCE_RECV,
	A_CLUB_ATTENDANCE_RECV,
	R_CLUB_MISSION_INFO,
	A_CLUB_MISSION_INFO,
	R_CLUB_MISSION_REWARD,
	A_CLUB_MISSION_REWARD,
	N_CLUB_DAILY_UPDATE,
	R_CLUB_MEMBER_EXPEL,
	A_CLUB_MEMBER_EXPEL,
	E_CLUB_OTHER_MEMBER_EXPEL,
	R_CLUB_REGIST_NOTICE,
	A_CLUB_REGIST_NOTICE,
	R_CLUB_COMMUNITY_INFO,
	A_CLUB_COMMUNITY_INFO,
	E_CLUB_NEWSFEED,
	E_CLUB_NOTICE,
	E_CLUB_CHAT,
	R_CLUB_NEWSFEED_INFO,
	A_CLUB_NEWSFEED_INFO,
	R_CLUB_ONLINE_MEMBER,
	A_CLUB_ONLINE_MEMBER,
	E_CLUB_REDBEAN_UPDATE,
	R_CLUB_BUFF_CHANGE_CONFIRM,
	A_CLUB_BUFF_CHANGE_CONFIRM,
	E_CLUB_BUFF_CHANGE,
	PROTOCOL_END
}
public enum PackageType
{
	Money,
	Package,
	Random
}
public enum PantsType
{
	normal,
	footGuard
}
public enum PartsType
{
	Common,
	Atk,
	Def,
	Catcher,
	total
}
/// <summary>
/// The nine courses run row by row through a 3 by 3 grid, so value / 3 gives the row and value % 3
/// the column; Right (5) is row 1, column 2. Max (9) is the cell count.
/// </summary>
public enum PitchCourse
{
	LeftUp,
	Up,
	RightUp,
	Left,
	Center,
	Right,
	LeftDown,
	Down,
	RightDown,
	Max
}
public enum PitchType
{
	Pitch1,
	Pitch2,
	Pitch3,
	Pitch4,
	Pitch5,
	Pitch6,
	Pitch7,
	Pitch8,
	Max
}
public enum PitcherEquipType
{
	goggle,
	bubbleGum,
	necklace,
	glove,
	rosinbag,
	spike,
	max
}
/// <summary>
/// Five SP slots take 0 to 4, five RP slots take 5 to 9, and CP is 10; this enum has no count
/// member.
/// </summary>
public enum PitcherType
{
	SP1ST,
	SP2ND,
	SP3RD,
	SP4TH,
	SP5TH,
	RP1ST,
	RP2ND,
	RP3RD,
	RP4TH,
	RP5TH,
	CP
}
public enum PlayStyle
{
	None,
	RED,
	BLUE,
	GREEN,
	YELLOW
}
/// <summary>
/// P_ stats take 0 to 6 and B_ stats take 7 to 13, so Max (14) counts both groups together.
/// </summary>
public enum PlayerAddStat
{
	P_Stamina,
	P_Recovery,
	P_Spirits,
	P_Control,
	P_Speed,
	P_Movement,
	P_Power,
	B_LContact,
	B_RContact,
	B_Power,
	B_Throw,
	B_Speed,
	B_Defense,
	B_Eye,
	Max
}
public enum PlayerBaseRecord
{
	AB,
	AVG,
	HIT,
	RBI,
	HOMERUN,
	SB,
	Balls,
	Runs,
	OBP,
	SLG,
	ERA,
	OUT,
	WIN,
	LOSE,
	SAVE,
	SO,
	HOLD,
	P_Balls,
	WHIP,
	Max
}
/// <summary>
/// These are named integer limits, not states, and must be cast to read them;
/// (int)PlayerConst.OverallMax gives 150.
/// </summary>
public enum PlayerConst
{
	RecharterWarning = 5,
	RecharterMax = 30,
	EnchantMax = 10,
	OverallMax = 150
}
public enum PlayerEquipParts
{
	head,
	face,
	glass,
	body,
	pants,
	/// <summary>
	/// This placeholder keeps slot 5, so handL stays 6 and every later part keeps its value; total
	/// (25) includes this slot.
	/// </summary>
	UnUsed,
	handL,
	handR,
	batL,
	batR,
	armBandL,
	armBandR,
	elbowGuardL,
	elbowGuardR,
	footGuardL,
	footGuardR,
	spike,
	C_body,
	C_footGuard,
	armL,
	armR,
	underShirtHalf,
	beard,
	hair,
	neckless,
	total
}
public enum PlayerHand
{
	RTRH,
	RTLH,
	LTRH,
	LTLH,
	RTBH,
	LTBH,
	TOTAL
}
public enum PlayerPitcherHand
{
	R_Over,
	R_Side,
	R_Under,
	L_Over,
	L_Side,
	L_Under,
	TOTAL
}
/// <summary>
/// None is -1, so DH is 0 and P through RF take 1 to 9 in baseball's position-number order; SP, RP
/// and CP follow at 10 to 12, and Max is 13.
/// </summary>
public enum PlayerPosition
{
	None = -1,
	DH,
	P,
	C,
	FB,
	SB,
	TB,
	SS,
	LF,
	CF,
	RF,
	SP,
	RP,
	CP,
	Max
}
public enum PlayerResourceType
{
	Mesh,
	Material,
	Texture
}
public enum PlayerShader
{
	none,
	ToonyRimLight,
	ReflectiveDiffuse
}
public enum PlayerStatBatter
{
	LContact,
	RContact,
	Power,
	BattingEye,
	Speed,
	Defense,
	Throw,
	Max
}
public enum PlayerStatPitcher
{
	Stamina,
	Spirits,
	Recovery,
	Max
}
public enum PlayerStatPitcherPitch
{
	Control,
	Movement,
	Power,
	Speed,
	Max
}
public enum PositionPenaltyType
{
	PositionStat,
	Condition_Penalty,
	Lcontact_Penalty,
	Rcontact_Penalty,
	Power_Penalty,
	Eye_Penalty,
	Speed_Penalty,
	Throw_Penalty,
	Max
}
/// <summary>
/// Grades run from 1 for S_Plus down to 10 for D, and no grade has the value 0.
/// </summary>
public enum PowerRankingGrade
{
	S_Plus = 1,
	S,
	A_Plus,
	A,
	B_Plus,
	B,
	C_Plus,
	C,
	D_Plus,
	D
}
/// <summary>
/// The values are spaced apart (1, 11, 21) rather than consecutive, so stepping from one type to
/// the next with ++ does not work.
/// </summary>
public enum PowerRankingType
{
	All = 1,
	Batter = 11,
	Pitcher = 21
}
public enum PremiumServiceKind
{
	None,
	AuctionSellDiscount,
	AuctionRegistIncrease,
	PlayRewardIncrease
}
public enum PremiumServiceType
{
	Gold = 1,
	Black
}
public enum PushType
{
	None = -1,
	ALL,
	SHOP,
	TRAINING,
	AUCTION,
	TURNVERSUS
}
public enum QuickType
{
	Main,
	Sub,
	Quick,
	Max
}
public enum RankupBonusType
{
	None,
	PlayerOverall,
	StaffRank
}
public enum ReachType
{
	none,
	finish_safe,
	finish_out,
	overrun_return1,
	overrun_return2,
	sld_head_first,
	sld_bent_leg,
	sld_base_touchHB,
	sld_bent_legHB_3B,
	sld_head_firstHB,
	/// <summary>
	/// This placeholder at 10 keeps lead_sliding at 11 and R_TO_2ND at 28.
	/// </summary>
	UnUsed,
	lead_sliding,
	lead_stand,
	move_stop,
	breakRun,
	baseIn_normal,
	fullRun_HB,
	sld_bent_legHB_1B,
	finish_safe_normal,
	return_short_base,
	Base1B_Compete,
	run,
	run_1B,
	run_cast,
	run_cast_1B,
	steal,
	steal_HB,
	R_TO_1ST,
	R_TO_2ND
}
/// <summary>
/// Single-member enums like this one only carry a constant; (int)RecordCount.Max is 18.
/// </summary>
public enum RecordCount
{
	Max = 18
}
public enum RecordType
{
	Batter,
	Pitcher,
	Streak,
	Real,
	Total,
	Max
}
public enum RegisterState
{
	Default,
	Possible,
	Complete,
	/// <summary>
	/// Normal is an alias for Default, and both equal 0, so a stored value cannot tell which name
	/// was used, and ToString may return either name.
	/// </summary>
	Normal = Default
}
public enum RelayEffectType
{
	PitcherSituation,
	BatterSituation,
	BallTrail,
	HitResult,
	Score,
	PlayerChange,
	MiniMap,
	Max
}
public enum RosterType
{
	RosterA = 1,
	RosterB
}
public enum RunnerBallJudgmentTiming
{
	OnHit,
	OnBound,
	OnCatch,
	OnThrow
}
public enum SCOUTER_OPTION_TYPE
{
	eSOT_NONE = -1,
	eSOT_PLAYER,
	eSOT_LEAGUE,
	eSOT_DIVISION,
	MAX
}
public enum SCOUTER_TYPE
{
	MAX = 4
}
public enum SCOUT_OPTION_COUNT
{
	MAX = 4
}
public enum SCOUT_STATE
{
	eSTS_NONE,
	eSTS_SCOUT_SEND,
	eSTS_SCOUT_REPORT,
	eSTS_MAX
}
public enum SCROLL_STATE
{
	eSS_WAIT,
	eSS_PLAY
}
public enum SERVER_TYPE
{
	BSERVER,
	GSERVER,
	ASERVER,
	CSERVER,
	SERVER_MAX
}
/// <summary>
/// The explicit values leave gaps, so scenes cannot be stepped through with ++. TeamManageScene
/// follows implicitly as 11, and BreakScene is -1, below None (0).
/// </summary>
public enum SceneType
{
	None,
	LogoScene,
	LoginScene,
	MainMenuScene = 5,
	TeamCreateScene = 10,
	TeamManageScene,
	PlayerRecruitScene = 20,
	MissionScene = 30,
	MailBoxScene = 40,
	FriendScene = 50,
	ClubScene = 60,
	LegendScene = 70,
	CapsuleScene = 80,
	RouletteScene = 90,
	OptionScene = 100,
	SeasonScene = 110,
	VersusScene = 120,
	HomerunScene = 130,
	TurnVersusScene = 140,
	FriendShipMatchScene = 150,
	GameModeScene = 199,
	GamePlayScene = 200,
	BreakScene = -1
}
public enum ScoutDefine
{
	CardEmblemCountMax = 15
}
/// <summary>
/// There are 31 settings, so SettingType_Max is 31.
/// </summary>
public enum SettingType
{
	VersusActionInning,
	VersusActionRoster,
	VersusSimulInning,
	VersusSimulRoster,
	VersusFriendlyInning,
	VersusFriendlyRoster,
	SimulGameSpeed,
	PlayOptionAutoTracking,
	PlayOptionCatcherLead,
	PlayOptionAutoRelease,
	PlayOptionAutoThrow,
	PlayOptionAutoRunning,
	PlayOptionAutoDefShift,
	RealTimeShadowDrawing,
	Vivrate,
	Volume_BGM,
	Volume_EFFECT,
	Volume_COMMENTARY,
	Volume_CHEERSONG,
	GrapicQuility,
	FirstStart,
	EmoticonOnOff,
	Language,
	PushAll,
	PushGame,
	PushNotify,
	PushNight,
	FrameRate,
	FailTutorialCount,
	NameLanguage,
	LoginDate,
	SettingType_Max
}
public enum ShopOptionFilterType
{
	Count,
	League,
	Division,
	Position,
	Overall,
	Max
}
public enum SoundGroupType
{
	BGM = 1,
	Effect,
	Cheer,
	Commentary,
	Max
}
public enum SpecialBallKind
{
	BallSpeed = 1,
	BallType,
	MultScore,
	Item,
	Max
}
public enum SpecialOfferType
{
	NewUser,
	ComebackUser,
	Account_First,
	Monthly_First,
	MAX
}
public enum StadiumMaterialType
{
	none,
	skybox,
	common,
	stadiumOnly
}
/// <summary>
/// The directions go clockwise from Up in eight steps, so value × 45 gives the angle in degrees;
/// Right_Down (3) is 135. None (-1) lies outside that range.
/// </summary>
public enum StickDirections
{
	None = -1,
	Up,
	Right_Up,
	Right,
	Right_Down,
	Down,
	Left_Down,
	Left,
	Left_Up
}
public enum SwingType
{
	None,
	Normal,
	Power,
	Foul,
	Homerun,
	HitMode,
	HitMode_HR,
	Hut_HR_1,
	Hut_HR_2,
	UnUsed_1,
	Hut_Center_1,
	Hut_Center_2,
	Hut_Center_3,
	Hut_Top,
	Hut_Left,
	Hut_Right,
	Hut_Bottom,
	OutRight,
	OutLeft,
	/// <summary>
	/// Value 19 is skipped: OutLeft is 18 and BuntOut is set to 20. Homerun2 is set to 24, which is
	/// the value it would get implicitly anyway.
	/// </summary>
	BuntOut = 20,
	BuntHut,
	BuntSwing,
	BuntFoul,
	Homerun2 = 24,
	/// <summary>
	/// Values 25 to 29 are unused, and the members after this one run up to HomerunModeHut_2 at 39.
	/// </summary>
	Hut_TL = 30,
	Hut_TR,
	Hut_BL,
	Hut_BR,
	HomerunModeHomerun,
	HomerunModeHit,
	BigHomerun_1,
	BigHomerun_2,
	HomerunModeHut_1,
	HomerunModeHut_2
}
public enum TEAM_ABILITY_EFFECT_CATEGORY
{
	Circle = 1,
	Square,
	Hexagon,
	Pentagon_Team,
	Pentagon_Enchant,
	/// <summary>
	/// Max is 5, the same value as Pentagon_Enchant, so the two compare equal.
	/// </summary>
	Max = 5
}
public enum THROW_ERROR_TYPE
{
	None,
	LeftRight,
	High,
	Juggle
}
/// <summary>
/// Batter groups use values in the 10s, pitcher groups in the 20s, and the "All" groups use 100,
/// 200 and 300.
/// </summary>
public enum TeamAbilityPosition
{
	Top_B = 11,
	Middle_B,
	Bottom_B,
	SP = 21,
	RP,
	SUCP,
	All_B = 100,
	All_P = 200,
	All = 300
}
public enum TeamAbilityState
{
	None,
	Progress,
	Reward,
	Complete
}
public enum TeamAbilityType
{
	None = -1,
	Pitcher,
	Batter,
	Team,
	Enchant,
	All,
	Pitching,
	Hit,
	Defense
}
public enum TeamCheerCount
{
	Max = 5
}
public enum TrainingGrade
{
	None,
	Nomal,
	Good,
	Greate,
	Perfect,
	Max
}
