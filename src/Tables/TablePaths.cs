// Folders and file names that the tables load from. Every table lies in one folder, Resources/Table
// (TableReader.FOLDER); each folder name below points there, and each file name is the name of the
// table's file in it.

public static class Indexer
{
	public const string LUA = TableReader.FOLDER;
	public const string BALL_DATA = "BallData";
	public const string AI_BALL_DATA = "AIBallData";
	public const string AI_BALL_SPEED_DATA = "AIBallSpeedData";
	public const string CARE_DATA = "BeginnerCare";
}

public static partial class Constants
{
	public const string DataTableDirectory = TableReader.FOLDER;
}

public static class PATH
{
	public const string LOCAL_TABLEDATA_PATH = TableReader.FOLDER;
}

public static class TBL
{
	public const string PATH = TableReader.FOLDER;
}

public static class Path
{
	public const string TPath = TableReader.FOLDER;
	public const string RULE_PATH = TableReader.FOLDER;
	public const string DirectoryResources = TableReader.FOLDER;
	/// <summary>
	/// Prefix of the rule and quick-menu table file names.
	/// </summary>
	public const string TFILE = "TBL_";
}

public static class TBLPath
{
	public const string MasterPath = TableReader.FOLDER;
}

public static class TBLFile
{
	public const string SEASONHOMERUNTOURNAMENT = "SeasonHomerunTournament";
	public const string SEASONMISSION = "SeasonMission";
	public const string SEASONPENNANT_RACEREWARD = "SeasonPennantRaceReward";
	public const string SEASONPLAYER_REWARD = "SeasonPlayerReward";
	public const string SEASONPLAYER_UPSTAT = "SeasonPlayerUpStat";
	public const string SEASONPOSTSEASON_REWARD = "SeasonPostSeasonReward";
}

public static class FilePath
{
	public const string tableDir = TableReader.FOLDER;
	public const string manageTradeOption = "manage_trade_option.tbl";
}

public static class ClientDefine
{
	public const string STR_TABLE_PATH = TableReader.FOLDER;
	public const string STR_ENCHANT_TRAINER_TABLE = "ManageEnchantTrainer";
	public const string STR_INVENTORY_INCREASE_TABLE = "ManageInventoryIncrease";
	public const string STR_LEVELUP_PAY_TABLE = "ManageLevelupPay";
	public const string STR_LEVELUP_TABLE = "ManageLevelup";
}

public static class ClientConfig
{
	public const string TableFilePath = TableReader.FOLDER;
	public const string EnchantEqualPlayerTableFile = "ManageEnchantEqualPlayer";
	public const string EnchantPerTableFile = "ManageEnchantPer";
	public const string EnchantRestoreTableFile = "ManageEnchantRestore";
	public const string EnchantStatUpTableFile = "ManageEnchantStatUp";
	public const string LegendPlayerTableFile = "LegendPlayerList";
}

public static class GameConfig
{
	public const string CONFIG_PATH = TableReader.FOLDER;
	public const string GLOBAL_PATH = TableReader.FOLDER;
}

public static class DefineTable
{
	public const string path = TableReader.FOLDER;
	public const string fileTutorialInGame = "TutorialInGame";
	public const string fileTutorialInfo = "TutorialInfo";
	public const string fileTutorialPitchingGuide = "TutorialPitchingGuide";
	public const string fileTutorialStep = "TutorialStep";
	public const string file_Tutorial_RosterLineup = "TutorialRosterLineup";
	public const string file_UI_LabelOption = "UILabelOption";
}

public static class Util_Resource
{
	public const string s_TableDownPath = TableReader.FOLDER;
}

public static class PathDefine
{
	public const string SM02_DATA_TABLE = TableReader.FOLDER;
}

public static class PathInfo
{
	public const string TABLE = TableReader.FOLDER;
}

public static class FileName
{
	public const string CHARGE = "Charge";
	public const string CLUB_ADD_DAILY_GIFT = "ClubAddDailyGift";
	public const string CLUB_AUTHORITY = "ClubAuthority";
}

namespace AB
{
	public static class ConstValue
	{
		public const string CASE_RESOURCES = TableReader.FOLDER;
		public const string CASE_RES_PATH_AIBATTERCHANGECONSTTBL = "AIBatterChangeConstTBL";
		public const string CASE_RES_PATH_AIBUNTCONDITIONTBL = "AIBuntConditionTBL";
		public const string CASE_RES_PATH_AIDEFENSECHANGECONSTTBL = "AIDefenseChangeConstTBL";
		public const string CASE_AIBATTERCHANGECONSTTBL = "AIBatterChangeConstTBL({0})";
		public const string CASE_AIBUNTCONDITIONTBL = "AIBuntConditionTBL({0})";
		public const string CASE_AIDEFENSECHANGECONSTTBL = "AIDefenseChangeConstTBL({0})";
	}
}

