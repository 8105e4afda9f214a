using System.Collections.Generic;

/// <summary>
/// 코드, 데이터 Inventory 을 사용 할 경우 더 직관적으로 변환해서 사용하세요..
/// 유지보수를 쉽게 할 수 있는 구조입니다.
/// Data 형식을 사용하여 EX 되길 바랍니다..
/// </summary>


public class ItemUnitEx
{
	//! Constructor
	public ItemUnitEx(int itemID, long itemCount)
	{
		// The item data is looked up once here, and a null result makes isValid false.
		this.itemID = itemID;
		this.itemData = Manage.Utility.GetItemData(itemID);
		this.itemCount = itemCount;
	}
	public int itemID { get; private set; }
	public long itemCount { get; private set; }
	public ItemTBLData itemData { get; private set; }

	//! 유효 체크
	public bool isValid { get { return itemData == null || 0l >= itemCount ? false : true; } }
	//! 아이템 유닛으로 반환
	public ItemUnit itemUnit { get { return new ItemUnit(itemID, itemCount); } }
	//! 비교
	public bool IsEqual(ItemUnitEx cmp)
	{
		if (itemID != cmp.itemID) return false;
		if (itemCount != cmp.itemCount) return false;
		return true;
	}

	/// <summary>
	/// Count 설정
	/// </summary>
	/// <param name="count"></param> 갯수
	public void SetCount(long count) { itemCount = count; }
	/// <summary>
	/// Count 추가
	/// </summary>
	/// <param name="count"></param> 갯수
	public bool AddCount(long count)
	{
		// Zero or negative amounts are rejected and leave the count unchanged.
		if (0 >= count) return false;
		itemCount += count;
		return true;
	}
	/// <summary>
	/// Count 추가
	/// </summary>
	/// <param name="count"></param> 갯수
	public bool AddCount(ItemUnitEx item)
	{
		// Different item IDs are never merged; the count is left as it was.
		if (itemID != item.itemID) return false;
		return AddCount(item.itemCount);
	}
	/// <summary>
	/// Count 감소
	/// </summary>
	/// <param name="count"></param> 갯수
	public bool SubCount(long count)
	{
		if (0 >= count) return false;
		itemCount -= count;
		// The count clamps at zero, so 3 minus 5 gives 0 and still returns true.
		if (itemCount < 0) itemCount = 0;
		return true;
	}
	/// <summary>
	/// Count 감소
	/// </summary>
	/// <param name="count"></param> 갯수
	public bool SubCount(ItemUnitEx item)
	{
		if (itemID != item.itemID) return false;
		return SubCount(item.itemCount);
	}
	//! 복제
	public ItemUnitEx Clone() { return new ItemUnitEx(itemID, itemCount); }
}

public class ItemUnitsEx
{
	//! Constructor
	public ItemUnitsEx()
	{
		this.items = new List<ItemUnitEx>();
	}
	//! Constructor
	public ItemUnitsEx(int capacity)
	{
		this.items = new List<ItemUnitEx>(capacity);
	}
	//! Constructor
	public ItemUnitsEx(List<ItemUnitEx> items)
	{
		// With a null list, items stays null; count and isValid then report it as empty.
		if (null == items) return;
		this.items = new List<ItemUnitEx>(items.Count);
		foreach (var e in items)
		{
			// Add skips null entries, so count can be smaller than the source list's.
			Add(e);
		}
	}
	public List<ItemUnitEx> items { get; private set; }
	public int count { get { return items != null ? items.Count : 0; } }
	public bool isValid { get { return 0 >= count ? false : true; } }


	//! item 추가
	public void Add(ItemUnitEx item) { if (null != item) items.Add(item); }
	//! item 반환
	public ItemUnitEx At(int index) { return 0 <= index && index < count ? items[index] : null; }
	//! 삭제 (해당 아이템 ID 의 첫 번째 항목만 삭제)
	public bool Remove(int itemID)
	{
		foreach (var e in items)
		{
			if (e.itemID != itemID) continue;
			// Removing inside the foreach works only because the method returns right away;
			// iterating on would throw.
			items.Remove(e);
			return true;
		}
		return false;
	}
	//! 삭제 (1개만 삭제)
	public bool Remove(ItemUnitEx item)
	{
		foreach (var e in items)
		{
			// A match needs both the same item ID and the same count.
			if (e.IsEqual(item) == false) continue;
			items.Remove(e);
			return true;
		}
		return false;
	}
	//! 모두 삭제
	public void Clear() { items.Clear(); }
	//! 복제
	public ItemUnitsEx Clone()
	{
		var instance = new ItemUnitsEx(items.Count);
		foreach (var e in items)
		{
			// Each entry is cloned, so changing counts in the copy leaves the original alone.
			instance.Add(e.Clone());
		}
		return instance;
	}
}
