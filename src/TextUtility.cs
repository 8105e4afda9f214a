using System.Collections.Generic;

/// <summary>
/// Shared texts named by a category and a key; each is a row of the system string table
/// (block 996600). An unknown key shows as itself.
/// </summary>
public static class TextUtility
{
	private static readonly Dictionary<string, int> keys = new Dictionary<string, int>
	{
		{ "Common.OKLabel",								996601 },
		{ "Option.OptionPushBoxUITitleCaption",			996602 },
		{ "Option.LeftButton",							996603 },
		{ "Option.RightButton",							996604 },
		{ "Option.Push_Shop_Left",						996605 },
		{ "Option.Push_Shop_Right",						996606 },
		{ "Option.Push_Auction_Left",					996607 },
		{ "Option.Push_Auction_Right",					996608 },
		{ "Option.Push_TurnVersus_Left",				996609 },
		{ "Option.Push_TurnVersus_Right",				996610 },
	};

	public static string GetCommonText(string category, string key)
	{
		int id;
		if (keys.TryGetValue(category + "." + key, out id) == false)
			return key;
		return Manage.Utility.GetString(id);
	}
}
