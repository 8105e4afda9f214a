/*
 * Shows inventory items in a fixed set of slots. Init creates one InventoryListItem under each
 * root object and sends each slot's click to onSelectItem. Apply hides every slot, then fills and
 * shows the first ones from a data list. SetSelected lets each slot check whether it matches the
 * selection. Init must run before Apply because Apply indexes the list that Init fills.
 */
using System;
using System.Collections.Generic;

public class InventoryWrapItemsUI : UIBase
{
    [UnityEngine.SerializeField]
    UnityEngine.GameObject[] object_ItemRoots;

    [UnityEngine.SerializeField]
    UIGrid uiGrid;

    [UnityEngine.SerializeField]
    UIBase itemPrefab;

    List<InventoryListItem> itemInfos;

    /// <summary>
    /// Counts root objects, not created slots, and is zero when the roots array is unassigned.
    /// </summary>
    public int slotCount { get { return object_ItemRoots == null ? 0 : object_ItemRoots.Length; } }

    public Action<ItemData> onSelectItem;

    public override void Init()
    {
        base.Init();

        if (null == itemInfos)
        {
            itemInfos = new List<InventoryListItem>();
        }

        if (null != object_ItemRoots)
        {
            for (int i = 0; object_ItemRoots.Length > i; i++)
            {
                InventoryListItem prefab = UIUtil.GetPrefab<InventoryListItem>(object_ItemRoots[i], new UIResc(itemPrefab), true);
                if (null != prefab)
                {
                    prefab.ClickAciton = OnSelectItem;
                    itemInfos.Add(prefab);
                }
            }
        }
    }

    public void Apply(List<ItemData> lstData)
    {
        // Hides every slot first, so slots left over from a longer earlier list stay hidden.
        Reset();

        if (null != lstData)
        {
            int cnt2 = lstData.Count;
            // Data beyond the slot count is dropped: five items in three slots shows three.
            int min = UnityEngine.Mathf.Min(cnt2, slotCount);

            for(int i = 0; min > i; i++)
            {
                itemInfos[i].SetActive(true);

                itemInfos[i].Apply(lstData[i], OnSelectItem);
            }

        }
        
    }

    public void Reset()
    {
        if (null != itemInfos)
        {
            if (itemInfos.Count > 0)
            {
                foreach (var item in itemInfos)
                {
                    item.SetActive(false);
                }
            }
        }
        
    }

    public void SetSelected(ItemData itemData)
    {
        if (null != itemInfos)
        {
            if (itemInfos.Count > 0)
            {
                foreach (var item in itemInfos)
                {
                    item.CheckSelect(itemData);
                }
            }
        }
        
    }

    public void OnSelectItem(ItemData itemData)
    {
        if(null != onSelectItem)
        {
            onSelectItem(itemData);
        }
    }
}
