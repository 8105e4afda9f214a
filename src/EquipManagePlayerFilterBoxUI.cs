/*
 * A popup listing player filters (EquipManagePlayerFilterItem children) that hands the chosen
 * PlayerFilterType to onClickPlayerFilter. Init collects and wires the items, then hides the
 * popup. Apply reopens it and highlights the item matching the active filter. A click forwards the
 * value and closes the popup.
 */
using System;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipManagePlayerFilterBoxUI : UIBase
{
    public dgOnUIEvent onCloseEvent;
    public EquipManagePlayerFilterBoxUI.dgOnClickPlayerFilter onClickPlayerFilter;
    private List<EquipManagePlayerFilterItem> listFilterItem;

    /// <summary>
    /// Empties and drops the item list; Init has to run before this and before Apply, because the
    /// list is only created in FindFilterItem.
    /// </summary>
    public override void Clear()
    {
        this.listFilterItem.Clear();
        this.listFilterItem = null;
        base.Clear();
    }

    public void Apply(PlayerFilterType filterType)
    {
        this.OpenFilterUI();
        if (0 < this.listFilterItem.Count)
        {
            foreach (EquipManagePlayerFilterItem item in this.listFilterItem)
            {
                item.Apply(filterType);
            }
        }
    }

    private void FindFilterItem()
    {
        if (this.listFilterItem == null)
        {
            this.listFilterItem = new List<EquipManagePlayerFilterItem>();
        }
        GameObjectUtil.FindChildInComponents<EquipManagePlayerFilterItem>(this.transform, this.listFilterItem);
        if (0 < this.listFilterItem.Count)
        {
            foreach (EquipManagePlayerFilterItem item in this.listFilterItem)
            {
                item.Init();
                item.onClickFilter = new EquipManagePlayerFilterItem.dgOnClickFilter(this.OnFilter);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        this.FindFilterItem();
        this.CloseFilterUI();
    }

    /// <summary>
    /// The listener sees the filter before the close and its onCloseEvent.
    /// </summary>
    private void OnFilter(PlayerFilterType filterType)
    {
        if (this.onClickPlayerFilter != null)
        {
            this.onClickPlayerFilter(filterType);
        }
        this.CloseFilterUI();
    }

    private void OpenFilterUI()
    {
        this.SetActive(true);
    }

    /// <summary>
    /// Also called from Init, so an onCloseEvent handler attached beforehand runs at setup too.
    /// </summary>
    public void CloseFilterUI()
    {
        if (this.onCloseEvent != null)
        {
            this.onCloseEvent();
        }
        this.SetActive(false);
    }


    public delegate void dgOnClickPlayerFilter(PlayerFilterType filterType);
}
