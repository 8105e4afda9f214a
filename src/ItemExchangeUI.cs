/*
 * Shows the exchange list panel: it fills a pooled scroll view with one ItemExchangeItemUI per
 * data entry and offers a combo box for the All, Package and Item filters. Choosing a different
 * filter updates the button label and reports the byte through onFilterAction, and the scene
 * answers by calling Apply with the matching list. Each row's exchange click is forwarded through
 * onExchangeAction. Apply rebuilds every row, while Refresh only redraws the rows that already
 * exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class ItemExchangeUI : UIBase
{
#pragma warning disable 649
    [SerializeField] StringUIs stringUIs;
    [SerializeField] ComboSelectBoxUI uiComboBox;
    [SerializeField] ScrollViewUI uiScrollView;
#pragma warning restore 649
    /// <summary>
    /// These values match the filter bytes used by ItemExchangeManager, so a selected index can be
    /// passed straight to its Get.
    /// </summary>
    public enum ItemExchangeFilterType
    {
        All = 1,      // 981053
        Package = 2,// 981054
        Item = 3,
    }
    
    public System.Action<byte> onFilterAction;
    public System.Action<ItemExchangeData, int> onExchangeAction;
    [SerializeField] UIButton button_SelectType;
    private byte currFilterIndex;
    public override void Init()
    {
        base.Init();

        uiScrollView.MakeGameObjectPool(10, 5);
        // The panel starts on All (1), which matches the scene's default filter.
        currFilterIndex = 1;
        SetItemFilterComboBox(false, currFilterIndex);
    }
    public override bool Shuts()
    {
        return base.Shuts();
    }
    public override void Clear()
    {       
        base.Clear();
    }
    // Use this for initialization
    void Start()
    {
       StringUIs.SetLabel(stringUIs, 0, 981055);
       StringUIs.SetLabel(stringUIs, 1, 981056);
       StringUIs.SetLabel(stringUIs, 2, 981057);
        SetSelectItemType((byte)ItemExchangeFilterType.All);
    }

    public void Apply(List<ItemExchangeData> datalist)
    {           
        // All rows are removed first, so each Apply fully replaces the list.
        uiScrollView.RemoveAll();

        for(int i = 0; i < datalist.Count; i++)
        {
            ItemExchangeItemUI uiItem = uiScrollView.AddItem<ItemExchangeItemUI>();
            if(uiItem != null)
            {
                uiItem.Apply(datalist[i]);
                uiItem.onExchangeAction = OnExchangeAction;
            }
        }        
        RefreshUI();
    }

    public void Refresh()
    {
        for(int i=0; i<uiScrollView.grid.transform.childCount; i++)
        {
            // Redraws each existing row against the current inventory without rebuilding the list.
            uiScrollView.grid.GetChild(i).GetComponent<ItemExchangeItemUI>().Refresh();
        }
        RefreshUI();
	}

    public void SetSelectItemType(byte index)
    {
        currFilterIndex = index;
        int strID = 0;
        // Any other index, including Item, gives string ID 0.
        if (index == (byte)ItemExchangeFilterType.All)
            strID = 981053;
        else if (index == (byte)ItemExchangeFilterType.Package)
            strID = 981054;

        UIUtil.SetButton(button_SelectType, true, strID);
    }

    // 필터
    private void SetItemFilterComboBox(bool bActive, byte type)
    {
        if (uiComboBox != null)
        {
            uiComboBox.Apply(type);
            uiComboBox.SetActive(bActive);
            uiComboBox.onSelectCombo = OnFilterSelect;
        }
    }

    private void RefreshUI()
    {
        uiScrollView.repositionNow = true;
        uiScrollView.ResetPosition();
        // Scrolling is on only above four rows, so four rows leave it off and five turn it on.
        uiScrollView.scrollView.enabled = (uiScrollView.grid.transform.childCount > 4) ? true : false;
        uiScrollView.scrollView.panel.Refresh();
    }

    public void OnClickComboBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetItemFilterComboBox(true, currFilterIndex);
    }

    public void OnFilterSelect(byte index)
    {

        if(uiComboBox != null) 
            uiComboBox.SetActive(false);

        // Picking the current filter again only closes the combo box and sends nothing.
        if (currFilterIndex == index)
            return;
        
        SetSelectItemType(index);

        if(onFilterAction != null)
            onFilterAction(index);
    }

    private void OnExchangeAction(ItemExchangeData data, int count)
    {
        if(onExchangeAction != null)
            onExchangeAction(data, count);
    }
}
