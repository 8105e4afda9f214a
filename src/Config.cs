/// <summary>
/// App-wide settings written once at start by AppConfig.Setting (the inning limit again by the
/// season mode) and read everywhere. Not to be confused with Season.Auto.Config, the auto-play
/// options of the season mode.
/// </summary>
public static class Config
{
	public enum ProjectType
	{
		CYVERA,
		SYVIZO,
		NPB,
		CPBL,
	}

	/// <summary>
	/// Folder under Resources that holds the string list text files.
	/// </summary>
	public const string JSON_PATH = "dbdata/";

	public static ProjectType	project			{ get; private set; }
	public static bool			isWithoutDH		{ get; private set; }
	public static int			gameMaxInning	{ get; private set; }
	public static bool			isSecurity		{ get; private set; }
	public static bool			isPatchMode		{ get; private set; }
	public static string		dataPath		{ get; private set; }

	public static bool isCYVERA		{ get { return project == ProjectType.CYVERA; } }
	public static bool isSYVIZO		{ get { return project == ProjectType.SYVIZO; } }
	public static bool isCPBL		{ get { return project == ProjectType.CPBL; } }

	public static void OnProjectType(ProjectType type)	{ project = type; }
	public static void OnWithoutDH(bool withoutDH)		{ isWithoutDH = withoutDH; }
	public static void OnGameMaxInning(int maxInning)	{ gameMaxInning = maxInning; }
	public static void OnSecurity(bool security)		{ isSecurity = security; }
	public static void OnPatchMode(bool patchMode)		{ isPatchMode = patchMode; }
	public static void OnDataPath(string path)			{ dataPath = path; }
}
