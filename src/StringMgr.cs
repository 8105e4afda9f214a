/// <summary>
/// Texts of the packet answers (EString) and constants (ConstKeyCode) from the system string table.
/// </summary>
public class StringMgr
{
	public static readonly StringMgr instance = new StringMgr();

	public string uGetText(EString id)
	{
		return Manage.Utility.GetString((int)id);
	}

	public static string GetConst(int id)
	{
		return Manage.Utility.GetString(id);
	}
}

/// <summary>
/// Ids in the system string table (block 996400).
/// </summary>
public enum EString
{
	Release_TeamCard_Result_On	= 996401,
	Release_TeamCard_Result_Off	= 996402,
	ProtocolSTAFFAccess1		= 996403,
	ProtocolSTAFFAccess2		= 996404,
	ProtocolSTAFFAccess3		= 996405,
}

/// <summary>
/// Ids in the system string table (block 996450).
/// </summary>
public enum ConstKeyCode
{
	IDC_CLUB_NONE_RANK			= 996451,
}
