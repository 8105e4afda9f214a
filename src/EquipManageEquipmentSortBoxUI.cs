/*
 * A popup that lists equipment sort options and reports the one picked. Init gathers the
 * EquipManageEquipmentSortItem children, points each item's onClickSort at OnSort, and starts
 * hidden. Apply shows the popup and marks the item matching the current sort. A pick is forwarded
 * to onClickEquipmentSort, and then the popup closes.
 */
using Manage;
using System;
using System.Collections.Generic;
using TeamManage.Equip;
using UnityEngine;


public class EquipManageEquipmentSortBoxUI : UIBase
{
    
    
    public dgOnUIEvent onCloseEvent;
    public EquipManageEquipmentSortBoxUI.dgOnClickEquipmentSort onClickEquipmentSort;
    public Action<EquipSortType> onSortType;
    private List<EquipManageEquipmentSortItem> listSortItem;


    /// <summary>
    /// Items are found before CloseSortUI runs, and closing here also fires onCloseEvent if a
    /// handler is already attached.
    /// </summary>
    public override void Init()
    {
        base.Init();
        this.FindSortItem();
        this.CloseSortUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Needs Init to have run first, because listSortItem is created in FindSortItem.
    /// </summary>
    public void Apply(EquipSortType sortType)
    {
        this.OpenSortUI();
        if (0 < this.listSortItem.Count)
        {
            foreach (EquipManageEquipmentSortItem item in this.listSortItem)
            {
                item.Apply(sortType);
            }
        }
    }

    private void FindSortItem()
    {
        if (this.listSortItem == null)
        {
            this.listSortItem = new List<EquipManageEquipmentSortItem>();
        }
        GameObjectUtil.FindChildInComponents<EquipManageEquipmentSortItem>(this.transform, this.listSortItem);
        if (0 < this.listSortItem.Count)
        {
            foreach (EquipManageEquipmentSortItem item in this.listSortItem)
            {
                item.Init();
                item.onClickSort = new EquipManageEquipmentSortItem.dgOnClickSort(this.OnSort);
            }
        }
    }

    private void OpenSortUI()
    {
        this.SetActive(true);
    }

    /// <summary>
    /// onCloseEvent fires before the object is deactivated, on every close, including the one from
    /// Init.
    /// </summary>
    public void CloseSortUI()
    {
        if (this.onCloseEvent != null)
        {
            this.onCloseEvent();
        }
        this.SetActive(false);
    }

    /// <summary>
    /// Forwards first and then closes, so the listener gets the sort type before onCloseEvent runs.
    /// </summary>
    private void OnSort(EquipSortType sortType)
    {
        if (this.onClickEquipmentSort != null)
        {
            this.onClickEquipmentSort(sortType);
        }
        this.CloseSortUI();
    }


    public delegate void dgOnClickEquipmentSort(EquipSortType type);
}
