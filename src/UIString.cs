/*
 * Maps screen-text names to rows of the string table and reads the text through
 * Manage.Utility.GetString. ID gives integer constants that callers pass straight to that lookup.
 * The keys dictionary serves GetString(string) for text named by key. One shared instance is
 * exposed.
 */
using System.Collections.Generic;

/// <summary>
/// Screen texts named by id (ID) or by key; both are rows of the system string table
/// (block 996000).
/// </summary>
public class UIString
{
	public static readonly UIString instance = new UIString();

	public static class ID
	{
		public const int CMN_NEXT						= 996001;
		public const int CMN_REWARD_R2_RESULT			= 996002;
		public const int COM_COMBO						= 996003;
		public const int COM_EXTRA_PICK_ITEM			= 996004;
		public const int COM_REPORT_MATCH_AWARD			= 996005;
		public const int COM_REPORT_REWARD_ITEM			= 996006;
		public const int COM_REWARD_LIST				= 996007;
		public const int MATCH_RESULT_MY_TEAM_REC		= 996008;
		public const int RESULT_REWARD_ACTIVE_POINT		= 996009;
		public const int RESULT_REWARD_MATCH_RESULT		= 996010;
		public const int RESULT_REWARD_MVP				= 996011;
		public const int SEASON_LABEL_TRAININGPOINT		= 996012;
		public const int SEASON_LOCAL_SCHEDULE			= 996013;
		public const int SEASON_MAIN_ACTIONPOINT		= 996014;
		public const int SEASON_MANAGE_LABEL_33			= 996015;
		public const int SEASON_MATCHRESULT_LABEL_1		= 996016;
		public const int SEASON_MATCHRESULT_REWARD		= 996017;
	}

	/// <summary>
	/// Each key maps to one row between 996101 and 996115. Lookups are case-sensitive, because the
	/// dictionary uses the default string comparer.
	/// </summary>
	private static readonly Dictionary<string, int> keys = new Dictionary<string, int>
	{
		{ "Common_PowerRank_Sp",	996101 },
		{ "Common_PowerRank_S",		996102 },
		{ "Common_PowerRank_Ap",	996103 },
		{ "Common_PowerRank_A",		996104 },
		{ "Common_PowerRank_Bp",	996105 },
		{ "Common_PowerRank_B",		996106 },
		{ "Common_PowerRank_Cp",	996107 },
		{ "Common_PowerRank_C",		996108 },
		{ "Common_PowerRank_Dp",	996109 },
		{ "Common_PowerRank_D",		996110 },
		{ "GameUI_SpaceNoReturn",	996111 },
		{ "GameUI_Unsuitability",	996112 },
		{ "MenuCommon_Card_S",		996113 },
		{ "MenuCommon_SMLL",		996114 },
		{ "ProtocolError_1",		996115 },
	};

	/// <summary>
	/// The text of a key; an unknown key shows as itself.
	/// </summary>
	public string GetString(string key)
	{
		int id;
		// Null and unlisted keys come back unchanged. For example, an unlisted
		// "Common_PowerRank_X" is shown as that very text instead of failing.
		if (key == null || keys.TryGetValue(key, out id) == false)
			return key;
		return Manage.Utility.GetString(id);
	}
}
