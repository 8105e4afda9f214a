/*
 * Declares the shared enumerations, one delegate and one constant class that the rest of the game
 * switches on, casts to int or uses as array indexes, for equipment, effects, layers, speeds, shop
 * goods, friends, guides, sounds, tuning tables, AI parameters and baseball positions. Many enums
 * close with a Max, MAX or TOTAL member; where numbering starts at 0 and runs unbroken, that
 * member equals the count of members before it and can size arrays or bound loops. Enums that
 * start at 1 or pin explicit values make that end member one past the highest value instead of a
 * count. Aliases declared after the end member share an earlier value without moving the end
 * value. No member holds state or logic.
 */
using LitJson;
using UnityEngine;

// ======================================================================================== //
// GameInfoStruct
// ======================================================================================== //
public enum EquipType
{
    Uniform = 1,            // 유니폼
    Bat = 11,               // 배트
    BatterGlove = 12,       // 타자 장갑
    ElbowGuard = 13,        // 팔보호대
    AnkleGuard = 14,        // 발목보호대
    BatterGoggles = 15,     // 타자 보호대(Guard)
    BatterDefGlove = 16,    // 수비 장갑
    BatterSpikes = 17,      // 타자 스파이크
    BatterNecklace = 18,    // 타자 목걸이
    BatterGuard = 19,       // 타자 보호대 피부
    /// <summary>
    /// Values are grouped by number rather than packed: Uniform is 1, batter gear fills 11–19,
    /// PitcherStart marks 20 and pitcher gear fills 21–26. A value compared with PitcherStart
    /// therefore lands on the batter side or the pitcher side.
    /// </summary>
    PitcherStart = 20,      // 투수 장비 구간 시작
    PitcherGoggles = 21,    // 투수 보호대(Guard)
    PitcherGlove = 22,      // 투수 장갑
    PitcherSpikes = 23,     // 투수 스파이크
    PitcherNecklace = 24,   // 투수 목걸이
    PitcherRosinbag = 25,   // 송진제
    PitcherBubblegum = 26,  // 풍선껌
    /// <summary>
    /// Max takes 27, one past PitcherBubblegum, and is not an item count: an array indexed directly
    /// by these values needs 27 slots, most of them unused.
    /// </summary>
    Max
}

public enum ForcedType
{
    Hit,
    Out,
    Max
}

// front view 은 -z가 앞, back view는 z가 앞
public enum FieldType
{
    Away,			// back	view	(앞에서 뒤로 맞을때)
    Home,			// front view	(뒤에서 앞으로 맞을때)
    Max,
    /// <summary>
    /// These aliases come after Max, so Max stays 2. Because My and Away share 0 and Other, attack
    /// and Home share 1, Enum.ToString may print either name of a pair, so compare values, not
    /// names.
    /// </summary>
    My = Away,
    Other = Home,
    attack = Home,
}

public enum EffectType
{
    PitchPowderL,
    PitchPowderR,

    HitLow,
    HitNormal,
    HitCritical,
    HitCritical_UI,
    HomeRun,

    Flash,
    CollisionTarget,

    Max
}

/// <summary>
/// Each value is a Unity layer index (0–31), not a bitmask. A mask for raycasts or culling is 1
/// &lt;&lt; value, so Floor (10) gives 1024, and Floor plus Shadow (11) gives 1024 | 2048 = 3072.
/// </summary>
public enum GameObjectLayer
{
    Default = 0,
    TransparentFX = 1,
    IgnoreRaycast = 2,
    Layer3 = 3,
    Water = 4,
    Layer5 = 5,
    Layer6 = 6,
    Layer7 = 7,
    _3D = 8,
    UI = 9,
    Floor = 10,
    Shadow = 11,
    InvCollision = 12,
    VisCollision = 13,
    UI_Main = 14,
    UI_3D = 15,
}

public static class GPGSIds
{
    public const string NEARBY_SERVICE_ID = "YOUR_NEARBY_SERVICE_ID";
}

