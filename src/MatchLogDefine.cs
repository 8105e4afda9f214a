using UnityEngine;

// Where the match log files go and how a row's cells are joined (MatchLogger, MatchLogUtil).

public static partial class Constants
{
	/// <summary>
	/// Default folder of the match logs, under the app's own data folder.
	/// </summary>
	public static string FGS_MATCH_LOG_Dir { get { return Application.persistentDataPath + "/MatchLog"; } }

	/// <summary>
	/// Team name used in the file name when the user has none.
	/// </summary>
	public const string FGS_LOG_No_Name = "NoName";

	/// <summary>
	/// Folder, team name, file name.
	/// </summary>
	public const string FGS_LOG_Format = "{0}/{1}_{2}";
}

public partial class MatchLogUtil
{
	/// <summary>
	/// Cell separator of a log row: the files are .csv.
	/// </summary>
	protected const string PuncLiner = ",";
}
