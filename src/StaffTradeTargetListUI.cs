/*
 * Shows a fixed row of card slots, one per go_Root entry, for the staff picked for a trade, along
 * with auto-select and cancel buttons. Init must run first, because it builds the cards and wires
 * their clicks to onClickCard. Apply resets the slots and the auto-select button from the roster
 * size, and SetCardUI then refills the slots as the selection changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StaffTradeTargetListUI : UIBase
{
    public Action<int> onClickCard;
    public Action onClickCancel;
    public Action onClickAutoSelect;

    [SerializeField] UIButton button_AutoSelect;
    [SerializeField] UIButton button_Cancel;

    [SerializeField] GameObject[] go_Root;
    [SerializeField] UIGrid uiGrid;
    
    StaffSmallCardUI[] lstCard;
    /// <summary>
    /// Equals go_Root.Length once Init has built the array.
    /// </summary>
    private int lstCount { get { return lstCard.Length; } }

    public override void Init()
    { 
        base.Init();

        int i = 0;
        lstCard = new StaffSmallCardUI[go_Root.Length];
        for (; i < lstCount; ++i)
        {
            lstCard[i] = UIUtil.GetPrefab<StaffSmallCardUI>(go_Root[i], AppResc.staffSmallCardPrefab);
            if (lstCard[i] != null)
            {
                lstCard[i].onClickUID = OnClickCard;
            }
        }

        uiGrid.Reposition();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(int rosterCount)
    {
        InitActiveButton(rosterCount);
        InitCardUI();
    }

    public void InitCardUI()
    {
        int i = 0;
        for (; i < lstCount; ++i)
        {
            lstCard[i].SetActive(false);
        }
    }

    void InitActiveButton(int rosterCount)
    {
        // Auto-select is enabled when the roster holds at least MIN_COUNT staff. With one fewer,
        // it is disabled and drawn in Color_02 instead of Color_07.
        bool bEnable = StaffTradeCountTBL.MIN_COUNT <= rosterCount ? true : false;

        SetActiveButton(false);
        UIUtil.SetButton(button_AutoSelect, bEnable, 941021, bEnable == false ? CustomColor.Color_02 : CustomColor.Color_07);
    }

    public void SetCardUI(List<StaffBase> staffs)
    {
        // A list longer than MAX_COUNT is ignored entirely, and the slots keep what they showed
        // before.
        if(StaffTradeCountTBL.MAX_COUNT < staffs.Count)
        {
            return;
        }

        int i = 0;
        for (; i < lstCount; ++i)
        {
            lstCard[i].SetActive(false);
        }

        // Fills slots in list order and stops when either the list or the slots run out.
        for (i = 0; i < lstCount; ++i)
        {
            if (staffs.Count <= i)
                break;

            lstCard[i].SetActive(true);
            lstCard[i].Apply(staffs[i]);
        }

        // Cancel takes auto-select's place once any staff is shown.
        SetActiveButton(0 < staffs.Count ? true : false);
    }

    private void SetActiveButton(bool bActive)
    {
        UIUtil.SetActive(button_Cancel, bActive);
        UIUtil.SetActive(button_AutoSelect, !bActive);
    }

    private void OnClickCard(int UID)
    {
        if(onClickCard != null)
        {
            onClickCard(UID);
        }
    }

    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        if(onClickCancel != null)
        {
            onClickCancel();
        }
    }

    public void OnClickAutoSelect()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickAutoSelect != null)
        {
            onClickAutoSelect();
        }
    }
}