// ======================================================================================== //
// SancheckConstants
// ======================================================================================== //
public enum GameSpeedType
{
    /// <summary>
    /// The first nine values come in triples per mode, ordered overall, throw, defense: Versus 0–2,
    /// AutoPlay 3–5, ManualPlay 6–8. A mode's start plus an offset picks the member, e.g. AutoPlay
    /// (3) + defense (2) = AutoPlay_Defense_Speed (5).
    /// </summary>
    Versus_Speed = 0,
    Versus_Throw_Speed,
    Versus_Defense_Speed,
    AutoPlay_Speed,
    AutoPlay_Throw_Speed,
    AutoPlay_Defense_Speed,
    ManualPlay_Speed,
    ManualPlay_Throw_Speed,
    ManualPlay_Defense_Speed,
    SimulationDefaultSpeed,
    SimulationSlowSpeed,
    Max,
    /// <summary>
    /// x1_00 is declared after Max, so Max stays 11 while x1_00 reads as SimulationDefaultSpeed
    /// (9).
    /// </summary>
    x1_00 = SimulationDefaultSpeed,
}

/// <summary>
/// Every member has an explicit number, so reordering the list changes no value; a new member needs
/// its own unused number.
/// </summary>
public enum GoodsBuyMethod
{
    None = 0,
    Gold = 1,
    Diamond = 2,
    Mileage = 3,
    Directly = 4,
    ClubGold = 5,   //동호회 골드 구입
}
public enum GoodsEventType : int
{
    None = 0,
    TotalCount = 1,
    Period = 2,
    PersonalCount = 3,
    FreeNormal = 4,
    FreeLuxury = 5,
    FreeHot = 6,
    FreeEvent = 7,
    FreeForce = 8,
    PayBack = 9,
}

/// <summary>
/// Numbering starts at 1 with no zero member, so default(EventElementType) or an unset field is 0.
/// That matches none of the names, and Enum.IsDefined returns false for it.
/// </summary>
public enum EventElementType : int
{
    eEvent_Game = 1,
    eEvent_Cafe = 2,
    eEvent_WebView = 3,
}

public enum GoodsTagType
{
    None = 0,
    Red,
    Orange,
    Yellow,
    Green,
    Blue
}

public enum FriendType
{
    Accept = 0,     // 공백
    Request = 1,    // 친구 요청
    Respond = 2,    // 친구 수락
    Recommend = 3,
    Max
}
public enum FriendSortType
{
    Added = 0, // 등록순
    Login = 1 // 접속순
}
/// <summary>
/// CreateNo sits at 100, far outside the 1–7 step run, so declaration order is not value order
/// here. Stepping by +1 from CreateStep01 passes CreateFinish (6) and CreateSeason (7) and never
/// reaches CreateNo.
/// </summary>
public enum GuideNo
{
    None = 0,
    CreateNo		= 100,
    CreateStep01	= 1,
    CreateStep02	= 2,
    CreateStep03	= 3,
    CreateStep04	= 4,
    CreateStep05	= 5,
    CreateFinish	= 6,
    CreateSeason	= 7,
}

public enum GuideType
{
	None  = 0,
	Down  = 1,
	Up    = 2,
}

public enum HelmetType
{
    Normal = 0,
    FaceGuard = 1
}

/// <summary>
/// Parameterless callback returning a Vector3; any method or lambda with that signature can be
/// assigned to it.
/// </summary>
public delegate Vector3 GetFrontDelegate();

public enum EventTagType
{
    New = 0,
    Event,
    Discount,
    MAX
}

/// <summary>
/// Numbering starts at 1, so Max is 45 while only 44 sounds are named. An array indexed directly by
/// these values needs Max slots with index 0 unused, and a loop from 1 to Max - 1 visits every
/// sound through Refresh_Reward (44).
/// </summary>
public enum EffectSoundType
{
    CallBall = 1,
    CallBall2,
    CallBall3,
    CallBaseOnBalls,
    CallFair,
    CallFoul,
    CallHitByPitch,
    CallHomeRun,
    CallOut,
    CallHomeOut,
    CallSafe,
    CallHomeSafe,
    CallStrike,
    CallStrike2,
    CallStrikeOut,
    CallTime,
    CatcherCatch,
    DefenseCatch,
    CatchMiss,
    Hit1,
    Hit2,
    Hit3,
    Bunt,
    FenceHit,
    HitMiss1,
    Score,
    CrowdCheerHit_Home,
    CrowdCheerHomerun_Home,
    CrowdIdle,
    CrowdIdleFullcount,
    CrowdJeer_Home,
    DefenseThrow,
    RunnerSliding,
    DefenderSliding,
    PitchBall,

    HitByPitch,
    HitBump,
    BallAppear,

