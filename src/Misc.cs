/// <summary>
/// Small helpers for log text.
/// </summary>
public static class Misc
{
	/// <summary>
	/// Korean log text, as it is.
	/// </summary>
	public static string kr(string text)
	{
		return text;
	}
}
