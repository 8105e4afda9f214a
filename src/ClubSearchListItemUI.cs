/*
 * Shows one club in a search result list, switching between a compact view and a detail view that
 * lists the club's buff slots. Apply stores the ClubSearch entry and Refresh redraws every part
 * from it, while a null entry hides the views and buttons through SetEmpty. Buff items come from a
 * GameObjectPool built in Init, so Init has to run before Apply. The detail and wait flags live on
 * the ClubSearch entry itself, and a cancel from the Enter button is reported to the owner through
 * onEnterCancel.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubSearchListItemUI : UIBase
{
    [Header("Base Group"), SerializeField] private Unit.ClubBaseUI unit_BaseView = null;
    [SerializeField] private UILabel label_Ranking = null;
    [SerializeField] private Unit.StringUIs unit_Strings = null;

    [Header("Detail Group"), SerializeField] private Unit.ClubBaseUI unit_DetailView = null;
    [SerializeField] private GameObject go_Prefab = null;
    [SerializeField] private UIGrid grid_Main = null;
    [SerializeField] private UIGrid grid_TopLine = null;
    [SerializeField] private UIGrid grid_BotLine = null;

    [Header("Button Group"), SerializeField] private GameObject go_ButtonGroup = null;
    [SerializeField] private UIButtonEx button_Enter = null;
    [SerializeField] private UIButtonEx button_Members = null;
    [SerializeField] private UIButtonEx button_Detail = null;

    /// <summary>
    /// Entry being shown. Its isDetail flag is toggled here, so the chosen view mode persists on
    /// the entry across refreshes.
    /// </summary>
    private Club.ClubSearch clubData = null;
    private GameObjectPool goPool = null;
    private List<ClubBuffItemUI> lstItems = null;
    /// <summary>
    /// Number of buff slots placed in the top row, indexed by maxSlotCount - 1. With maxSlotCount
    /// 2, indices 0 to 9 go to the top row and 10 onward go to the bottom row.
    /// </summary>
    private readonly int[] topCount = { 4, 10, 16 };


    public Action<int, ClubSearchListItemUI> onDetail = null;
    public Action<Club.ClubBase> onEnterCancel = null;

    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(button_Enter.textLabel, 970009);
        UIUtil.SetLabel(button_Members.textLabel, 970008);
        // The pool and list are created only once and then reused, so a repeated Init only clears
        // the tracked items.
        if (goPool == null)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, go_Prefab, 8, 1);
        }

        if (lstItems == null)
        {
            lstItems = new List<ClubBuffItemUI>();
        }

        lstItems.Clear();
        ApplyStrings();
    }

    public bool Apply(Club.ClubSearch clubData)
    {
        if (clubData == null)
        {
            SetEmpty();
            return true;
        }
        this.clubData = clubData;

        Refresh();

        return true;
    }

    public void Refresh()
    {
        if (clubData == null)
        {
            SetEmpty();
            return;
        }

        ApplyBase();
        ApplyDetail();
        // ChangeView runs after ApplyDetail so it repositions grids that already hold the new
        // items. SetWaitState runs last so its label replaces the one ApplyBase set.
        ChangeView(clubData.isDetail);
        SetWaitState(clubData.isWait);
    }

    private void ApplyBase()
    {
        if (unit_BaseView)
        {
            unit_BaseView.Apply(clubData.clubBase);
        }

        if (label_Ranking)
        {
            string text;

            // Zero or negative rankings show a fixed string instead of a formatted rank.
            if (clubData.clubBase.ranking > 0)
            {
                text = Utility.GetStringFormat(970146, clubData.clubBase.ranking);
            }
            else
            {
                text = Utility.GetString(970501);
            }

            UIUtil.SetLabel(label_Ranking, text);
        }

        if (button_Enter)
        {
            UIUtil.SetLabel(button_Enter.textLabel, (clubData.clubBase.joinType == Club.JoinType.Auto) ? 970009 : 970010);

            // While waiting, the button stays enabled so it can be used to cancel. Otherwise,
            // joining requires the player to be in no club and the club's join type not to be
            // Reject.
            if (clubData.isWait)
            {
                UIUtil.SetButtonEnable(button_Enter, true);
            }
            else
            {
                UIUtil.SetButtonEnable(button_Enter, !Singleton<ClubManager>.Inst.isJoin && clubData.clubBase.joinType != Club.JoinType.Reject);
            }
        }
    }

    private void ApplyDetail()
    {
        if (unit_DetailView)
        {
            unit_DetailView.Apply(clubData.clubBase);
        }

        ApplyBuffItems();
    }

    private void ApplyBuffItems()
    {
        if (goPool != null)
        {
            // Both rows are passed to the pool's Remove before the list is rebuilt, so each
            // refresh starts again from the current buff slots.
            goPool.Remove(grid_TopLine.gameObject);
            goPool.Remove(grid_BotLine.gameObject);
        }

        if (lstItems != null)
        {
            lstItems.Clear();
        }

        ClubBuffItemUI itemUI = null;

        // Items the pool fails to supply are skipped, so lstItems can hold fewer entries than
        // buffSlot. Each applied item still receives its own 1-based slot number.
        for (int i = 0; i < clubData.buffs.buffSlot.Count; ++i)
        {
            itemUI = AddItem(i);

            if (itemUI != null)
            {
                itemUI.Apply(clubData.buffs.buffSlot[i], i + 1);

                lstItems.Add(itemUI);
            }
        }

        RepositionBuffs();
    }

    private void RepositionBuffs()
    {
        if (grid_TopLine)
        {
            grid_TopLine.Reposition();
        }

        if (grid_BotLine)
        {
            // The bottom row is hidden when it received no items, for example when every slot fits
            // in the top row.
            UIUtil.SetActive(grid_BotLine, (grid_BotLine.transform.childCount > 0) ? true : false);
            grid_BotLine.Reposition();
        }

        if (grid_Main)
        {
            // The main grid is repositioned after both rows so it lays out their updated sizes.
            grid_Main.Reposition();
        }
    }

    private ClubBuffItemUI AddItem(int idx)
    {
        if (goPool != null)
        {
            GameObject go = null;

            // maxSlotCount must be 1 to 3 for this lookup to stay inside topCount.
            if (idx < topCount[clubData.buffs.maxSlotCount - 1])
            {
                go = grid_TopLine.gameObject;
            }
            else
            {
                go = grid_BotLine.gameObject;
            }

            GameObject child = goPool.AddChild(go);

            if (child != null)
            {
                // Pooled buff items are shown at 0.8 scale in this list.
                child.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                return child.GetComponent<ClubBuffItemUI>();
            }
        }

        return null;
    }

    private void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970049);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970050);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970051);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 970052);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 970500);
        Unit.StringUIs.SetLabel(unit_Strings, 5, 970107);
    }

    private void SetWaitState(bool bWait)
    {
        if (button_Enter != null)
        {
            // In the wait state the Enter label switches to a separate cancel-style text, whatever
            // the join type.
            UIUtil.SetLabel(button_Enter.textLabel, !bWait ? ((clubData.clubBase.joinType == Club.JoinType.Auto) ? 970009 : 970010) : 970048);

        }
    }

    private void ChangeView(bool bDetail)
    {
        if (unit_BaseView)
        {
            UIUtil.SetActive(unit_BaseView, !bDetail);
        }

        if (unit_DetailView)
        {
            UIUtil.SetActive(unit_DetailView, bDetail);
            RepositionBuffs();
        }

        if (go_ButtonGroup)
        {
            // The button group is shown in both modes, undoing SetEmpty.
            UIUtil.SetActive(go_ButtonGroup, true);
        }
    }

    private void SetEmpty()
    {
        if (unit_BaseView)
        {
            UIUtil.SetActive(unit_BaseView, false);
        }

        if (unit_DetailView)
        {
            UIUtil.SetActive(unit_DetailView, false);
        }

        if (go_ButtonGroup)
        {
            UIUtil.SetActive(go_ButtonGroup, false);
        }
    }


    public void OnClickDetailView()
    {
        // The flag is flipped on the entry itself, so a later Refresh keeps the chosen view.
        clubData.isDetail = !clubData.isDetail;
        ChangeView(clubData.isDetail);
    }

    public void OnClickMembers()
    {
        ClubInterface.OnMemberView(clubData.clubBase.clubKey);
    }

    public void OnClickEnter()
    {
        // The Enter button doubles as a cancel while a request is waiting. Otherwise it opens the
        // enter box for this club.
        if (clubData.isWait)
        {
            if (onEnterCancel != null)
            {
                onEnterCancel(clubData.clubBase);
            }
        }
        else
        {
            ClubEnterBoxUI.SetInfo setInfo = new ClubEnterBoxUI.SetInfo(clubData.clubBase);

            ClubEnterBoxUI.Open(setInfo);
        }
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
