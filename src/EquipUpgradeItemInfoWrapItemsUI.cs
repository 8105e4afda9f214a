/*
 * Lays out up to a fixed number of upgrade item entries, one for each root object assigned in the
 * inspector, and passes clicks on them out through onClickItem. Init creates one entry under each
 * root. Apply hides every entry, then fills and shows the first min(list count, slot count)
 * entries with the given equipment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 장비 강화 아이템 정보
/// </summary>
public class EquipUpgradeItemInfoWrapItemsUI : UIBase
{
    public Action<EquipBase> onClickItem;

    [SerializeField]
    private GameObject[] object_ItemRoots;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UIBase itemPrefab;

    private List<EquipUpgradeItemListUI> itemEquipInfos;

    public int slotCount
    {
        // This counts roots rather than created entries, and Init skips any root where no entry
        // could be made.
        get { return object_ItemRoots == null ? 0 : object_ItemRoots.Length; }
    }

    public override void Init()
    {
        base.Init();

        // The list is created only if missing, so entries from an earlier Init stay in it.
        if (itemEquipInfos == null)
        {
            itemEquipInfos = new List<EquipUpgradeItemListUI>();
        }

        if (object_ItemRoots != null)
        {
            for (int slotIndex = 0; slotIndex < object_ItemRoots.Length; ++slotIndex)
            {
                EquipUpgradeItemListUI equipInfo = UIUtil.GetPrefab<EquipUpgradeItemListUI>(object_ItemRoots[slotIndex], new UIResc(itemPrefab), true);
                if (null != equipInfo)
                {
                    itemEquipInfos.Add(equipInfo);
                }
            }
        }
    }

    public void Apply(List<EquipBase> lstData)
    {
        Reset();

        int applyCount = 0;
        if (null != lstData)
        {
            applyCount = lstData.Count;
        }

        int index = 0;
        // index and slotIndex advance together. With 5 items and 3 slots, entries 0 to 2 are
        // filled and the last two items are ignored. Entries are looked up by slot position, so
        // every root must have produced an entry in Init.
        for (int slotIndex = 0, count = Mathf.Min(applyCount, slotCount); slotIndex < count; ++index, ++slotIndex)
        {
            itemEquipInfos[index].Apply(lstData[slotIndex]);
            // The handler is reassigned on every Apply, so each shown entry reports to this
            // wrapper's OnClickItem.
            itemEquipInfos[index].onClickItem = OnClickItem;
            itemEquipInfos[index].SetActive(true);
        }
    }

    public void Reset()
    {
        if (null != itemEquipInfos)
        {
            for (int slotIndex = 0, count = itemEquipInfos.Count; slotIndex < count; ++slotIndex)
            {
                EquipUpgradeItemListUI equipInfo = itemEquipInfos[slotIndex];
                if (null != equipInfo)
                {
                    equipInfo.SetActive(false);
                }
            }
        }
    }

    public void OnClickItem(EquipBase data)
    {
        if (onClickItem != null)
        {
            onClickItem(data);
        }
    }
}