    BurningCrowd,           // 응원 게이지 최대치 도달 효과음
    CrowdCheerHit_Away,     // 원정 응원팀 환호
    CrowdCheerHomerun_Away, // 원정 응원팀 환호 + 타자 홈런
    CrowdJeer_Away,         // 원정 응원팀 야유
    Get_Reward,             // 물품 구입 효과음
    Refresh_Reward,         // 물품 리롤 효과음
    /// <summary>
    /// New sounds go directly before Max; inserting one higher up shifts every later value by one.
    /// </summary>
    Max
}

public enum ForceType
{
    Defender = 0,
    Hitter,
    Runner
}
/// <summary>
/// Groups are pinned by explicit starts (2, 11, 16), each equal to the preceding _MAX plus one, so
/// CATCHER_MAX is 10, INFIELDER_MAX 15, OUTFIELDER_MAX 20 and RELAY_MAX 21. C# accepts duplicate
/// values silently, so a member added inside a group pushes its _MAX onto the next pinned start:
/// one more catcher entry makes CATCHER_MAX 11, equal to INFIELDER_CATCH.
/// </summary>
public enum DEFENDER_PARAMETER
{
    PITCHING_DELAY = 0,
    PITCHING_NO_STAMINA_DISPLAY,

    CATCHER_CATCH = 2,
    CATCHER_REACTION_TIMING,
    CATCHER_CATCH_MOTION,
    CATCHER_DELAY,
    CATCHER_THROWING_DELAY,
    CATCHER_CATCH_CHANCE,
    CATCHER_DEFENCE_PERFECT,
    CATCHER_CATCH_METHOD,
    CATCHER_MAX,

    INFIELDER_CATCH = 11,
    INFIELDER_FIELDING_MOTION,
    INFIELDER_FIELDING_TIME,
    INFIELDER_THROWING_MOTION,
    INFIELDER_MAX,

    OUTFIELDER_CATCH = 16,
    OUTFIELDER_FIELDING_MOTION,
    OUTFIELDER_FIELDING_TIME,
    OUTFIELDER_THROWING_MOTION,
    OUTFIELDER_MAX,

    RELAY_MAX,
}

/// <summary>
/// Five levels with Max 5, numbered the same way as GameRuleLevel.
/// </summary>
public enum GameConfigLevel
{
    VeryEasy = 0,
    Easy,
    Normal,
    Hard,
    VeryHard,
    Max
}


/// <summary>
/// Each Ext entry sits exactly three after its base entry, e.g. ContactLowDegree 0 maps to
/// ContactExtLowDegree 3, and ContactLeftDegree 6 maps to ContactExtLeftDegree 9. Max is 16.
/// </summary>
public enum HitParamType {
        // 타격 컨텍악 관련
        ContactLowDegree = 0,			// 속구 -> 땅볼 상한
        ContactMidDegree,				// 속구 -> 라인 드라이브 상한
        ContactHighDegree,				// 속구 -> 몸볼 상한

        ContactExtLowDegree,			// 변화구 -> 땅볼 상한 
        ContactExtMidDegree,			// 변화구 -> 라인 드라브 상한
        ContactExtHighDegree,			// 변화구 -> 몸볼 상한

        ContactLeftDegree,				// 타자가 타구 방향 좌측 판정
        ContactCenterDegree,			// 타자가 타구 방향 중앙 판정
        ContactRightDegree,				// 타자가 타구 방향 우측 판정

        ContactExtLeftDegree,			// 변화구 배리에디션 좌측 판정 경계 
        ContactExtCenterDegree,			// 변화구 배리에디션 중앙 판정 경계
        ContactExtRightDegree,			// 변화구 배리에디션 우측 판정 경계

        SwingPowerLRMax,
        SwingPowerLRMin,

        SwingPowerLHMax,
        SwingPowerLHMin,
        Max,
}

/// <summary>
/// Values follow declaration order from 0, and the trailing = n comments hold only while nothing is
/// inserted above them; one new member before ThrowDistance would move StrikeZoneWidth to 6. Past
/// Bunt_Power_Min (47) numbering continues unmarked: StatCompareMin is 48, HitBlendDeadZone_X 129,
/// S_ZONE_BATTING_EYE_MAX_START 142 and Max 143.
/// </summary>
public enum GameConfigType
{
    ContactBoxMax = 0,
    ContactBoxMin,
    ContactBoxExtMax, // = 2
    ContactBoxExtMin, // = 3
    ThrowDistance,
    StrikeZoneWidth,        // = 5
    StrikeZoneHeight,
    StrikeZonePosY,
    StrikeZoneBeginPerone,
    StrikeZoneEndPerone,
    StealStartTimeMax,      // = 10
    StealStartTimeMin,
    StealStartTimeMaxAI,
    StealStartTimeMinAI,

