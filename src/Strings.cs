/// <summary>
/// Names the lineup screens use: child object names of their labels (Key) and the texts they
/// set in code (Script). Each is its own key as text.
/// </summary>
public static class Strings
{
	public static class Key
	{
		public const string lineup_roster_select = "lineup_roster_select";
		public const string lineup_dh_type = "lineup_dh_type";
		public const string lineup_Team_Lineup = "lineup_Team_Lineup";
	}

	public static class Script
	{
		public const string rosterNo1 = "rosterNo1";
		public const string rosterNo2 = "rosterNo2";
		public const string TUTORIAL_NONAME = "TUTORIAL_NONAME";
	}

	public static class Value
	{
		public static class Demo
		{
			/// <summary> Names and formats of the season level select screen. </summary>
			public static class Info
			{
				public const string SEASON_LEVEL_SELECT_UI_LIST_ITEM_NAME = "SeasonLevel_{0}";

				public static string SEASON_VALUE_FMT(string name, string gameCount)
				{
					return string.Format("{0} ({1})", name, gameCount);
				}
			}
		}
	}
}
