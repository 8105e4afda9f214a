/// <summary>
/// Which players a team ability applies to: pitcher, batter or all.
/// </summary>
public enum TeamAbilityPlayerType
{
	Pitcher,
	Batter,
	All
}
