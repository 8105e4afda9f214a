/// <summary>
/// A trophy a recipe needs (legend manufacture, team ability): which trophy and how many; -1 in
/// either means the slot is empty. The count held comes from the trophy room.
/// </summary>
public class TrophyMaterial
{
	public int trophyUID = -1;
	public int value = -1;

	public int stackCount
	{
		get
		{
			Trophy.TrophyRoomData data = Singleton<TrophyRoomManager>.Inst.GetTrophyData(trophyUID);
			return data != null ? data.stackCount : 0;
		}
	}

	/// <summary>
	/// True once enough of the trophy is held.
	/// </summary>
	public bool bRegister { get { return 0 < value && value <= stackCount; } }
}