    ConditionEffectBest,    // = 14
    ConditionEffectGood,    // = 15
    ConditionEffectNormal,  // = 16
    ConditionEffectBad,     // = 17
    ConditionEffectWorst,   // = 18

    StaminaEffect1st,   // = 19
    StaminaEffect2nd,   // = 20
    StaminaEffect3rd,   // = 21
    StaminaEffect4th,   // = 22
    StaminaEffect5th,   // = 23

    CatcherMotionZone_Width,    // = 24
    CatcherMotionZone_Height,
    CatcherMotionZone_PosY,
    LeftBuntLFoulDegree,
    LeftBuntRFoulDegree,        // = 28
    LeftBuntLLineDegree,
    LeftBuntRLineDegree,
    LeftBuntLInfieldDegree,
    LeftBuntRInfieldDegree,
    RightBuntRFoulDegree,       // = 33
    RightBuntLFoulDegree,
    RightBuntRLineDegree,
    RightBuntLLineDegree,
    RightBuntRInfieldDegree,
    RightBuntLInfieldDegree,   // = 38
    BuntFoulDegreeRatioMax,
    BuntFoulDegreeRatioMin,
    BuntLineDegreeRatioMax,
    BuntLineDegreeRatioMin,     // = 42
    BuntZone_Height_Degree_HI,
    BuntZone_Height_Degree_LO,
    BuntZone_Height_Degree_OFFSET,
    Bunt_Power_Max,
    Bunt_Power_Min,     // = 47
    StatCompareMin,
    StatCompareMax,
    StatCompareOffsetMin,
    StatCompareOffsetMax,
    StrikeZoneDistance1,
    StrikeZoneDistance2,
    StrikeZoneDistance3,
    StrikeZoneDistance4,
    PenaltyPower1,
    PenaltyPower2,
    PenaltyPower3,
    PenaltyPower4,
    PenaltyPower5,
    Pitching_Control_Best,
    Pitching_Control_Power,
    Pitching_Control_Normal,
    Pitching_Control_Fail,
    PenaltyPowerConstMove,

    // Hit관련 추가
    Hit_Positon_LH_Degree_Max,
    Hit_Positon_LH_Degree_Mid,
    Hit_Positon_LH_Degree_Min,

    Hit_Positon_LR_Degree_Min,
    Hit_Positon_LR_Degree_Mid,
    Hit_Positon_LR_Degree_Max,

    Hit_Timing_Degree_Fast_Max,
    Hit_Timing_Degree_Slow_Max,

    Hit_Manual_Contect_Degree_LR_Max,
    Hit_Manual_Contect_Degree_LR_Min,

    Hit_Manual_Contect_Degree_LH_Max,
    Hit_Manual_Contect_Degree_LH_Min,

    Hit_Zone_Contect_Degree_LR_Max,
    Hit_Zone_Contect_Degree_LR_Min,

    Hit_Zone_Contect_Degree_H_Min,
    Hit_Zone_Contect_Degree_H_Max,

    Hit_Zone_Contect_Degree_L_Min,
    Hit_Zone_Contect_Degree_L_Max,

    Hit_Zone_Contect_Degree_Ran_H,
    Hit_Zone_Contect_Degree_Ran_L,

    Hit_Zone_BattingEye_Degree_LH_Max,
    Hit_Zone_BattingEye_Degree_LH_Min,
    Hit_Zone_BattingEye_Degree_LH_Correct,

    // 상수값 관리
    Hit_Batter_Power_Outskirt,
    Hit_Batter_Power_Center,
    Hit_Batter_Power_Base,

    Hit_Manual_Contect_Variable,
    Hit_Manual_Power_Variable,

    Hit_Zone_Contect_Variable,
    Hit_Zone_Power_Variable,

    Hit_Timing_Power_Variable,
    Hit_Pitcher_Speed_Max,

    Hit_Pitcher_Speed_Min,
    Hit_Pitcher_Power_Variable1,
    Hit_Pitcher_Power_Variable2,
    Hit_Pitcher_Power_Variable3,

    Ball_Penalty_Decreas_Eye_Max,
    Ball_Penalty_Decreas_Eye_Min,

    Hit_Zone_Minus_Power_LH_Degree_Max,
    Hit_Zone_Minus_Power_LH_Degree_Min,

