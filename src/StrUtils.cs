/// <summary>
/// Text helpers: Format as string.Format, and Append, which gives a new string (strings do not
/// change, so the caller keeps the result).
/// </summary>
public static class StrUtils
{
	public static string Format(string format, params object[] args)
	{
		return string.Format(format, args);
	}

	public static string Append(this string str, string value)
	{
		return str + value;
	}
}
