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

	/// <summary>
	/// Text from the server as the screens show it: its written line marks ("\\n") become line
	/// breaks. Null gives an empty text.
	/// </summary>
	public static string ExToStringScript(this string str)
	{
		if (string.IsNullOrEmpty(str))
			return string.Empty;
		return str.Replace("\\n", "\n");
	}

	/// <summary>
	/// Text typed in as the server takes it: line breaks become written line marks ("\\n"), the
	/// reverse of ExToStringScript. Null gives an empty text.
	/// </summary>
	public static string ExToStringProtocol(this string str)
	{
		if (string.IsNullOrEmpty(str))
			return string.Empty;
		return str.Replace("\r\n", "\n").Replace("\n", "\\n");
	}
}
