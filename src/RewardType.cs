/// <summary>
/// What a cost or reward is paid in, as its icon shows it.
/// </summary>
public enum RewardType
{
	None = 0,
	Enchant,
}
