/// <summary>
/// Bonus layers of a card's overall beyond the status categories; each is a bit of the same
/// status flag, after PlayerBase.StatusCategory's.
/// </summary>
public enum BatterBonus
{
	SuperstarPowerUp = PlayerBase.StatusCategory.Max,
}
