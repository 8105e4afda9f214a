/// <summary>
/// The selected player's panel of the equipment select step: the same player, stats and gear
/// slots as on the player select step.
/// </summary>
public class EquipmentEquipSelectPlayerInfoUI : EquipmentPlayerSelectPlayerInfoUI
{
}
