/// <summary>
/// Child label names of the tutorial pages, each filled from the string table.
/// </summary>
public static class LocalizeTextTBL
{
	public const string TutorialPageButton_Ok = "TutorialPageButton_Ok";
}