    Hit_Zone_Minus_Power_LH_Modify_Max,
    Hit_Zone_Minus_Power_LH_Modify_Min,

    Hit_Zone_Minus_Power_LH_Per_Power_Max,
    Hit_Zone_Minus_Power_LH_Per_Power_Min,

    Hit_Manual_Power_LH_Degree_Max,
    Hit_Manual_Power_LH_Degree_Min,

    Hit_Manual_Power_LH_Modify_Max,
    Hit_Manual_Power_LH_Modify_Min,

    Hit_Zone_Plus_Power_LH_Degree_Max,
    Hit_Zone_Plus_Power_LH_Degree_Min,

    Hit_Zone_Plus_Power_LH_Modify_Max,
    Hit_Zone_Plus_Power_LH_Modify_Min,

    Hit_Zone_Plus_Power_LH_Per_Contact_Max,
    Hit_Zone_Plus_Power_LH_Per_Contact_Min,



    Hit_Manual_Plus_Power_LH_Degree_Max,
    Hit_Manual_Plus_Power_LH_Degree_Min,

    Hit_Manual_Plus_Power_LH_Modify_Max,
    Hit_Manual_Plus_Power_LH_Modify_Min,

    Hit_Foul_Backnet_Default_Angle,
    Hit_Foul_Backnet_Protage_Contact_Max,
    Hit_Foul_Backnet_Protage_Contact_Min,

    Hit_Foul_Backnet_Plus_Angle_Max,
    Hit_Foul_Backnet_Plus_Angle_Min,

    HitBlendDeadZone_X,
    HitBlendDeadZone_Y,

    /// <summary>
    /// These eight entries take 131–138 and are separate members from StealStartTimeMax through
    /// StealStartTimeMinAI (10–13).
    /// </summary>
    STEAL_STARTTIME_WORST_MAX,
    STEAL_STARTTIME_WORST_MIN,
    STEAL_STARTTIME_BEST_MAX,
    STEAL_STARTTIME_BEST_MIN,
    STEAL_STARTTIME_WORST_MAX_AI,
    STEAL_STARTTIME_WORST_MIN_AI,
    STEAL_STARTTIME_BEST_MAX_AI,
    STEAL_STARTTIME_BEST_MIN_AI,

    S_ZONE_BATTING_EYE_MIN,
    S_ZONE_BATTING_EYE_MAX,
    S_ZONE_BATTING_EYE_MIN_START,
    S_ZONE_BATTING_EYE_MAX_START,

    Max
};

public enum GlobalConstLevel
{
    VeryEasy = 0,
    Easy,
    Normal,
    Hard,
    VeryHard,
    /// <summary>
    /// CakeWalk is 5, the same value as GameConfigLevel.Max and GameRuleLevel.Max. Casting it into
    /// either of those enums gives their end marker rather than a level, and this enum's Max
    /// becomes 6.
    /// </summary>
    CakeWalk,
    Max
}

public enum GlobalConstType
{
    /// <summary>
    /// Hit_Timming_*, Hit_Focus_* and AIPitchControl_* list grades as FAIL, NORMAL, POWER, BEST,
    /// while the Swing_PITCHING groups run BEST down to FAIL. One grade offset therefore cannot
    /// index both layouts: offset 3 gives Hit_Focus_BEST (43) but Swing_PITCHING_FAIL (17).
    /// </summary>
    Hit_Timming_FAIL			=0,
    Hit_Timming_NORMAL			,
    Hit_Timming_POWER			,
    Hit_Timming_BEST			,

    Swing_CASE1					,
    Swing_CASE2					,
    Swing_CASE3					,
    Swing_CASE4					,

    Swing_0B0S					,
    Swing_0B2S					,
    Swing_3B1S					,
    Swing_3B2S					,
    Swing_2B0S					,
    Swing_3B0S					,

    Swing_PITCHING_BEST			,
    Swing_PITCHING_POWER		,
    Swing_PITCHING_NORMAL		,
    Swing_PITCHING_FAIL			,

    Swing_PITCHING_BEST_BALL	,
    Swing_PITCHING_POWER_BALL	,
    Swing_PITCHING_NORMAL_BALL	,
    Swing_PITCHING_FAIL_BALL	,

    Swing_LOCATION_CENTER_C		,
    Swing_LOCATION_CENTER_H		,
    Swing_LOCATION_CENTER_L		,

