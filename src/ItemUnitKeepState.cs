/// <summary>
/// Whether an item slot shows the icon of the item the user keeps.
/// </summary>
public enum ItemUnitKeepState
{
	KeepIconOff,
	KeepIconOn,
}
