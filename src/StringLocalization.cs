/// <summary>
/// A string ID written as text, turned into its localised text.
/// </summary>
public static class StringLocalization
{
	public static string Locallization(this string stringID)
	{
		int id;
		return int.TryParse(stringID, out id) ? Manage.Utility.GetString(id) : stringID;
	}
}
