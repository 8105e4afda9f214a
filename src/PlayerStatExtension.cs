using System;

/// <summary>
/// Conversions of the stat kinds shown on the cards.
/// </summary>
public static class PlayerStatExtension
{
	/// <summary>
	/// The add-stat of the same name; Max for None.
	/// </summary>
	public static PlayerAddStat ConvertToAddStat(this UnitEnum.PlayerStat stat)
	{
		PlayerAddStat result;
		if (stat != UnitEnum.PlayerStat.None && Enum.TryParse(stat.ToString(), out result))
			return result;
		return PlayerAddStat.Max;
	}
}
