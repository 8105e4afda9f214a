/// <summary>
/// One stack of an item in the user's inventory.
/// </summary>
public class ItemData
{
	/// <summary>
	/// Where a time-limited item (a uniform) stands.
	/// </summary>
	public enum EquipItemState
	{
		Unused,
		Equip,
		Keep,
		Limited,
		Unlimited,
	}

	public int nUniqueID;
	public int nItemID;
	public int nStackCount;

	/// <summary>
	/// Seconds left when the server sent the item; 0 means it never expires.
	/// </summary>
	public int nExpireTime;

	/// <summary>
	/// Rosters wearing this item (uniform), one bit per roster number.
	/// </summary>
	public int nEquipSlot;

	public bool isNew;

	public int nItemEffCategory;
	public int nItemEffValue;

	public ExpireTimer expireTimer = new ExpireTimer();

	public Bit32Flag xEquipSlot { get { return new Bit32Flag(nEquipSlot); } }

	public bool isExpire { get { return 0 < nExpireTime && expireTimer.isExpire; } }

	public int nItemFilter;
	public int nItemUseMethod;

	/// <summary>
	/// A stand-in entry built by a screen, with its effect given instead of read from the table
	/// (the team's default uniform).
	/// </summary>
	public ItemData(int uniqueID, int itemID, int count, int effCategory, int effValue, int expireTime, bool isNew, int itemFilter, int itemUseMethod, int equipSlot)
	{
		this.nUniqueID = uniqueID;
		this.nItemID = itemID;
		this.nStackCount = count;
		this.nItemEffCategory = effCategory;
		this.nItemEffValue = effValue;
		this.nExpireTime = expireTime;
		this.isNew = isNew;
		this.nItemFilter = itemFilter;
		this.nItemUseMethod = itemUseMethod;
		this.nEquipSlot = equipSlot;

		if (0 < expireTime)
			expireTimer.Active(expireTime);
	}

	public ItemData(int uniqueID, int itemID, int count, bool isNew, int expireTime, int equipSlot)
	{
		this.nUniqueID = uniqueID;
		this.nItemID = itemID;
		this.nStackCount = count;
		this.isNew = isNew;
		this.nExpireTime = expireTime;
		this.nEquipSlot = equipSlot;

		if (0 < expireTime)
			expireTimer.Active(expireTime);

		ItemTBLData data = ItemTBL.GetData(itemID);
		if (data != null)
		{
			nItemEffCategory = data.itemEffectCategory;
			nItemEffValue = data.itemEffectValue;
			nItemFilter = data.itemFilter;
			nItemUseMethod = data.itemUseMethod;
		}
	}
}
