/*
 * Drives a popup box of staff filter items: it collects the child items, gives each a starting
 * selection and routes their clicks back out. Apply shows the box and marks the current filter
 * from the given SetInfo. A click on an item is passed to onFilter, and then the box closes.
 */
using System;
using System.Collections.Generic;
using TeamManage;
using UnityEngine;

public class RosterStaffFilterBoxUI : UIBase
{
    private List<RosterStaffFilterItem> lstFilterItem;
    public Action<StyleFilterType> onFilter;
    public Action onCloseEvent;

    public override void Init()
    {
        base.Init();
        FindFilterItem();
        CloseFilterUI();
    }

    private void FindFilterItem()
    {
        // The first call creates the list and fills it. A later call on a list that is still empty
        // only logs an error. A later call on a non-empty list collects the child items again.
        if (lstFilterItem == null)
        {
            lstFilterItem = new List<RosterStaffFilterItem>();
        }
        else if (lstFilterItem.Count <= 0)
        {
            Debug.LogError("Filter Item list is samll");
            return;
        }

        transform.FindChildInComponents<RosterStaffFilterItem>(lstFilterItem);

        foreach (var item in lstFilterItem)
        {
            item.Init();
            // Every item starts out marked against StyleFilterType.All until Apply passes the real
            // filter.
            item.Apply(StyleFilterType.All);
            item.onClickItem = OnFilter;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SetInfo setInfo)
    {
        // The box is shown before the list check, so it opens even when there are no items to
        // update.
        OpenFilterUI();

        if (lstFilterItem == null || lstFilterItem.Count <= 0)
        {
            return;
        }

        foreach (var item in lstFilterItem)
        {
            item.Apply(setInfo.staffFilterType);
        }
    }

    private void OpenFilterUI()
    {
        SetActive(true);
    }

    public void CloseFilterUI()
    {
        // The box only hides while it is active and onCloseEvent is set, so an Init call before a
        // handler is assigned leaves the box visible.
        if (onCloseEvent != null)
        {
            if (isActive == true)
            {
                onCloseEvent();
                SetActive(false);
            }
        }
    }

    private void OnFilter(StyleFilterType filterType)
    {
        if (onFilter != null)
        {
            onFilter(filterType);
        }

        // The choice is forwarded before the box closes, so onFilter runs ahead of onCloseEvent.
        CloseFilterUI();
    }
}
