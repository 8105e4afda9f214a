/// <summary>
/// Common lookups of the text table: GetTextData gives the text of a string ID.
/// </summary>
public static class DBCommon
{
	public static string GetTextData(int textID)
	{
		return Manage.Utility.GetString(textID);
	}
}