public static class StringBoard
{
	public const string TABLE_PATH = TableReader.FOLDER;
}

public static class TableDefine
{
	public const string TABLE_PATH = TableReader.FOLDER;
	public const string ACTORTABLE_MANAGE_RANKUP = "ManageRankUpStep";
}

public static class TBLInfo
{
	public const string PATH = TableReader.FOLDER;
	public const string MANAGE_PLAYER_RELEASE = "ManagePlayerRelease";
	public const string MANAGE_RANKUP_BONUS = "ManageRankUpBonus";
	public const string MANAGE_RANKUP_STATUP = "ManageRankUpStatUp";
}

namespace AppStrings
{
	public static class TableFilePath
	{
		public const string TABLE_PATH = TableReader.FOLDER;
	}
}

public static class FilePathDefine
{
	public const string BaseTBLPath = TableReader.FOLDER;
}

public static class FileNameDefine
{
	public const string DefenseFormationTBL = "DefenseFormation";
	public const string EquipGradeRelieveTBL = "EquipGradeRelieve";
	public const string EquipGradeTBL = "EquipGrade";
}

public static class Global
{
	public const string m_attendPath = TableReader.FOLDER;
	public const string m_attendFile = "EventGift";
}

/// <summary>
/// Folder of the string tables.
/// </summary>
public static class _path
{
	public const string _resPath = TableReader.FOLDER;
	public const string _languagePath = "";
}

/// <summary>
/// File names of the string tables.
/// </summary>
public static class _file
{
	public const string STRING_SYSTEM = "StringSystem";
	public const string STRING_PLAYER = "StringPlayer";
	public const string STRING_GUIDE = "StringGuide";
	public const string STRING_STAFFROLL = "StringStaffroll";
}

public static class VersusDefine
{
	public const string TBLFILE_NAME_VERSUS_DEFINE = "VersusDefine";
	public const string TBLFILE_NAME_VERSUS_EMOTICON = "VersusEmoticon";
	public const string TBLFILE_NAME_V_USERGROUP_POINT = "VersusUserGroupPoint";
	public const string TBLFILE_NAME_V_WEEKLY_RESULT_REWARD = "VersusWeeklyResultReward";
}

public static partial class Define
{
	public const string TABLE_PATH = TableReader.FOLDER;
	public const string TeamAbilityLineTBL = "TeamAbilityLine";
	public const string TeamAbilityTBL = "TeamAbility";
	public const string TeamCreateListTBL = "TeamCreateList";
	public const string TeamCreatePlayerDefaultTBL = "TeamCreatePlayerDefault";
}

public static partial class Const
{
	public static class Path
	{
		public const string periodic_tables_folder = TableReader.FOLDER;
	}

	/// <summary>
	/// Marks in table text that StringList turns into a line break and a carriage return.
	/// </summary>
	public static class _replaceKey
	{
		public const string _text = "\\n";
		public const string _carriageReturn = "\\r";
	}

	public static class _replaceValue
	{
		public const string _carriageReturn = "\r";
	}
}

/// <summary>
/// Which text list StringTable.Get looks in.
/// </summary>
public enum eTextTable
{
	Table,
}

public static partial class StringTable
{
	/// <summary>
	/// The club's join requests box.
	/// </summary>
	public const string ClubJoinRecvBoxResc = "Prefabs/UI/Club/ClubJoinRecvBoxUI";

	/// <summary>
	/// A page count: the coloured current page, then the maximum in its own colour ({2}).
	/// </summary>
	public const string PageFormat = "{0}/{2}{1}";

	/// <summary>
	/// The text lists that these keys name are not among the game's data here, so the key itself
	/// is given (tables use it only to label their ToString).
	/// </summary>
	public static string Get(eTextTable table, string key)
	{
		return key;
	}
}

public static partial class Define
{
	public enum eColorType
	{
		TableName,
	}

	/// <summary>
	/// Wraps text in the NGUI colour mark of its kind, e.g. "[ffcc00]TeamAbilityLineTBL[-]".
	/// </summary>
	public static string GetColorString(string text, eColorType type)
	{
		switch (type)
		{
		case eColorType.TableName:
			return "[ffcc00]" + text + "[-]";
		}
		return text;
	}
}
