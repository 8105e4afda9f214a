/// <summary>
/// The homerun mode buffs, in the order the start request sends their flags (0 to 3).
/// </summary>
public enum BuffItemEffectType
{
	Buff_Power = 0,
	Buff_Combo_Add,
	Buff_Combo_Shield,
	Buff_Time,
}
