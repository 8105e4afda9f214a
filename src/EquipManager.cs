using System.Collections.Generic;

/// <summary>
/// The user's equipment pieces, keyed by unique ID; a piece worn by a player carries his unique
/// ID (EquipBase.playerUniqueID).
/// </summary>
public class EquipManager : Singleton<EquipManager>
{
	Dictionary<int, EquipBase> equips = new Dictionary<int, EquipBase>();

	public void Initialize()
	{
		equips.Clear();
	}

	public void Clear()
	{
		equips.Clear();
	}

	/// <summary>
	/// A piece with the same unique ID is replaced.
	/// </summary>
	public void AddEquip(EquipBase equip)
	{
		if (equip != null)
			equips[equip.uniqueID] = equip;
	}

	public EquipBase FindEquip(int uniqueID)
	{
		EquipBase equip;
		return equips.TryGetValue(uniqueID, out equip) ? equip : null;
	}

	/// <summary>
	/// The piece of that item worn by that player.
	/// </summary>
	public EquipBase FindPlayerEquipByItemID(int itemID, int playerUID)
	{
		foreach (EquipBase equip in equips.Values)
		{
			if (equip.itemID == itemID && equip.playerUniqueID == playerUID)
				return equip;
		}
		return null;
	}

	/// <summary>
	/// Pieces nobody wears.
	/// </summary>
	public List<EquipBase> GetNoneEquips()
	{
		List<EquipBase> result = new List<EquipBase>();
		foreach (EquipBase equip in equips.Values)
		{
			if (equip.isEquip == false)
				result.Add(equip);
		}
		return result;
	}

	/// <summary>
	/// Drops the pieces a player wore (the card is gone).
	/// </summary>
	public void RemoveEquipByPlayerUID(int playerUID)
	{
		List<int> remove = new List<int>();
		foreach (EquipBase equip in equips.Values)
		{
			if (equip.playerUniqueID == playerUID)
				remove.Add(equip.uniqueID);
		}

		foreach (int uniqueID in remove)
			equips.Remove(uniqueID);
	}
}
