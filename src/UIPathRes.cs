/// <summary>
/// Resource folders of the UI prefabs.
/// </summary>
public static class UIPathRes
{
	public const string MatchDir = "UI/Match/";
}

/// <summary>
/// A prefab inside its screen's folder, by the names of both.
/// </summary>
public static class UIPath
{
	public static string GetObj_2(string folder, string name) { return "UI/" + folder + "/" + name; }
}

public static class UIObjName
{
	public const string _VersusHistoryRecordGroup = "VersusHistoryRecordGroup";
	public const string _PlayrRecordListItem = "PlayerRecordListItem";
}

/// <summary>
/// Prefabs that the screens name by number, and the name each loads under.
/// </summary>
public static class NewResource
{
	public enum LOBBY { TEAM_ABILITY_ICON = 1 }
	public enum POPUP { VERSUS_LINEUP_VIEW = 101 }
	public enum SEASON { HRDERBY_ROUND = 92004 }

	public static string GetName(int id)
	{
		switch (id)
		{
			case (int)LOBBY.TEAM_ABILITY_ICON: return "TeamAbilityUnit";
			case (int)POPUP.VERSUS_LINEUP_VIEW: return "VersusLineupViewBox";
			case (int)SEASON.HRDERBY_ROUND: return "HRDerbyRoundUIs";
		}
		return null;
	}
}
