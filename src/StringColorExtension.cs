using System.Collections.Generic;

/// <summary>
/// Colours a text for an NGUI label by a colour name ("Red"): the text wrapped in NGUI's
/// [rrggbb]...[-] marks. An unknown name leaves the text as it is.
/// </summary>
public static class StringColorExtension
{
	static readonly Dictionary<string, string> hexByName = new Dictionary<string, string>
	{
		{ "Red",		"ff0000" },
		{ "Green",		"00ff00" },
		{ "Blue",		"0000ff" },
		{ "Yellow",		"ffff00" },
		{ "White",		"ffffff" },
		{ "Black",		"000000" },
		{ "Gray",		"808080" },
	};

	public static string UITextToColor(this string text, string colorName)
	{
		string hex;
		if (colorName == null || hexByName.TryGetValue(colorName, out hex) == false)
			return text;

		return "[" + hex + "]" + text + "[-]";
	}
}
