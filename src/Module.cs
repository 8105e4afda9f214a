/// <summary>
/// Locale words for formatted strings; a word is given by its name.
/// </summary>
public static class Module
{
	public static string GetLocaleValue(StringTBL._LocaleId id)
	{
		return id.ToString();
	}
}
