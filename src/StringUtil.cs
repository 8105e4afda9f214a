using System.Text;

/// <summary>
/// Text joins for the screens: Format as string.Format, Concat as string.Concat.
/// </summary>
public static class StringUtil
{
	public static string Format(string format, params object[] args)
	{
		return string.Format(format, args);
	}

	public static string Concat(params string[] values)
	{
		return string.Concat(values);
	}
}

/// <summary>
/// Adds a line to a StringBuilder: a line break goes in before every line but the first.
/// </summary>
public static class StringBuilderUtil
{
	public static void AppendLine(StringBuilder sb, string line)
	{
		if (sb.Length > 0)
			sb.Append('\n');
		sb.Append(line);
	}
}

/// <summary>
/// Gives the StringBuilders that text is built in. Each call gives an empty one of its own, so a
/// caller may hold several at once.
/// </summary>
public static class ArrayPool
{
	public static StringBuilder GetSB()
	{
		return new StringBuilder();
	}
}
