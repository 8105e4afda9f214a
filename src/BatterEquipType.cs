/// <summary>
/// A batter's equipment slots, as PitcherEquipType is a pitcher's.
/// </summary>
public enum BatterEquipType
{
	goggle,
	bat,
	battingglove,
	guard,
	glove,
	spike,
	max
}
