/// <summary>
/// TeamAbilityCreateData.teamAbilityType: 0 makes the ability, 1 is the destroyed (BM) kind.
/// </summary>
public enum TeamAbilityEffectType
{
	Create = 0,
	Destroy = 1,
}
