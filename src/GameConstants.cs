/// <summary>
/// Fixed formats and resource paths of the UI units.
/// </summary>
public static class GameConstants
{
	/// <summary> A stat bonus with a sign and two digits, e.g. +05. </summary>
	public const string NumberFormat2Digit = "+{0:00}";
	/// <summary> The club action points a club action costs. </summary>
	public const string ClubActionPointConsumeFormat = "-{0}";
	/// <summary> The club experience a club action costs. </summary>
	public const string ClubEXPConsumeFormat = "-{0}";
	/// <summary> A club buff's benefit in percent. </summary>
	public const string ClubBenefitFormat = "+{0}%";
	/// <summary> Folder of the club buff icons (by the item's icon name). </summary>
	public const string SpriteClubBuffIcon = "Image/Item/Icon/";
}
