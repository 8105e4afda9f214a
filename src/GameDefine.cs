/// <summary>
/// Enums for cards, condition, daily check, stamina, direction, achievements and money. Where Max
/// or eGM_MAX ends an enum that starts at 0, it equals the member count. DailyCheckDefine holds
/// only the constant 28.
/// </summary>
public enum CardType
{
	None = 0,
	FixEnchant,
	Condition,
}

public enum ConditionState
{
	Worst = 0,
	Bad,
	Normal,
	Good,
	Best,
	Max,
}

public enum DailyCheckBoxTapType
{
	DailyCheck = 0,
	Accumulate_Attend,
	NewDailyCheck,
	Event_1,
	Event_2,
	/// <summary>
	/// None comes last here, so it is 5 rather than 0.
	/// </summary>
	None,
}

public enum DailyCheckDefine
{
	MAX_CHECK_DAY = 28,
}

public enum DecreaseStaminaType
{
	Throw = 0,
	Hit,
	Homerun,
	Hold,
	Max,
}

public enum DirectionType
{
	Dir_U = 1,
	Dir_D,
	Dir_L,
	Dir_R,
	/// <summary>
	/// Directions start at 1, so Dir_Max is 5 for four directions.
	/// </summary>
	Dir_Max,
}

public enum ELEMENT_ACHIEVEMENT_TYPE
{
	Large = 0,
	Middle,
	Small,
	Max,
}

public enum E_GAME_MONEY
{
	eGM_POINT = 0,
	eGM_CASH,
	eGM_MILEAGE,
	eGM_MAX,
}