    Swing_LOCATION_IN_C			,
    Swing_LOCATION_IN_H			,
    Swing_LOCATION_IN_L			,

    Swing_LOCATION_OUT_C		,
    Swing_LOCATION_OUT_H		,
    Swing_LOCATION_OUT_L		,

    Swing_STRIKE_SWING_EYE_MAX	,
    Swing_STRIKE_SWING_EYE_MIN	,

    Swing_BALL_SWING_EYE_MAX	,
    Swing_BALL_SWING_EYE_MIN	,

    Swing_BALL_DISTANCE_AREA1	,
    Swing_BALL_DISTANCE_AREA2	,
    Swing_BALL_DISTANCE_AREA3	,
    Swing_BALL_DISTANCE_AREA4	,
    Swing_BALL_DISTANCE_AREA5	,

    Hit_Focus_FAIL				,
    Hit_Focus_NORMAL			,
    Hit_Focus_POWER				,
    Hit_Focus_BEST				,
    /// <summary>
    /// Hit_Focus_MAX is an ordinary entry (44) followed by more entries; the enum's end marker is
    /// Max at the bottom.
    /// </summary>
    Hit_Focus_MAX				,

    AI_1BRunner_Hold_PROTAGE_MIN	,
    AI_1BRunner_Hold_PROTAGE_MAX	,
    AI_2BRunner_Hold_PROTAGE_MIN	,
    AI_2BRunner_Hold_PROTAGE_MAX	,
    AI_3BRunner_Hold_PROTAGE_MIN	,
    AI_3BRunner_Hold_PROTAGE_MAX	,

    AIPitcherControl_MAX_BEST		,
    AIPitcherControl_MIN_BEST		,
    AIPitcherControl_MAX_POWER		,
    AIPitcherControl_MIN_POWER		,
    AIPitcherControl_MAX_NORMAL		,
    AIPitcherControl_MIN_NORMAL		,

    AIPitchingInside_0S2B			,
    AIPitchingInside_0S3B			,
    AIPitchingInside_1S3B			,
    AIPitchingInside_2S3B			,
    AIPitchingInside_2S0B   		,
    AIPitchingInside_def  			,
    AIPitchingInside_First  		,

    Best_Reaction_Time_Infielder	,
    Worst_Reaction_Time_Infielder	,

    Best_Reaction_Time_Outfielder	,
    Worst_Reaction_Time_Outfielder	,

    CenterPitchingRatio				,
    ContactBallTrackingMax			,
    ContactBallTrackingMin			,
    PitchingGage_Charging_Time		,

    BattingZone_Size				,

    MissSwing_Default_Stat			,
    MissSwing_SPD_MAX    			,
    MissSwing_SPD_MIN    			,

    MissSwing_POW_MAX    			,
    MissSwing_POW_MIN    			,

    MissSwing_CON_MAX    			,
    MissSwing_CON_MIN    			,

    MissSwing_MOV_MAX    			,
    MissSwing_MOV_MIN    			,

    AIPitchControl_FAIL    			,
    AIPitchControl_Normal  			,
    AIPitchControl_Power   			,
    AIPitchControl_Best    			,

    AIPitchingInside_STRIKE_MAX		,
    AIPitchingInside_STRIKE_MIN		,

    AIPitchingInside_BALL_MAX		,
    AIPitchingInside_BALL_MIN		,

    Max
}

public enum HOTTIME_EVENT_TYPE
{
    Gold = 0,
    EXP,
    PlayCount,
};

/// <summary>
/// None is -1, so default(HOTTIME_TYPE) and a zeroed field read as Season (0), not None; None has
/// to be set explicitly.
/// </summary>
public enum HOTTIME_TYPE
{
    None = -1,
    Season = 0,
    Versus_Action,
    Versus_Simulation,
};

public enum GameRuleLevel
{
    VeryEasy = 0,
    Easy,
    Normal,
    Hard,
    VeryHard,
    Max
}

/// <summary>
/// Section comments only group entries, and numbering runs unbroken from 0: Gauge_Charging_Speed is
/// 10, PITCH_RELEASE_SELECT 43 and Max 44.
/// </summary>
public enum GameRuleData
{
    // 수비 스태미나 감소
    HoldStaminaMinus = 0,
    StaminaWarning,
    StaminaWarningSection,

    // 버튼 비활성화 시간
    ButtonDisableTime,
    PickOffLimitCount,

    //강판 시작 스태미나
    ChangePitcherStamina,

