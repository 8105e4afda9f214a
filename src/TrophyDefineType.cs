/// <summary>
/// Trophy types, as the type column of the trophy table numbers them.
/// </summary>
public enum TrophyDefineType
{
	eGCOM_TRUNBATTLE_INNING_POINT_RESULT,
}
