/*
 * Holds the app's named colors as public static fields. Refresh fills them by reflection from the
 * color table: each row's name is looked up as a field of this class. A row whose name matches no
 * Color field is skipped. Refresh never resets a field, so a field keeps its last assigned value.
 */
using UnityEngine;

/// <summary>
/// The app's named text and widget colors. Refresh takes each from the contents color table row
/// of the same name; a name the table lacks keeps white.
/// </summary>
public static class CustomColor
{
	public static Color Basic_Disable = Color.white;
	public static Color Basic_SubTitle = Color.white;
	public static Color Color_01 = Color.white;
	public static Color Color_02 = Color.white;
	public static Color Color_03 = Color.white;
	public static Color Color_04 = Color.white;
	public static Color Color_05 = Color.white;
	public static Color Color_06 = Color.white;
	public static Color Color_07 = Color.white;
	public static Color Color_08 = Color.white;
	public static Color Color_09 = Color.white;
	public static Color Color_10 = Color.white;
	public static Color Color_101 = Color.white;
	public static Color Color_11 = Color.white;
	public static Color Color_12 = Color.white;
	public static Color Color_13 = Color.white;
	public static Color Color_14 = Color.white;
	public static Color Color_15 = Color.white;
	public static Color Color_16 = Color.white;
	public static Color Color_17 = Color.white;
	public static Color Color_19 = Color.white;
	public static Color Color_20 = Color.white;
	public static Color Color_21 = Color.white;
	public static Color Color_22 = Color.white;
	public static Color ETC_Red = Color.white;

	public static void Refresh()
	{
		foreach (ContentsColorData data in ContentsColorTBL.GetDicData().Values)
		{
			// The lookup is exact and case-sensitive over public static fields. For example, a row
			// named Color_03 sets Color_03, and a row named color_03 sets nothing.
			var field = typeof(CustomColor).GetField(data.name ?? string.Empty);
			if (field != null && field.FieldType == typeof(Color))
				field.SetValue(null, data.color);
		}
	}
}
