using UnityEngine;

/// <summary>
/// A colour applied to a text the NGUI way: "[rrggbb]text[-]".
/// </summary>
public static class ColorTextExtension
{
	public static string ToString(this Color color, string text)
	{
		int r = Mathf.RoundToInt(Mathf.Clamp01(color.r) * 255f);
		int g = Mathf.RoundToInt(Mathf.Clamp01(color.g) * 255f);
		int b = Mathf.RoundToInt(Mathf.Clamp01(color.b) * 255f);
		return string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", r, g, b, text);
	}
}
