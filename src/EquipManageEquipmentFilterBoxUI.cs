/*
 * A pop-up box of equipment filter buttons that relays the chosen filter to its owner. Init
 * collects the child filter items, points each item's click at OnClickFilter, and starts the box
 * hidden. Apply opens the box and hands the current filter type to every item. A click notifies
 * onClickEquipmentFilter and then closes the box, and closing always fires onCloseEvent before the
 * box deactivates.
 */
using System.Collections.Generic;
using UnityEngine;
using Unit;
using TeamManage;

public class EquipManageEquipmentFilterBoxUI : UIBase
{

    public delegate void dgOnClickEquipmentFilter(TeamManage.Equip.EquipFilterType type);
    public dgOnUIEvent onCloseEvent = null;
    public dgOnClickEquipmentFilter onClickEquipmentFilter = null;

    private List<EquipManageEquipmentFilterItem> listFilterItem;

    /// <summary>
    /// Items are found and wired before CloseFilterUI hides the box. An onCloseEvent that is
    /// already assigned fires here as well.
    /// </summary>
    public override void Init()
    {
        base.Init();
        FindFilterItem();

        CloseFilterUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Opens the box first, then passes the same filter type to each item. With no items found, it
    /// only opens.
    /// </summary>
    public void Apply(TeamManage.Equip.EquipFilterType filterType)
    {
        OpenFilterUI();

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManageEquipmentFilterItem item in listFilterItem)
            {
                item.Apply(filterType);
            }
        }
    }

    private void FindFilterItem()
    {
        if (null == listFilterItem)
        {
            listFilterItem = new List<EquipManageEquipmentFilterItem>();
        }

        GameObjectUtil.FindChildInComponents<EquipManageEquipmentFilterItem>(this.transform, listFilterItem);

        if (0 < listFilterItem.Count)
        {
            foreach (EquipManageEquipmentFilterItem item in listFilterItem)
            {
                item.Init();
                item.onClickFilter = this.OnClickFilter;
            }
        }
    }

    private void OpenFilterUI()
    {
        this.SetActive(true);
    }

    /// <summary>
    /// The callback runs while the box is still active.
    /// </summary>
    public void CloseFilterUI()
    {
        if (null != onCloseEvent)
        {
            onCloseEvent();
        }

        this.SetActive(false);
    }

    /// <summary>
    /// The owner is notified first. Closing then fires onCloseEvent as well.
    /// </summary>
    private void OnClickFilter(TeamManage.Equip.EquipFilterType filterType)
    {
        if (null != onClickEquipmentFilter)
        {
            onClickEquipmentFilter(filterType);
        }

        CloseFilterUI();
    }

}
