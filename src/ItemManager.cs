using System.Collections.Generic;

/// <summary>
/// The user's inventory, keyed by the inventory (unique) ID the server gives each stack.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
	const int UniformCategory = (int)ITEM_EFFECT_CATEGORY.Uniform;

	Dictionary<int, ItemData> items = new Dictionary<int, ItemData>();

	public static ItemManager Instance { get { return Inst; } }
	public static ItemManager inst { get { return Inst; } }

	public void Clear()
	{
		items.Clear();
	}

	/// <summary>
	/// A stack already held under the same unique ID takes the count on top; otherwise a new
	/// stack is made.
	/// </summary>
	public ItemData AddItem(int uniqueID, int itemID, int count, bool isNew = false, int expireTime = 0, int equipSlot = 0)
	{
		ItemData data;
		if (items.TryGetValue(uniqueID, out data) && data.nItemID == itemID)
		{
			data.nStackCount += count;
			data.isNew = data.isNew || isNew;
			return data;
		}

		data = new ItemData(uniqueID, itemID, count, isNew, expireTime, equipSlot);
		items[uniqueID] = data;
		return data;
	}

	/// <summary>
	/// Sets the stack to count; a stack brought to 0 or less is gone.
	/// </summary>
	public void ChangeItemCount(int uniqueID, int count)
	{
		ItemData data;
		if (items.TryGetValue(uniqueID, out data) == false)
			return;

		data.nStackCount = count;
		if (data.nStackCount <= 0)
			items.Remove(uniqueID);
	}

	/// <summary>
	/// Takes count from the stack; refused (false) when the stack is missing or short. A stack
	/// used up is removed.
	/// </summary>
	public bool UseItem(int uniqueID, int count = 1)
	{
		ItemData data;
		if (items.TryGetValue(uniqueID, out data) == false || data.nStackCount < count)
			return false;

		data.nStackCount -= count;
		if (data.nStackCount <= 0)
			items.Remove(uniqueID);

		return true;
	}

	public bool GetItemByUniqueID(int uniqueID, out ItemData data)
	{
		return items.TryGetValue(uniqueID, out data);
	}

	public ItemData GetItemByItemID(int itemID)
	{
		foreach (ItemData data in items.Values)
		{
			if (data.nItemID == itemID)
				return data;
		}
		return null;
	}

	/// <summary>
	/// Every stack of the effect category; false when there is none.
	/// </summary>
	public bool GatherItemByEffCategory(int category, out List<ItemData> list)
	{
		list = new List<ItemData>();
		foreach (ItemData data in items.Values)
		{
			if (data.nItemEffCategory == category && 0 < data.nStackCount)
				list.Add(data);
		}
		return 0 < list.Count;
	}

	public int GetItemCountByEffCategory(int category)
	{
		int count = 0;
		foreach (ItemData data in items.Values)
		{
			if (data.nItemEffCategory == category)
				count += data.nStackCount;
		}
		return count;
	}

	/// <summary>
	/// Number of stacks that are not uniforms.
	/// </summary>
	public int GetCountWithOutUniform()
	{
		int count = 0;
		foreach (ItemData data in items.Values)
		{
			if (data.nItemEffCategory != UniformCategory)
				count += 1;
		}
		return count;
	}

	/// <summary>
	/// Time left on the item: days when a day or more is left (isDay), else hours:minutes.
	/// </summary>
	public string GetRemainString(int uniqueID, out bool isDay)
	{
		isDay = false;

		ItemData data;
		if (items.TryGetValue(uniqueID, out data) == false || data.nExpireTime <= 0)
			return string.Empty;

		ExpireTimer timer = data.expireTimer;
		if (0 < timer.days)
		{
			isDay = true;
			return string.Format("{0}D", timer.days);
		}
		return string.Format("{0:00}:{1:00}", timer.hours, timer.minutes);
	}

	public ItemData GetUniformItemByRosterNo(int rosterNo)
	{
		foreach (ItemData data in items.Values)
		{
			if (data.nItemEffCategory == UniformCategory && data.xEquipSlot.IsActive(rosterNo))
				return data;
		}
		return null;
	}

	public int GetUnifomItemIDByRosterNo(int rosterNo)
	{
		ItemData data = GetUniformItemByRosterNo(rosterNo);
		return (data != null) ? data.nItemID : 0;
	}

	public void OnEquipUniform(int rosterNo, int teamUniformIdx, int uniqueID)
	{
		ItemData data;
		if (items.TryGetValue(uniqueID, out data) == false)
			return;

		Bit32Flag slot = data.xEquipSlot;
		slot.Active(rosterNo);
		data.nEquipSlot = (int)slot.value;
	}

	/// <summary>
	/// Takes the uniform off the roster; uniqueID 0 means whichever uniform it wears. False when
	/// there is nothing to take off.
	/// </summary>
	public bool UnEquipUniform(int rosterNo, int uniqueID)
	{
		ItemData data = null;
		if (0 < uniqueID)
			items.TryGetValue(uniqueID, out data);
		else
			data = GetUniformItemByRosterNo(rosterNo);

		if (data == null || data.xEquipSlot.IsActive(rosterNo) == false)
			return false;

		Bit32Flag slot = data.xEquipSlot;
		slot.Remove(rosterNo);
		data.nEquipSlot = (int)slot.value;
		return true;
	}
}
