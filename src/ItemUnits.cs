using System.Collections.Generic;

/// <summary>
/// A list of reward items (item ID and count), such as the decoration items of a match reward or
/// the award items of a season.
/// </summary>
public class ItemUnits
{
	public List<ItemUnit> items { get; private set; }

	public ItemUnits(int capacity = 0)
	{
		items = new List<ItemUnit>(capacity < 0 ? 0 : capacity);
	}

	public ItemUnits(IEnumerable<ItemUnit> list)
	{
		items = (list != null) ? new List<ItemUnit>(list) : new List<ItemUnit>();
	}

	public void Add(ItemUnit item)
	{
		items.Add(item);
	}
}
