/// <summary>
/// Half of an inning: the top (away bats) or the bottom (home bats).
/// </summary>
public enum INNING_TYPE
{
	ITYPE_TOP,
	ITYPE_BOTTOM
}
