/// <summary>
/// Ids of the simulated-play texts in the system string table (block 996700).
/// </summary>
public enum StringType
{
	NAME_CHANGE						= 996701,
	NAME_PINCHHIT					= 996702,
	NAME_PITCHERCHANGE				= 996703,
	UICAPTION_GAME_CHANGEMEMBER		= 996704,
	UICAPTION_GAME_CURMEMBER		= 996705,
	UICAPTION_GAME_MYTEAM_ORDER		= 996706,
	UICAPTION_GATE_GET_TEAM			= 996707,
}
