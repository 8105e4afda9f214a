/*
 * Holds an item ID and a count as a value pair. A unit is valid only when both are positive, and
 * AddCount merges only positive amounts with the same ID, returning false otherwise.
 */
using UnityEngine;

public struct ItemUnit
{
    public int itemID;
    public long itemCount;

    public ItemUnit(int id, long count = 1)
    {
        itemID = id;
        itemCount = count;
    }

    public bool isValid { get { return 0 < itemID && 0 < itemCount; } }

    public bool IsEqual(ItemUnit cmp)
    {
        if (itemID != cmp.itemID)
            return false;
        if (itemCount != cmp.itemCount)
            return false;
        return true;
    }

    public void SetCount(int count)
    {
        itemCount = count;
    }

    public bool AddCount(long count)
    {
        // Zero or negative amounts are refused, so AddCount never lowers the count.
        if (count <= 0)
            return false;
        itemCount += count;
        return true;
    }

    public bool AddCount(ItemUnit value)
    {
        if(itemID != value.itemID)
            return false;
        return AddCount(value.itemCount);
    }
}
