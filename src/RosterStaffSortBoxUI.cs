/*
 * Drives a popup box of staff sort items in the same way as the filter box. Child items are
 * collected once and start marked as StaffSortType.OldStaff. Apply shows the box and marks the
 * SetInfo's sort type. A click forwards the chosen type to onSort and then closes the box.
 */
using System;
using System.Collections.Generic;
using TeamManage;
using UnityEngine;

public class RosterStaffSortBoxUI : UIBase
{
    private List<RosterStaffSortItem> lstSortItem;
    public Action<StaffSortType> onSort;
    public Action onCloseEvent;

    public override void Init()
    {
        base.Init();
        FindFilterItem();
        CloseSortUI();
    }

    private void FindFilterItem()
    {
        // A list that already exists but is empty only logs an error and is left unfilled.
        if (lstSortItem == null)
        {
            lstSortItem = new List<RosterStaffSortItem>();
        }
        else if (lstSortItem.Count <= 0)
        {
            Debug.LogError("Sort Item list is samll");
            return;
        }

        transform.FindChildInComponents<RosterStaffSortItem>(lstSortItem);

        foreach (var item in lstSortItem)
        {
            item.Init();
            item.onClickItem = OnSort;
            item.Apply(StaffSortType.OldStaff);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SetInfo setInfo)
    {
        OpenSortUI();

        // A null list or an empty list skips the marking step, but the box has already been
        // opened.
        if (lstSortItem != null)
        {
            if (lstSortItem.Count <= 0)
            {
                return;
            }

            foreach (var item in lstSortItem)
            {
                item.Apply(setInfo.staffSortType);
            }
        }
    }

    private void OpenSortUI()
    {
        SetActive(true);
    }

    public void CloseSortUI()
    {
        // Hiding needs both a set onCloseEvent and an active box. The handler runs before
        // SetActive(false).
        if (onCloseEvent != null)
        {
            if (isActive == true)
            {
                onCloseEvent();
                SetActive(false);
            }
        }
    }

    /// <summary>
    /// This method is public, so outside code can also trigger a sort, which closes the box just as
    /// a click on an item does.
    /// </summary>
    public void OnSort(StaffSortType sortType)
    {
        if (onSort != null)
        {
            onSort(sortType);
        }

        CloseSortUI();
    }
}
