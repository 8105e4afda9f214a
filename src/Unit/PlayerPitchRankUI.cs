namespace Unit
{
	/// <summary>
	/// The pitcher's grade at each pitching role (starter, relief, closer): the position grades on
	/// the pitcher's slots.
	/// </summary>
	public class PlayerPitchRankUI : PlayerPositionRankUI
	{
	}
}