    // 투구 Miss
    Normal_Control_Miss,
    PowerPitching_Miss,
    PowerPitching_Miss_Min,
    FailPitching_Miss,

    // 투구 속도
    Gauge_Charging_Speed,

    Normal_Piching_Power_Min,
    Normal_Piching_Power_Max,

    Max_Piching_Power_Min,
    Max_Piching_Power_Max,

    Power_Piching_Power_Min,
    Power_Piching_Power_Max,

    Fail_Piching_Power_Min,
    Fail_Piching_Power_Max,

    // 투구 상수
    Best_Gauge_Const,
    Power_Gauge_Const,

    Normal_Decrease_Con_Min,
    Normal_Decrease_Con_Max,

    Best_Decrease_Con_Min,
    Best_Decrease_Con_Max,

    Power_Decrease_Con_Min,
    Power_Decrease_Con_Max,

    Fail_Decrease_Con_Min,
    Fail_Decrease_Con_Max,

    // 타격
    Hit_Decrease_Con,

    // 홈런
    HR_Decrease_Con,

    // 시드로직
    Mental_Tension_Const,
    Mental_Tension_Runner_Speed,
    Fullcount_StaminaMinus_Protage,

    RECOVERY_INN_PROTAGE_MAX,
    RECOVERY_INN_PROTAGE_MIN,

    RECOVERY_INN_VARIABLE_BASIC,
    RECOVERY_INN_VARIABLE_DECREASE_CON,
    RECOVERY_INN_BASIC,

    RECOVERY_INN_LIMIT,

    PITCH_DECREASE_STAMINA_SP,	//스타터
    PITCH_DECREASE_STAMINA_RP,	//불펜
    PITCH_DECREASE_STAMINA_CP,	//마무리

    PITCH_RELEASE_SELECT,       // 구종해금 할인 연계

    Max
}

public enum HITBALL_CATCH_TYPE
{
    None = 0,
    EasyInfieldFly = 1,
    HardInfieldFly = 2,
    InfieldLineDrive = 3,
    EasyOutfieldFly_Short = 4,
    EasyOutfieldFly_Long = 5,
    HardOutfieldFly = 6,
    /// <summary>
    /// BatterFlyOut repeats 6, the value of HardOutfieldFly. A switch cannot carry case labels for
    /// both because that is a duplicate label, and ToString on 6 may return either name.
    /// </summary>
    BatterFlyOut = 6,
    EasyInfieldGround = 7,
    HardInfieldGround = 8,
    InfieldGroundHit = 9,
    OutfieldHit_Short = 10,
    OutfieldHit_Long = 11,
    HomeRun = 12
}

public enum E_PITCHER_SITUATION
{
    None,
    Admission,
    Change,
    SO,
    Win,
    Tire,
    HR,
    WALKOFF_WIN,
    WALKOFF_DRAW,
    TOTAL
};

public enum E_PITCHER_HOLD
{
    None,
    Hold1B,
    Hold2B,
    Hold3B,
    TOTAL
};

public enum E_PITCHER_SO_TYPE
{
    None,
    SO1,
    SO2,
    SOC1,
    SOC2,
    SOC3,
    SOC4,
    SOC5
}

/// <summary>
/// Numbered 0–14 in declaration order, with TOTAL at 15.
/// </summary>
public enum E_PARAMETER_DEFENDER
{
    nCommonType,
    nCommonDetailType,
    bSituation,
    bPitcherThrow,
    bPitcherHold,
    bHit,
    nPitcherThrowType,
    bPitcherDefense,
    bCatcherCatch,
    bCatcherCatchCast,
    bCatcherCatchEnd,
    tSituationP,
    tSituationC,
    tSituationD,
    bHomerunDerbyMode,

    TOTAL
}

public enum E_PARAMETER_ATTACKER
{
    nSwingType,
    nHitCancelType,

    bReady,
    bSwing,
    bHit,
    bBunt,
    bHitCancel,
    bRunner,

    nReachType,
    nLeadReturnType,

    bMoveComplete,
    bSteal,
    bStealReady,
    bOut,
    bMoveCast,

    tSlowMove,
    tWalkMove,

    nSituationType,
    nSituationDetailType,
    bChangeInning,

    bTagupCancel,

    // 시간
    tTurn,      //공이 투수 손에서 떠난 시간
    tMove,
    tSituation, //공격 아웃 처리 시간
    tBuntHit,
    tHit,
    tLeadReturn,
    tRunCastMove,

