/// <summary>
/// Resource folders of the app's prefabs.
/// </summary>
public static partial class AppPath
{
	/// <summary>
	/// Folder of the message box prefabs, as UIResc finds MessageBoxUI.
	/// </summary>
	public const string sDefaultPrefabPath = "";
}
