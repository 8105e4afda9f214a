/// <summary>
/// Texts of the packet answers from the system string table (block 996500).
/// </summary>
public static class Localize
{
	/// <summary>
	/// Each property looks up its text on every read and caches nothing, so a caller always gets
	/// what the string table returns at that moment.
	/// </summary>
	public static string TryRegister				{ get { return Manage.Utility.GetString(996501); } }
	public static string TeamAbilityInfoUnknow		{ get { return Manage.Utility.GetString(996502); } }
	public static string TrophyData					{ get { return Manage.Utility.GetString(996503); } }
	public static string NotEnoughCash				{ get { return Manage.Utility.GetString(996504); } }
	public static string TeamAbilityRewardState		{ get { return Manage.Utility.GetString(996505); } }
	public static string PacketEXCEPTION			{ get { return Manage.Utility.GetString(996506); } }
	public static string DataLoadFail				{ get { return Manage.Utility.GetString(996507); } }
	public static string ReadyTeamInMycountry		{ get { return Manage.Utility.GetString(996508); } }
	public static string AddRosterFail				{ get { return Manage.Utility.GetString(996509); } }
	/// <summary>
	/// Read the same way as the message texts, although this one labels a button.
	/// </summary>
	public static string ButtonText_Close			{ get { return Manage.Utility.GetString(996510); } }
}
