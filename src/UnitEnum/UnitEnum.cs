using UnityEngine;

namespace UnitEnum
{
    /// <summary>
    /// Name_Only is 0 and is the default display.
    /// </summary>
    public enum NameType
    {
        Name_Only = 0,  //이름만 보여줌
        Year_Name,      //연도와 이름을 보여줌
    }

    public enum IconSize
    {
        /// <summary>
        /// The values are ordinals, not pixel sizes: IconSize_128 is 2.
        /// </summary>
        None = 0,
        IconSize_64 = 1,
        IconSize_128,    
    }

	public enum Size
	{
		Small = 0,
		Medium,
		Large,
	}

    public enum TeamEmblem
    {
        Emblem_Base = 0,
        Emblem_Primart,
        Emblem_Primart_main,
        Emblem_Small,
        Emblem_Middle,
    }

    public enum TeamSymbol
    {
        Symbol_32 = 0,
        Symbol_64,
        Away,                   // side variants: neither 32 nor 64, SetTeamSymbolFromTeamID keeps the sprite as it is
        Home,
    }

    /// <summary>
    /// Max is the number of languages (2).
    /// </summary>
    public enum Language
    {
        English = 0, 
        Korean,
        Max,
        Origin,                 // the team's own (common) name, as the CYVERA build shows it
        Jp,                     // regional names: not Korean, so the common name
        EnUs,
    }

	public enum Length
	{
		Full = 0,
		Short,
	}

	/// <summary>
	/// The explicit values 0–7 index the stat layers.
	/// </summary>
	public enum PlayerStatType
	{
		Base		= 0,	//스탯타입1
		Enchant		= 1,	//스탯타입2
		Training	= 2,	//스탯타입3
		Equip		= 3,	//스탯타입4
		Deck		= 4,	//스탯타입5
		Skill		= 5,	//스탯타입6
		Buff		= 6,	//스탯타입7
		Dynamic		= 7,	//스탯타입8
	}

	/// <summary>
	/// MainPos : 메인포지션
	/// LineupPos : 라인업에 배치된 포지션
	/// </summary>
	public enum PositionType
	{
		/// <summary>
		/// LineupPos is 0, so an unset position type means the lineup position.
		/// </summary>
		LineupPos = 0, MainPos = 1,
	}

	/// <summary>
	/// Pitcher stats are 1–7 and batter stats are 8–14. Max (15) can size an array indexed directly
	/// by stat.
	/// </summary>
	public enum PlayerStat
	{
		None		= 0,	//None
		P_Power		= 1,	//pitcher type_Power
		P_Control	= 2,	//pitcher type_Control
		P_Movement	= 3,	//pitcher type_Movement
		P_Speed		= 4,	//pitcher type_Speed
		P_Stamina	= 5,	//pitcher type_Stamina
		P_Spirits	= 6,	//pitcher type_Spirit
		P_Recovery	= 7,	//pitcher type_Recovery
		B_RContact	= 8,	//batter type_RContact
		B_LContact	= 9,	//batter type_LContact
		B_Power		= 10,	//batter type_Power
		B_Eye		= 11,	//batter type_Eye
		B_Speed		= 12,	//batter type_Speed
		B_Defense	= 13,	//batter type_Defence
		B_Throw		= 14,	//batter type_Throw
		Max			= 15,	//max
		B_Catch		= B_Defense,	//fielder catching the ball
		B_Hit		= B_Throw,		//fielder playing the ball on
	}
	
	public enum PlayerRecord
	{
		None			= 0,
		/// <summary>
		/// Batter records are bracketed by B_MinRange (100) and B_MaxRange (121). A value is a
		/// batter record when it lies strictly between them, for example B_Homerun = 107.
		/// </summary>
		B_MinRange		= 100,
		B_Game,
		B_Bat,
		B_SacrificeHit,
		B_Hit1,
		B_Hit2,
		B_Hit3,
		B_Homerun,
		B_RBI,
		B_Runs,
		B_StrikeOut,
		B_Balls,
		B_BallD,
		B_StealTry,
		B_StealSuccess,
		B_AB,
		B_HIT,
		B_AVG,
		B_OBP,
		B_SLG,
		B_OPS,
		B_MaxRange,
		
		/// <summary>
		/// Pitcher records lie strictly between P_MinRange (200) and P_MaxRange (223). For example,
		/// P_ERA = 219.
		/// </summary>
		P_MinRange		= 200,
		P_Game,
		P_Outs,
		P_Win,
		P_Lose,
		P_Save,
		P_OpponentBat,
		P_SacrificeHit,
		P_PHit,
		P_PHomerun,
		P_PRuns,
		P_PStrikeOut,
		P_Balls,
		P_BallD,
		P_QS,
		P_CG,
		P_SHO,
		P_Inning,
		P_BSD,
		P_ERA,
		P_OBA,
		P_WHIP,
		P_Hold,
		P_MaxRange,
	}

	/// <summary>
	/// Same members as StaffCard.CardType, but a separate type.
	/// </summary>
	public enum CardKind
	{
		FrontCard,
		BackCard,
		SmallCard,
		BigCard = FrontCard,
		LargeCard = FrontCard,
	}
}
