/*
 * Shows a scrollable grid of pooled staff cards for a trade screen, keyed by each card's unique ID
 * so that clicks, selection toggles and grade blinds can find them. Init must run first, because
 * Clear, which every Apply calls, uses the pool that Init creates. Apply rebuilds the whole list,
 * while Adjust only appends cards for staff not yet shown. Card clicks are passed to the owner
 * through onClickCard and onClickDetail, and the owner decides what to select.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class StaffTradeRosterListUI : UIBase
{
    public Action<int, bool> onClickCard;
    public Action<int> onClickDetail;

    [SerializeField] EmptyUI uiEmpty;

    [SerializeField] UILabel label_Desc;
    [SerializeField] UIScrollView uiScroll;
    [SerializeField] UIGrid uiGrid;

    GameObjectPool go_Pool;
    /// <summary>
    /// Maps each card's uniqueID to its card. Clear empties it and SetCard fills it, so Add throws
    /// if two cards report the same ID.
    /// </summary>
    Dictionary<int, StaffSmallCardUI> dicCard = new Dictionary<int, StaffSmallCardUI>();

    [Serializable]
    public class EmptyUI
    {
        [SerializeField] GameObject emptyGroup;
        [SerializeField] UILabel label_Guide;
        [SerializeField] UILabel label_Button;

        /// <summary>
        /// Manager and Coach show the same guide string and every other type shows a second one.
        /// The button label is the same for all types.
        /// </summary>
        public void Init(Trade.StateType type)
        {
            string desc = string.Empty;
            if (type == Trade.StateType.Manager)
            {
                desc = Utility.GetString(941008);
            }
            else if(type == Trade.StateType.Coach)
            {
                desc = Utility.GetString(941008);
            }
            else
            {
                desc = Utility.GetString(941006);
            }

            UIUtil.SetLabel(label_Guide, desc);
            UIUtil.SetLabel(label_Button, Utility.GetString(925257));
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(emptyGroup, bActive);
        }
    }

    public override void Init()
    { 
        base.Init();
        if (go_Pool == null)
        {
            // The null check stops repeated Init calls from making another pool.
            go_Pool = GameObjectPool.MakeComponent(gameObject, AppResc.staffSmallCardPrefab.gameObject, 10, 10);
        }
    }

    public override void Clear()
    {
        base.Clear();
        // Returns the grid's card objects to the pool before the dictionary is emptied, so the two
        // stay in step.
        go_Pool.Remove(uiGrid.gameObject);
        dicCard.Clear();
    }

    public void Apply(List<StaffBase> staffs, Trade.StateType type)
    {
        ApplyCardUI(staffs, type);
        InitCardUI();
        SetLabel(type);
    }

    private void ApplyCardUI(List<StaffBase> staffs, Trade.StateType type)
    {
        Clear();

        // The list counts as empty only when it has no staff. The guide text is set only when the
        // empty panel is shown.
        bool bEmpty = 0 < staffs.Count ? false : true;
        int i = 0;
        for (; i < staffs.Count; ++i)
        {
            SetCard(staffs[i]);
        }

        uiEmpty.SetActive(bEmpty);
        if (bEmpty)
        {
            uiEmpty.Init(type);
        }

        uiGrid.Reposition();

        // Sends the view back to the start of the rebuilt grid. Adjust skips this, so the scroll
        // position stays where it was.
        uiScroll.ResetPosition();
    }

    /// <summary>
    /// Appends cards only for staff whose uniqueID is not yet in dicCard. Cards for staff missing
    /// from the list stay in place.
    /// </summary>
    public void Adjust(List<StaffBase> staffs)
    {
        int i;
        StaffSmallCardUI card;
        for(i = 0;i < staffs.Count;i++)
        {
            if (!dicCard.TryGetValue(staffs[i].uniqueID, out card))
            {
                SetCard(staffs[i]);
            }
        }
        uiGrid.Reposition();
    }

    public void InitCardUI()
    {

        foreach (var v in dicCard)
        {
            v.Value.SetSelected(false, StaffCard.SelectType.Dest);
            v.Value.SetBlindActive(false);
        }
    }

    private void SetCard(StaffBase staff)
    {
        // If either step returns null, the staff gets no card and no dicCard entry.
        GameObject go = go_Pool.AddChild(uiGrid.gameObject);
        if (go == null)
        {
            return;
        }

        StaffSmallCardUI UI_Card = go.GetComponent<StaffSmallCardUI>();
        if (UI_Card == null)
        {
            return;
        }

        UI_Card.onPressEvent = OnClickDetail;
        UI_Card.onClickUID = OnClickCard;
        UI_Card.Apply(staff);
        dicCard.Add(UI_Card.uniqueID, UI_Card);
    }

    private void SetLabel(Trade.StateType type)
    {
        string str = string.Empty;
        if (type == Trade.StateType.Coach)
        {
            str = Utility.GetString(941009);
        }
        else if (type == Trade.StateType.Manager)
        {
            str = Utility.GetString(941009);
        }
        else
        {
            str = Utility.GetString(941007);
        }

        UIUtil.SetLabel(label_Desc, str);
    }

    /// <summary>
    /// Flips the selection of a known card and ignores IDs that are not in dicCard.
    /// </summary>
    public void SetSelectCard(int UID)
    {
        StaffSmallCardUI card = null;
        if (dicCard.TryGetValue(UID, out card))
        {
            if (card.isSelected == false)
            {
                card.SetSelected(true, StaffCard.SelectType.Dest);
            }
            else
            {
                card.SetSelected(false, StaffCard.SelectType.Dest);
            }  
        }
    }

    /// <summary>
    /// Only turns blinds on for matching grades. InitCardUI is what turns them off again.
    /// </summary>
    public void SetBlindCard(byte grade)
    {
        foreach (var v in dicCard)
        {
            if (grade == v.Value.staffBase.grade)
            {
                v.Value.SetBlindActive(true);
            }
        }
    }

    /// <summary>
    /// Locked staff show a message and are never passed on. Otherwise the owner gets the card's
    /// selection state as it was before the owner calls SetSelectCard.
    /// </summary>
    public void OnClickCard(int UID)
    {
        StaffSmallCardUI card = null;
        if (dicCard.TryGetValue(UID, out card))
        {
            if (card.staffBase.isLock == true)
            {
                MessageUI.Active(941020);
                return;
            }

            if (onClickCard != null)
            {
                onClickCard(UID, card.isSelected);
            }
        }
    }

    private void OnClickDetail(int uID)
    {
        if (onClickDetail != null)
        {
            onClickDetail(uID);
        }
    }

    public void OnClickMove()
    {
        AppMove.Action(800);
    }
}