    // 홈런더비
    bHRDerby,

    /// <summary>
    /// Value_1 is pinned at 29, one past bHRDerby (28). A member added above it also takes 29,
    /// since pinned values are not checked against implicit ones.
    /// </summary>
    Value_1 = 29,
};

/// <summary>
/// Thirteen entries numbered 0–12 with no count member; bLeft is the last, at 12.
/// </summary>
public enum E_PARAMETER_JUDGE
{
    tSO,
    tStrike,
    tBall,
    tFoul,
    tHit,
    tOut_Normal,
    tOut_Dynamic,
    tSafe_Normal,
    tSafe_Dynamic,
    tMove,
    bMoveComplete,
    bThrow,
    bLeft,

}

// ======================================================================================== //
// Constants
// ======================================================================================== //
public enum E_PLAYER_POSITION
{
    ePP_NONE = 0,
    ePP_P,
    ePP_C,
    ePP_1B,
    ePP_2B,
    ePP_3B,
    ePP_SS,
    ePP_LF,
    ePP_CF,
    ePP_RF,
    /// <summary>
    /// ePP_DEF_MAX equals ePP_RF (9), an inclusive bound. The nine fielders run from ePP_P to
    /// ePP_DEF_MAX with &lt;=, and position - ePP_P gives a 0–8 index (ePP_SS gives 5).
    /// </summary>
    ePP_DEF_MAX = 9,

    /// <summary>
    /// The anchors 10, 14 and 20 equal what sequential numbering would give. Inserting a member in
    /// a block pushes its tail onto the next anchor: an extra runner entry makes ePP_RUNNER_3B 14,
    /// equal to ePP_JUDGE_H.
    /// </summary>
    ePP_BATTER		=10,
    ePP_RUNNER_1B,
    ePP_RUNNER_2B,
    ePP_RUNNER_3B,

    ePP_JUDGE_H		=14,
    ePP_JUDGE_1B,
    ePP_JUDGE_2B,
    ePP_JUDGE_3B,

    ePP_COACH_1B,
    ePP_COACH_3B,
    ePP_RUNNER_TOTAL = 20,

    TOTAL,

    // Other names of the same positions.
    NONE = ePP_NONE,
    /// <summary>
    /// Aliases follow TOTAL, so it stays 21. BATTER is 11 while ePP_BATTER is 10, and ePP_OF_CF is
    /// 7, the value of ePP_LF, so pick these aliases by value, not by spelling.
    /// </summary>
    None = ePP_NONE,
    ePP_NO = ePP_NONE,
    ePP_PITCHER = ePP_P,
    E_PLAYER_CATCHER = ePP_C,
    ePP_OF_CF = ePP_LF,     // the outfield starts here
    BATTER = ePP_RUNNER_1B,  // the base items' first (MatchBaseControlUI): the runner on first, as its taps read back (position - 11)
    ePP_ON_1B = ePP_RUNNER_1B,
    ePP_ON_2B = ePP_RUNNER_2B,
    RUNNER01_BASE = ePP_RUNNER_1B
};

/// <summary>
/// RunTo1B to RunToH are 1–4, Return1B to Return3B 5–7 and OnBase1B to OnBase3B 8–10, so adding n
/// inside a block moves n bases, e.g. RunTo1B + 2 = RunTo3B. The Return block has no home entry, so
/// RunToH + 1 is Return1B.
/// </summary>
public enum E_RUN_STATE				// 달리는 상태 체크
{
    None,

    RunTo1B,
    RunTo2B,
    RunTo3B,
    RunToH,

    Return1B,
    Return2B,
    Return3B,

    OnBase1B,
    OnBase2B,
    OnBase3B,
    OnBatterBox,
    OnBaseH,

    TOTAL,

    // Other names of the same states.
    RunToHB = RunToH,
    /// <summary>
    /// These aliases sit after TOTAL, which keeps it at 13; BackTo*, RunBackTo* and Return* of each
    /// base are the same value.
    /// </summary>
    BackTo1B = Return1B,
    BackTo2B = Return2B,
    BackTo3B = Return3B,
    RunBackTo1B = Return1B,
    RunBackTo2B = Return2B,
    RunBackTo3B = Return3B
};

public enum E_RUNNER_RUN			// 달리는 속도 체크
{
    None,
    RunFast,
    RunSlow,
    TOTAL
};

public enum EquipEventType
{
    EquipTranscend = 0,
    EquipExpUp,
}
