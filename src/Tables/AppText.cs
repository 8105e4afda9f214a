using System.Collections.Generic;

/// <summary>
/// The common texts that the table loaders write in their names and logs, by number. An unknown
/// number gives its first argument.
/// </summary>
public static class AppText
{
	private static readonly Dictionary<int, string> commonText = new Dictionary<int, string>
	{
		{ 2,	"Count({0})" },
		{ 16,	"{0} has no data of type {1}" },
		{ 33,	"Count({0})" },
		{ 48,	"{0} has no place for {1}" },
	};

	public static string GetCommonText(int no)
	{
		string text;
		if (commonText.TryGetValue(no, out text))
			return text;
		return "{0}";
	}
}
