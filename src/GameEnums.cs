/// <summary>
/// Shared game enums for training stats, tutorial outcomes, enchant types, homerun settings and
/// in-game camera constants. Most of them end in a Max member equal to the count of the members
/// before it. That lets Max serve as an array length or loop bound only while new members go just
/// before it.
/// </summary>
public enum TrainingStat
{
    P_Stamina = 0,
    P_Recovery,
    P_Spirits,
    P_Control,
    P_Speed,
    P_Movement,
    P_Power,

    /// <summary>
    /// The B_ group starts at 7, right after the seven P_ stats.
    /// </summary>
    B_LContact,
    B_RContact,
    B_Power,
    B_Throw,
    B_Speed,
    B_Defense,
    B_Eye,

    /// <summary>
    /// A_Random is 14, and Max is 15, the count of all stats.
    /// </summary>
    A_Random,

    Max
}

public enum TutorialType
{
    Best = 0,
    Normal,
    OverPitch,
    Fail,

    /// <summary>
    /// Max is 4.
    /// </summary>
    Max
}

public enum eEnchantType
{
    /// <summary>
    /// With None at 0, Type1 to Type5 take the values 1 to 5.
    /// </summary>
    None = 0,
    Type1,
    Type2,
    Type3,
    Type4,
    Type5,
}

public enum eHomerunDefine
{
    eHomerunDefine_MaxRefillTicketCount = 0,
    eHomerunDefine_PlayTime,
    eHomerunDefine_BonusTimeDistance,
    eHomerunDefine_BonusTime,
    eHomerunDefine_BurningMax,
    eHomerunDefine_BurningTime,
    eHomerunDefine_BurningEffect,
    eHomerunDefine_MaxDistance,
    eHomerunDefine_MaxPoint,
    eHomerunDefine_HitPoint,
    eHomerunDefine_HomerunPoint,
    eHomerunDefine_ComboPoint,
    eHomerunDefine_CyclingHomerun,
    eHomerunDefine_AimHomerun,
    eHomerunDefine_PlusContact,
    eHomerunDefine_PlusPower,
    eHomerunDefine_SpecialballDefaultGroup,
    eHomerunDefine_PitcherRight,
    eHomerunDefine_PitcherLeft,
    eHomerunDefine_HitMaxPoint,
    eHomerunDefine_HitMaxHomerun,
    eHomerunDefine_HitMaxDist,
    eHomerunDefine_HitMaxCombo,
    eHomerunDefine_Stadium,
    eHomerunDefine_BallSpeed,
    eHomerunDefine_BurningContact,
    eHomerunDefine_BurningPower,
    eHomerunDefine_Goal_PlusBurningPower,

    /// <summary>
    /// eMax is 28, the count of settings listed above it.
    /// </summary>
    eMax
}

public enum eIngameDirectionConst
{
    CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM = 0,
    CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM,

    /// <summary>
    /// Max is 2.
    /// </summary>
    Max
}

public enum statisticType
{
    total = 0,
}
