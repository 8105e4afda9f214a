/// <summary>
/// Two item box object kinds, player and item, and Max is 2, the count of kinds.
/// </summary>
public enum ITEM_BOX_OBJECT
{
	player = 0,
	item = 1,
	Max = 2,
}
